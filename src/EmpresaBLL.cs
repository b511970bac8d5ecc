/*
 * Turns company DTOs into named parameter lists and hands each list, with the caller's
 * configuration object, to a new EmpresaDAO for a query, insert, update or delete. The search adds
 * only the filters whose values are set and records which ones it added as flags on the
 * configuration, so the DAO receives both the values and a description of them. Insert and update
 * send fixed parameter sets, including the nested Email settings, so Email must be non-null. Each
 * method stores its DAO in the shared field before use, so the field holds whichever DAO the last
 * call created.
 */
using Sigee.DAO;
using Sigee.DataBase.DTO;
using Sigee.DTO;
using System.Collections.Generic;

namespace Sigee.BLL
{
    public class EmpresaBLL
    {
        /// <summary>
        /// Replaced by a new EmpresaDAO on every call, so no method reads a DAO left in it by an
        /// earlier call.
        /// </summary>
        private EmpresaDAO empresaDAO;

        public List<EmpresaDTO> RetornarEmpresas(EmpresaDTO empresaDTO, ConfiguracaoDTO configuracaoDTO)
        {

            List<ParamDTO> parametros = new List<ParamDTO>();
            // Zero means no filter, so a company code of 0 can never be searched for; it adds
            // nothing.
            if (empresaDTO.CodEmpr != 0)
            {
                configuracaoDTO.HasCodEmpr = true;
                parametros.Add(new ParamDTO { NomeParametro = "@CodEmpr", ValorParametro = empresaDTO.CodEmpr });
            }
            else
            {
                configuracaoDTO.HasCodEmpr = false;
            }

            // The same zero rule applies here: only a non-zero CodEmprMatriz becomes a filter.
            if (empresaDTO.CodEmprMatriz != 0)
            {
                parametros.Add(new ParamDTO { NomeParametro = "@CodEmprMatriz", ValorParametro = empresaDTO.CodEmprMatriz });
                configuracaoDTO.HasCodMatriz = true;
            }
            else
            {
                configuracaoDTO.HasCodMatriz = false;
            }
            
            // Only an active flag of 1 filters. Any other value adds no parameter and clears the flag.
            if(empresaDTO.FlagAtivoEmpr == 1)
            {
                parametros.Add(new ParamDTO { NomeParametro = "@FlagAtivoEmpr", ValorParametro = empresaDTO.FlagAtivoEmpr });
                configuracaoDTO.HasFlagAtivoEmpr = true;
            }
            else
            {
                configuracaoDTO.HasFlagAtivoEmpr = false;
            }

            // The list and the flags go to the DAO together, and a parameter is in the list
            // exactly when its Has flag is true.
            empresaDAO = new EmpresaDAO();
            return empresaDAO.SelecionarEmpresas(parametros, configuracaoDTO);
        }

        /// <summary>
        /// Every parameter is added whatever its value, so empty strings and zeros are sent as they
        /// are. A null Email throws a NullReferenceException before the DAO is reached.
        /// </summary>
        public void InserirEmpresa(EmpresaDTO empresaDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> parametros = new List<ParamDTO>();
            parametros.Add(new ParamDTO { NomeParametro = "@CNPJEmpr", ValorParametro = empresaDTO.CnpjEmpr });
            parametros.Add(new ParamDTO { NomeParametro = "@RazaoEmpr", ValorParametro = empresaDTO.RazaoEmpr });
            parametros.Add(new ParamDTO { NomeParametro = "@NReduzEmpr", ValorParametro = empresaDTO.NReduzEmpr });
            parametros.Add(new ParamDTO { NomeParametro = "@Tel1Empr", ValorParametro = empresaDTO.Tel1Empr });
            parametros.Add(new ParamDTO { NomeParametro = "@LogrEndEmpr", ValorParametro = empresaDTO.LogrEndEmpr });
            parametros.Add(new ParamDTO { NomeParametro = "@NumEndEmpr", ValorParametro = empresaDTO.NumEndEmpr });
            parametros.Add(new ParamDTO { NomeParametro = "@ComplEndEmpr", ValorParametro = empresaDTO.ComplEndEmpr });
            parametros.Add(new ParamDTO { NomeParametro = "@BairroEndEmpr", ValorParametro = empresaDTO.BairroEndEmpr });
            parametros.Add(new ParamDTO { NomeParametro = "@CidadeEndEmpr", ValorParametro = empresaDTO.CidadeEndEmpr});
            parametros.Add(new ParamDTO { NomeParametro = "@CodUFEmpr", ValorParametro = empresaDTO.CodUFEmpr });
            parametros.Add(new ParamDTO { NomeParametro = "@CEPEmpr", ValorParametro = empresaDTO.CEPEmpr });
            parametros.Add(new ParamDTO { NomeParametro = "@EmailEmpr", ValorParametro = empresaDTO.EmailEmpr });
            parametros.Add(new ParamDTO { NomeParametro = "@FlagAtivoEmpr", ValorParametro = empresaDTO.FlagAtivoEmpr });
            // @FlagMatriz is always 0 here and in the update, whatever the DTO holds, while
            // @CodEmprMatriz below is taken from the DTO.
            parametros.Add(new ParamDTO { NomeParametro = "@FlagMatriz", ValorParametro = 0 });
            parametros.Add(new ParamDTO { NomeParametro = "@CodEmprMatriz", ValorParametro = empresaDTO.CodEmprMatriz });
            parametros.Add(new ParamDTO { NomeParametro = "@QtdUsers", ValorParametro = empresaDTO.QtdUsers });
            // Sent as text with a 24-hour clock to the second, so an afternoon hour appears as 15
            // rather than 03 and fractions of a second are dropped.
            parametros.Add(new ParamDTO { NomeParametro = "@DtHrCadEmpr", ValorParametro = empresaDTO.DtHrCadEmpr.ToString("yyyy-MM-dd HH:mm:ss") });
            parametros.Add(new ParamDTO { NomeParametro = "@PrecoPadraoKm", ValorParametro = empresaDTO.PrecoPadraoKm });

            parametros.Add(new ParamDTO { NomeParametro = "@ServidorSmtp", ValorParametro = empresaDTO.Email.ServidorSmtp });
            parametros.Add(new ParamDTO { NomeParametro = "@Porta", ValorParametro = empresaDTO.Email.Porta });
            // The boolean is sent as the integer 1 or 0, not as a bool.
            parametros.Add(new ParamDTO { NomeParametro = "@HabilitaSsl", ValorParametro = empresaDTO.Email.HabilitaSsl ? 1 : 0 });
            parametros.Add(new ParamDTO { NomeParametro = "@UsuarioAutenticacao", ValorParametro = empresaDTO.Email.UsuarioAutenticacao });
            parametros.Add(new ParamDTO { NomeParametro = "@SenhaAutenticacao", ValorParametro = empresaDTO.Email.SenhaAutenticacao });
            
            empresaDAO = new EmpresaDAO();
            empresaDAO.InserirEmpresa(parametros, configuracaoDTO);
        }

