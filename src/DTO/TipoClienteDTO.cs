/*
 * A client category owned by one company, with an active flag and creation time.
 */
using System;

namespace Sigee.DTO
{
    public class TipoClienteDTO
    {
        public int CodTipoCliente { get; set; }
        public string NomeTipoCliente { get; set; }
        public int FlagAtivoTipoCliente { get; set; }
        public DateTime DtHrCadTipoCliente { get; set; }
        public int CodEmpr { get; set; }
    }
}
