/*
 * Runs one pass through the business layer against the configured database. It inserts a company,
 * a profile and a user, logs that user in, then inserts a role, an employee and a task, and prints
 * the company's user count and its tasks. The inserts return no code, so each new row is found
 * again by listing and taking the last match. One ConfiguracaoDTO goes to nearly every call, so
 * the login codes and any Erro it gathers reach the exit code.
 */
using Sigee.BLL;
using Sigee.DTO;
using System;
using System.Linq;

namespace Exemplo
{
    /// <summary>
    /// Uses the library as a page would: registers a company, a profile and a user, validates the
    /// login, registers a task for an employee and prints what the reports and listings give back.
    /// The connection comes from CONEXAO_BANCO, as for the tests.
    /// </summary>
    static class Programa
    {
        static int Main()
        {
            // A timestamp to the second keeps the CNPJ, profile name and login apart from earlier
            // runs, so the lookups below can match on them.
            string marca = DateTime.Now.ToString("yyyyMMddHHmmss");
            ConfiguracaoDTO config = new ConfiguracaoDTO { TipoBanco = 1, TipoConexao = 2 };

            new EmpresaBLL().InserirEmpresa(new EmpresaDTO { CnpjEmpr = marca, NReduzEmpr = "Exemplo " + marca, QtdUsers = 5, FlagAtivoEmpr = 1, DtHrCadEmpr = DateTime.Now, Email = new EmailDTO() }, config);
            // Last throws when no company has this CNPJ, so a failed insert ends the run with an
            // exception rather than exit code 1.
            int codEmpr = new EmpresaBLL().RetornarEmpresas(new EmpresaDTO(), config).Last(e => e.CnpjEmpr == marca).CodEmpr;

            new PerfilBLL().InserirPerfil(new PerfilDTO { NomPerfil = "Técnico " + marca, FlagAtivoPerfil = 1, DtHrCadPerfil = DateTime.Now }, config);
            int codPerfil = new PerfilBLL().RetornarTodosPerfils(new PerfilDTO(), config).Last(p => p.NomPerfil == "Técnico " + marca).CodPerfil;

            UsuarioDTO usuario = new UsuarioDTO { CodEmpr = codEmpr, Perfil = new PerfilDTO { CodPerfil = codPerfil }, LoginUsu = "tecnico" + marca, SenhaUsu = "senha", DtInclusaoUsu = DateTime.Now, FlagAtivoUsu = 1 };
            new UsuarioBLL().InserirUsuario(usuario, config);
            // On a match the login puts the user's codes on config, and the employee below takes
            // config.CodUsu from there.
            new UsuarioBLL().ValidarLoginUsuario(usuario, config);
            Console.WriteLine("Login: usuário " + config.CodUsu + " da empresa " + config.CodEmpr + (string.IsNullOrEmpty(config.Erro) ? "" : " - " + config.Erro));

            new CargoBLL().InserirCargo(new CargoDTO { NomeCargo = "Técnico", DtHrCadCargo = DateTime.Now, CargoAtivo = 1, CodEmpr = codEmpr }, config);
            // Without a predicate, Last takes the final role of the listing. That is the role just
            // added only while no other role of the company was inserted after it.
            int codCargo = new CargoBLL().RetornarTodosCargos(new CargoDTO { CodEmpr = codEmpr }, new ConfiguracaoDTO { HasCodEmpr = true }).Last().CodCargo;
            FuncionarioDTO funcionario = new FuncionarioDTO { NomeFunc = "Ana", FlagAtivoFunc = 1, DtHrCadFunc = DateTime.Now, CodEmpr = codEmpr, Cargo = new CargoDTO { CodCargo = codCargo }, Usuario = new UsuarioDTO { CodUsu = config.CodUsu } };
            new FuncionarioBLL().InserirFuncionario(funcionario, config);
            int codFunc = new FuncionarioBLL().RetornarTodosFuncionarios(new FuncionarioDTO { CodEmpr = codEmpr }, config).Last().CodFunc;

            new TarefaBLL().InserirTarefa(new TarefaDTO { DescricaoTarefa = "Visita de manutenção", DtHrCadTarefa = DateTime.Now, CodFunc = codFunc, CodEmpr = codEmpr }, config);

            Console.WriteLine(new RelatorioEmpresaBLL().RetornarQuantidadeUsuarioEmpresa(new RelatorioDTO { CodEmpr = codEmpr }, config));
            foreach (TarefaDTO tarefa in new TarefaBLL().RetornarTodasTarefas(new TarefaDTO { CodEmpr = codEmpr }, config))
                Console.WriteLine("Tarefa " + tarefa.CodTarefa + ": " + tarefa.DescricaoTarefa + " (funcionário " + tarefa.CodFunc + ", " + tarefa.DtHrCadTarefa + ")");
            // Any Erro left on config by the calls that shared it gives exit code 1.
            return string.IsNullOrEmpty(config.Erro) ? 0 : 1;
        }
    }
}
