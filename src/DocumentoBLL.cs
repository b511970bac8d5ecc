/*
 * Builds parameter lists for reimbursement attachments and hands them to DocumentoDAO, which is
 * imported from a different namespace than the other data classes. The insert sends all four
 * attachment fields unconditionally. The listing and delete methods also set Has flags on the
 * caller's ConfiguracaoDTO, so these calls change that object and its flags reflect the filters
 * built most recently.
 */
using DAO;
using Sigee.DataBase.DTO;
using Sigee.DTO;
using System.Collections.Generic;

namespace Sigee.BLL
{
    public class DocumentoBLL
    {
        public void InserirAnexoReemBolso(DocumentoDTO documentoDTO, ConfiguracaoDTO configuracaoDTO)
        {
            // The reimbursement code, name, URL and binary content are all sent even when empty or
            // zero; none of them is checked here.
            List<ParamDTO> listParam = new List<ParamDTO>()
            {
                new ParamDTO()
                {
                    NomeParametro = "@CodReembolso",
                    ValorParametro = documentoDTO.CodReembolso
                },
                new ParamDTO()
                {
                    NomeParametro = "@NomeAnexo",
                    ValorParametro = documentoDTO.NomeAnexo
                },
                new ParamDTO()
                {
                    NomeParametro = "@UrlAnexo",
                    ValorParametro = documentoDTO.UrlAnexo
                },
                new ParamDTO()
                {
                    NomeParametro = "@AnexoBin",
                    ValorParametro = documentoDTO.AnexoBin
                }
            };

            DocumentoDAO documentoDAO = new DocumentoDAO();
            documentoDAO.InserirDocumentoReembolso(listParam, configuracaoDTO);
        }

        /// <summary>
        /// Each filter raises its flag on the caller's configuration object, which is how the data
        /// layer learns which parameters are present. An absent filter clears its flag.
        /// </summary>
        public List<DocumentoDTO> RetornarAnexosReembolso(DocumentoDTO documentoDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParam = new List<ParamDTO>();

            // Example: CodReembolso 5 with AnexoReembolso 0 produces one parameter,
            // @CodReembolso=5, with HasCodReembolso set true and HasCodTipoDespesa set false.
            if (documentoDTO.CodReembolso != 0)
            {
                configuracaoDTO.HasCodReembolso = true;
                listParam.Add(new ParamDTO()
                {
                    NomeParametro = "@CodReembolso",
                    ValorParametro = documentoDTO.CodReembolso
                });
            }
            else
            {
                configuracaoDTO.HasCodReembolso = false;
            }

            // The attachment filter is signalled through HasCodTipoDespesa, as the flag name
            // stands.
            if (documentoDTO.AnexoReembolso != 0)
            {
                configuracaoDTO.HasCodTipoDespesa = true;
                listParam.Add(new ParamDTO()
                {
                    NomeParametro = "@AnexoReembolso",
                    ValorParametro = documentoDTO.AnexoReembolso
                });
            }
            else
            {
                configuracaoDTO.HasCodTipoDespesa = false;
            }

            DocumentoDAO documentoDAO = new DocumentoDAO();
            List<DocumentoDTO> listDocumentoDTO = documentoDAO.RetornarAnexosReembolso(listParam, configuracaoDTO);

            return listDocumentoDTO;
        }

        public void DeletarAnexoReembolso(DocumentoDTO documentoDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParam = new List<ParamDTO>();

            // Only the true side of the flag is set here. When AnexoReembolso is zero, no
            // parameter is added and HasCodTipoDespesa keeps the value the configuration already
            // had, for example from an earlier RetornarAnexosReembolso call.
            if (documentoDTO.AnexoReembolso != 0)
            {
                configuracaoDTO.HasCodTipoDespesa = true;
                listParam.Add(new ParamDTO()
                {
                    NomeParametro = "@AnexoReembolso",
                    ValorParametro = documentoDTO.AnexoReembolso
                });
            }

            DocumentoDAO documentoDAO = new DocumentoDAO();
            documentoDAO.DeletarAnexoReembolso(listParam, configuracaoDTO);
        }
    }
}
