/*
 * Tests the registration BLLs end to end against the database: each test creates its own company
 * and rows through Apoio, reads them back, updates them, deletes them and checks what remains. The
 * tests also fix which values each BLL reads from the DTO and which from ConfiguracaoDTO: roles
 * are filtered by company only when HasCodEmpr is set, clients take the company and client codes
 * from the configuration, and employee deletion takes both of its codes from it.
 */
using Sigee.BLL;
using Sigee.DTO;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static Testes.Apoio;

namespace Testes
{
    public class CargoTestes
    {
        [Fact]
        public void CargoGuardaFiltraAtualizaEExclui()
        {
            int codEmpr = NovaEmpresa().CodEmpr;
            int codCargo = NovoCargo(codEmpr, "Supervisor");
            // A role in a second company shows whether filters stay within one company.
            int outraEmpresa = NovaEmpresa().CodEmpr;
            int deOutra = NovoCargo(outraEmpresa);
            CargoBLL bll = new CargoBLL();

            // With HasCodEmpr set, only this company's single role comes back, so Single also
            // proves that no other rows leaked in.
            List<CargoDTO> daEmpresa = bll.RetornarTodosCargos(new CargoDTO { CodEmpr = codEmpr }, new ConfiguracaoDTO { HasCodEmpr = true });
            Assert.Equal(("Supervisor", 1, Dia), (daEmpresa.Single().NomeCargo, daEmpresa.Single().CargoAtivo, daEmpresa.Single().DtHrCadCargo));
            // Without the flag, the CodEmpr in the DTO is ignored and the roles of both companies
            // are listed.
            List<CargoDTO> todos = bll.RetornarTodosCargos(new CargoDTO { CodEmpr = codEmpr }, Config());
            Assert.Contains(todos, c => c.CodCargo == codCargo);
            Assert.Contains(todos, c => c.CodCargo == deOutra);

            // Sets CargoAtivo to 0, which also shows that an inactive role is still returned by a
            // lookup by code.
            bll.AtualizarCargo(new CargoDTO { CodCargo = codCargo, NomeCargo = "Gerente", CargoAtivo = 0, PossuiSupervisor = 1 }, Config());
            // HasCargo makes CodCargo the filter.
            CargoDTO lido = bll.RetornarTodosCargos(new CargoDTO { CodCargo = codCargo }, new ConfiguracaoDTO { HasCargo = true }).Single();
            Assert.Equal(("Gerente", 0, 1), (lido.NomeCargo, lido.CargoAtivo, lido.PossuiSupervisor));

            // Both flags are set, so the delete is limited to this company and this role.
            bll.DeletarCargo(new CargoDTO { CodEmpr = codEmpr, CodCargo = codCargo }, new ConfiguracaoDTO { HasCodEmpr = true, HasCargo = true });
            Assert.Empty(bll.RetornarTodosCargos(new CargoDTO { CodEmpr = codEmpr }, new ConfiguracaoDTO { HasCodEmpr = true }));
            // The other company's role survives the delete.
            Assert.Single(bll.RetornarTodosCargos(new CargoDTO { CodEmpr = outraEmpresa }, new ConfiguracaoDTO { HasCodEmpr = true }));
        }
    }

    public class FuncionarioTestes
    {
        [Fact]
        public void FuncionarioGuardaFiltraEAltera()
        {
            int codEmpr = NovaEmpresa().CodEmpr;
            int perfilGestor = NovoPerfil();
            int perfilTecnico = NovoPerfil();
            FuncionarioDTO gestor = NovoFuncionario(codEmpr, perfilGestor);
            // The second employee reports to the first, which gives the manager filter exactly one
            // match.
            FuncionarioDTO tecnico = NovoFuncionario(codEmpr, perfilTecnico, gestor.CodFunc);
            FuncionarioBLL bll = new FuncionarioBLL();

            FuncionarioDTO lido = bll.RetornarTodosFuncionarios(new FuncionarioDTO { CodEmpr = codEmpr, CodFunc = tecnico.CodFunc }, Config()).Single();
            // The assertion expects Cargo, Usuario and Usuario.Perfil to be filled by a single
            // read of the employee.
            Assert.Equal((tecnico.NomeFunc, tecnico.Cargo.CodCargo, tecnico.Usuario.CodUsu, perfilTecnico, gestor.CodFunc),
                (lido.NomeFunc, lido.Cargo.CodCargo, lido.Usuario.CodUsu, lido.Usuario.Perfil.CodPerfil, lido.CodGestorFunc));
            // Filters by profile through the nested Usuario.Perfil; each employee has a profile of
            // its own, so only the manager matches.
            Assert.Equal(gestor.CodFunc, bll.RetornarTodosFuncionarios(new FuncionarioDTO { CodEmpr = codEmpr, Usuario = new UsuarioDTO { Perfil = new PerfilDTO { CodPerfil = perfilGestor } } }, Config()).Single().CodFunc);
            // Filters by the user's code, again through Usuario.
            Assert.Equal(gestor.CodFunc, bll.RetornarTodosFuncionarios(new FuncionarioDTO { CodEmpr = codEmpr, Usuario = new UsuarioDTO { CodUsu = gestor.Usuario.CodUsu } }, Config()).Single().CodFunc);
            // CodGestorFunc filters to the manager's subordinates, here just the technician.
            Assert.Equal(tecnico.CodFunc, bll.RetornarTodosFuncionarios(new FuncionarioDTO { CodEmpr = codEmpr, CodGestorFunc = gestor.CodFunc }, Config()).Single().CodFunc);
            // With profile code 1, the test expects both employees back, although neither was
            // given that profile.
            Assert.Equal(2, bll.RetornarTodosFuncionarios(new FuncionarioDTO { CodEmpr = codEmpr, Usuario = new UsuarioDTO { Perfil = new PerfilDTO { CodPerfil = 1 } } }, Config()).Count);

            lido.NomeFunc = "Renomeado";
            lido.CodGestorFunc = 0;
            // Writes back the whole read object, so unchanged fields keep their stored values.
            bll.AlterarFuncionario(lido, Config());
            // Filters by employee code alone, with no company.
            FuncionarioDTO alterado = bll.RetornarTodosFuncionarios(new FuncionarioDTO { CodFunc = tecnico.CodFunc }, Config()).Single();
            Assert.Equal(("Renomeado", 0), (alterado.NomeFunc, alterado.CodGestorFunc));
        }

