/*
 * Holds SMTP settings and the parts of one message; EmpresaTestes writes a company's server, port,
 * SSL flag and login here and expects them back unchanged.
 */
using System.Collections.Generic;

namespace Sigee.DTO
{
    public class EmailDTO
    {
        public string ServidorSmtp { get; set; }
        public int Porta { get; set; }
        public bool HabilitaSsl { get; set; }
        public string UsuarioAutenticacao { get; set; }
        public string SenhaAutenticacao { get; set; }
        public string Destinararios { get; set; }
        public string Cc { get; set; }
        public string Assunto { get; set; }
        public bool EmailHtml { get; set; }
        public string CorpoEmail { get; set; }
        public List<string> Anexos { get; set; }
    }
}
