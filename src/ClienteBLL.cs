/*
 * Maps a client record to named SQL parameters and passes each insert, listing, update and delete
 * to a ClienteDAO. The company and client codes are read from the configuration object, not from
 * the client record, so the caller chooses the target company and client through the
 * configuration. Before each call, a method stores a fresh DAO in the shared field, so nothing
 * carries over between calls. Listing and deleting decide their filters by testing those codes
 * against zero, not by Has flags.
 */
using Sigee.DAO;
using Sigee.DataBase.DTO;
using Sigee.DTO;
using System.Collections.Generic;

namespace Sigee.BLL
{
    public class ClienteBLL
    {
        /// <summary>
        /// Every data method overwrites this with a new ClienteDAO before using it, so no method
        /// relies on an instance left by an earlier call.
        /// </summary>
        private ClienteDAO clienteDAO;

        public void InserirCliente(ClienteDTO clienteDTO, ConfiguracaoDTO configuracaoDTO)
        {
            // Sends nineteen parameters covering identity, address, coordinates, status,
            // registration time, owning company, responsible employee and e-mail; no client code
            // is included.
            List<ParamDTO> listParam = new List<ParamDTO>()
            {
                new ParamDTO()
                {
                    // DtHrCadCli is passed as the raw value, with none of the date conversion that
                    // CargoBLL applies, and @CodEmpr comes from configuracaoDTO. @CodFunc
                    // dereferences clienteDTO.Funcionario, so a client with no employee object
                    // throws NullReferenceException while the list is built, before any DAO call.
                    NomeParametro = "@CGCCPFCli",
                    ValorParametro = clienteDTO.CgcCpfCli
                },
                new ParamDTO()
                {
                    NomeParametro = "@RazaoCli",
                    ValorParametro = clienteDTO.RazaoCli
                },
                new ParamDTO()
                {
                    NomeParametro = "@NReduzCli",
                    ValorParametro = clienteDTO.NReduzCli
                },
                new ParamDTO()
                {
                    NomeParametro = "@IECli",
                    ValorParametro = clienteDTO.IeCli
                },
                new ParamDTO()
                {
                    NomeParametro = "@Tel1Cli",
                    ValorParametro = clienteDTO.Tel1Cli
                },
                new ParamDTO()
                {
                    NomeParametro = "@LogrEnd",
                    ValorParametro = clienteDTO.LogrEnd
                },
                new ParamDTO()
                {
                    NomeParametro = "@ComplEnd",
                    ValorParametro = clienteDTO.ComplEnd
                },
                 new ParamDTO()
                {
                    NomeParametro = "@NumEnd",
                    ValorParametro = clienteDTO.NumEnd
                },
                new ParamDTO()
                {
                    NomeParametro = "@BairroEnd",
                    ValorParametro = clienteDTO.BairroEnd
                },
                new ParamDTO()
                {
                    NomeParametro = "@CidadeEnd",
                    ValorParametro = clienteDTO.CidadeEnd
                },
                new ParamDTO()
                {
                    NomeParametro = "@CodUF",
                    ValorParametro = clienteDTO.CodUf
                },
                new ParamDTO()
                {
                    NomeParametro = "@CEP",
                    ValorParametro = clienteDTO.Cep
                },
                new ParamDTO()
                {
                    NomeParametro = "@FlagAtivoCli",
                    ValorParametro = clienteDTO.FlagAtivoCli
                },
                new ParamDTO()
                {
                    NomeParametro = "@DtHrCadCli",
                    ValorParametro = clienteDTO.DtHrCadCli
                },
                new ParamDTO()
                {
                    NomeParametro = "@CodEmpr",
                    ValorParametro = configuracaoDTO.CodEmpr
                },
                new ParamDTO()
                {
                    NomeParametro = "@LatitudeEnd",
                    ValorParametro = clienteDTO.LatitudeEnd
                },
                new ParamDTO()
                {
                    NomeParametro = "@LongitudeEnd",
                    ValorParametro = clienteDTO.LongitudeEnd
                },
                new ParamDTO()
                {
                    NomeParametro = "@CodFunc",
                    ValorParametro = clienteDTO.Funcionario.CodFunc
                },
                new ParamDTO()
                {
                    NomeParametro = "@Email",
                    ValorParametro = clienteDTO.Email
                }
            };

            this.clienteDAO = new ClienteDAO();
            this.clienteDAO.InserirCliente(listParam, configuracaoDTO);
        }

