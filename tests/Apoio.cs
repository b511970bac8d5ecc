/*
 * Builds fresh companies, profiles, users, roles, employees, clients and tasks through the BLL
 * classes, then reads each new row back to get its code. Unico supplies the unique text, so a
 * lookup by CNPJ, login, name or description matches one row even when other tests' rows are
 * present. Helpers that need a parent take its code, so callers build in order: company and
 * profile, then user, role and employee, then client and task.
 */
using Sigee.BLL;
using Sigee.DTO;
using System;
using System.Linq;

namespace Testes
{
    /// <summary>
    /// Makes each test's own rows through the BLL, as a page would, and reads their codes back.
    /// </summary>
    static class Apoio
    {
        /// <summary>
        /// A fixed instant with no fractional seconds, which the tests compare for equality with
        /// dates read back.
        /// </summary>
        public static readonly DateTime Dia = new DateTime(2026, 3, 5, 14, 30, 0);

        // The values the only caller that sets them uses.
        public static ConfiguracaoDTO Config() => new ConfiguracaoDTO { TipoBanco = 1, TipoConexao = 2 };

        /// <summary>
        /// The first 14 of the 32 hex digits of a new GUID, which keeps CNPJs, logins and names
        /// distinct between calls.
        /// </summary>
        public static string Unico() => Guid.NewGuid().ToString("N").Substring(0, 14);

        public static EmpresaDTO NovaEmpresa(int qtdUsers = 10, int codEmprMatriz = 0, int flagAtivo = 1)
        {
            EmpresaDTO empresa = new EmpresaDTO
            {
                CnpjEmpr = Unico(), RazaoEmpr = "Razão " + Unico(), NReduzEmpr = "Reduzido", ComplEndEmpr = "Sala 2", BairroEndEmpr = "Centro",
                FlagAtivoEmpr = flagAtivo, CodEmprMatriz = codEmprMatriz, QtdUsers = qtdUsers, DtHrCadEmpr = Dia, PrecoPadraoKm = 1.5,
                Email = new EmailDTO { ServidorSmtp = "smtp.local", Porta = 587, HabilitaSsl = true, UsuarioAutenticacao = "envio@empresa.local", SenhaAutenticacao = "s3nha" }
            };
            new EmpresaBLL().InserirEmpresa(empresa, Config());
            // Reads every company with an empty filter and picks the one with this CNPJ; Single
            // throws if the insert stored nothing or the CNPJ repeats.
            empresa.CodEmpr = new EmpresaBLL().RetornarEmpresas(new EmpresaDTO(), Config()).Single(e => e.CnpjEmpr == empresa.CnpjEmpr).CodEmpr;
            return empresa;
        }

        public static int NovoPerfil()
        {
            string nome = Unico();
            new PerfilBLL().InserirPerfil(new PerfilDTO { NomPerfil = nome, FlagAtivoPerfil = 1, DtHrCadPerfil = Dia }, Config());
            // Profiles carry no company, so the new one is found by its unique name among all
            // profiles.
            return new PerfilBLL().RetornarTodosPerfils(new PerfilDTO(), Config()).Single(p => p.NomPerfil == nome).CodPerfil;
        }

        /// <summary>
        /// A caller can pass its own configuration to read Erro after a refused insert.
        /// </summary>
        public static UsuarioDTO NovoUsuario(int codEmpr, int codPerfil, ConfiguracaoDTO configuracaoDTO = null)
        {
            UsuarioDTO usuario = new UsuarioDTO
            {
                CodEmpr = codEmpr, Perfil = new PerfilDTO { CodPerfil = codPerfil }, LoginUsu = Unico(), SenhaUsu = "Senha1", DtInclusaoUsu = Dia,
                FlagAtivoUsu = 1, LogradouroIni = "Rua A", LatitudeLogIni = -23.5, LongitudeLogIni = -46.6, LogradouroFim = "Rua B", LatitudeLogFim = -23.6, LongitudeLogFim = -46.7
            };
            new UsuarioBLL().InserirUsuario(usuario, configuracaoDTO ?? Config());
            // With SingleOrDefault and ?? 0, a refused insert leaves CodUsu at 0 instead of
            // throwing.
            usuario.CodUsu = new UsuarioBLL().RetornarUsuarios(usuario, Config()).SingleOrDefault(u => u.LoginUsu == usuario.LoginUsu)?.CodUsu ?? 0;
            return usuario;
        }

