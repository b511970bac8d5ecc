using MySqlConnector;
using Sigee.DataBase.DTO;
using Sigee.DTO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace Sigee.DataBase
{
    /// <summary>
    /// The piece every DAO runs its SQL through: it opens the MariaDB connection given by the
    /// CONEXAO_BANCO environment variable, binds the ParamDTO list as command parameters and
    /// executes or fills. A database failure is not thrown: its message goes to
    /// configuracaoDTO.Erro, and a query then gives no rows.
    /// </summary>
    public static class Banco
    {
        public const string VariavelConexao = "CONEXAO_BANCO";

        public static void Executar(string sql, List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            Rodar(sql, parametros, configuracaoDTO, comando => comando.ExecuteNonQuery());
        }

        public static DataTable Consultar(string sql, List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            DataTable tabela = new DataTable();
            Rodar(sql, parametros, configuracaoDTO, comando => new MySqlDataAdapter(comando).Fill(tabela));
            return tabela;
        }

        /// <summary>
        /// Maps each row to a T through the columns named as its properties.
        /// </summary>
        public static List<T> Listar<T>(string sql, List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            return Consultar(sql, parametros, configuracaoDTO).Rows.Cast<DataRow>().Select(linha => (T)Preencher(typeof(T), linha)).ToList();
        }

        /// <summary>
        /// The first column of the first row as an int, 0 when there is no row.
        /// </summary>
        public static int Numero(string sql, List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            DataTable tabela = Consultar(sql, parametros, configuracaoDTO);
            return tabela.Rows.Count == 0 ? 0 : Convert.ToInt32(tabela.Rows[0][0]);
        }

        /// <summary>
        /// " WHERE " and the conditions whose parameters are in the list, joined by AND; "" when
        /// none applies. A null condition is one the caller's flag left out.
        /// </summary>
        public static string Onde(List<ParamDTO> parametros, params string[] condicoes)
        {
            List<string> aplicadas = condicoes.Where(condicao => condicao != null && Regex.Matches(condicao, @"@\w+").Cast<Match>()
                .All(nome => parametros.Any(p => p.NomeParametro == nome.Value))).ToList();
            return aplicadas.Count == 0 ? "" : " WHERE " + string.Join(" AND ", aplicadas);
        }

        /// <summary>
        /// Deletes from the table the rows the conditions select; with no condition that applies
        /// nothing is deleted.
        /// </summary>
        public static void Excluir(string tabela, List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO, params string[] condicoes)
        {
            string onde = Onde(parametros, condicoes);
            if (onde != "")
                Executar("DELETE FROM " + tabela + onde, parametros, configuracaoDTO);
        }

        static void Rodar(string sql, List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO, Action<MySqlCommand> acao)
        {
            try
            {
                using (MySqlConnection conexao = new MySqlConnection(Environment.GetEnvironmentVariable(VariavelConexao)))
                using (MySqlCommand comando = new MySqlCommand(sql, conexao))
                {
                    foreach (ParamDTO parametro in parametros)
                        comando.Parameters.AddWithValue(parametro.NomeParametro, parametro.ValorParametro ?? DBNull.Value);
                    conexao.Open();
                    acao(comando);
                }
            }
            catch (Exception ex)
            {
                configuracaoDTO.Erro = ex.Message;
            }
        }

        // Properties whose type is a Sigee.DTO class are filled from the same row, so a
        // FuncionarioDTO gets its Cargo and Usuario (with Perfil) from the joined columns.
        static object Preencher(Type tipo, DataRow linha)
        {
            object objeto = Activator.CreateInstance(tipo);
            foreach (var propriedade in tipo.GetProperties())
            {
                if (propriedade.PropertyType.Namespace == "Sigee.DTO")
                    propriedade.SetValue(objeto, Preencher(propriedade.PropertyType, linha));
                else if (linha.Table.Columns.Contains(propriedade.Name) && linha[propriedade.Name] != DBNull.Value)
                    propriedade.SetValue(objeto, Convert.ChangeType(linha[propriedade.Name], propriedade.PropertyType));
            }
            return objeto;
        }
    }
}
