/*
 * Manages user records by building "@"-named parameters from UsuarioDTO and ConfiguracaoDTO and
 * calling UsuarioDAO. Before inserting, it enforces the company's contracted user limit. It loads
 * the company through EmpresaBLL and counts existing users through RetornarUsuarios. When the
 * count reaches the limit, it writes a message to configuracaoDTO.Erro and returns without
 * inserting. Listing and deletion take the user code from the configuration, while update takes it
 * from the DTO.
 */
using System.Collections.Generic;
using Sigee.DTO;
using Sigee.DataBase.DTO;
using Sigee.DAO;

namespace Sigee.BLL
{
    public class UsuarioBLL
    {
        public void InserirUsuario(UsuarioDTO usuarioDTO, ConfiguracaoDTO configuracaoDTO)
        {
            EmpresaDTO empresaDTO = new EmpresaDTO();
            empresaDTO.CodEmpr = usuarioDTO.CodEmpr;
            EmpresaBLL empresaBLL = new EmpresaBLL();
            // Takes the first company returned for the user's company code. The next line repeats
            // the same lookup with that company only to read QtdUsers, so two company queries run
            // per insert.
            empresaDTO = empresaBLL.RetornarEmpresas(empresaDTO, configuracaoDTO)[0];
            int QtdUsers = empresaBLL.RetornarEmpresas(empresaDTO, configuracaoDTO)[0].QtdUsers;
            // The count uses the new user's CodEmpr and the same configuration. If
            // configuracaoDTO.HasCodUsu is already true, the count is also filtered by
            // configuracaoDTO.CodUsu.
            List<UsuarioDTO> listaUsers = RetornarUsuarios(usuarioDTO, configuracaoDTO);
            // The limit is checked only when the company code is nonzero and Erro is still empty.
            // For example, QtdUsers 5 with 5 existing users gives 5 >= 5, so the message is set
            // and nothing is inserted, while 4 users lets the insert proceed. If Erro already
            // holds text, the check is skipped and the insert still runs.
            if (empresaDTO.CodEmpr != 0 && string.IsNullOrEmpty(configuracaoDTO.Erro))
            {
                if (listaUsers.Count >= QtdUsers)
                {
                    configuracaoDTO.Erro = "A quantidade de usuário foi execedido. A quantidade de usuários contratada foi " + QtdUsers + ". Entre em contato com o administrador";
                    return;
                }
            }

            List<ParamDTO> listParametros = new List<ParamDTO>();

            // Perfil must be set, because its CodPerfil is read directly.
            listParametros.Add(new ParamDTO
            {
                NomeParametro = "@CodPerfil",
                ValorParametro = usuarioDTO.Perfil.CodPerfil
            });

            listParametros.Add(new ParamDTO
            {
                NomeParametro = "@LoginUsu",
                ValorParametro = usuarioDTO.LoginUsu
            });

            listParametros.Add(new ParamDTO
            {
                NomeParametro = "@SenhaUsu",
                ValorParametro = usuarioDTO.SenhaUsu
            });

            // The inclusion date is sent as the raw DTO value, without the UtilsBd conversion used
            // by the type BLLs.
            listParametros.Add(new ParamDTO
            {
                NomeParametro = "@DtInclusaoUsu",
                ValorParametro = usuarioDTO.DtInclusaoUsu
            });

            listParametros.Add(new ParamDTO
            {
                NomeParametro = "@FlagAtivoUsu",
                ValorParametro = usuarioDTO.FlagAtivoUsu
            });

            listParametros.Add(new ParamDTO
            {
                NomeParametro = "@CodEmpr",
                ValorParametro = usuarioDTO.CodEmpr
            });

            // Parameter names differ from the DTO property names: LogradouroIni is sent as
            // "@LogradouroPadraoIni" and LogradouroFim as "@LogradouroPadraoFim". Any rename must
            // keep the DAO's statement in step.
            listParametros.Add(new ParamDTO
            {
                NomeParametro = "@LogradouroPadraoIni",
                ValorParametro = usuarioDTO.LogradouroIni
            });

            listParametros.Add(new ParamDTO
            {
                NomeParametro = "@LatitudeLogIni",
                ValorParametro = usuarioDTO.LatitudeLogIni
            });

            listParametros.Add(new ParamDTO
            {
                NomeParametro = "@LongitudeLogIni",
                ValorParametro = usuarioDTO.LongitudeLogIni
            });

            listParametros.Add(new ParamDTO
            {
                NomeParametro = "@LogradouroPadraoFim",
                ValorParametro = usuarioDTO.LogradouroFim
            });

            listParametros.Add(new ParamDTO
            {
                NomeParametro = "@LatitudeLogFim",
                ValorParametro = usuarioDTO.LatitudeLogFim
            });

            listParametros.Add(new ParamDTO
            {
                NomeParametro = "@LongitudeLogFim",
                ValorParametro = usuarioDTO.LongitudeLogFim
            });

            UsuarioDAO usuarioDAO = new UsuarioDAO();
            usuarioDAO.InserirUsuario(listParametros, configuracaoDTO);
        }

