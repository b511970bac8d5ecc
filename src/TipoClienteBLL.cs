/*
 * Turns client-type DTOs into lists of "@"-named ParamDTO entries and passes them to
 * TipoClienteDAO to insert, select, delete and update. Insert converts the registration date with
 * UtilsBd before sending it. Select adds the company and client-type filters only when their codes
 * are nonzero. It also sets matching Has flags on the caller's ConfiguracaoDTO, and those flags
 * stay set after the call returns. Delete uses the same nonzero checks but sets no flags.
 */
using System.Collections.Generic;
using Sigee.DTO;
using Sigee.DataBase.DTO;
using Sigee.DAO;
using Sigee.Utilitarios;


namespace Sigee.BLL
{
    public class TipoClienteBLL
    {
        /// <summary>
        /// Sends name, active flag, converted registration date and company code; the client-type
        /// code itself is not sent.
        /// </summary>
        public void InserirTipoCliente(TipoClienteDTO tipoClienteDTO, ConfiguracaoDTO configuracaoDTO)
        {

            List<ParamDTO> listaParam = new List<ParamDTO>();
            UtilsBd utilsBd = new UtilsBd();

            listaParam.Add(new ParamDTO
            {
                NomeParametro = "@NomeTipoCliente",
                ValorParametro = tipoClienteDTO.NomeTipoCliente
            });

            listaParam.Add(new ParamDTO
            {
                NomeParametro = "@FlagAtivoTipoCliente",
                ValorParametro = tipoClienteDTO.FlagAtivoTipoCliente
            });

            // The date goes through ConverterParaFormatoDataBanco instead of being sent as the raw
            // DTO value.
            listaParam.Add(new ParamDTO
            {
                NomeParametro = "@DtHrCadTipoCliente",
                ValorParametro = utilsBd.ConverterParaFormatoDataBanco(tipoClienteDTO.DtHrCadTipoCliente)
            });

            listaParam.Add(new ParamDTO
            {
                NomeParametro = "@CodEmpr",
                ValorParametro = tipoClienteDTO.CodEmpr
            });

            TipoClienteDAO tipoClienteDAO = new TipoClienteDAO();
            tipoClienteDAO.InserirTipoCliente(listaParam, configuracaoDTO);
        }

        public List<TipoClienteDTO> RetornarTodosTiposClientes(TipoClienteDTO tipoClienteDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listaParam = new List<ParamDTO>();

            // The company filter is read from configuracaoDTO.CodEmpr, not from tipoClienteDTO.
            // This method only ever sets HasCodEmpr to true, so a reused configuration object
            // keeps the flag from an earlier call.
            if (configuracaoDTO.CodEmpr != 0)
            {
                configuracaoDTO.HasCodEmpr = true;

                listaParam.Add(new ParamDTO
                {
                    NomeParametro = "@CodEmpr",
                    ValorParametro = configuracaoDTO.CodEmpr
                });
            }

            // For example, CodEmpr 5 with CodTipoCliente 0 produces only "@CodEmpr" and sets only
            // HasCodEmpr. With both codes zero, an empty list reaches the DAO.
            if (tipoClienteDTO.CodTipoCliente != 0)
            {
                configuracaoDTO.HasCodTipoCliente = true;

                listaParam.Add(new ParamDTO
                {
                    NomeParametro = "@CodTipoCliente",
                    ValorParametro = tipoClienteDTO.CodTipoCliente
                });
            }

            TipoClienteDAO tipoClienteDAO = new TipoClienteDAO();
            return tipoClienteDAO.SelecionarTodosTiposClientes(listaParam, configuracaoDTO);
        }

        public void DeletarCargo(TipoClienteDTO tipoClienteDTO, ConfiguracaoDTO configuracaoDTO)
        {
            // Here the company code comes from tipoClienteDTO, unlike the select above. No Has
            // flags are set, and if both codes are zero the DAO receives an empty list.
            List<ParamDTO> listaParam = new List<ParamDTO>();

            if (tipoClienteDTO.CodEmpr != 0)
            {
                listaParam.Add(new ParamDTO
                {
                    NomeParametro = "@CodEmpr",
                    ValorParametro = tipoClienteDTO.CodEmpr
                });
            }

            if (tipoClienteDTO.CodTipoCliente != 0)
            {

                listaParam.Add(new ParamDTO
                {
                    NomeParametro = "@CodTipoCliente",
                    ValorParametro = tipoClienteDTO.CodTipoCliente
                });
            }

            TipoClienteDAO tipoClienteDAO = new TipoClienteDAO();
            tipoClienteDAO.DeletarTipoCliente(listaParam, configuracaoDTO);
        }

        public void AtualizarCargo(TipoClienteDTO tipoClienteDTO, ConfiguracaoDTO configuracaoDTO)
        {

            // Sends name, active flag and client-type code; that code is sent even when zero. The
            // company and registration date are not part of the update.
            List<ParamDTO> listaParam = new List<ParamDTO>();

            listaParam.Add(new ParamDTO
            {
                NomeParametro = "@NomeTipoCliente",
                ValorParametro = tipoClienteDTO.NomeTipoCliente
            });

            listaParam.Add(new ParamDTO
            {
                NomeParametro = "@FlagAtivoTipoCliente",
                ValorParametro = tipoClienteDTO.FlagAtivoTipoCliente
            });

            listaParam.Add(new ParamDTO
            {
                NomeParametro = "@CodTipoCliente",
                ValorParametro = tipoClienteDTO.CodTipoCliente
            });

            TipoClienteDAO tipoClienteDAO = new TipoClienteDAO();
            tipoClienteDAO.AlterarTipoCliente(listaParam, configuracaoDTO);
        }
    }
}