        /// <summary>
        /// Lists clients by the company and client codes held in the configuration; a zero code
        /// means that column is not filtered.
        /// </summary>
        public List<ClienteDTO> RetornarTodosClientes(ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParam = new List<ParamDTO>();

            // Example: CodEmpr 3 and CodCli 0 yield only @CodEmpr=3; with both codes zero the list
            // is empty and the DAO gets no filter.
            if (configuracaoDTO.CodEmpr != 0)
            {
                listParam.Add(new ParamDTO()
                {
                    NomeParametro = "@CodEmpr",
                    ValorParametro = configuracaoDTO.CodEmpr
                });
            }

            if (configuracaoDTO.CodCli != 0)
            {
                listParam.Add(new ParamDTO()
                {
                    NomeParametro = "@CodCli",
                    ValorParametro = configuracaoDTO.CodCli
                });
            }

            this.clienteDAO = new ClienteDAO();
            // The DAO's list is returned as is, without filtering or copying here.
            return this.clienteDAO.RetornarTodosCliente(listParam, configuracaoDTO);
        }

        public void AlterarCliente(ClienteDTO clienteDTO, ConfiguracaoDTO configuracaoDTO)
        {
            // Sends the same parameters as the insert, except that @DtHrCadCli is absent and
            // @CodCli from the configuration is added to identify the row. Both codes come from
            // configuracaoDTO, so the update targets whichever company and client the
            // configuration names.
            List<ParamDTO> listParam = new List<ParamDTO>()
            {
                 new ParamDTO()
                {
                    // As in the insert, clienteDTO.Funcionario must not be null, or building this
                    // list throws.
                    NomeParametro = "@CGCCPFCli",
                    ValorParametro = clienteDTO.CgcCpfCli
                },
                new ParamDTO()
                {
                    NomeParametro = "@RazaoCli",
                    ValorParametro = clienteDTO.RazaoCli
                },
                new ParamDTO()
                {
                    NomeParametro = "@NReduzCli",
                    ValorParametro = clienteDTO.NReduzCli
                },
                new ParamDTO()
                {
                    NomeParametro = "@IECli",
                    ValorParametro = clienteDTO.IeCli
                },
                new ParamDTO()
                {
                    NomeParametro = "@Tel1Cli",
                    ValorParametro = clienteDTO.Tel1Cli
                },
                new ParamDTO()
                {
                    NomeParametro = "@LogrEnd",
                    ValorParametro = clienteDTO.LogrEnd
                },
                new ParamDTO()
                {
                    NomeParametro = "@ComplEnd",
                    ValorParametro = clienteDTO.ComplEnd
                },
                 new ParamDTO()
                {
                    NomeParametro = "@NumEnd",
                    ValorParametro = clienteDTO.NumEnd
                },
                new ParamDTO()
                {
                    NomeParametro = "@BairroEnd",
                    ValorParametro = clienteDTO.BairroEnd
                },
                new ParamDTO()
                {
                    NomeParametro = "@CidadeEnd",
                    ValorParametro = clienteDTO.CidadeEnd
                },
                new ParamDTO()
                {
                    NomeParametro = "@CodUF",
                    ValorParametro = clienteDTO.CodUf
                },
                new ParamDTO()
                {
                    NomeParametro = "@CEP",
                    ValorParametro = clienteDTO.Cep
                },
                new ParamDTO()
                {
                    NomeParametro = "@FlagAtivoCli",
                    ValorParametro = clienteDTO.FlagAtivoCli
                },
                new ParamDTO()
                {
                    NomeParametro = "@CodEmpr",
                    ValorParametro = configuracaoDTO.CodEmpr
                },
                new ParamDTO()
                {
                    NomeParametro = "@CodCli",
                    ValorParametro = configuracaoDTO.CodCli
                },
                new ParamDTO()
                {
                    NomeParametro = "@LatitudeEnd",
                    ValorParametro = clienteDTO.LatitudeEnd
                },
                new ParamDTO()
                {
                    NomeParametro = "@LongitudeEnd",
                    ValorParametro = clienteDTO.LongitudeEnd
                },
                new ParamDTO()
                {
                    NomeParametro = "@CodFunc",
                    ValorParametro = clienteDTO.Funcionario.CodFunc
                },
                new ParamDTO()
                {
                    NomeParametro = "@Email",
                    ValorParametro = clienteDTO.Email
                }
            };

            this.clienteDAO = new ClienteDAO();
            this.clienteDAO.AlterarCliente(listParam, configuracaoDTO);
        }

        public void DeletarCliente(ClienteDTO clienteDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParam = new List<ParamDTO>();

            // As in the listing, the company filter is optional here, but the client code below is
            // always sent.
            if (configuracaoDTO.CodEmpr != 0)
            {
                listParam.Add(new ParamDTO()
                {
                    NomeParametro = "@CodEmpr",
                    ValorParametro = configuracaoDTO.CodEmpr
                });
            }

            // Added unconditionally, so a zero CodCli still reaches the DAO as @CodCli=0, whereas
            // RetornarTodosClientes drops it.
            listParam.Add(new ParamDTO()
            {
                NomeParametro = "@CodCli",
                ValorParametro = configuracaoDTO.CodCli
            });

            // A fresh DAO replaces the field again before the delete is issued.
            this.clienteDAO = new ClienteDAO();
            this.clienteDAO.DeletarCliente(listParam, configuracaoDTO);
        }

    }
}