        [Fact]
        public void DeletarFuncionarioExcluiEleESeuUsuario()
        {
            int codEmpr = NovaEmpresa().CodEmpr;
            int perfil = NovoPerfil();
            FuncionarioDTO excluido = NovoFuncionario(codEmpr, perfil);
            FuncionarioDTO fica = NovoFuncionario(codEmpr, perfil);

            ConfiguracaoDTO configuracaoDTO = Config();
            // DeletarFuncionario takes the employee and user codes from the configuration; the DTO
            // passed is empty.
            configuracaoDTO.CodFunc = excluido.CodFunc;
            configuracaoDTO.CodUsu = excluido.Usuario.CodUsu;
            new FuncionarioBLL().DeletarFuncionario(new FuncionarioDTO(), configuracaoDTO);

            // Only the other employee remains, and on the next line only its user.
            Assert.Equal(fica.CodFunc, new FuncionarioBLL().RetornarTodosFuncionarios(new FuncionarioDTO { CodEmpr = codEmpr }, Config()).Single().CodFunc);
            Assert.Equal(fica.Usuario.CodUsu, new UsuarioBLL().RetornarUsuarios(new UsuarioDTO { CodEmpr = codEmpr }, Config()).Single().CodUsu);
        }
    }

    public class ClienteTestes
    {
        [Fact]
        public void ClienteGuardaFiltraAlteraEExclui()
        {
            int codEmpr = NovaEmpresa().CodEmpr;
            int codFunc = NovoFuncionario(codEmpr, NovoPerfil()).CodFunc;
            // Clients are listed by the company code held in the configuration.
            ConfiguracaoDTO daEmpresa = Config();
            daEmpresa.CodEmpr = codEmpr;
            ClienteBLL bll = new ClienteBLL();
            // Inserted with only some fields set, to check that those survive the round trip; the
            // responsible employee goes in the nested Funcionario.
            bll.InserirCliente(new ClienteDTO { CgcCpfCli = "111", NReduzCli = "Padaria", BairroEnd = "Centro", LatitudeEnd = -22.9, Email = "a@cli.local", Funcionario = new FuncionarioDTO { CodFunc = codFunc } }, daEmpresa);
            int outro = NovoCliente(codEmpr, codFunc, "Mercado");

            List<ClienteDTO> clientes = bll.RetornarTodosClientes(daEmpresa);
            // The two inserted clients are the company's only clients.
            Assert.Equal(2, clientes.Count);
            ClienteDTO padaria = clientes.Single(c => c.NReduzCli == "Padaria");
            // Funcionario.CodFunc is read back as the responsible employee.
            Assert.Equal(("111", "Centro", -22.9, "a@cli.local", codFunc), (padaria.CgcCpfCli, padaria.BairroEnd, padaria.LatitudeEnd, padaria.Email, padaria.Funcionario.CodFunc));

            // Adding CodCli to the configuration narrows the listing, update and delete to this
            // client.
            ConfiguracaoDTO umCliente = Config();
            umCliente.CodEmpr = codEmpr;
            umCliente.CodCli = padaria.CodCli;
            padaria.NReduzCli = "Padaria Nova";
            bll.AlterarCliente(padaria, umCliente);
            Assert.Equal("Padaria Nova", bll.RetornarTodosClientes(umCliente).Single().NReduzCli);

            bll.DeletarCliente(padaria, umCliente);
            // After the delete, only the other client is left.
            Assert.Equal(outro, bll.RetornarTodosClientes(daEmpresa).Single().CodCli);
        }
    }

