using System;
using System.Text;
using Sigee.DTO;
using Sigee.DataBase.DTO;
using Sigee.Utilitarios;
using System.Data;
using Sigee.DAO;
using System.Collections.Generic;
using System.Web;

namespace Sigee.BLL
{
    /// <summary>
    /// Builds the HTML report tables for expense reimbursements and tasks. An empty result leaves
    /// an empty string and writes a message to configuracaoDTO.Erro, so callers must check Erro and
    /// must not treat the empty return as a table.
    /// </summary>
    public class RelatorioBLL
    {
        /// <summary>
        /// The field is reassigned by each report method, so one instance shared across concurrent
        /// requests would let those calls overwrite each other's DAO.
        /// </summary>
        RelatorioDAO relatorioDAO;

        //Método para retornar o relatório de reembolso
        public string RetornarRelatorioReembolso(ConfiguracaoDTO configuracaoDTO)
        {
            //var da soma dos totais
            double totalReembolso = 0;

            //instanciando a lista de parâmetros
            List<ParamDTO> listParamDTO = new List<ParamDTO>();

            //adicionando um novo parâmetro para a consuta no banco de dados (data inicial)
            listParamDTO.Add(new ParamDTO()
            {
                NomeParametro = "@DataInicial",
                ValorParametro = configuracaoDTO.Relatorio.DataInicial.ToString("yyyy-MM-dd") + " 00:00:00"
            });

            //adicionando um novo parâmetro para a consuta no banco de dados (data final)
            listParamDTO.Add(new ParamDTO()
            {
                NomeParametro = "@DataFinal",
                ValorParametro = configuracaoDTO.Relatorio.DataFinal.ToString("yyyy-MM-dd") + " 23:59:59"
            });

            //Verificando se a empresa foi informada
            if (configuracaoDTO.Relatorio.CodEmpr != 0)
            {
                //adicionando um novo parâmetro para a consuta no banco de dados (código da empresa)
                listParamDTO.Add(new ParamDTO()
                {
                    NomeParametro = "@CodEmpr",
                    ValorParametro = configuracaoDTO.Relatorio.CodEmpr
                });
            }

            //Verificando se o funcionario foi informado
            if (configuracaoDTO.Relatorio.Funcionario.CodFunc != 0)
            {
                //adicionando um novo parâmetro para a consuta no banco de dados (código do funcionario)
                listParamDTO.Add(new ParamDTO()
                {
                    NomeParametro = "@CodFunc",
                    ValorParametro = configuracaoDTO.Relatorio.Funcionario.CodFunc
                });
            }

            // The parameter list is passed as built: the dates are always present, while @CodEmpr
            // and @CodFunc are present only when their codes are non-zero. Zero therefore means
            // "all companies" or "all employees".
            relatorioDAO = new RelatorioDAO();
            //buscando os dados na base de dados
            DataTable dataTableRelatorioReembolso = relatorioDAO.RetornarReembolsos(listParamDTO, configuracaoDTO);

            //Verificando se retornou algum dado
            if (dataTableRelatorioReembolso.Rows.Count > 0)
            {
                //criar um objeto Stringbuilder para concatenar o modelo da tabela do relatório
                StringBuilder strModelo = new StringBuilder();

                //abre a tabela
                strModelo.Append("<table class=\"table table-striped table-hover\">");

                //abre o cabeçalho
                strModelo.Append("<thead>");

                //adicionando as colunas
                strModelo.Append("<th>Nome do Funcionário</th>");
                // The header cells must stay in the same order as the cells appended per row
                // below. The total row spans four columns so that the total lands under the fifth
                // column, Valor.
                strModelo.Append("<th>Data de Lançamento</th>");
                strModelo.Append("<th>Despesa</th>");
                strModelo.Append("<th>Status</th>");
                strModelo.Append("<th>Valor</th>");

                //fecha o cabeçalho
                strModelo.Append("</thead>");


                //abre o corpo da tabela
                strModelo.Append("<tbody>");

                //looping do datatable de reembolso para inserir os dados gerados pelo banco de dados no modelo do relatório
                foreach (DataRow dataRow in dataTableRelatorioReembolso.Rows)
                {
                    //inicio linha
                    strModelo.Append("<tr>");

                    //concatenar os códigos
                    strModelo.Append("<td>" + HttpUtility.HtmlEncode(dataRow["CodFunc"].ToString()) + "-" + HttpUtility.HtmlEncode(dataRow["NomeFunc"].ToString()) + "</td>");

                    //converter a data para string
                    strModelo.Append("<td>" + Convert.ToDateTime(dataRow["DtHrCadReembolsoDespesa"].ToString()).ToString("dd/MM/yyyy"));

                    //concatenando o nome da despesa
                    strModelo.Append("<td>" + HttpUtility.HtmlEncode(dataRow["NomeDespesa"].ToString()) + "</td>");

                    //concatenando o nome do status do reembolso
                    strModelo.Append("<td>" + (dataRow["FlagAutorizado"].ToString().Equals("0") ? "Não Autorizado" : "Autorizado") + "</td>");

                    //verificar se a coluna de valores não esta nula
                    double valorDespesa = !dataRow["ValorDespesa"].Equals(DBNull.Value) ? Convert.ToDouble(dataRow["ValorDespesa"]) : 0;

                    //concatenando o valor da despesa
                    strModelo.Append("<td>" + valorDespesa.ToString("c"));

                    strModelo.Append("</tr>");

                    totalReembolso += valorDespesa;
                }

                //concatenar o nome e o total do relatório
                strModelo.Append("<tr><td style=\"text-align: right\" colspan=\"4\"><strong>Total</strong></td><td>" + totalReembolso.ToString("c") + "</td></tr>");

                //fecha o corpo da tabela
                strModelo.Append("</tbody>");

                //fecha a tabela
                strModelo.Append("</table>");

                //retornar a string concatenada para ser usado na página .aspx
                return strModelo.ToString();
            }

            else { configuracaoDTO.Erro = "Não há dados para essa consulta."; return ""; }
        }