        public void AlterarEmpresa(EmpresaDTO empresaDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> parametros = new List<ParamDTO>(); 
            parametros.Add(new ParamDTO { NomeParametro = "@CNPJEmpr", ValorParametro = empresaDTO.CnpjEmpr });
            parametros.Add(new ParamDTO { NomeParametro = "@RazaoEmpr", ValorParametro = empresaDTO.RazaoEmpr });
            parametros.Add(new ParamDTO { NomeParametro = "@NReduzEmpr", ValorParametro = empresaDTO.NReduzEmpr });
            parametros.Add(new ParamDTO { NomeParametro = "@Tel1Empr", ValorParametro = empresaDTO.Tel1Empr });
            parametros.Add(new ParamDTO { NomeParametro = "@LogrEndEmpr", ValorParametro = empresaDTO.LogrEndEmpr });
            parametros.Add(new ParamDTO { NomeParametro = "@NumEndEmpr", ValorParametro = empresaDTO.NumEndEmpr });
            parametros.Add(new ParamDTO { NomeParametro = "@ComplEndEmpr", ValorParametro = empresaDTO.ComplEndEmpr });
            parametros.Add(new ParamDTO { NomeParametro = "@BairroEndEmpr", ValorParametro = empresaDTO.BairroEndEmpr });
            parametros.Add(new ParamDTO { NomeParametro = "@CidadeEndEmpr", ValorParametro = empresaDTO.CidadeEndEmpr });
            parametros.Add(new ParamDTO { NomeParametro = "@CodUFEmpr", ValorParametro = empresaDTO.CodUFEmpr });
            parametros.Add(new ParamDTO { NomeParametro = "@CEPEmpr", ValorParametro = empresaDTO.CEPEmpr });
            parametros.Add(new ParamDTO { NomeParametro = "@EmailEmpr", ValorParametro = empresaDTO.EmailEmpr });
            parametros.Add(new ParamDTO { NomeParametro = "@FlagAtivoEmpr", ValorParametro = empresaDTO.FlagAtivoEmpr });
            parametros.Add(new ParamDTO { NomeParametro = "@FlagMatriz", ValorParametro = 0 });
            // Unlike the insert, the update always sends 0 here and does not read
            // empresaDTO.CodEmprMatriz.
            parametros.Add(new ParamDTO { NomeParametro = "@CodEmprMatriz", ValorParametro = 0 });
            parametros.Add(new ParamDTO { NomeParametro = "@QtdUsers", ValorParametro = empresaDTO.QtdUsers });
            parametros.Add(new ParamDTO { NomeParametro = "@PrecoPadraoKm", ValorParametro = empresaDTO.PrecoPadraoKm });

            // This is the only parameter carrying the company's own code, and the insert does not
            // send it.
            parametros.Add(new ParamDTO { NomeParametro = "@CodEmpr", ValorParametro = empresaDTO.CodEmpr });

            parametros.Add(new ParamDTO { NomeParametro = "@ServidorSmtp", ValorParametro = empresaDTO.Email.ServidorSmtp });
            parametros.Add(new ParamDTO { NomeParametro = "@Porta", ValorParametro = empresaDTO.Email.Porta });
            parametros.Add(new ParamDTO { NomeParametro = "@HabilitaSsl", ValorParametro = empresaDTO.Email.HabilitaSsl ? 1 : 0 });
            parametros.Add(new ParamDTO { NomeParametro = "@UsuarioAutenticacao", ValorParametro = empresaDTO.Email.UsuarioAutenticacao });
            parametros.Add(new ParamDTO { NomeParametro = "@SenhaAutenticacao", ValorParametro = empresaDTO.Email.SenhaAutenticacao });
            
            empresaDAO = new EmpresaDAO();
            empresaDAO.AlterarEmpresa(parametros, configuracaoDTO);
        }

        /// <summary>
        /// Only CodEmpr is read from the DTO, with no zero check, so a code of 0 reaches the DAO as
        /// it is.
        /// </summary>
        public void DeletarEmpresa(EmpresaDTO empresaDTO, ConfiguracaoDTO configuracaoDTO) 
        {
            empresaDAO = new EmpresaDAO();
            List<ParamDTO> parametros = new List<ParamDTO>();
            parametros.Add(new ParamDTO { NomeParametro = "@CodEmpr", ValorParametro = empresaDTO.CodEmpr });
            empresaDAO.DeletarEmpresa(parametros, configuracaoDTO);
        }
    }
}
