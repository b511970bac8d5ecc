/*
 * Lists rows of historicotrajeto, the recorded positions, in time order. Both methods run the same
 * query, so a change to RetornarHistorico reaches the per-employee call too.
 */
using Sigee.DataBase;
using Sigee.DataBase.DTO;
using Sigee.DTO;
using System.Collections.Generic;

namespace Sigee.DAO
{
    public class HistoricoTrajetoDAO
    {
        // The positions of the company in the day's window, of one user when @CodUsu is sent.
        public List<HistoricoTrajetoDTO> RetornarHistorico(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            // BETWEEN includes both bounds, so a point at exactly @DataFinal is listed.
            string sql = "SELECT * FROM historicotrajeto" + Banco.Onde(parametros, "CodEmpr = @CodEmpr", "CodUsu = @CodUsu",
                "DtHrHistorico BETWEEN @DataInicial AND @DataFinal");
            return Banco.Listar<HistoricoTrajetoDTO>(sql + " ORDER BY DtHrHistorico", parametros, configuracaoDTO);
        }

        public List<HistoricoTrajetoDTO> RetornarTrajetoPorFuncionarioEmpresa(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            return RetornarHistorico(parametros, configuracaoDTO);
        }
    }
}
