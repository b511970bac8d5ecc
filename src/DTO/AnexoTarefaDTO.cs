namespace DTO
{
    /// <summary>
    /// A task's or a reimbursement's attachment. AnexoTarefaBLL turns every public property into a
    /// parameter of the same name, so this class holds the table's columns and nothing else.
    /// </summary>
    public class AnexoTarefaDTO
    {
        public int CodAnexo { get; set; }
        public int CodTarefa { get; set; }
        public int CodReembolso { get; set; }
        public byte[] DocBin { get; set; }
    }
}
