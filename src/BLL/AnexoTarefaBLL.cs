/*
 * Builds named parameter lists from an attachment DTO and passes them to AnexoTarefaDAO to insert,
 * edit and list rows. Inserir and Editar build their parameters by reflection over the public
 * properties of the DTO's runtime type. Each parameter is named "@" plus the property name, so the
 * DAO's statements must use those exact names. Listar sends only the task and reimbursement codes.
 * GetImageBinaryFromBase64String reuses Listar and Base64-encodes the first row's binary content.
 */
using DAO;
using DTO;
using Sigee.DataBase.DTO;
using Sigee.DTO;
using System;
using System.Collections.Generic;

namespace BLL
{
    public class AnexoTarefaBLL
    {
        public void Inserir(AnexoTarefaDTO anexoTarefaDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> lstParam = new List<ParamDTO>();

            Type myType = anexoTarefaDTO.GetType();
            System.Reflection.PropertyInfo[] propInfo = myType.GetProperties();

            // Each property becomes one parameter, except the one whose lowercased, trimmed name
            // is "codanexo". For example, "CodAnexo" is skipped, while "CodTarefa" is sent as
            // "@CodTarefa".
            for (int i = 0; i < propInfo.Length; i++)
            {
                if (!propInfo[i].Name.ToLower().Trim().Equals("codanexo"))
                {
                    lstParam.Add(new ParamDTO()
                    {
                        NomeParametro = "@" + propInfo[i].Name,
                        ValorParametro = propInfo[i].GetValue(anexoTarefaDTO, null)
                    });
                }
            }

            AnexoTarefaDAO dao = new AnexoTarefaDAO();
            dao.Inserir(lstParam, configuracaoDTO);
        }


        public void Editar(AnexoTarefaDTO anexoTarefaDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> lstParam = new List<ParamDTO>();

            Type myType = anexoTarefaDTO.GetType();
            System.Reflection.PropertyInfo[] propInfo = myType.GetProperties();

            // Unlike Inserir, every property is sent here, including the one named CodAnexo.
            for (int i = 0; i < propInfo.Length; i++)
            {
                lstParam.Add(new ParamDTO()
                {
                    NomeParametro = "@" + propInfo[i].Name,
                    ValorParametro = propInfo[i].GetValue(anexoTarefaDTO, null)
                });
            }

            AnexoTarefaDAO dao = new AnexoTarefaDAO();
            dao.Editar(lstParam, configuracaoDTO);
        }

        public List<AnexoTarefaDTO> Listar(AnexoTarefaDTO anexoDTO, ConfiguracaoDTO configuracaoDTO)
        {
            // Both codes are always sent, even when zero, so this method applies no filter of its
            // own.
            List<ParamDTO> lstPar = new List<ParamDTO>();

            lstPar.Add(new ParamDTO()
            {
                NomeParametro = "@CodTarefa",
                ValorParametro = anexoDTO.CodTarefa
            });

            lstPar.Add(new ParamDTO()
            {
                NomeParametro = "@CodReembolso",
                ValorParametro = anexoDTO.CodReembolso
            });

            AnexoTarefaDAO dao = new AnexoTarefaDAO();
            return dao.Listar(lstPar, configuracaoDTO);
        }

        public string GetImageBinaryFromBase64String(int codTarefa)
        {
            string base64Image = string.Empty;

            List<AnexoTarefaDTO> lstAnexo = new List<AnexoTarefaDTO>();
            AnexoTarefaDTO anexoDTO = new AnexoTarefaDTO();
            anexoDTO.CodTarefa = codTarefa;
            // The configuration is built here rather than taken from the caller: only TipoBanco
            // and TipoConexao are set, and every other field keeps its default.
            ConfiguracaoDTO configDTO = new ConfiguracaoDTO();
            configDTO.TipoBanco = 1;
            configDTO.TipoConexao = 2;
            lstAnexo = Listar(anexoDTO, configDTO);
            // Only the first returned row is encoded. An empty result leaves the method returning
            // an empty string.
            if (lstAnexo.Count > 0) base64Image = Convert.ToBase64String(lstAnexo[0].DocBin, 0, lstAnexo[0].DocBin.Length);
            return base64Image;
        }
    }
}
