/*
 * Reads and writes the tarefa table through Banco. Insert and update share Campos, insert adding
 * CodEmpr, so an update keeps the task's company. The general listing and the delete pass each
 * condition only under its ConfiguracaoDTO flag. Two further listings select by the profile of the
 * employee's user, or by the employees named in ListCodFunc.
 */
using Sigee.DataBase;
using Sigee.DataBase.DTO;
using Sigee.DTO;
using System.Collections.Generic;
using System.Linq;

namespace Sigee.DAO
{
    public class TarefaDAO
    {
        /// <summary>
        /// CodFunc and FlagFinalizadaTarefa are in the shared list, so every update rewrites the
        /// assignee and the finished flag with whatever the parameters hold.
        /// </summary>
        const string Campos = "DescricaoTarefa = @DescricaoTarefa, CodCli = @CodCli, FlagFinalizadaTarefa = @FlagFinalizadaTarefa, "
            + "DtHrCadTarefa = @DtHrCadTarefa, DtHrCheckIn = @DtHrCheckIn, DtHrCheckOut = @DtHrCheckOut, "
            + "DescricaoServico = @DescricaoServico, CodFunc = @CodFunc, Observacoes = @Observacoes";

        public void InserirTarefa(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            Banco.Executar("INSERT INTO tarefa SET " + Campos + ", CodEmpr = @CodEmpr", parametros, configuracaoDTO);
        }

        public List<TarefaDTO> SelecionarTodasTarefas(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            string sql = "SELECT * FROM tarefa" + Banco.Onde(parametros,
                configuracaoDTO.HasCodEmpr ? "CodEmpr = @CodEmpr" : null,
                configuracaoDTO.HasCodTarefa ? "CodTarefa = @CodTarefa" : null,
                configuracaoDTO.HasCodFunc ? "CodFunc = @CodFunc" : null,
                configuracaoDTO.HasDtHrCadTarefa ? "DtHrCadTarefa BETWEEN @DataInicial AND @DataFinal" : null);
            return Banco.Listar<TarefaDTO>(sql + " ORDER BY CodTarefa", parametros, configuracaoDTO);
        }

        public void DeletarTarefa(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            // Example: with HasCodEmpr and HasCodTarefa both set, both conditions go to Excluir;
            // with neither set, only nulls are passed as conditions.
            Banco.Excluir("tarefa", parametros, configuracaoDTO,
                configuracaoDTO.HasCodEmpr ? "CodEmpr = @CodEmpr" : null,
                configuracaoDTO.HasCodTarefa ? "CodTarefa = @CodTarefa" : null);
        }

        public void AtualizarTarefa(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            Banco.Executar("UPDATE tarefa SET " + Campos + " WHERE CodTarefa = @CodTarefa", parametros, configuracaoDTO);
        }

        // The company's tasks whose employee's user has the profile.
        public List<TarefaDTO> RetornarTarefasPorPerfil(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            // The inner joins drop tasks with no matching employee, or whose employee has no
            // matching user.
            return Banco.Listar<TarefaDTO>("SELECT t.* FROM tarefa t JOIN funcionario f ON f.CodFunc = t.CodFunc "
                + "JOIN usuario u ON u.CodUsu = f.CodUsu WHERE t.CodEmpr = @CodEmpr AND u.CodPerfil = @CodPerfil ORDER BY t.CodTarefa",
                parametros, configuracaoDTO);
        }

        // The company's tasks of the employees in ListCodFunc, sent as @CodFunc0, @CodFunc1, ...
        public List<TarefaDTO> ListarTarefasPorGestor(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            // Example: three codes in ListCodFunc give CodFunc IN (@CodFunc0, @CodFunc1,
            // @CodFunc2); an empty list gives IN (NULL), which matches no task.
            IEnumerable<string> nomes = Enumerable.Range(0, configuracaoDTO.ListCodFunc.Count).Select(i => "@CodFunc" + i);
            return Banco.Listar<TarefaDTO>("SELECT * FROM tarefa WHERE CodEmpr = @CodEmpr AND CodFunc IN ("
                + string.Join(", ", nomes.DefaultIfEmpty("NULL")) + ") ORDER BY CodTarefa", parametros, configuracaoDTO);
        }
    }
}
