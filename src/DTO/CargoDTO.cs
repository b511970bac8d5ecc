/*
 * Carries the values of one role, as columns of the cargo table that the role statements name
 * alike.
 */
using System;

namespace Sigee.DTO
{
    public class CargoDTO
    {
        public int CodCargo { get; set; }
        public string NomeCargo { get; set; }
        public DateTime DtHrCadCargo { get; set; }
        public int CargoAtivo { get; set; }
        public int PossuiSupervisor { get; set; }
        public int CodEmpr { get; set; }
    }
}
