/*
 * Builds named parameters from a ReembolsoDTO and passes them to a new ReembolsoDAO, either to
 * insert a reimbursement or to list them for a company. Listing always filters by @CodEmpr and
 * adds @CodReembolso or @CodFunc only for non-zero codes. Each added filter sets the matching Has
 * flag on the shared ConfiguracaoDTO so the DAO can tell which filters were supplied.
 */
namespace Sigee.BLL
{
    using Sigee.DataBase.DTO;
    using Sigee.DTO;
    using System.Collections.Generic;

    public class ReembolsoBLL
    {
        public void InserirReembolso(ReembolsoDTO reembolsoDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParameters = new List<ParamDTO>();
            // All seven fields are sent as given, including zero and null values, and nothing here
            // checks them.
            listParameters.Add(new ParamDTO { NomeParametro = "@CodTarefa", ValorParametro = reembolsoDTO.CodTarefa });
            listParameters.Add(new ParamDTO { NomeParametro = "@CodCliente", ValorParametro = reembolsoDTO.CodCliente });
            listParameters.Add(new ParamDTO { NomeParametro = "@Kilometragem", ValorParametro = reembolsoDTO.Kilometragem });
            listParameters.Add(new ParamDTO { NomeParametro = "@Situacao", ValorParametro = reembolsoDTO.Situacao });
            listParameters.Add(new ParamDTO { NomeParametro = "@DtHrCadReembolso", ValorParametro = reembolsoDTO.DtHrCadReembolso });
            listParameters.Add(new ParamDTO { NomeParametro = "@CodEmpr", ValorParametro = reembolsoDTO.CodEmpr });
            listParameters.Add(new ParamDTO { NomeParametro = "@CodFunc", ValorParametro = reembolsoDTO.CodFunc });

            DAO.ReembolsoDAO reembolsoDAO = new DAO.ReembolsoDAO();
            reembolsoDAO.InserirReembolso(listParameters, configuracaoDTO);
        }

        public List<ReembolsoDTO> RetornarReembolsos(ReembolsoDTO reembolsoDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParameters = new List<ParamDTO>();
            listParameters.Add(new ParamDTO { NomeParametro = "@CodEmpr", ValorParametro = reembolsoDTO.CodEmpr });

            if (reembolsoDTO.CodReembolso != 0)
            {
                configuracaoDTO.HasCodReembolso = true;
                listParameters.Add(new ParamDTO { NomeParametro = "@CodReembolso", ValorParametro = reembolsoDTO.CodReembolso });
            }

            // Funcionario is read without a null check, so it must be set even when no employee
            // filter is wanted. A CodFunc of 0 leaves the filter out. The Has flags are set here
            // but never cleared.
            if (reembolsoDTO.Funcionario.CodFunc != 0)
            {
                configuracaoDTO.HasCodFunc = true;
                listParameters.Add(new ParamDTO { NomeParametro = "@CodFunc", ValorParametro = reembolsoDTO.Funcionario.CodFunc });
            }
                
            DAO.ReembolsoDAO reembolsoDAO = new DAO.ReembolsoDAO();
            return reembolsoDAO.SelecionarTodosReembolsos(listParameters, configuracaoDTO);
        }
    }
}
