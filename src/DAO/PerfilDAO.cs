/*
 * Inserts, lists, deletes and updates rows of the perfil table through Banco. Profiles have no
 * company column, so none of the statements use @CodEmpr.
 */
using Sigee.DataBase;
using Sigee.DataBase.DTO;
using Sigee.DTO;
using System.Collections.Generic;

namespace Sigee.DAO
{
    public class PerfilDAO
    {
        public void InserirPerfil(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            Banco.Executar("INSERT INTO perfil SET NomPerfil = @NomPerfil, FlagAtivoPerfil = @FlagAtivoPerfil, DtHrCadPerfil = @DtHrCadPerfil",
                parametros, configuracaoDTO);
        }

        public List<PerfilDTO> RetornarTodosPerfils(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            // Without HasPopulatePerfil, the @CodPerfil condition is not passed, whatever the
            // parameter list holds.
            string sql = "SELECT * FROM perfil" + Banco.Onde(parametros, configuracaoDTO.HasPopulatePerfil ? "CodPerfil = @CodPerfil" : null);
            return Banco.Listar<PerfilDTO>(sql + " ORDER BY CodPerfil", parametros, configuracaoDTO);
        }

        // Profiles belong to no company, so a @CodEmpr in the list filters nothing.
        public void DeletarPerfil(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            Banco.Excluir("perfil", parametros, configuracaoDTO, "CodPerfil = @CodPerfil");
        }

        public void AtualizarPerfil(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            // DtHrCadPerfil is left as inserted; only the name and the active flag change.
            Banco.Executar("UPDATE perfil SET NomPerfil = @NomPerfil, FlagAtivoPerfil = @FlagAtivoPerfil WHERE CodPerfil = @CodPerfil",
                parametros, configuracaoDTO);
        }
    }
}
