/*
 * Collects fields of a ReembolsoDespesaDTO into named ParamDTO lists and forwards them to
 * ReembolsoDespesasDAO. The calls insert, list, delete and update expense lines, and run two
 * per-day mileage lookups. The ConfiguracaoDTO travels with each call and carries state both ways:
 * listing writes Has flags and a generated parameter-name list into it, and deletion reads its key
 * from it. The two date-based lookups share one parameter set and differ only in the DAO method
 * they call.
 */
namespace Sigee.BLL
{
    using Sigee.DataBase.DTO;
    using Sigee.DTO;
    using System.Collections.Generic;

    /// <summary>
    /// Expense lines of a reimbursement. The DAO field is replaced on every call.
    /// </summary>
    public class ReembolsoDespesaBLL
    {
        /// <summary>
        /// Holds only the DAO of the latest call. No method reads it before assigning it, so
        /// nothing carries over between calls.
        /// </summary>
        private DAO.ReembolsoDespesasDAO reembolsoDespesaDAO;

        public void InserirDespesa(ReembolsoDespesaDTO reembolsoDespesaDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParameters = new List<ParamDTO>();
            // All eleven values are sent unconditionally, so zero codes and null strings reach the
            // DAO as they are.
            listParameters.Add(new ParamDTO { NomeParametro = "@CodReembolso", ValorParametro = reembolsoDespesaDTO.CodReembolso });
            listParameters.Add(new ParamDTO { NomeParametro = "@CodDespesa", ValorParametro = reembolsoDespesaDTO.CodDespesa });
            listParameters.Add(new ParamDTO { NomeParametro = "@DtHrCadRembolsoDespesa", ValorParametro = reembolsoDespesaDTO.DtHrCadReembolsoDespesa });
            listParameters.Add(new ParamDTO { NomeParametro = "@ValorDespesa", ValorParametro = reembolsoDespesaDTO.ValorDespesa });
            listParameters.Add(new ParamDTO { NomeParametro = "@CodEmpr", ValorParametro = reembolsoDespesaDTO.CodEmpr });
            // Funcionario is dereferenced without a null check, so it must be set. The same holds
            // in AtualizarDespesa and in both mileage lookups.
            listParameters.Add(new ParamDTO { NomeParametro = "@CodFunc", ValorParametro = reembolsoDespesaDTO.Funcionario.CodFunc });
            listParameters.Add(new ParamDTO { NomeParametro = "@Observacao", ValorParametro = reembolsoDespesaDTO.Observacao });
            listParameters.Add(new ParamDTO { NomeParametro = "@FlagAutorizado", ValorParametro = reembolsoDespesaDTO.FlagAutorizado });
            listParameters.Add(new ParamDTO { NomeParametro = "@QtdKm", ValorParametro = reembolsoDespesaDTO.QtdKm });
            listParameters.Add(new ParamDTO { NomeParametro = "@Pago", ValorParametro = reembolsoDespesaDTO.Pago });
            listParameters.Add(new ParamDTO { NomeParametro = "@LogsAcoes", ValorParametro = reembolsoDespesaDTO.LogAcoes });

            reembolsoDespesaDAO = new DAO.ReembolsoDespesasDAO();
            reembolsoDespesaDAO.InserirReembolsoDespesa(listParameters, configuracaoDTO);
        }

        public List<ReembolsoDespesaDTO> RetornarReembolsoDespesas(ReembolsoDespesaDTO reembolsoDespesaDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParameters = new List<ParamDTO>();
            // @CodEmpr is always sent. The other filters below are optional, and each one sets a
            // flag on configuracaoDTO so the DAO can tell which were supplied.
            listParameters.Add(new ParamDTO { NomeParametro = "@CodEmpr", ValorParametro = reembolsoDespesaDTO.CodEmpr });

            // Unlike the other methods, this one accepts a null Funcionario, which simply means no
            // single-employee filter.
            if (reembolsoDespesaDTO.Funcionario != null)
            {
                if (reembolsoDespesaDTO.Funcionario.CodFunc != 0)
                {
                    configuracaoDTO.HasCodFunc = true;
                    listParameters.Add(new ParamDTO { NomeParametro = "@CodFunc", ValorParametro = reembolsoDespesaDTO.Funcionario.CodFunc });
                }
            }

            // The expense-line code is sent under the @CodReembolso name together with
            // HasCodReembolso, so the DAO treats it as the reimbursement filter.
            if (reembolsoDespesaDTO.CodReembolsoDespesa != 0)
            {
                configuracaoDTO.HasCodReembolso = true;
                listParameters.Add(new ParamDTO { NomeParametro = "@CodReembolso", ValorParametro = reembolsoDespesaDTO.CodReembolsoDespesa });
            }

            // HasManyFunc expects ListCodFunc to be filled; if it is null the foreach throws. Each
            // code gets a numbered parameter and its name is recorded. For example, ListCodFunc
            // {7, 9} yields @CodFunc1 = 7 and @CodFunc2 = 9, with ListParameters holding both
            // names. These can coexist with the single @CodFunc added above.
            if (configuracaoDTO.HasManyFunc)
            {
                int cont = 1;
                // The name list is replaced rather than appended to, so names from an earlier call
                // on the same ConfiguracaoDTO do not leak in.
                configuracaoDTO.ListParameters = new List<string>();
                foreach (int codFunc in configuracaoDTO.ListCodFunc)
                {
                    listParameters.Add(new ParamDTO { NomeParametro = "@CodFunc" + cont, ValorParametro = codFunc });
                    configuracaoDTO.ListParameters.Add("@CodFunc" + cont);
                    cont++;
                }
            }

            reembolsoDespesaDAO = new DAO.ReembolsoDespesasDAO();
            return reembolsoDespesaDAO.RetornarReembolsoDespesas(listParameters, configuracaoDTO);
        }

