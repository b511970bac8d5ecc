/*
 * Holds one company's registration, address, contact details and limits; QtdUsers caps how many
 * users it may have, as EmpresaComNUsuariosRecusaOProximo shows, and CodEmprMatriz points a branch
 * at its head company.
 */
using System;

namespace Sigee.DTO
{
    public class EmpresaDTO
    {
        public int CodEmpr { get; set; }
        public string CnpjEmpr { get; set; }
        public string RazaoEmpr { get; set; }
        public string NReduzEmpr { get; set; }
        public string Tel1Empr { get; set; }
        public string LogrEndEmpr { get; set; }
        public string NumEndEmpr { get; set; }
        public string ComplEndEmpr { get; set; }
        public string BairroEndEmpr { get; set; }
        public string CidadeEndEmpr { get; set; }
        public string CodUFEmpr { get; set; }
        public string CEPEmpr { get; set; }
        public string EmailEmpr { get; set; }
        public int FlagAtivoEmpr { get; set; }
        public int CodEmprMatriz { get; set; }
        public int QtdUsers { get; set; }
        public DateTime DtHrCadEmpr { get; set; }
        public double PrecoPadraoKm { get; set; }
        /// <summary>
        /// When Banco.Preencher maps the company's row, it fills this from that same row, since
        /// EmailDTO is in Sigee.DTO.
        /// </summary>
        public EmailDTO Email { get; set; }
    }
}
