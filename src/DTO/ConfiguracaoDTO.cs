using System.Collections.Generic;

namespace Sigee.DTO
{
    /// <summary>
    /// Travels with every call to the data layer: the Has* flags and lists tell the DAO which
    /// filters the BLL added, the Cod* fields carry keys, and Erro receives a database failure.
    /// </summary>
    public class ConfiguracaoDTO
    {
        public int TipoBanco { get; set; }
        public int TipoConexao { get; set; }
        public int CodEmpr { get; set; }
        public int CodCli { get; set; }
        public int CodFunc { get; set; }
        public int CodUsu { get; set; }
        public int CodPerfil { get; set; }
        public int CodReembolsoDespesa { get; set; }
        public string Erro { get; set; }
        public RelatorioDTO Relatorio { get; set; }
        public List<int> ListCodFunc { get; set; }
        public List<string> ListParameters { get; set; }
        public bool HasCargo { get; set; }
        public bool HasCodEmpr { get; set; }
        public bool HasCodFunc { get; set; }
        public bool HasCodGestor { get; set; }
        public bool HasCodMatriz { get; set; }
        public bool HasCodPerfil { get; set; }
        public bool HasCodReembolso { get; set; }
        public bool HasCodTarefa { get; set; }
        public bool HasCodTipoCliente { get; set; }
        public bool HasCodTipoDespesa { get; set; }
        public bool HasCodUsu { get; set; }
        public bool HasDtHrCadTarefa { get; set; }
        public bool HasFlagAtivoEmpr { get; set; }
        public bool HasManyFunc { get; set; }
        public bool HasPopulatePerfil { get; set; }
    }
}
