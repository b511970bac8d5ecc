/*
 * An expense category owned by one company, with an active flag and creation time.
 */
using System;

namespace Sigee.DTO
{
    public class TipoDespesaDTO
    {
        public int CodTipoDespesa { get; set; }
        public string NomeDespesa { get; set; }
        public int FlagAtivoTipoDespesa { get; set; }
        public DateTime DtHrCadTipoDespesa { get; set; }
        public int CodEmpr { get; set; }
    }
}
