/*
 * Carries one attachment of a reimbursement: its name, URL and raw bytes.
 */
namespace Sigee.DTO
{
    public class DocumentoDTO
    {
        public int AnexoReembolso { get; set; }
        public int CodReembolso { get; set; }
        public string NomeAnexo { get; set; }
        public string UrlAnexo { get; set; }
        public byte[] AnexoBin { get; set; }
    }
}
