/*
 * Reads and writes the usuario table through Banco and checks logins. Insert and update share
 * Campos, insert adding the inclusion date, the active flag and the company. The login check
 * queries on login and password, and its first row supplies the codes that later calls read from
 * ConfiguracaoDTO.
 */
using Sigee.DataBase;
using Sigee.DataBase.DTO;
using Sigee.DTO;
using System.Collections.Generic;

namespace Sigee.DAO
{
    public class UsuarioDAO
    {
        /// <summary>
        /// The start and end address columns take parameters named LogradouroPadraoIni and
        /// LogradouroPadraoFim, not the column names.
        /// </summary>
        const string Campos = "CodPerfil = @CodPerfil, LoginUsu = @LoginUsu, SenhaUsu = @SenhaUsu, "
            + "LogradouroIni = @LogradouroPadraoIni, LatitudeLogIni = @LatitudeLogIni, LongitudeLogIni = @LongitudeLogIni, "
            + "LogradouroFim = @LogradouroPadraoFim, LatitudeLogFim = @LatitudeLogFim, LongitudeLogFim = @LongitudeLogFim";

        public void InserirUsuario(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            Banco.Executar("INSERT INTO usuario SET " + Campos + ", DtInclusaoUsu = @DtInclusaoUsu, FlagAtivoUsu = @FlagAtivoUsu, CodEmpr = @CodEmpr",
                parametros, configuracaoDTO);
        }

        /// <summary>
        /// With the right login and password the user's codes go to configuracaoDTO; otherwise Erro
        /// says why and no code is filled.
        /// </summary>
        public void ValidarLoginUsuario(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            List<UsuarioDTO> usuarios = Banco.Listar<UsuarioDTO>(
                "SELECT * FROM usuario WHERE LoginUsu = @LoginUsu AND SenhaUsu = @SenhaUsu", parametros, configuracaoDTO);
            // No match leaves the codes as they were and keeps any earlier Erro in place of the
            // login message.
            if (usuarios.Count == 0)
            {
                if (string.IsNullOrEmpty(configuracaoDTO.Erro))
                    configuracaoDTO.Erro = "Login ou senha inválidos.";
                return;
            }
            // With more than one match, the first row gives the codes, and the query has no ORDER
            // BY to fix which row that is.
            configuracaoDTO.CodUsu = usuarios[0].CodUsu;
            configuracaoDTO.CodEmpr = usuarios[0].CodEmpr;
            configuracaoDTO.CodPerfil = usuarios[0].Perfil.CodPerfil;
        }

        public List<UsuarioDTO> SelecionarTodosUsuarios(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            string sql = "SELECT * FROM usuario" + Banco.Onde(parametros, "CodEmpr = @CodEmpr", "CodUsu = @CodUsu");
            return Banco.Listar<UsuarioDTO>(sql + " ORDER BY CodUsu", parametros, configuracaoDTO);
        }

        public void DeletarUsuario(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            Banco.Excluir("usuario", parametros, configuracaoDTO, "CodUsu = @CodUsu");
        }

        public void AtualizarUsuario(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            // The update leaves FlagAtivoUsu, DtInclusaoUsu and CodEmpr as inserted.
            Banco.Executar("UPDATE usuario SET " + Campos + " WHERE CodUsu = @CodUsu", parametros, configuracaoDTO);
        }
    }
}
