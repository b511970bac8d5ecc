/*
 * Turns task data into lists of named ParamDTO entries and passes each list, with the shared
 * ConfiguracaoDTO, to a TarefaDAO method that does the database work. Insert and update send every
 * task field on every call, and their three date fields go through UtilsBd first. The query and
 * delete methods add a parameter only when its value is set: a nonzero code or a date other than
 * DateTime.MinValue. Alongside those parameters they set Has* flags on configuracaoDTO, so the
 * flags and the list reach the DAO together. Each flag stays on the ConfiguracaoDTO object after
 * the call, so a reused object carries flags set by earlier calls.
 */
using Sigee.DataBase.DTO;
using Sigee.DAO;
using Sigee.DTO;
using System.Collections.Generic;
using Sigee.Utilitarios;

namespace Sigee.BLL
{
    /// <summary>
    /// Holds no fields, so every method builds its own parameter list and its own TarefaDAO.
    /// </summary>
    public class TarefaBLL
    {
        //Método para inserir tarefa
        public void InserirTarefa(TarefaDTO tarefaDTO, ConfiguracaoDTO configuracaoDTO)
        {
            //var da lista de parâmetros
            List<ParamDTO> listParam = new List<ParamDTO>();

            //var de conversão de datas
            UtilsBd utilsBd = new UtilsBd();

            //adicionando os parâmetros e valores
            listParam.Add(new ParamDTO()
            {
                ValorParametro = tarefaDTO.DescricaoTarefa,
                NomeParametro = "@DescricaoTarefa"
            });

            listParam.Add(new ParamDTO()
            {
                ValorParametro = tarefaDTO.CodCli,
                NomeParametro = "@CodCli"
            });

            listParam.Add(new ParamDTO()
            {
                ValorParametro = tarefaDTO.FlagFinalizadaTarefa,
                NomeParametro = "@FlagFinalizadaTarefa"
            });

            // Each of the three task dates passes through the same UtilsBd instance before use, so
            // the DAO receives the converted values rather than the DateTime objects.
            listParam.Add(new ParamDTO()
            {
                ValorParametro = utilsBd.ConverterParaFormatoDataBanco(tarefaDTO.DtHrCadTarefa),
                NomeParametro = "@DtHrCadTarefa"
            });

            listParam.Add(new ParamDTO()
            {
                ValorParametro = utilsBd.ConverterParaFormatoDataBanco(tarefaDTO.DtHrCheckIn),
                NomeParametro = "@DtHrCheckIn"
            });

            listParam.Add(new ParamDTO()
            {
                ValorParametro = utilsBd.ConverterParaFormatoDataBanco(tarefaDTO.DtHrCheckOut),
                NomeParametro = "@DtHrCheckOut"
            });

            listParam.Add(new ParamDTO()
            {
                ValorParametro = tarefaDTO.DescricaoServico,
                NomeParametro = "@DescricaoServico"
            });

            listParam.Add(new ParamDTO()
            {
                ValorParametro = tarefaDTO.CodFunc,
                NomeParametro = "@CodFunc"
            });

            listParam.Add(new ParamDTO()
            {
                ValorParametro = tarefaDTO.Observacoes,
                NomeParametro = "@Observacoes"
            });

            // Insert sends @CodEmpr but no @CodTarefa, unlike update.
            listParam.Add(new ParamDTO()
            {
                ValorParametro = tarefaDTO.CodEmpr,
                NomeParametro = "@CodEmpr"
            });

            //instanciando o DAO
            TarefaDAO tarefaDAO = new TarefaDAO();

            // Any error reporting depends on what the DAO does with configuracaoDTO, since this
            // method returns nothing.
            tarefaDAO.InserirTarefa(listParam, configuracaoDTO);
        }

