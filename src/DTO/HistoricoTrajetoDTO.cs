/*
 * One recorded position of a company's user at a given moment.
 */
using System;

namespace Sigee.DTO
{
    public class HistoricoTrajetoDTO
    {
        public int CodEmpr { get; set; }
        public int CodUsu { get; set; }
        public DateTime DtHrHistorico { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
