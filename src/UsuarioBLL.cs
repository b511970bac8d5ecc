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
            empresaDTO = empresaBLL.RetornarEmpresas(empresaDTO, configuracaoDTO)[0];
            int QtdUsers = empresaBLL.RetornarEmpresas(empresaDTO, configuracaoDTO)[0].QtdUsers;
            List<UsuarioDTO> listaUsers = RetornarUsuarios(usuarioDTO, configuracaoDTO);
            if (empresaDTO.CodEmpr != 0 && string.IsNullOrEmpty(configuracaoDTO.Erro))
            {
                if (listaUsers.Count >= QtdUsers)
                {
                    configuracaoDTO.Erro = "A quantidade de usuário foi execedido. A quantidade de usuários contratada foi " + QtdUsers + ". Entre em contato com o administrador";
                    return;
                }
            }

            List<ParamDTO> listParamentros = new List<ParamDTO>();

            listParamentros.Add(new ParamDTO
            {
                NomeParametro = "@CodPerfil",
                ValorParametro = usuarioDTO.Perfil.CodPerfil
            });

            listParamentros.Add(new ParamDTO
            {
                NomeParametro = "@LoginUsu",
                ValorParametro = usuarioDTO.LoginUsu
            });

            listParamentros.Add(new ParamDTO
            {
                NomeParametro = "@SenhaUsu",
                ValorParametro = usuarioDTO.SenhaUsu
            });

            listParamentros.Add(new ParamDTO
            {
                NomeParametro = "@DtInclusaoUsu",
                ValorParametro = usuarioDTO.DtInclusaoUsu
            });

            listParamentros.Add(new ParamDTO
            {
                NomeParametro = "@FlagAtivoUsu",
                ValorParametro = usuarioDTO.FlagAtivoUsu
            });

            listParamentros.Add(new ParamDTO
            {
                NomeParametro = "@CodEmpr",
                ValorParametro = usuarioDTO.CodEmpr
            });

            listParamentros.Add(new ParamDTO
            {
                NomeParametro = "@LogradouroPadraoIni",
                ValorParametro = usuarioDTO.LogradouroIni
            });

            listParamentros.Add(new ParamDTO
            {
                NomeParametro = "@LatitudeLogIni",
                ValorParametro = usuarioDTO.LatitudeLogIni
            });

            listParamentros.Add(new ParamDTO
            {
                NomeParametro = "@LongitudeLogIni",
                ValorParametro = usuarioDTO.LongitudeLogIni
            });

            listParamentros.Add(new ParamDTO
            {
                NomeParametro = "@LogradouroPadraoFim",
                ValorParametro = usuarioDTO.LogradouroFim
            });

            listParamentros.Add(new ParamDTO
            {
                NomeParametro = "@LatitudeLogFim",
                ValorParametro = usuarioDTO.LatitudeLogFim
            });

            listParamentros.Add(new ParamDTO
            {
                NomeParametro = "@LongitudeLogFim",
                ValorParametro = usuarioDTO.LongitudeLogFim
            });

            UsuarioDAO usuarioDAO = new UsuarioDAO();
            usuarioDAO.InserirUsuario(listParamentros, configuracaoDTO);
        }

        public void ValidarLoginUsuario(UsuarioDTO usuarioDTO, ConfiguracaoDTO configuracaoDTO)
        {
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

        public void DeletarUsuario(List<ParamDTO> listParamentros, ConfiguracaoDTO configuracaoDTO)
        {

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
            List<ParamDTO> listParamentros = new List<ParamDTO>();

            listParamentros.Add(new ParamDTO
            {
                NomeParametro = "@CodPerfil",
                ValorParametro = usuarioDTO.Perfil.CodPerfil
            });

            listParamentros.Add(new ParamDTO
            {
                NomeParametro = "@LoginUsu",
                ValorParametro = usuarioDTO.LoginUsu
            });

            listParamentros.Add(new ParamDTO
            {
                NomeParametro = "@SenhaUsu",
                ValorParametro = usuarioDTO.SenhaUsu
            });

            listParamentros.Add(new ParamDTO
            {
                NomeParametro = "@CodUsu",
                ValorParametro = usuarioDTO.CodUsu
            });

            listParamentros.Add(new ParamDTO
            {
                NomeParametro = "@LogradouroPadraoIni",
                ValorParametro = usuarioDTO.LogradouroIni
            });

            listParamentros.Add(new ParamDTO
            {
                NomeParametro = "@LatitudeLogIni",
                ValorParametro = usuarioDTO.LatitudeLogIni
            });

            listParamentros.Add(new ParamDTO
            {
                NomeParametro = "@LongitudeLogIni",
                ValorParametro = usuarioDTO.LongitudeLogIni
            });

            listParamentros.Add(new ParamDTO
            {
                NomeParametro = "@LogradouroPadraoFim",
                ValorParametro = usuarioDTO.LogradouroFim
            });

            listParamentros.Add(new ParamDTO
            {
                NomeParametro = "@LatitudeLogFim",
                ValorParametro = usuarioDTO.LatitudeLogFim
            });

            listParamentros.Add(new ParamDTO
            {
                NomeParametro = "@LongitudeLogFim",
                ValorParametro = usuarioDTO.LongitudeLogFim
            });

            UsuarioDAO usuarioDAO = new UsuarioDAO();
            usuarioDAO.AtualizarUsuario(listParamentros, configuracaoDTO);
        }
    }
}