        //Método para retornar o relatório de tarefa
        public string RetornarRelatorioTarefas(ConfiguracaoDTO configuracaoDTO)
        {
            //instanciando a lista de parâmetros
            List<ParamDTO> listParamDTO = new List<ParamDTO>();

            //adicionando um novo parâmetro para a consuta no banco de dados (data inicial)
            listParamDTO.Add(new ParamDTO()
            {
                NomeParametro = "@DataInicial",
                ValorParametro = configuracaoDTO.Relatorio.DataInicial.ToString("yyyy-MM-dd") + " 00:00:00"
            });

            //adicionando um novo parâmetro para a consuta no banco de dados (data final)
            listParamDTO.Add(new ParamDTO()
            {
                NomeParametro = "@DataFinal",
                ValorParametro = configuracaoDTO.Relatorio.DataFinal.ToString("yyyy-MM-dd") + " 23:59:59"
            });

            //Verificando se a empresa foi informada
            if (configuracaoDTO.Relatorio.CodEmpr != 0)
            {
                //adicionando um novo parâmetro para a consuta no banco de dados (código da empresa)
                listParamDTO.Add(new ParamDTO()
                {
                    NomeParametro = "@CodEmpr",
                    ValorParametro = configuracaoDTO.Relatorio.CodEmpr
                });
            }

            //Verificando se o funcionario foi informado
            if (configuracaoDTO.Relatorio.Funcionario.CodFunc != 0)
            {
                //adicionando um novo parâmetro para a consuta no banco de dados (código do funcionario)
                listParamDTO.Add(new ParamDTO()
                {
                    NomeParametro = "@CodFunc",
                    ValorParametro = configuracaoDTO.Relatorio.Funcionario.CodFunc
                });
            }

            //Verificando se o cliente foi informado
            if (configuracaoDTO.Relatorio.Cliente.CodCli != 0)
            {
                //adicionando um novo parâmetro para a consuta no banco de dados (código do cliente)
                listParamDTO.Add(new ParamDTO()
                {
                    NomeParametro = "@CodCli",
                    ValorParametro = configuracaoDTO.Relatorio.Cliente.CodCli
                });
            }

            //Verificando se o status da tarefa foi informado
            if (!configuracaoDTO.Relatorio.Tarefa.FlagFinalizadaTarefa.Equals(-1))
            {
                //adicionando um novo parâmetro para a consuta no banco de dados (status da tarefa)
                listParamDTO.Add(new ParamDTO()
                {
                    NomeParametro = "@FlagFinalizadaTarefa",
                    ValorParametro = configuracaoDTO.Relatorio.Tarefa.FlagFinalizadaTarefa
                });
            }

            // Besides the filters used by the reimbursement report, this report adds @CodCli when
            // it is non-zero. It adds @FlagFinalizadaTarefa unless the flag is -1, so -1 means
            // "any status", and 0 and 1 are real filters.
            relatorioDAO = new RelatorioDAO();

            //buscando os dados na base de dados
            DataTable dataTableRelatorioTarefas = relatorioDAO.RetornarTarefas(listParamDTO, configuracaoDTO);

            //Verificando se retornou algum dado
            if (dataTableRelatorioTarefas.Rows.Count > 0)
            {
                //criar um objeto Stringbuilder para concatenar o modelo da tabela do relatório
                StringBuilder strModelo = new StringBuilder();

                //abre a tabela
                strModelo.Append("<table class=\"table table-striped table-hover\">");

                //abre o cabeçalho
                strModelo.Append("<thead>");

                //adicionando as colunas
                strModelo.Append("<th>Tarefa</th>");
                // The ten header cells must match the ten cells appended per row, in this order.
                strModelo.Append("<th>Descrição</th>");
                strModelo.Append("<th>Status</th>");
                strModelo.Append("<th>Funcionário</th>");
                strModelo.Append("<th>Data de Lançamento</th>");
                strModelo.Append("<th>Cliente</th>");
                strModelo.Append("<th>Data/Hora Check-In</th>");
                strModelo.Append("<th>Data/Hora Check-Out</th>");
                strModelo.Append("<th>Duração</th>");
                strModelo.Append("<th>Distância (Metros)</th>");

                //fecha o cabeçalho
                strModelo.Append("</thead>");


                //abre o corpo da tabela
                strModelo.Append("<tbody>");

                //looping do datatable de tarefa para inserir os dados gerados pelo banco de dados no modelo do relatório
                foreach (DataRow dataRow in dataTableRelatorioTarefas.Rows)
                {
                    //inicio linha
                    strModelo.Append("<tr>");

                    //concatenar o link da tarefa
                    //Verificar o endereço se é local
                    if (HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"].Equals("::1"))
                        strModelo.Append("<td><a href=\"../Tarefa_Action.aspx?id=" + dataRow["CodTarefa"].ToString() + "\" target=\"_blank\">" + dataRow["CodTarefa"].ToString().PadLeft(6, '0') + "</a></td>");
                    else
                        strModelo.Append("<td><a href=\"/Sigee/Tarefa_Action.aspx?id=" + dataRow["CodTarefa"].ToString() + "\" target=\"_blank\">" + dataRow["CodTarefa"].ToString().PadLeft(6, '0') + "</a></td>");

                    //concatenando a descrição da tarefa
                    strModelo.Append("<td>" + HttpUtility.HtmlEncode(dataRow["DescricaoTarefa"].ToString()) + "</td>");

                    //concatenando o status da tarefa
                    strModelo.Append("<td>" + RetornarNomeStatusTarefa(dataRow["FlagFinalizadaTarefa"].ToString()) + "</td>");

                    //concatenar o nome do funcionario
                    strModelo.Append("<td>" + HttpUtility.HtmlEncode(dataRow["NomeFunc"].ToString()) + "</td>");


                    //converter a data para string
                    strModelo.Append("<td>" + Convert.ToDateTime(dataRow["DtHrCadTarefa"].ToString()) + "</td>");

                    //concatenando o nome do cliente vinculado
                    strModelo.Append("<td>" + HttpUtility.HtmlEncode(dataRow["NReduzCli"].ToString()) + "</td>");

                    //concatenando a data/hora do check-in
                    strModelo.Append("<td>" + VerificarData(dataRow["DtHrCheckIn"].ToString()) + "</td>");

                    //concatenando a data/hora do check-out
                    strModelo.Append("<td>" + VerificarData(dataRow["DtHrCheckOut"].ToString()) + "</td>");

                    //concatenando a duração
                    strModelo.Append("<td>" + RetornarTempoDuracao(dataRow["DtHrCheckIn"].ToString(), dataRow["DtHrCheckOut"].ToString()) + "</td>");

                    //concatenando a distância
                    strModelo.Append("<td>" + (!dataRow["Distancia"].Equals(DBNull.Value) ? Convert.ToDouble(dataRow["Distancia"]) : 0).ToString("n0") + "</td>");

                    // A check-in time, check-out time and duration are written per row. Empty
                    // dates or DateTime.MinValue dates show " - " for the times and "Indefinido"
                    // for the duration.
                    strModelo.Append("</tr>");
                }

                //fecha o corpo da tabela
                strModelo.Append("</tbody>");

                //fecha a tabela
                strModelo.Append("</table>");

                //retornar a string concatenada para ser usado na página .aspx
                return strModelo.ToString();
            }
            else { configuracaoDTO.Erro = "Não há dados para essa consulta."; return ""; }
        }

        //Método para retornar o nome do status da tarefa
        private string RetornarNomeStatusTarefa(string status)
        {
            // The flag arrives as the cell's string form, so only the exact texts "1" and "0"
            // match. Any other value, including DBNull, which becomes "", yields an empty cell.
            switch (status)
            {
                case "1":
                    return "Finalizada";
                case "0":
                    return "Aberta";
            }
            return "";
        }

        // Método para verificar se a data está vazia ou é Date.Min
        private string VerificarData(string data)
        {
            // An empty cell, DBNull included, or the text that DateTime.MinValue produces under
            // the current culture, is shown as " - ". Any other text must parse as a date, or
            // Convert.ToDateTime throws.
            return (data.Equals("") || data.Equals(DateTime.MinValue.ToString())) ? " - " : Convert.ToDateTime(data).ToString("dd/MM/yyyy HH:mm:ss");
        }

        //Método para retornar o tempo de duração do check-in e do check-out de uma tarefa
        private string RetornarTempoDuracao(string dataHoraCheckIn, string dataHoraCheckout)
        {
            //Convertendo string para datetime
            DateTime checkIn, checkOut;

            //Verificar se a data do check-in e check-out não é nula
            if (!VerificarData(dataHoraCheckIn).Equals(" - ") && !VerificarData(dataHoraCheckout).Equals(" - "))
            {
                //Verifica se as conversões passaram
                if (DateTime.TryParse(dataHoraCheckIn, out checkIn) && DateTime.TryParse(dataHoraCheckout, out checkOut))
                    //retorna o tempo de duração
                    return checkOut.Subtract(checkIn).ToString();
                else
                    return "Indefinido";
            }
            else
                return "Indefinido";
        }
    }
}
