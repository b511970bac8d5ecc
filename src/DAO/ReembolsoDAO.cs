/*
 * Inserts rows into the reembolso table and lists them through Banco.
 */
using Sigee.DataBase;
using Sigee.DataBase.DTO;
using Sigee.DTO;
using System.Collections.Generic;

namespace Sigee.DAO
{
    public class ReembolsoDAO
    {
        public void InserirReembolso(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            Banco.Executar("INSERT INTO reembolso SET CodTarefa = @CodTarefa, CodCliente = @CodCliente, Kilometragem = @Kilometragem, "
                + "Situacao = @Situacao, DtHrCadReembolso = @DtHrCadReembolso, CodEmpr = @CodEmpr, CodFunc = @CodFunc", parametros, configuracaoDTO);
        }

        public List<ReembolsoDTO> SelecionarTodosReembolsos(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            // The company condition is always passed; the reimbursement and employee conditions
            // are passed only under HasCodReembolso and HasCodFunc. Example: HasCodFunc with
            // @CodFunc = 9 keeps employee 9's reimbursements of the company, by ascending
            // CodReembolso.
            string sql = "SELECT * FROM reembolso" + Banco.Onde(parametros, "CodEmpr = @CodEmpr",
                configuracaoDTO.HasCodReembolso ? "CodReembolso = @CodReembolso" : null,
                configuracaoDTO.HasCodFunc ? "CodFunc = @CodFunc" : null);
            return Banco.Listar<ReembolsoDTO>(sql + " ORDER BY CodReembolso", parametros, configuracaoDTO);
        }
    }
}
