using Sigee.DataBase.DTO;
using Sigee.DAO;
using Sigee.DTO;
using System.Collections.Generic;
using Sigee.Utilitarios;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using System;
using System.Web;

namespace Sigee.BLL
{
    /// <summary>
    /// Builds the HTML table of contracted versus current user counts per company. On an empty
    /// result it returns a readable message instead of a table, so the caller cannot tell the two
    /// apart by emptiness.
    /// </summary>
    public class RelatorioEmpresaBLL
    {
        //Método para listar a quantidade de usuários das empresas
        public string RetornarQuantidadeUsuarioEmpresa(RelatorioDTO relatorioDTO, ConfiguracaoDTO configuracaoDTO)
        {
            //criando uma lista de parâmetros
            List<ParamDTO> listParamDTO = new List<ParamDTO>();

            // A company code of 0 means no company filter. HasCodEmpr is only ever set to true
            // here, never reset, so a ConfiguracaoDTO reused from an earlier call keeps true.
            if (relatorioDTO.CodEmpr != 0)
            {
                listParamDTO.Add(new ParamDTO()
                {
                    NomeParametro = "@CodEmpr",
                    ValorParametro = relatorioDTO.CodEmpr
                });

                // The DAO can only see that @CodEmpr is present through this flag together with
                // the list.
                configuracaoDTO.HasCodEmpr = true;
            }

            // Each date bound is optional and independent. DateTime.MinValue means "unset", so the
            // range can be open on either side.
            if (relatorioDTO.DataInicial != DateTime.MinValue)
            {
                //adicionando um novo parâmetro para a consuta no banco de dados (data inicial)
                listParamDTO.Add(new ParamDTO()
                {
                    NomeParametro = "@DataInicial",
                    ValorParametro = relatorioDTO.DataInicial.ToString("yyyy-MM-dd") + " 00:00:00"
                });
            }

            // The end date widens to the last second of the day. For example, 2020-03-10 becomes
            // "2020-03-10 23:59:59", so rows later that day are included.
            if (relatorioDTO.DataFinal != DateTime.MinValue)
            {
                //adicionando um novo parâmetro para a consuta no banco de dados (data final)
                listParamDTO.Add(new ParamDTO()
                {
                    NomeParametro = "@DataFinal",
                    ValorParametro = relatorioDTO.DataFinal.ToString("yyyy-MM-dd") + " 23:59:59"
                });
            }

            // The DAO receives a list that may hold zero to three parameters, depending on which
            // filters were set.
            RelatoriosEmpresaDAO relatoriosEmpresaDAO = new RelatoriosEmpresaDAO();

            // Column names read below, including "Qtd Atual" with a space, must match the columns
            // returned by this query.
            DataTable dataTableRelatorioEmpresa = relatoriosEmpresaDAO.RetornarQuantidadeUsuariosEmpresa(listParamDTO, configuracaoDTO);

            //Verificar se retornou algum resultado
            if (dataTableRelatorioEmpresa.Rows.Count > 0)
            {
                //criar um objeto Stringbuilder para concatenar o modelo da tabela do relatório
                StringBuilder strModelo = new StringBuilder();

                //abre a tabela
                strModelo.Append("<table class=\"table table-striped table-hover\">");

                //abre o cabeçalho
                strModelo.Append("<thead>");

                //adicionando as colunas
                strModelo.Append("<th>Código da Empresa</th>");
                // Four header columns, which must stay in step with the four cells written per
                // row.
                strModelo.Append("<th>Empresa</th>");
                // The contracted user count, read from the QtdUsers column.
                strModelo.Append("<th>Qtd. Usuarios Contratado</th>");
                // The current user count, read from the "Qtd Atual" column.
                strModelo.Append("<th>Qtd. Usuários Atual</th>");

                //fecha o cabeçalho
                strModelo.Append("</thead>");


                //abre o corpo da tabela
                strModelo.Append("<tbody>");

                //looping do datatable de empresas para inserir os dados gerados pelo banco de dados no modelo do relatório
                foreach (DataRow dataRow in dataTableRelatorioEmpresa.Rows)
                {
                    //inicio linha
                    strModelo.Append("<tr>");

                    //concatenar os códigos
                    strModelo.Append("<td>" + dataRow["CodEmpr"].ToString() + "</td>");

                    //concatenando o nome da empresa
                    strModelo.Append("<td>" + HttpUtility.HtmlEncode(dataRow["NReduzEmpr"].ToString()) + "</td>");

                    //concatenando a quantidade de usuários contratada
                    strModelo.Append("<td>" + dataRow["QtdUsers"].ToString() + "</td>");

                    //concatenando a quantidade de usuários atual
                    strModelo.Append("<td>" + dataRow["Qtd Atual"].ToString() + "</td>");

                    // The row opened with <tr> ends here with </tr>.
                    strModelo.Append("</tr>");
                }

                //fecha o corpo da tabela
                strModelo.Append("</tbody>");

                //fecha a tabela
                strModelo.Append("</table>");

                //retornar a string concatenada para ser usado na página .aspx
                return strModelo.ToString();
            }

            else
                return "Nenhum dado foi encontrado para essa consulta.";
        }
    }
}
