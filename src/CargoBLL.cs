/*
 * Turns a cargo record into a list of named SQL parameters and hands it, with the caller's
 * configuration, to a new CargoDAO for insert, listing, delete or update. The class keeps no state
 * between calls: each method builds its own parameter list and its own DAO. For listing and
 * deleting, the HasCodEmpr and HasCargo flags already set on the configuration decide which
 * filters are sent, while the values come from the cargo object. The caller must therefore set
 * both the flags and the cargo object.
 */
using Sigee.DAO;
using Sigee.DataBase.DTO;
using Sigee.DTO;
using Sigee.Utilitarios;
using System.Collections.Generic;

namespace Sigee.BLL
{
    public class CargoBLL
    {
        public void InserirCargo(CargoDTO cargoDTO, ConfiguracaoDTO configuracaoDTO)
        {
            // Used only to convert the registration date into the database date format; the other
            // four values are passed on unchanged.
            UtilsBd utilsBd = new UtilsBd();

            List<ParamDTO> listParam = new List<ParamDTO>()
            {
                new ParamDTO()
                {
                    NomeParametro = "@NomeCargo",
                    ValorParametro = cargoDTO.NomeCargo
                },
                new ParamDTO()
                {
                    NomeParametro = "@DtHrCadCargo",
                    ValorParametro = utilsBd.ConverterParaFormatoDataBanco(cargoDTO.DtHrCadCargo)
                },
                new ParamDTO()
                {
                    NomeParametro = "@CargoAtivo",
                    ValorParametro = cargoDTO.CargoAtivo
                },
                new ParamDTO()
                {
                    NomeParametro = "@PossuiSupervisor",
                    ValorParametro = cargoDTO.PossuiSupervisor
                },
                new ParamDTO()
                {
                    NomeParametro = "@CodEmpr",
                    ValorParametro = cargoDTO.CodEmpr
                }
            };

            CargoDAO cargoDAO = new CargoDAO();
            cargoDAO.InserirCargo(listParam, configuracaoDTO);
        }

        public List<CargoDTO> RetornarTodosCargos(CargoDTO cargoDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParam = new List<ParamDTO>();

            // The flag, not the value, decides whether the filter is sent: with HasCodEmpr false
            // the company code is left out even when it is nonzero, and with it true a zero code
            // is still sent.
            if (configuracaoDTO.HasCodEmpr)
            {
                listParam.Add(new ParamDTO()
                {
                    NomeParametro = "@CodEmpr",
                    ValorParametro = cargoDTO.CodEmpr
                });
            }

            // The cargo code follows the same rule; with both flags false the list stays empty and
            // the DAO receives no filter parameters.
            if (configuracaoDTO.HasCargo)
            {
                listParam.Add(new ParamDTO()
                {
                    NomeParametro = "@CodCargo",
                    ValorParametro = cargoDTO.CodCargo
                });
            }

            CargoDAO cargoDAO = new CargoDAO();
            List<CargoDTO> listCargoDTO = cargoDAO.SelecionarTodosCargos(listParam, configuracaoDTO);

            return listCargoDTO;
        }

        public void DeletarCargo(CargoDTO cargoDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParam = new List<ParamDTO>();

            if (configuracaoDTO.HasCodEmpr)
            {
                listParam.Add(new ParamDTO()
                {
                    NomeParametro = "@CodEmpr",
                    ValorParametro = cargoDTO.CodEmpr
                });
            }

            // Builds the same filter set that RetornarTodosCargos would build for the same flags
            // and values.
            if (configuracaoDTO.HasCargo)
            {
                listParam.Add(new ParamDTO()
                {
                    NomeParametro = "@CodCargo",
                    ValorParametro = cargoDTO.CodCargo
                });
            }

            CargoDAO cargoDAO = new CargoDAO();
            cargoDAO.DeletarCargo(listParam, configuracaoDTO);
        }

        public void AtualizarCargo(CargoDTO cargoDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParam = new List<ParamDTO>()
            {
                new ParamDTO()
                {
                    // Unlike the insert, the active flag goes out as @FlagAtivoCargo, no company
                    // code or registration date is sent, and @CodCargo identifies the row.
                    NomeParametro = "@NomeCargo",
                    ValorParametro = cargoDTO.NomeCargo
                },
                new ParamDTO()
                {
                    NomeParametro = "@FlagAtivoCargo",
                    ValorParametro = cargoDTO.CargoAtivo
                },
                new ParamDTO()
                {
                    NomeParametro = "@PossuiSupervisor",
                    ValorParametro = cargoDTO.PossuiSupervisor
                },
                new ParamDTO()
                {
                    NomeParametro = "@CodCargo",
                    ValorParametro = cargoDTO.CodCargo
                }
            };

            CargoDAO cargoDAO = new CargoDAO();
            cargoDAO.AtualizarCargo(listParam, configuracaoDTO);
        }
    }
}
