/*
 * One login of a company, with its password, its profile, and start and end addresses with
 * coordinates; UsuarioTestes reads SenhaUsu back exactly as written, and a password that differs
 * only in case is refused at login.
 */
using System;

namespace Sigee.DTO
{
    public class UsuarioDTO
    {
        public int CodUsu { get; set; }
        public int CodEmpr { get; set; }
        public string LoginUsu { get; set; }
        public string SenhaUsu { get; set; }
        public DateTime DtInclusaoUsu { get; set; }
        public int FlagAtivoUsu { get; set; }
        public string LogradouroIni { get; set; }
        public double LatitudeLogIni { get; set; }
        public double LongitudeLogIni { get; set; }
        public string LogradouroFim { get; set; }
        public double LatitudeLogFim { get; set; }
        public double LongitudeLogFim { get; set; }
        public PerfilDTO Perfil { get; set; }
    }
}
