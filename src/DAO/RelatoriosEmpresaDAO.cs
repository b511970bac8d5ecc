using Sigee.DataBase;
using Sigee.DataBase.DTO;
using Sigee.DTO;
using System.Collections.Generic;
using System.Data;

namespace Sigee.DAO
{
    public class RelatoriosEmpresaDAO
    {
        // Per company its contracted users (QtdUsers) and the users it has ("Qtd Atual"); the date
        // bounds apply to the company's registration.
        public DataTable RetornarQuantidadeUsuariosEmpresa(List<ParamDTO> parametros, ConfiguracaoDTO configuracaoDTO)
        {
            string sql = "SELECT e.CodEmpr, e.NReduzEmpr, e.QtdUsers, COUNT(u.CodUsu) AS `Qtd Atual` FROM empresa e "
                + "LEFT JOIN usuario u ON u.CodEmpr = e.CodEmpr"
                + Banco.Onde(parametros, configuracaoDTO.HasCodEmpr ? "e.CodEmpr = @CodEmpr" : null,
                    "e.DtHrCadEmpr >= @DataInicial", "e.DtHrCadEmpr <= @DataFinal");
            return Banco.Consultar(sql + " GROUP BY e.CodEmpr, e.NReduzEmpr, e.QtdUsers ORDER BY e.CodEmpr", parametros, configuracaoDTO);
        }
    }
}