        public void DeletarReembolsoDespesa(ReembolsoDespesaDTO reembolsoDespesaDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParameters = new List<ParamDTO>();
            // The key is read from configuracaoDTO.CodReembolsoDespesa, not from
            // reembolsoDespesaDTO, so the caller must set it there before calling.
            listParameters.Add(new ParamDTO { NomeParametro = "@CodReembolsoDespesa", ValorParametro = configuracaoDTO.CodReembolsoDespesa });

            reembolsoDespesaDAO = new DAO.ReembolsoDespesasDAO();
            reembolsoDespesaDAO.DeletarReembolsoDespesa(listParameters, configuracaoDTO);
        }

        public void AtualizarDespesa(ReembolsoDespesaDTO reembolsoDespesaDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParameters = new List<ParamDTO>();

            // The fields match InserirDespesa except that @CodReembolso is replaced by
            // @CodReembolsoDespesa, which identifies the row to change.
            listParameters.Add(new ParamDTO { NomeParametro = "@CodReembolsoDespesa", ValorParametro = reembolsoDespesaDTO.CodReembolsoDespesa });
            listParameters.Add(new ParamDTO { NomeParametro = "@CodDespesa", ValorParametro = reembolsoDespesaDTO.CodDespesa });
            listParameters.Add(new ParamDTO { NomeParametro = "@DtHrCadRembolsoDespesa", ValorParametro = reembolsoDespesaDTO.DtHrCadReembolsoDespesa });
            listParameters.Add(new ParamDTO { NomeParametro = "@ValorDespesa", ValorParametro = reembolsoDespesaDTO.ValorDespesa });
            listParameters.Add(new ParamDTO { NomeParametro = "@CodEmpr", ValorParametro = reembolsoDespesaDTO.CodEmpr });
            listParameters.Add(new ParamDTO { NomeParametro = "@CodFunc", ValorParametro = reembolsoDespesaDTO.Funcionario.CodFunc });
            listParameters.Add(new ParamDTO { NomeParametro = "@Observacao", ValorParametro = reembolsoDespesaDTO.Observacao });
            listParameters.Add(new ParamDTO { NomeParametro = "@FlagAutorizado", ValorParametro = reembolsoDespesaDTO.FlagAutorizado });
            listParameters.Add(new ParamDTO { NomeParametro = "@QtdKm", ValorParametro = reembolsoDespesaDTO.QtdKm });
            listParameters.Add(new ParamDTO { NomeParametro = "@Pago", ValorParametro = reembolsoDespesaDTO.Pago });
            listParameters.Add(new ParamDTO { NomeParametro = "@LogsAcoes", ValorParametro = reembolsoDespesaDTO.LogAcoes });

            reembolsoDespesaDAO = new DAO.ReembolsoDespesasDAO();
            reembolsoDespesaDAO.AtualizarReembolsoDespesa(listParameters, configuracaoDTO);
        }

        public int RetornarQtdDespesaQuilometragem(ReembolsoDespesaDTO reembolsoDespesaDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParameters = new List<ParamDTO>();
            listParameters.Add(new ParamDTO { NomeParametro = "@CodDespesa", ValorParametro = reembolsoDespesaDTO.CodDespesa });
            // The day is rebuilt from the date part only. A timestamp at 14:30 gives bounds from
            // that day's 00:00:00 to 23:59:59, so the DAO query covers that one day together with
            // CodDespesa and the employee code.
            listParameters.Add(new ParamDTO { NomeParametro = "@DataInicial", ValorParametro = reembolsoDespesaDTO.DtHrCadReembolsoDespesa.ToString("yyyy-MM-dd") + " 00:00:00" });
            listParameters.Add(new ParamDTO { NomeParametro = "@DataFinal", ValorParametro = reembolsoDespesaDTO.DtHrCadReembolsoDespesa.ToString("yyyy-MM-dd") + " 23:59:59" });
            listParameters.Add(new ParamDTO { NomeParametro = "@CodFunc", ValorParametro = reembolsoDespesaDTO.Funcionario.CodFunc });

            reembolsoDespesaDAO = new DAO.ReembolsoDespesasDAO();
            return reembolsoDespesaDAO.RetornarQtdDespesaQuilometragem(listParameters, configuracaoDTO);
        }

        public int RetornarCodigoDespesaQuilometragemDia(ReembolsoDespesaDTO reembolsoDespesaDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParameters = new List<ParamDTO>();
            // This sends exactly the same four parameters as RetornarQtdDespesaQuilometragem; only
            // the DAO method called differs.
            listParameters.Add(new ParamDTO { NomeParametro = "@CodDespesa", ValorParametro = reembolsoDespesaDTO.CodDespesa });
            listParameters.Add(new ParamDTO { NomeParametro = "@DataInicial", ValorParametro = reembolsoDespesaDTO.DtHrCadReembolsoDespesa.ToString("yyyy-MM-dd") + " 00:00:00" });
            listParameters.Add(new ParamDTO { NomeParametro = "@DataFinal", ValorParametro = reembolsoDespesaDTO.DtHrCadReembolsoDespesa.ToString("yyyy-MM-dd") + " 23:59:59" });
            listParameters.Add(new ParamDTO { NomeParametro = "@CodFunc", ValorParametro = reembolsoDespesaDTO.Funcionario.CodFunc });

            reembolsoDespesaDAO = new DAO.ReembolsoDespesasDAO();
            return reembolsoDespesaDAO.RetornarCodigoDespesaQuilometragemDia(listParameters, configuracaoDTO);
        }
    }
}