        //Método para buscar todas as tarefas da base de dados
        public List<TarefaDTO> RetornarTodasTarefas(TarefaDTO tarefaDTO, ConfiguracaoDTO configuracaoDTO)
        {
            //var da lista de parâmetros
            List<ParamDTO> listParam = new List<ParamDTO>();

            // A code of zero means "not informed". No @CodEmpr parameter is added, and HasCodEmpr
            // is left as it was, because there is no else branch that sets it to false.
            if (tarefaDTO.CodEmpr != 0)
            {
                configuracaoDTO.HasCodEmpr = true;

                listParam.Add(new ParamDTO()
                {
                    ValorParametro = tarefaDTO.CodEmpr,
                    NomeParametro = "@CodEmpr"
                });
            }
            // Unlike HasCodEmpr, HasCodTarefa is set on both branches. After this call it reflects
            // only this request.
            if (tarefaDTO.CodTarefa != 0)
            {
                configuracaoDTO.HasCodTarefa = true;
                listParam.Add(new ParamDTO()
                {
                    ValorParametro = tarefaDTO.CodTarefa,
                    NomeParametro = "@CodTarefa"
                });
            }
            else
            {
                configuracaoDTO.HasCodTarefa = false;
            }
            // HasCodFunc is set on both branches too, for the same reason.
            if (tarefaDTO.CodFunc != 0)
            {
                configuracaoDTO.HasCodFunc = true;
                listParam.Add(new ParamDTO()
                {
                    ValorParametro = tarefaDTO.CodFunc,
                    NomeParametro = "@CodFunc"
                });
            }
            else
            {
                configuracaoDTO.HasCodFunc = false;
            }

            // Only the calendar day of DtHrCadTarefa is used, because "yyyy-MM-dd" drops the time.
            // Any time on day D becomes @DataInicial "D 00:00:00" and @DataFinal "D 23:59:59",
            // covering that whole day.
            if (tarefaDTO.DtHrCadTarefa != System.DateTime.MinValue)
            {
                listParam.Add(new ParamDTO()
                {
                    ValorParametro = tarefaDTO.DtHrCadTarefa.ToString("yyyy-MM-dd") + " 00:00:00",
                    NomeParametro = "@DataInicial"
                });
                listParam.Add(new ParamDTO()
                {
                    ValorParametro = tarefaDTO.DtHrCadTarefa.ToString("yyyy-MM-dd") + " 23:59:59",
                    NomeParametro = "@DataFinal"
                });

                // Both date parameters are added together, so this single flag covers the pair.
                configuracaoDTO.HasDtHrCadTarefa = true;
            }
            else
            {
                configuracaoDTO.HasDtHrCadTarefa = false;
            }

            //instanciando o DAO
            TarefaDAO tarefaDAO = new TarefaDAO();

            // The list may be empty when no filter is informed. The DAO then relies on the flags
            // to know which parameters exist.
            return tarefaDAO.SelecionarTodasTarefas(listParam, configuracaoDTO);

        }

        //Método para deletar tarefa
        public void DeletarTarefa(TarefaDTO tarefaDTO, ConfiguracaoDTO configuracaoDTO)
        {
            //Var da lista de parâmetros
            List<ParamDTO> listParam = new List<ParamDTO>();

            // Both flags here are only ever set to true. With both codes zero, the list is empty
            // and the flags keep whatever values the ConfiguracaoDTO already held.
            if (tarefaDTO.CodEmpr != 0)
            {
                //Define o hasCodEmpr no configDTO para true
                configuracaoDTO.HasCodEmpr = true;

                //Insere o parâmetro na lista CodEmpr
                listParam.Add(new ParamDTO()
                {
                    ValorParametro = tarefaDTO.CodEmpr,
                    NomeParametro = "@CodEmpr"
                });
            }
            if (tarefaDTO.CodTarefa != 0)
            {
                //Define o hasCodTarefa no configDTO para true
                configuracaoDTO.HasCodTarefa = true;

                //Insere o parâmetro CodTarefa na lista
                listParam.Add(new ParamDTO()
                {
                    ValorParametro = tarefaDTO.CodTarefa,
                    NomeParametro = "@CodTarefa"
                });
            }

            //instanciando o DAO
            TarefaDAO tarefaDAO = new TarefaDAO();

            // Which rows are removed depends on the parameters and flags passed here.
            tarefaDAO.DeletarTarefa(listParam, configuracaoDTO);
        }

