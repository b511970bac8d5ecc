/*
 * Builds the two report queries as DataTables through Banco.Consultar. One gives expense lines
 * with employee and expense-type names, the other tasks with employee and client names. Each hands
 * its date window, company, employee and other conditions to Banco.Onde.
 */
using Sigee.DataBase;
using Sigee.DataBase.DTO;
using Sigee.DTO;
using System.Collections.Generic;
using System.Data;

namespace Sigee.DAO
{
    /// <summary>
    /// The rows of RelatorioBLL's reports, under the column names it reads.
    /// </summary>
    public class RelatorioDAO
    {
        public DataTable RetornarReembolsos(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            // The LEFT JOINs keep a line whose employee or expense type has no match, with
            // NomeFunc or NomeDespesa null.
            string sql = "SELECT rd.CodFunc, f.NomeFunc, rd.DtHrCadReembolsoDespesa, td.NomeDespesa, rd.FlagAutorizado, rd.ValorDespesa "
                + "FROM reembolsodespesa rd LEFT JOIN funcionario f ON f.CodFunc = rd.CodFunc "
                + "LEFT JOIN tipodespesa td ON td.CodTipoDespesa = rd.CodDespesa"
                + Banco.Onde(parametros, "rd.DtHrCadReembolsoDespesa BETWEEN @DataInicial AND @DataFinal", "rd.CodEmpr = @CodEmpr", "rd.CodFunc = @CodFunc");
            // Lines of the same moment keep their insert order through the second sort key.
            return Banco.Consultar(sql + " ORDER BY rd.DtHrCadReembolsoDespesa, rd.CodReembolsoDespesa", parametros, configuracaoDTO);
        }

        public DataTable RetornarTarefas(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            // DtHrCheckIn, DtHrCheckOut and Distancia come straight from the task row; a task with
            // no matching client gets NReduzCli null.
            string sql = "SELECT t.CodTarefa, t.DescricaoTarefa, t.FlagFinalizadaTarefa, f.NomeFunc, t.DtHrCadTarefa, c.NReduzCli, "
                + "t.DtHrCheckIn, t.DtHrCheckOut, t.Distancia FROM tarefa t LEFT JOIN funcionario f ON f.CodFunc = t.CodFunc "
                + "LEFT JOIN cliente c ON c.CodCli = t.CodCli"
                + Banco.Onde(parametros, "t.DtHrCadTarefa BETWEEN @DataInicial AND @DataFinal", "t.CodEmpr = @CodEmpr", "t.CodFunc = @CodFunc",
                    "t.CodCli = @CodCli", "t.FlagFinalizadaTarefa = @FlagFinalizadaTarefa");
            return Banco.Consultar(sql + " ORDER BY t.CodTarefa", parametros, configuracaoDTO);
        }
    }
}
