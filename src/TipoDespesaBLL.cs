/*
 * Turns expense-type DTOs into lists of "@"-named ParamDTO entries and passes them to
 * TipoDespesaDAO to insert, select, delete and update. Insert sends the name, active flag,
 * registration date (converted by UtilsBd) and company code. Select and delete add the company and
 * expense-type codes only when nonzero. Select also marks each added filter with a Has flag on the
 * shared ConfiguracaoDTO, and the caller's object keeps those flags afterwards.
 */
using System.Collections.Generic;
using Sigee.DTO;
using Sigee.DataBase.DTO;
using Sigee.DAO;
using Sigee.Utilitarios;


namespace Sigee.BLL
{
    public class TipoDespesaBLL
    {
        public void InserirTipoDespesa(TipoDespesaDTO tipoDespesaDTO, ConfiguracaoDTO configuracaoDTO)
        {
            // UtilsBd is needed only to convert the registration date.
            UtilsBd utilsBd = new UtilsBd();
            List<ParamDTO> listaParam = new List<ParamDTO>();

            listaParam.Add(new ParamDTO
            {
                NomeParametro = "@NomeDespesa",
                ValorParametro = tipoDespesaDTO.NomeDespesa
            });

            listaParam.Add(new ParamDTO
            {
                NomeParametro = "@FlagAtivoTipoDespesa",
                ValorParametro = tipoDespesaDTO.FlagAtivoTipoDespesa
            });

            // The date is sent in the form returned by ConverterParaFormatoDataBanco, not as the
            // raw DTO value.
            listaParam.Add(new ParamDTO
            {
                NomeParametro = "@DtHrCadTipoDespesa",
                ValorParametro = utilsBd.ConverterParaFormatoDataBanco(tipoDespesaDTO.DtHrCadTipoDespesa)
            });

            listaParam.Add(new ParamDTO
            {
                NomeParametro = "@CodEmpr",
                ValorParametro = tipoDespesaDTO.CodEmpr
            });

            TipoDespesaDAO tipoDespesaDAO = new TipoDespesaDAO();
            tipoDespesaDAO.InserirTipoDespesa(listaParam, configuracaoDTO);
        }

        public List<TipoDespesaDTO> RetornarTodosTiposDespesas(TipoDespesaDTO tipoDespesaDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listaParam = new List<ParamDTO>();

            // Unlike TipoClienteBLL's select, the company code here comes from the DTO, not from
            // the configuration. This method sets HasCodEmpr only to true and never clears it, so
            // reusing a configuration carries the flag forward.
            if (tipoDespesaDTO.CodEmpr != 0)
            {
                configuracaoDTO.HasCodEmpr = true;

                listaParam.Add(new ParamDTO
                {
                    NomeParametro = "@CodEmpr",
                    ValorParametro = tipoDespesaDTO.CodEmpr
                });
            }

            // For example, CodEmpr 0 with CodTipoDespesa 7 sends only "@CodTipoDespesa" and sets
            // HasCodTipoDespesa. With both codes zero, the DAO receives an empty list and no
            // flags.
            if (tipoDespesaDTO.CodTipoDespesa != 0)
            {
                configuracaoDTO.HasCodTipoDespesa = true;

                listaParam.Add(new ParamDTO
                {
                    NomeParametro = "@CodTipoDespesa",
                    ValorParametro = tipoDespesaDTO.CodTipoDespesa
                });
            }

            TipoDespesaDAO tipoDespesaDAO = new TipoDespesaDAO();
            return tipoDespesaDAO.SelecionarTodosTiposDespesas(listaParam, configuracaoDTO);
        }

        public void DeletarDespesa(TipoDespesaDTO tipoDespesaDTO, ConfiguracaoDTO configuracaoDTO)
        {
            // Uses the same nonzero tests as the select but touches no flags on the configuration.
            // With both codes zero, an empty list is passed to DeletarTipoDespesa.
            List<ParamDTO> listaParam = new List<ParamDTO>();

            if (tipoDespesaDTO.CodEmpr != 0)
            {
                listaParam.Add(new ParamDTO
                {
                    NomeParametro = "@CodEmpr",
                    ValorParametro = tipoDespesaDTO.CodEmpr
                });
            }

            if (tipoDespesaDTO.CodTipoDespesa != 0)
            {

                listaParam.Add(new ParamDTO
                {
                    NomeParametro = "@CodTipoDespesa",
                    ValorParametro = tipoDespesaDTO.CodTipoDespesa
                });
            }

            TipoDespesaDAO tipoDespesaDAO = new TipoDespesaDAO();
            tipoDespesaDAO.DeletarTipoDespesa(listaParam, configuracaoDTO);
        }

        public void AtualizarDespesa(TipoDespesaDTO tipoDespesaDTO, ConfiguracaoDTO configuracaoDTO)
        {

            // Sends name, active flag and expense-type code, with the code sent even when zero.
            // The company and registration date are left out of the update.
            List<ParamDTO> listaParam = new List<ParamDTO>();

            listaParam.Add(new ParamDTO
            {
                NomeParametro = "@NomeDespesa",
                ValorParametro = tipoDespesaDTO.NomeDespesa
            });

            listaParam.Add(new ParamDTO
            {
                NomeParametro = "@FlagAtivoTipoDespesa",
                ValorParametro = tipoDespesaDTO.FlagAtivoTipoDespesa
            });

            listaParam.Add(new ParamDTO
            {
                NomeParametro = "@CodTipoDespesa",
                ValorParametro = tipoDespesaDTO.CodTipoDespesa
            });

            TipoDespesaDAO tipoDespesaDAO = new TipoDespesaDAO();
            tipoDespesaDAO.AtualizarTipoDespesa(listaParam, configuracaoDTO);
        }
    }
}
