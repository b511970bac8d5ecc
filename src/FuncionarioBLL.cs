/*
 * Maps employee DTOs to named parameter lists for a FuncionarioDAO, covering insert, filtered
 * search, update and delete. The search mirrors each filter it adds as a Has flag on the
 * configuration object. Deletion runs in two steps: first the employee through FuncionarioDAO,
 * then the linked user through UsuarioDAO. The second step runs only if configuracaoDTO.Erro is
 * null or empty after the first. Both delete codes come from the configuration object, not from
 * the DTO.
 */
using Sigee.DAO;
using Sigee.DataBase.DTO;
using Sigee.DTO;
using System.Collections.Generic;

namespace Sigee.BLL
{
    public class FuncionarioBLL
    {
        /// <summary>
        /// Only DeletarFuncionario assigns this field. The insert, search and update each declare a
        /// local variable of the same name that hides it.
        /// </summary>
        FuncionarioDAO funcionarioDAO;

        /// <summary>
        /// Cargo and Usuario must be non-null, since their codes are read directly. DtHrCadFunc is
        /// passed as the property's own value, unlike the company insert, which formats its date as
        /// text.
        /// </summary>
        public void InserirFuncionario(FuncionarioDTO funcionarioDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> parametros = new List<ParamDTO>();
            parametros.Add(new ParamDTO { NomeParametro = "@NomeFunc", ValorParametro = funcionarioDTO.NomeFunc });
            parametros.Add(new ParamDTO { NomeParametro = "@Tel1Func", ValorParametro = funcionarioDTO.Tel1Func });
            parametros.Add(new ParamDTO { NomeParametro = "@CpfFunc", ValorParametro = funcionarioDTO.CpfFunc });
            parametros.Add(new ParamDTO { NomeParametro = "@CodCargo", ValorParametro = funcionarioDTO.Cargo.CodCargo });
            parametros.Add(new ParamDTO { NomeParametro = "@CodGestorFunc", ValorParametro = funcionarioDTO.CodGestorFunc });
            parametros.Add(new ParamDTO { NomeParametro = "@FlagAtivoFunc", ValorParametro = funcionarioDTO.FlagAtivoFunc });
            parametros.Add(new ParamDTO { NomeParametro = "@CodUsu", ValorParametro = funcionarioDTO.Usuario.CodUsu });
            parametros.Add(new ParamDTO { NomeParametro = "@DtHrCadFunc", ValorParametro = funcionarioDTO.DtHrCadFunc });
            parametros.Add(new ParamDTO { NomeParametro = "@CodEmpr", ValorParametro = funcionarioDTO.CodEmpr });
            FuncionarioDAO funcionarioDAO = new FuncionarioDAO();
            funcionarioDAO.InserirFuncionario(parametros, configuracaoDTO);
        }

