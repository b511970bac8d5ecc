/*
 * One mileage reimbursement of an employee for a task and client, with a status code;
 * Banco.Preencher fills Funcionario from the same row.
 */
using System;

namespace Sigee.DTO
{
    public class ReembolsoDTO
    {
        public int CodReembolso { get; set; }
        public int CodTarefa { get; set; }
        public int CodCliente { get; set; }
        public double Kilometragem { get; set; }
        public int Situacao { get; set; }
        public DateTime DtHrCadReembolso { get; set; }
        public int CodEmpr { get; set; }
        public int CodFunc { get; set; }
        public FuncionarioDTO Funcionario { get; set; }
    }
}
