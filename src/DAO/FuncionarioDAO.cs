/*
 * Reads and writes the funcionario table through Banco. Insert and update share Campos. Only
 * insert sets CodUsu, DtHrCadFunc and CodEmpr, so an update cannot move an employee to another
 * user or company.
 */
using Sigee.DataBase;
using Sigee.DataBase.DTO;
using Sigee.DTO;
using System.Collections.Generic;

namespace Sigee.DAO
{
    public class FuncionarioDAO
    {
        const string Campos = "NomeFunc = @NomeFunc, Tel1Func = @Tel1Func, CpfFunc = @CpfFunc, CodCargo = @CodCargo, "
            + "CodGestorFunc = @CodGestorFunc, FlagAtivoFunc = @FlagAtivoFunc";

        public void InserirFuncionario(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            Banco.Executar("INSERT INTO funcionario SET " + Campos + ", CodUsu = @CodUsu, DtHrCadFunc = @DtHrCadFunc, CodEmpr = @CodEmpr",
                parametros, configuracaoDTO);
        }

        // The joined user and role columns fill the employee's Usuario (with Perfil) and Cargo.
        public List<FuncionarioDTO> SelecionarTodosFuncionarios(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            // The LEFT JOINs keep employees with no user or no role, whose u. and c. columns come
            // back null. Such an employee never meets the u.CodPerfil condition.
            string sql = "SELECT f.*, u.CodPerfil, u.LoginUsu, c.NomeCargo FROM funcionario f "
                + "LEFT JOIN usuario u ON u.CodUsu = f.CodUsu LEFT JOIN cargo c ON c.CodCargo = f.CodCargo"
                + Banco.Onde(parametros, "f.CodEmpr = @CodEmpr", "f.CodFunc = @CodFunc", "f.CodUsu = @CodUsu",
                    "u.CodPerfil = @CodPerfil", "f.CodGestorFunc = @CodGestor");
            return Banco.Listar<FuncionarioDTO>(sql + " ORDER BY f.CodFunc", parametros, configuracaoDTO);
        }

        public void DeletarFuncionario(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            Banco.Excluir("funcionario", parametros, configuracaoDTO, "CodFunc = @CodFunc");
        }

        public void AtualizarFuncionario(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            // The update matches by @CodFunc only; CodEmpr is not checked.
            Banco.Executar("UPDATE funcionario SET " + Campos + " WHERE CodFunc = @CodFunc", parametros, configuracaoDTO);
        }
    }
}
