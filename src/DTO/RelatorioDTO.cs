/*
 * The filters of a report: a company, a date range, and an employee, client and task to narrow it.
 */
using System;

namespace Sigee.DTO
{
    public class RelatorioDTO
    {
        public int CodEmpr { get; set; }
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
        public FuncionarioDTO Funcionario { get; set; }
        public ClienteDTO Cliente { get; set; }
        public TarefaDTO Tarefa { get; set; }
    }
}