        public static int NovoCargo(int codEmpr, string nome = "Técnico")
        {
            new CargoBLL().InserirCargo(new CargoDTO { NomeCargo = nome, DtHrCadCargo = Dia, CargoAtivo = 1, CodEmpr = codEmpr }, Config());
            // Takes the company's last role, so it relies on the list ending with the newest row;
            // it sets HasCodEmpr because CargoTestes shows that a plain Config lists every
            // company's roles.
            return new CargoBLL().RetornarTodosCargos(new CargoDTO { CodEmpr = codEmpr }, new ConfiguracaoDTO { HasCodEmpr = true }).Last().CodCargo;
        }

        /// <summary>
        /// An employee of the company, with a role and a user of the profile.
        /// </summary>
        public static FuncionarioDTO NovoFuncionario(int codEmpr, int codPerfil, int codGestor = 0)
        {
            // Each employee gets a role and a user of its own, made before the employee row so
            // their codes can go into it.
            FuncionarioDTO funcionario = new FuncionarioDTO
            {
                NomeFunc = "Func " + Unico(), CpfFunc = "123", CodGestorFunc = codGestor, FlagAtivoFunc = 1, DtHrCadFunc = Dia, CodEmpr = codEmpr,
                Cargo = new CargoDTO { CodCargo = NovoCargo(codEmpr) }, Usuario = NovoUsuario(codEmpr, codPerfil)
            };
            new FuncionarioBLL().InserirFuncionario(funcionario, Config());
            // Found by its unique name within the company.
            funcionario.CodFunc = new FuncionarioBLL().RetornarTodosFuncionarios(new FuncionarioDTO { CodEmpr = codEmpr }, Config())
                .Single(f => f.NomeFunc == funcionario.NomeFunc).CodFunc;
            return funcionario;
        }

        public static int NovoCliente(int codEmpr, int codFunc, string nome = "Cliente")
        {
            ConfiguracaoDTO configuracaoDTO = Config();
            // Clients take their company from the configuration, not from ClienteDTO.
            configuracaoDTO.CodEmpr = codEmpr;
            new ClienteBLL().InserirCliente(new ClienteDTO { NReduzCli = nome, RazaoCli = nome + " Ltda", DtHrCadCli = Dia, FlagAtivoCli = 1, Funcionario = new FuncionarioDTO { CodFunc = codFunc } }, configuracaoDTO);
            // Like NovoCargo, this relies on the newest client being listed last.
            return new ClienteBLL().RetornarTodosClientes(configuracaoDTO).Last().CodCli;
        }

        public static TarefaDTO NovaTarefa(int codEmpr, int codFunc, int codCli = 0, DateTime? cadastro = null)
        {
            // Check-in and check-out start at DateTime.MinValue; cadastro lets a test choose a
            // creation time other than Dia.
            TarefaDTO tarefa = new TarefaDTO
            {
                DescricaoTarefa = "Tarefa " + Unico(), CodCli = codCli, DtHrCadTarefa = cadastro ?? Dia, DtHrCheckIn = DateTime.MinValue,
                DtHrCheckOut = DateTime.MinValue, CodFunc = codFunc, CodEmpr = codEmpr
            };
            new TarefaBLL().InserirTarefa(tarefa, Config());
            tarefa.CodTarefa = new TarefaBLL().RetornarTodasTarefas(new TarefaDTO { CodEmpr = codEmpr }, Config())
                .Single(t => t.DescricaoTarefa == tarefa.DescricaoTarefa).CodTarefa;
            return tarefa;
        }
    }
}