    public class TipoClienteTestes
    {
        [Fact]
        public void TipoClienteGuardaListaAtualizaEExclui()
        {
            int codEmpr = NovaEmpresa().CodEmpr;
            TipoClienteBLL bll = new TipoClienteBLL();
            ConfiguracaoDTO daEmpresa = Config();
            daEmpresa.CodEmpr = codEmpr;
            // Here the company goes in the DTO, while the listing below reads it from the
            // configuration.
            bll.InserirTipoCliente(new TipoClienteDTO { NomeTipoCliente = "Varejo", FlagAtivoTipoCliente = 1, DtHrCadTipoCliente = Dia, CodEmpr = codEmpr }, Config());
            bll.InserirTipoCliente(new TipoClienteDTO { NomeTipoCliente = "Atacado", FlagAtivoTipoCliente = 1, DtHrCadTipoCliente = Dia, CodEmpr = codEmpr }, Config());

            List<TipoClienteDTO> tipos = bll.RetornarTodosTiposClientes(new TipoClienteDTO(), daEmpresa);
            // Expects the types in insertion order.
            Assert.Equal(new[] { "Varejo", "Atacado" }, tipos.Select(t => t.NomeTipoCliente));
            Assert.Equal((1, Dia), (tipos[0].FlagAtivoTipoCliente, tipos[0].DtHrCadTipoCliente));

            bll.AtualizarCargo(new TipoClienteDTO { CodTipoCliente = tipos[0].CodTipoCliente, NomeTipoCliente = "Varejo local", FlagAtivoTipoCliente = 0 }, Config());
            // CodTipoCliente in the DTO narrows the list without any flag.
            TipoClienteDTO lido = bll.RetornarTodosTiposClientes(new TipoClienteDTO { CodTipoCliente = tipos[0].CodTipoCliente }, daEmpresa).Single();
            Assert.Equal(("Varejo local", 0), (lido.NomeTipoCliente, lido.FlagAtivoTipoCliente));

            // Deletion takes both codes from the DTO, with a configuration that names no company.
            bll.DeletarCargo(new TipoClienteDTO { CodEmpr = codEmpr, CodTipoCliente = tipos[0].CodTipoCliente }, Config());
            Assert.Equal("Atacado", bll.RetornarTodosTiposClientes(new TipoClienteDTO(), daEmpresa).Single().NomeTipoCliente);
        }
    }

    public class TipoDespesaTestes
    {
        [Fact]
        public void TipoDespesaGuardaFiltraAtualizaEExclui()
        {
            int codEmpr = NovaEmpresa().CodEmpr;
            TipoDespesaBLL bll = new TipoDespesaBLL();
            bll.InserirTipoDespesa(new TipoDespesaDTO { NomeDespesa = "Combustível", FlagAtivoTipoDespesa = 1, DtHrCadTipoDespesa = Dia, CodEmpr = codEmpr }, Config());
            bll.InserirTipoDespesa(new TipoDespesaDTO { NomeDespesa = "Pedágio", FlagAtivoTipoDespesa = 1, DtHrCadTipoDespesa = Dia, CodEmpr = codEmpr }, Config());

            // Here the company filter is the DTO's CodEmpr, with no flag set.
            List<TipoDespesaDTO> tipos = bll.RetornarTodosTiposDespesas(new TipoDespesaDTO { CodEmpr = codEmpr }, Config());
            Assert.Equal(new[] { "Combustível", "Pedágio" }, tipos.Select(t => t.NomeDespesa));
            int codTipo = tipos[0].CodTipoDespesa;

            bll.AtualizarDespesa(new TipoDespesaDTO { CodTipoDespesa = codTipo, NomeDespesa = "Gasolina", FlagAtivoTipoDespesa = 0 }, Config());
            TipoDespesaDTO lido = bll.RetornarTodosTiposDespesas(new TipoDespesaDTO { CodTipoDespesa = codTipo }, Config()).Single();
            // DtHrCadTipoDespesa was not sent in the update, yet the test expects the creation
            // time still to equal Dia.
            Assert.Equal(("Gasolina", 0, Dia), (lido.NomeDespesa, lido.FlagAtivoTipoDespesa, lido.DtHrCadTipoDespesa));

            ConfiguracaoDTO outraEmpresa = Config();
            outraEmpresa.CodEmpr = NovaEmpresa().CodEmpr;
            // A configuration naming another company does not stop the delete: the test expects
            // the type matched by the DTO's codes to be gone.
            bll.DeletarDespesa(new TipoDespesaDTO { CodEmpr = codEmpr, CodTipoDespesa = codTipo }, outraEmpresa);
            Assert.Equal("Pedágio", bll.RetornarTodosTiposDespesas(new TipoDespesaDTO { CodEmpr = codEmpr }, Config()).Single().NomeDespesa);
        }
    }
}
