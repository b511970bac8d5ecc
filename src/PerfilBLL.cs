/*
 * Maps PerfilDTO fields onto named ParamDTO entries and hands them to a fresh PerfilDAO to insert,
 * list, delete and update profiles. Optional filters are added only when their code is non-zero.
 * RetornarTodosPerfils also sets a flag on the shared ConfiguracaoDTO so the DAO knows the filter
 * is present.
 */
namespace Sigee.BLL
{
    using Sigee.DataBase.DTO;
    using Sigee.DTO;
    using System.Collections.Generic;

    public class PerfilBLL
    {
        public void InserirPerfil(PerfilDTO perfilDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParameters = new List<ParamDTO>();
            listParameters.Add(new ParamDTO { NomeParametro = "@NomPerfil", ValorParametro = perfilDTO.NomPerfil });
            listParameters.Add(new ParamDTO { NomeParametro = "@FlagAtivoPerfil", ValorParametro = perfilDTO.FlagAtivoPerfil });
            listParameters.Add(new ParamDTO { NomeParametro = "@DtHrCadPerfil", ValorParametro = perfilDTO.DtHrCadPerfil });

            DAO.PerfilDAO perfilDAO = new DAO.PerfilDAO();
            perfilDAO.InserirPerfil(listParameters, configuracaoDTO);
        }

        public List<PerfilDTO> RetornarTodosPerfils(PerfilDTO perfilDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParameters = new List<ParamDTO>();

            // Zero means no filter: the list stays empty and the DAO gets no @CodPerfil.
            // HasPopulatePerfil is only set to true here and never cleared, so a ConfiguracaoDTO
            // reused after a filtered call still carries the flag.
            if (perfilDTO.CodPerfil != 0)
            {
                listParameters.Add(new ParamDTO { NomeParametro = "@CodPerfil", ValorParametro = perfilDTO.CodPerfil });
                configuracaoDTO.HasPopulatePerfil = true;
            }

            DAO.PerfilDAO perfilDAO = new DAO.PerfilDAO();
            return perfilDAO.RetornarTodosPerfils(listParameters, configuracaoDTO);
        }

        public void DeletarPerfil(PerfilDTO perfilDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParameters = new List<ParamDTO>();

            // The company code comes from configuracaoDTO, not from perfilDTO. When both codes are
            // zero the DAO receives an empty parameter list.
            if (configuracaoDTO.CodEmpr != 0)
                listParameters.Add(new ParamDTO { NomeParametro = "@CodEmpr", ValorParametro = configuracaoDTO.CodEmpr });

            if (perfilDTO.CodPerfil != 0)
                listParameters.Add(new ParamDTO { NomeParametro = "@CodPerfil", ValorParametro = perfilDTO.CodPerfil });

            DAO.PerfilDAO perfilDAO = new DAO.PerfilDAO();
            perfilDAO.DeletarPerfil(listParameters, configuracaoDTO);
        }

        public void AtualizarPerfil(PerfilDTO perfilDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParameters = new List<ParamDTO>();
            listParameters.Add(new ParamDTO { NomeParametro = "@NomPerfil", ValorParametro = perfilDTO.NomPerfil });
            listParameters.Add(new ParamDTO { NomeParametro = "@FlagAtivoPerfil", ValorParametro = perfilDTO.FlagAtivoPerfil });
            // CodPerfil is sent even when it is zero, unlike in the read and delete paths.
            listParameters.Add(new ParamDTO { NomeParametro = "@CodPerfil", ValorParametro = perfilDTO.CodPerfil });

            DAO.PerfilDAO perfilDAO = new DAO.PerfilDAO();
            perfilDAO.AtualizarPerfil(listParameters, configuracaoDTO);
        }      
    }
}
