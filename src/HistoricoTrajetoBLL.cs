/*
 * Turns a day taken from DtHrHistorico into start and end timestamp strings and passes them, with
 * the company code, to HistoricoTrajetoDAO queries. The caller fills a HistoricoTrajetoDTO as a
 * filter and a ConfiguracaoDTO that is handed through unchanged. Each call creates its own DAO.
 */
namespace Sigee.BLL
{
    using Sigee.DataBase.DTO;
    using System.Collections.Generic;

    public class HistoricoTrajetoBLL
    {
        public List<DTO.HistoricoTrajetoDTO> RetornarHistorico(DTO.HistoricoTrajetoDTO historicoTrajetoDTO, DTO.ConfiguracaoDTO configuracaoDTO)
        {
            DAO.HistoricoTrajetoDAO historicoTrajetoDAO = new DAO.HistoricoTrajetoDAO();
            List<ParamDTO> listParameters = new List<ParamDTO>();
            listParameters.Add(new ParamDTO { NomeParametro = "@CodEmpr", ValorParametro = historicoTrajetoDTO.CodEmpr });
            listParameters.Add(new ParamDTO { NomeParametro = "@CodUsu", ValorParametro = historicoTrajetoDTO.CodUsu });
            // Only the date part of DtHrHistorico is kept. A value at 14:30 becomes a window from
            // that day's 00:00:00 to its 23:59:59, so the query covers one whole calendar day
            // whatever time was passed.
            listParameters.Add(new ParamDTO { NomeParametro = "@DataInicial", ValorParametro = historicoTrajetoDTO.DtHrHistorico.ToString("yyyy-MM-dd 00:00:00") });
            listParameters.Add(new ParamDTO { NomeParametro = "@DataFinal", ValorParametro = historicoTrajetoDTO.DtHrHistorico.ToString("yyyy-MM-dd 23:59:59") });

            return historicoTrajetoDAO.RetornarHistorico(listParameters, configuracaoDTO);
        }

        public List<DTO.HistoricoTrajetoDTO> RetornarTrajetoPorFuncionarioEmpresa(DTO.HistoricoTrajetoDTO historicoTrajetoDTO, DTO.ConfiguracaoDTO configuracaoDTO)
        {
            DAO.HistoricoTrajetoDAO historicoTrajetoDAO = new DAO.HistoricoTrajetoDAO();
            List<ParamDTO> listParameters = new List<ParamDTO>();
            // This uses the same day window as RetornarHistorico but sends no @CodUsu, so the
            // result is not narrowed to one user.
            listParameters.Add(new ParamDTO { NomeParametro = "@CodEmpr", ValorParametro = historicoTrajetoDTO.CodEmpr });
            listParameters.Add(new ParamDTO { NomeParametro = "@DataInicial", ValorParametro = historicoTrajetoDTO.DtHrHistorico.ToString("yyyy-MM-dd 00:00:00") });
            listParameters.Add(new ParamDTO { NomeParametro = "@DataFinal", ValorParametro = historicoTrajetoDTO.DtHrHistorico.ToString("yyyy-MM-dd 23:59:59") });

            return historicoTrajetoDAO.RetornarTrajetoPorFuncionarioEmpresa(listParameters, configuracaoDTO);
        }
    }
}
