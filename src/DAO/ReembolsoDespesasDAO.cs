/*
 * Reads and writes the reembolsodespesa table, the expense lines of a reimbursement, through
 * Banco. Insert and update share Campos, insert adding CodReembolso, so an update never moves a
 * line to another reimbursement. DoDia gives two day queries their shared filter: one counts an
 * employee's lines of an expense type in the window, the other returns the lowest line code among
 * them.
 */
using Sigee.DataBase;
using Sigee.DataBase.DTO;
using Sigee.DTO;
using System.Collections.Generic;
using System.Linq;

namespace Sigee.DAO
{
    public class ReembolsoDespesasDAO
    {
        /// <summary>
        /// Parameter names do not always repeat the column name, so the caller's list must use the
        /// names written here.
        /// </summary>
        const string Campos = "CodDespesa = @CodDespesa, DtHrCadReembolsoDespesa = @DtHrCadRembolsoDespesa, ValorDespesa = @ValorDespesa, "
            + "CodEmpr = @CodEmpr, CodFunc = @CodFunc, Observacao = @Observacao, FlagAutorizado = @FlagAutorizado, QtdKm = @QtdKm, "
            + "Pago = @Pago, LogAcoes = @LogsAcoes";

        // An employee's lines of one expense type in the day's window.
        const string DoDia = " FROM reembolsodespesa WHERE CodDespesa = @CodDespesa AND CodFunc = @CodFunc "
            + "AND DtHrCadReembolsoDespesa BETWEEN @DataInicial AND @DataFinal";

        public void InserirReembolsoDespesa(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            Banco.Executar("INSERT INTO reembolsodespesa SET CodReembolso = @CodReembolso, " + Campos, parametros, configuracaoDTO);
        }

        // With HasManyFunc the lines of every employee named in ListParameters.
        public List<ReembolsoDespesaDTO> RetornarReembolsoDespesas(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            // The HasManyFunc values are joined into the SQL text as they are, not sent as
            // parameters. Example: 3 and 7 give CodFunc IN (3, 7), and an empty list gives CodFunc
            // IN (NULL), which matches no row.
            string sql = "SELECT * FROM reembolsodespesa" + Banco.Onde(parametros, "CodEmpr = @CodEmpr",
                configuracaoDTO.HasCodFunc ? "CodFunc = @CodFunc" : null,
                configuracaoDTO.HasCodReembolso ? "CodReembolso = @CodReembolso" : null,
                configuracaoDTO.HasManyFunc ? "CodFunc IN (" + string.Join(", ", configuracaoDTO.ListParameters.DefaultIfEmpty("NULL")) + ")" : null);
            return Banco.Listar<ReembolsoDespesaDTO>(sql + " ORDER BY CodReembolsoDespesa", parametros, configuracaoDTO);
        }

        public void DeletarReembolsoDespesa(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            Banco.Excluir("reembolsodespesa", parametros, configuracaoDTO, "CodReembolsoDespesa = @CodReembolsoDespesa");
        }

        public void AtualizarReembolsoDespesa(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            Banco.Executar("UPDATE reembolsodespesa SET " + Campos + " WHERE CodReembolsoDespesa = @CodReembolsoDespesa", parametros, configuracaoDTO);
        }

        public int RetornarQtdDespesaQuilometragem(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            return Banco.Numero("SELECT COUNT(*)" + DoDia, parametros, configuracaoDTO);
        }

        public int RetornarCodigoDespesaQuilometragemDia(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            // LIMIT 1 after the ascending order picks the first line recorded in the window.
            return Banco.Numero("SELECT CodReembolsoDespesa" + DoDia + " ORDER BY CodReembolsoDespesa LIMIT 1", parametros, configuracaoDTO);
        }
    }
}
