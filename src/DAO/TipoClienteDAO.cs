/*
 * Inserts, lists, deletes and updates rows of the tipocliente table through Banco. Listing and
 * delete pass company and type conditions, while the update matches the type code alone.
 */
using Sigee.DataBase;
using Sigee.DataBase.DTO;
using Sigee.DTO;
using System.Collections.Generic;

namespace Sigee.DAO
{
    public class TipoClienteDAO
    {
        public void InserirTipoCliente(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            Banco.Executar("INSERT INTO tipocliente SET NomeTipoCliente = @NomeTipoCliente, FlagAtivoTipoCliente = @FlagAtivoTipoCliente, "
                + "DtHrCadTipoCliente = @DtHrCadTipoCliente, CodEmpr = @CodEmpr", parametros, configuracaoDTO);
        }

        public List<TipoClienteDTO> SelecionarTodosTiposClientes(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            // Both the company and the type condition go to Banco.Onde, and rows come in ascending
            // CodTipoCliente.
            string sql = "SELECT * FROM tipocliente" + Banco.Onde(parametros, "CodEmpr = @CodEmpr", "CodTipoCliente = @CodTipoCliente");
            return Banco.Listar<TipoClienteDTO>(sql + " ORDER BY CodTipoCliente", parametros, configuracaoDTO);
        }

        public void DeletarTipoCliente(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            // Excluir gets both the company and the type condition.
            Banco.Excluir("tipocliente", parametros, configuracaoDTO, "CodEmpr = @CodEmpr", "CodTipoCliente = @CodTipoCliente");
        }

        public void AlterarTipoCliente(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            // Only the name and the active flag change; the registration date and the company stay
            // as inserted.
            Banco.Executar("UPDATE tipocliente SET NomeTipoCliente = @NomeTipoCliente, FlagAtivoTipoCliente = @FlagAtivoTipoCliente "
                + "WHERE CodTipoCliente = @CodTipoCliente", parametros, configuracaoDTO);
        }
    }
}
