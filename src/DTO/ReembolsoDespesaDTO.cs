/*
 * One expense line of a reimbursement, with its amount, kilometres, authorisation and payment
 * flags and a text log of actions; Banco.Preencher fills Funcionario from the same row.
 */
using System;

namespace Sigee.DTO
{
    public class ReembolsoDespesaDTO
    {
        public int CodReembolsoDespesa { get; set; }
        public int CodReembolso { get; set; }
        public int CodDespesa { get; set; }
        public DateTime DtHrCadReembolsoDespesa { get; set; }
        public double ValorDespesa { get; set; }
        public int CodEmpr { get; set; }
        public string Observacao { get; set; }
        public int FlagAutorizado { get; set; }
        public double QtdKm { get; set; }
        public int Pago { get; set; }
        public string LogAcoes { get; set; }
        public FuncionarioDTO Funcionario { get; set; }
    }
}
