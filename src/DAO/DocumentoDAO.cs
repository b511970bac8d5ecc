/*
 * Inserts, lists and deletes rows of the anexoreembolso table through Banco. Flags of
 * ConfiguracaoDTO decide which conditions reach the filter: HasCodReembolso for the reimbursement
 * and HasCodTipoDespesa for the attachment's own code.
 */
using Sigee.DataBase;
using Sigee.DataBase.DTO;
using Sigee.DTO;
using System.Collections.Generic;

namespace DAO
{
    /// <summary>
    /// Reimbursement attachments; an attachment's own code travels as @AnexoReembolso under the
    /// HasCodTipoDespesa flag that DocumentoBLL raises for it.
    /// </summary>
    public class DocumentoDAO
    {
        public void InserirDocumentoReembolso(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            Banco.Executar("INSERT INTO anexoreembolso SET CodReembolso = @CodReembolso, NomeAnexo = @NomeAnexo, UrlAnexo = @UrlAnexo, "
                + "AnexoBin = @AnexoBin", parametros, configuracaoDTO);
        }

        public List<DocumentoDTO> RetornarAnexosReembolso(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            // The alias renames CodAnexoReembolso to AnexoReembolso, the same name the condition's
            // parameter uses, while ORDER BY still names the table column.
            string sql = "SELECT CodAnexoReembolso AS AnexoReembolso, CodReembolso, NomeAnexo, UrlAnexo, AnexoBin FROM anexoreembolso"
                + Banco.Onde(parametros, configuracaoDTO.HasCodReembolso ? "CodReembolso = @CodReembolso" : null,
                    configuracaoDTO.HasCodTipoDespesa ? "CodAnexoReembolso = @AnexoReembolso" : null);
            return Banco.Listar<DocumentoDTO>(sql + " ORDER BY CodAnexoReembolso", parametros, configuracaoDTO);
        }

        public void DeletarAnexoReembolso(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            // Only the attachment-code condition is ever passed here; with HasCodTipoDespesa off,
            // the call gets null as its single condition.
            Banco.Excluir("anexoreembolso", parametros, configuracaoDTO,
                configuracaoDTO.HasCodTipoDespesa ? "CodAnexoReembolso = @AnexoReembolso" : null);
        }
    }
}
