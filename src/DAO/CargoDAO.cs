/*
 * Inserts, lists, deletes and updates rows of the cargo table through Banco, each method sending
 * its SQL with the caller's named parameters. Listing and deleting hand their company and role
 * conditions to Banco.Onde or Banco.Excluir.
 */
using Sigee.DataBase;
using Sigee.DataBase.DTO;
using Sigee.DTO;
using System.Collections.Generic;

namespace Sigee.DAO
{
    public class CargoDAO
    {
        public void InserirCargo(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            Banco.Executar("INSERT INTO cargo SET NomeCargo = @NomeCargo, DtHrCadCargo = @DtHrCadCargo, CargoAtivo = @CargoAtivo, "
                + "PossuiSupervisor = @PossuiSupervisor, CodEmpr = @CodEmpr", parametros, configuracaoDTO);
        }

        public List<CargoDTO> SelecionarTodosCargos(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            string sql = "SELECT * FROM cargo" + Banco.Onde(parametros, "CodEmpr = @CodEmpr", "CodCargo = @CodCargo");
            // Rows come in ascending CodCargo, so the latest insert comes last in the list.
            return Banco.Listar<CargoDTO>(sql + " ORDER BY CodCargo", parametros, configuracaoDTO);
        }

        public void DeletarCargo(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            Banco.Excluir("cargo", parametros, configuracaoDTO, "CodEmpr = @CodEmpr", "CodCargo = @CodCargo");
        }

        // The update sends the active flag as @FlagAtivoCargo, the insert as @CargoAtivo: one column.
        public void AtualizarCargo(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            // The update leaves DtHrCadCargo and CodEmpr as stored; only the name, the active flag
            // and the supervisor flag change.
            Banco.Executar("UPDATE cargo SET NomeCargo = @NomeCargo, CargoAtivo = @FlagAtivoCargo, PossuiSupervisor = @PossuiSupervisor "
                + "WHERE CodCargo = @CodCargo", parametros, configuracaoDTO);
        }
    }
}