        /// <summary>
        /// Zero codes add no filter. When Usuario is null, HasCodUsu and HasCodPerfil are not
        /// written at all, and when only Perfil is null, HasCodPerfil is not written. Those flags
        /// then keep whatever the configuration object held before.
        /// </summary>
        public List<FuncionarioDTO> RetornarTodosFuncionarios(FuncionarioDTO funcionarioDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> parametros = new List<ParamDTO>();
            if (funcionarioDTO.CodEmpr != 0)
            {
                parametros.Add(new ParamDTO { NomeParametro = "@CodEmpr", ValorParametro = funcionarioDTO.CodEmpr });
                configuracaoDTO.HasCodEmpr = true;
            }
            else
            {
                configuracaoDTO.HasCodEmpr = false;
            }
            if (funcionarioDTO.CodFunc != 0)
            {
                configuracaoDTO.HasCodFunc = true;
                parametros.Add(new ParamDTO { NomeParametro = "@CodFunc", ValorParametro = funcionarioDTO.CodFunc });
            }
            else
            {
                configuracaoDTO.HasCodFunc = false;
            }
            if (funcionarioDTO.Usuario != null)
            {
                if (funcionarioDTO.Usuario.CodUsu != 0)
                {
                    configuracaoDTO.HasCodUsu = true;
                    parametros.Add(new ParamDTO { NomeParametro = "@CodUsu", ValorParametro = funcionarioDTO.Usuario.CodUsu });
                }
                else
                {
                    configuracaoDTO.HasCodUsu = false;
                }

                if (funcionarioDTO.Usuario.Perfil != null)
                {
                    // Profile code 1 adds no filter, and every other value, including 0, does.
                    // Example: CodPerfil 3 adds @CodPerfil = 3 and sets HasCodPerfil true, while
                    // CodPerfil 1 adds nothing and sets it false.
                    if (funcionarioDTO.Usuario.Perfil.CodPerfil != 1)
                    {
                        parametros.Add(new ParamDTO { NomeParametro = "@CodPerfil", ValorParametro = funcionarioDTO.Usuario.Perfil.CodPerfil });
                        configuracaoDTO.HasCodPerfil = true;
                    }
                    else
                    {
                        configuracaoDTO.HasCodPerfil = false;
                    }
                }
            }
            // The parameter is named @CodGestor, while inserts and updates use @CodGestorFunc.
            if (funcionarioDTO.CodGestorFunc != 0)
            {
                parametros.Add(new ParamDTO { NomeParametro = "@CodGestor", ValorParametro = funcionarioDTO.CodGestorFunc });
                configuracaoDTO.HasCodGestor = true;
            }
            else
            {
                configuracaoDTO.HasCodGestor = false;
            }
            FuncionarioDAO funcionarioDAO = new FuncionarioDAO();
            return funcionarioDAO.SelecionarTodosFuncionarios(parametros, configuracaoDTO);
        }

        public void DeletarFuncionario(FuncionarioDTO funcionarioDTO, ConfiguracaoDTO configuracaoDTO) 
        {
            List<ParamDTO> parametros = new List<ParamDTO>();
            // The employee code comes from configuracaoDTO.CodFunc, as does the user code below.
            parametros.Add(new ParamDTO { NomeParametro = "@CodFunc", ValorParametro = configuracaoDTO.CodFunc});
            funcionarioDAO = new FuncionarioDAO();
            funcionarioDAO.DeletarFuncionario(parametros, configuracaoDTO);
            
            // When Erro holds text after the employee delete, the user delete is skipped. The same
            // configuration object is passed to both DAOs.
            if (string.IsNullOrEmpty(configuracaoDTO.Erro)) 
            {
                // A fresh list, so that @CodFunc is not sent along with @CodUsu to the user
                // delete.
                parametros = new List<ParamDTO>();
                parametros.Add(new ParamDTO { NomeParametro = "@CodUsu", ValorParametro = configuracaoDTO.CodUsu });
                new UsuarioDAO().DeletarUsuario(parametros, configuracaoDTO);
            }
        }

        public void AlterarFuncionario(FuncionarioDTO funcionarioDTO, ConfiguracaoDTO configuracaoDTO) 
        {
            List<ParamDTO> parametros = new List<ParamDTO>();
            parametros.Add(new ParamDTO { NomeParametro = "@NomeFunc", ValorParametro = funcionarioDTO.NomeFunc });
            parametros.Add(new ParamDTO { NomeParametro = "@Tel1Func", ValorParametro = funcionarioDTO.Tel1Func });
            parametros.Add(new ParamDTO { NomeParametro = "@CpfFunc", ValorParametro = funcionarioDTO.CpfFunc });
            parametros.Add(new ParamDTO { NomeParametro = "@CodCargo", ValorParametro = funcionarioDTO.Cargo.CodCargo });
            parametros.Add(new ParamDTO { NomeParametro = "@CodGestorFunc", ValorParametro = funcionarioDTO.CodGestorFunc });
            parametros.Add(new ParamDTO { NomeParametro = "@FlagAtivoFunc", ValorParametro = funcionarioDTO.FlagAtivoFunc });
            parametros.Add(new ParamDTO { NomeParametro = "@CodFunc", ValorParametro = funcionarioDTO.CodFunc });
            FuncionarioDAO funcionarioDAO = new FuncionarioDAO();
            funcionarioDAO.AtualizarFuncionario(parametros, configuracaoDTO);
        }
    }
}