        //Método para atualizar tarefa
        public void AtualizarTarefa(TarefaDTO tarefaDTO, ConfiguracaoDTO configuracaoDTO)
        {
            //var da lista de parâmetros
            List<ParamDTO> listParam = new List<ParamDTO>();

            //var de conversão de datas
            UtilsBd utilsBd = new UtilsBd();

            //adicionando os parâmetros e valores
            listParam.Add(new ParamDTO()
            {
                ValorParametro = tarefaDTO.DescricaoTarefa,
                NomeParametro = "@DescricaoTarefa"
            });

            listParam.Add(new ParamDTO()
            {
                ValorParametro = tarefaDTO.CodCli,
                NomeParametro = "@CodCli"
            });

            listParam.Add(new ParamDTO()
            {
                ValorParametro = tarefaDTO.FlagFinalizadaTarefa,
                NomeParametro = "@FlagFinalizadaTarefa"
            });

            listParam.Add(new ParamDTO()
            {
                ValorParametro = utilsBd.ConverterParaFormatoDataBanco(tarefaDTO.DtHrCadTarefa),
                NomeParametro = "@DtHrCadTarefa"
            });

            listParam.Add(new ParamDTO()
            {
                ValorParametro = utilsBd.ConverterParaFormatoDataBanco(tarefaDTO.DtHrCheckIn),
                NomeParametro = "@DtHrCheckIn"
            });

            listParam.Add(new ParamDTO()
            {
                ValorParametro = utilsBd.ConverterParaFormatoDataBanco(tarefaDTO.DtHrCheckOut),
                NomeParametro = "@DtHrCheckOut"
            });

            listParam.Add(new ParamDTO()
            {
                ValorParametro = tarefaDTO.DescricaoServico,
                NomeParametro = "@DescricaoServico"
            });

            listParam.Add(new ParamDTO()
            {
                ValorParametro = tarefaDTO.CodFunc,
                NomeParametro = "@CodFunc"
            });

            listParam.Add(new ParamDTO()
            {
                ValorParametro = tarefaDTO.Observacoes,
                NomeParametro = "@Observacoes"
            });

            // Update identifies the row by @CodTarefa and, unlike insert, sends no @CodEmpr, so
            // the company of a task is not among the values passed for change.
            listParam.Add(new ParamDTO()
            {
                ValorParametro = tarefaDTO.CodTarefa,
                NomeParametro = "@CodTarefa"
            });

            //instanciando o DAO
            TarefaDAO tarefaDAO = new TarefaDAO();

            // Every field is sent even if unchanged. A field left at its default in tarefaDTO is
            // passed with that default value.
            tarefaDAO.AtualizarTarefa(listParam, configuracaoDTO);
        }

        //Método para retornar tarefas de um gestor/supervisor pelo código do perfil
        public List<TarefaDTO> RetornarTarefasPorCodigoPerfil(FuncionarioDTO funcionarioDTO, ConfiguracaoDTO configuracaoDTO)
        {
            //Var da lista de parâmetros
            List<ParamDTO> listParam = new List<ParamDTO>();

            //adicionando os parâmetros e valores
            listParam.Add(new ParamDTO()
            {
                ValorParametro = funcionarioDTO.CodEmpr,
                NomeParametro = "@CodEmpr"
            });

            // The chain Usuario.Perfil must be non-null, or this line throws
            // NullReferenceException before the DAO is reached.
            listParam.Add(new ParamDTO()
            {
                ValorParametro = funcionarioDTO.Usuario.Perfil.CodPerfil,
                NomeParametro = "@CodPerfil"
            });

            //instanciando o DAO
            TarefaDAO tarefaDAO = new TarefaDAO();

            //retornar as tarefas pelo DAO
            return tarefaDAO.RetornarTarefasPorPerfil(listParam, configuracaoDTO);
        }

        /// <summary>
        /// The employee codes come from configuracaoDTO.ListCodFunc, not from a parameter. That
        /// list must be filled, and not null, before this call.
        /// </summary>
        public List<TarefaDTO> RetornarTarefasFuncionarioPorGestor(int codEmpr, ConfiguracaoDTO configuracaoDTO)
        {
            //Var da lista de parâmetros
            List<ParamDTO> listParam = new List<ParamDTO>();

            // @CodEmpr is always the first entry, ahead of the numbered employee parameters.
            listParam.Add(new ParamDTO()
            {
                ValorParametro = codEmpr,
                NomeParametro = "@CodEmpr"
            });

            //adicionando um parâmetro para cada funcionário da lista
            for (int i = 0; i < configuracaoDTO.ListCodFunc.Count; i++)
            {
                //parametro do funcionário do query
                listParam.Add(new ParamDTO()
                {
                    NomeParametro = "@CodFunc" + i,
                    ValorParametro = configuracaoDTO.ListCodFunc[i]
                });
            }

            //instanciando o DAO
            TarefaDAO tarefaDAO = new TarefaDAO();

            // For ListCodFunc [7, 12], the list holds @CodEmpr, then @CodFunc0 = 7 and @CodFunc1 =
            // 12, names built from the loop index. For an empty ListCodFunc, only @CodEmpr is
            // sent, and the DAO must accept a list with that single entry.
            return tarefaDAO.ListarTarefasPorGestor(listParam, configuracaoDTO);
        }
    }
}