        public void ValidarLoginUsuario(UsuarioDTO usuarioDTO, ConfiguracaoDTO configuracaoDTO)
        {
            // Sends only login and password, and the method itself returns nothing.
            List<ParamDTO> listaParam = new List<ParamDTO>();

            listaParam.Add(new ParamDTO
            {
                NomeParametro = "@LoginUsu",
                ValorParametro = usuarioDTO.LoginUsu
            });

            listaParam.Add(new ParamDTO
            {
                NomeParametro = "@SenhaUsu",
                ValorParametro = usuarioDTO.SenhaUsu
            });

            UsuarioDAO usuarioDAO = new UsuarioDAO();
            usuarioDAO.ValidarLoginUsuario(listaParam, configuracaoDTO);
        }

        public List<UsuarioDTO> RetornarUsuarios(UsuarioDTO usuarioDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listaParam = new List<ParamDTO>();

            // The company code is always sent, even when zero. The user filter is added only when
            // configuracaoDTO.HasCodUsu is true, and its value comes from the configuration, not
            // from usuarioDTO.
            listaParam.Add(new ParamDTO
            {
                NomeParametro = "@CodEmpr",
                ValorParametro = usuarioDTO.CodEmpr
            });

            if(configuracaoDTO.HasCodUsu)
            {
                listaParam.Add(new ParamDTO
                {
                    NomeParametro = "@CodUsu",
                    ValorParametro = configuracaoDTO.CodUsu
                });
            }

            UsuarioDAO usuarioDAO = new UsuarioDAO();
            return usuarioDAO.SelecionarTodosUsuarios(listaParam, configuracaoDTO);
        }

        public void DeletarUsuario(List<ParamDTO> listParametros, ConfiguracaoDTO configuracaoDTO)
        {

            // The only parameter sent is "@CodUsu", taken from configuracaoDTO.CodUsu.
            List<ParamDTO> listaParam = new List<ParamDTO>();

            listaParam.Add(new ParamDTO
            {
                NomeParametro = "@CodUsu",
                ValorParametro = configuracaoDTO.CodUsu
            });

            UsuarioDAO usuarioDAO = new UsuarioDAO();
            usuarioDAO.DeletarUsuario(listaParam, configuracaoDTO);
        }

        public void AlterarDadosUsuario(UsuarioDTO usuarioDTO, ConfiguracaoDTO configuracaoDTO)
        {
            // The user code here comes from usuarioDTO.CodUsu, unlike RetornarUsuarios and
            // DeletarUsuario. Active flag, company and inclusion date are not sent, and Perfil
            // must be non-null as in the insert.
            List<ParamDTO> listParametros = new List<ParamDTO>();

            listParametros.Add(new ParamDTO
            {
                NomeParametro = "@CodPerfil",
                ValorParametro = usuarioDTO.Perfil.CodPerfil
            });

            listParametros.Add(new ParamDTO
            {
                NomeParametro = "@LoginUsu",
                ValorParametro = usuarioDTO.LoginUsu
            });

            listParametros.Add(new ParamDTO
            {
                NomeParametro = "@SenhaUsu",
                ValorParametro = usuarioDTO.SenhaUsu
            });

            listParametros.Add(new ParamDTO
            {
                NomeParametro = "@CodUsu",
                ValorParametro = usuarioDTO.CodUsu
            });

            // These six address and coordinate parameters use the same name mapping as in
            // InserirUsuario, so both methods must stay aligned with the DAO.
            listParametros.Add(new ParamDTO
            {
                NomeParametro = "@LogradouroPadraoIni",
                ValorParametro = usuarioDTO.LogradouroIni
            });

            listParametros.Add(new ParamDTO
            {
                NomeParametro = "@LatitudeLogIni",
                ValorParametro = usuarioDTO.LatitudeLogIni
            });

            listParametros.Add(new ParamDTO
            {
                NomeParametro = "@LongitudeLogIni",
                ValorParametro = usuarioDTO.LongitudeLogIni
            });

            listParametros.Add(new ParamDTO
            {
                NomeParametro = "@LogradouroPadraoFim",
                ValorParametro = usuarioDTO.LogradouroFim
            });

            listParametros.Add(new ParamDTO
            {
                NomeParametro = "@LatitudeLogFim",
                ValorParametro = usuarioDTO.LatitudeLogFim
            });

            listParametros.Add(new ParamDTO
            {
                NomeParametro = "@LongitudeLogFim",
                ValorParametro = usuarioDTO.LongitudeLogFim
            });

            UsuarioDAO usuarioDAO = new UsuarioDAO();
            usuarioDAO.AtualizarUsuario(listParametros, configuracaoDTO);
        }
    }
}
