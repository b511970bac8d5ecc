/*
 * Inserts, lists, deletes and updates rows of the tipodespesa table through Banco. These are the
 * expense types that expense lines point to through CodDespesa.
 */
using Sigee.DataBase;
using Sigee.DataBase.DTO;
using Sigee.DTO;
using System.Collections.Generic;

namespace Sigee.DAO
{
    public class TipoDespesaDAO
    {
        public void InserirTipoDespesa(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            // NomeDespesa is the name the expense report shows beside each line.
            Banco.Executar("INSERT INTO tipodespesa SET NomeDespesa = @NomeDespesa, FlagAtivoTipoDespesa = @FlagAtivoTipoDespesa, "
                + "DtHrCadTipoDespesa = @DtHrCadTipoDespesa, CodEmpr = @CodEmpr", parametros, configuracaoDTO);
        }

        public List<TipoDespesaDTO> SelecionarTodosTiposDespesas(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            string sql = "SELECT * FROM tipodespesa" + Banco.Onde(parametros, "CodEmpr = @CodEmpr", "CodTipoDespesa = @CodTipoDespesa");
            return Banco.Listar<TipoDespesaDTO>(sql + " ORDER BY CodTipoDespesa", parametros, configuracaoDTO);
        }

        public void DeletarTipoDespesa(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            // Excluir gets both the company and the type condition.
            Banco.Excluir("tipodespesa", parametros, configuracaoDTO, "CodEmpr = @CodEmpr", "CodTipoDespesa = @CodTipoDespesa");
        }

        public void AtualizarTipoDespesa(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            // Only the name and the active flag change; CodEmpr and the registration date stay as
            // inserted.
            Banco.Executar("UPDATE tipodespesa SET NomeDespesa = @NomeDespesa, FlagAtivoTipoDespesa = @FlagAtivoTipoDespesa "
                + "WHERE CodTipoDespesa = @CodTipoDespesa", parametros, configuracaoDTO);
        }
    }
}
