/*
 * An access profile that users reference by CodPerfil; it carries no company code.
 */
using System;

namespace Sigee.DTO
{
    public class PerfilDTO
    {
        public int CodPerfil { get; set; }
        public string NomPerfil { get; set; }
        public int FlagAtivoPerfil { get; set; }
        public DateTime DtHrCadPerfil { get; set; }
    }
}
