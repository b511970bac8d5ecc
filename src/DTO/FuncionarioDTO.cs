/*
 * Holds one employee, its manager's code and its company; when Banco.Preencher maps a joined row,
 * it fills Cargo, Usuario and Usuario.CodEmpr from that same row.
 */
using System;

namespace Sigee.DTO
{
    public class FuncionarioDTO
    {
        public int CodFunc { get; set; }
        public string NomeFunc { get; set; }
        public string Tel1Func { get; set; }
        public string CpfFunc { get; set; }
        public int CodGestorFunc { get; set; }
        public int FlagAtivoFunc { get; set; }
        public DateTime DtHrCadFunc { get; set; }
        public int CodEmpr { get; set; }
        public CargoDTO Cargo { get; set; }
        public UsuarioDTO Usuario { get; set; }
    }
}
