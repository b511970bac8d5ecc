/*
 * Reads and writes the cliente table through Banco. Insert and update share the Campos column
 * list, so a column added there reaches both statements; only insert sets DtHrCadCli.
 */
using Sigee.DataBase;
using Sigee.DataBase.DTO;
using Sigee.DTO;
using System.Collections.Generic;

namespace Sigee.DAO
{
    public class ClienteDAO
    {
        /// <summary>
        /// Each column takes the parameter of its own name, so the caller's list is expected to
        /// carry all eighteen names.
        /// </summary>
        const string Campos = "CGCCPFCli = @CGCCPFCli, RazaoCli = @RazaoCli, NReduzCli = @NReduzCli, IECli = @IECli, Tel1Cli = @Tel1Cli, "
            + "LogrEnd = @LogrEnd, ComplEnd = @ComplEnd, NumEnd = @NumEnd, BairroEnd = @BairroEnd, CidadeEnd = @CidadeEnd, CodUF = @CodUF, "
            + "CEP = @CEP, FlagAtivoCli = @FlagAtivoCli, CodEmpr = @CodEmpr, LatitudeEnd = @LatitudeEnd, LongitudeEnd = @LongitudeEnd, "
            + "CodFunc = @CodFunc, Email = @Email";

        public void InserirCliente(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            Banco.Executar("INSERT INTO cliente SET " + Campos + ", DtHrCadCli = @DtHrCadCli", parametros, configuracaoDTO);
        }

        public List<ClienteDTO> RetornarTodosCliente(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            string sql = "SELECT * FROM cliente" + Banco.Onde(parametros, "CodEmpr = @CodEmpr", "CodCli = @CodCli");
            return Banco.Listar<ClienteDTO>(sql + " ORDER BY CodCli", parametros, configuracaoDTO);
        }

        public void AlterarCliente(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            // CodEmpr is among the updated columns, so an update moves the client to whatever
            // company @CodEmpr holds.
            Banco.Executar("UPDATE cliente SET " + Campos + " WHERE CodCli = @CodCli", parametros, configuracaoDTO);
        }

        public void DeletarCliente(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            // Excluir gets both the company and the client condition.
            Banco.Excluir("cliente", parametros, configuracaoDTO, "CodEmpr = @CodEmpr", "CodCli = @CodCli");
        }
    }
}
