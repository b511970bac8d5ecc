/*
 * Writes and lists rows of the anexotarefa table through Banco, taking values from the parameter
 * list by name. Insert and edit set the same three columns, and edit finds the row by @CodAnexo.
 */
using DTO;
using Sigee.DataBase;
using Sigee.DataBase.DTO;
using Sigee.DTO;
using System.Collections.Generic;

namespace DAO
{
    public class AnexoTarefaDAO
    {
        public void Inserir(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            Banco.Executar("INSERT INTO anexotarefa SET CodTarefa = @CodTarefa, CodReembolso = @CodReembolso, DocBin = @DocBin",
                parametros, configuracaoDTO);
        }

        public void Editar(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            Banco.Executar("UPDATE anexotarefa SET CodTarefa = @CodTarefa, CodReembolso = @CodReembolso, DocBin = @DocBin WHERE CodAnexo = @CodAnexo",
                parametros, configuracaoDTO);
        }

        // A zero code filters nothing.
        public List<AnexoTarefaDTO> Listar(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            // Example: @CodTarefa = 5 and @CodReembolso = 0 lists task 5's attachments of any
            // reimbursement, ordered by CodAnexo.
            return Banco.Listar<AnexoTarefaDTO>("SELECT * FROM anexotarefa WHERE (@CodTarefa = 0 OR CodTarefa = @CodTarefa) "
                + "AND (@CodReembolso = 0 OR CodReembolso = @CodReembolso) ORDER BY CodAnexo", parametros, configuracaoDTO);
        }
    }
}
