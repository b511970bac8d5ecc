/*
 * Reads and writes the empresa table through Banco. Insert and update share the Campos list,
 * insert adding only DtHrCadEmpr, and update finds the row by @CodEmpr. The listing passes each
 * filter only when its ConfiguracaoDTO flag is set, so one parameter list can serve different
 * searches.
 */
using Sigee.DataBase;
using Sigee.DataBase.DTO;
using Sigee.DTO;
using System.Collections.Generic;

namespace Sigee.DAO
{
    public class EmpresaDAO
    {
        /// <summary>
        /// The list holds address, head-office link, user quota, price per km and SMTP settings.
        /// CodEmpr and DtHrCadEmpr are not in it, so an update never changes either.
        /// </summary>
        const string Campos = "CNPJEmpr = @CNPJEmpr, RazaoEmpr = @RazaoEmpr, NReduzEmpr = @NReduzEmpr, Tel1Empr = @Tel1Empr, "
            + "LogrEndEmpr = @LogrEndEmpr, NumEndEmpr = @NumEndEmpr, ComplEndEmpr = @ComplEndEmpr, BairroEndEmpr = @BairroEndEmpr, "
            + "CidadeEndEmpr = @CidadeEndEmpr, CodUFEmpr = @CodUFEmpr, CEPEmpr = @CEPEmpr, EmailEmpr = @EmailEmpr, "
            + "FlagAtivoEmpr = @FlagAtivoEmpr, FlagMatriz = @FlagMatriz, CodEmprMatriz = @CodEmprMatriz, QtdUsers = @QtdUsers, "
            + "PrecoPadraoKm = @PrecoPadraoKm, ServidorSmtp = @ServidorSmtp, Porta = @Porta, HabilitaSsl = @HabilitaSsl, "
            + "UsuarioAutenticacao = @UsuarioAutenticacao, SenhaAutenticacao = @SenhaAutenticacao";

        // The SMTP columns fill the company's Email.
        public List<EmpresaDTO> SelecionarEmpresas(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            string sql = "SELECT * FROM empresa" + Banco.Onde(parametros,
                configuracaoDTO.HasCodEmpr ? "CodEmpr = @CodEmpr" : null,
                configuracaoDTO.HasCodMatriz ? "CodEmprMatriz = @CodEmprMatriz" : null,
                configuracaoDTO.HasFlagAtivoEmpr ? "FlagAtivoEmpr = @FlagAtivoEmpr" : null);
            // Example: HasCodMatriz on and @CodEmprMatriz = 4 asks for the companies linked to
            // company 4, in ascending CodEmpr.
            return Banco.Listar<EmpresaDTO>(sql + " ORDER BY CodEmpr", parametros, configuracaoDTO);
        }

        public void InserirEmpresa(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            Banco.Executar("INSERT INTO empresa SET " + Campos + ", DtHrCadEmpr = @DtHrCadEmpr", parametros, configuracaoDTO);
        }

        public void AlterarEmpresa(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            Banco.Executar("UPDATE empresa SET " + Campos + " WHERE CodEmpr = @CodEmpr", parametros, configuracaoDTO);
        }

        public void DeletarEmpresa(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            Banco.Excluir("empresa", parametros, configuracaoDTO, "CodEmpr = @CodEmpr");
        }
    }
}
