/*
 * Tests companies, users and profiles through their BLLs against the database, each test on rows
 * of its own from Apoio. Besides round trips, updates and deletes, the tests fix how a login fills
 * ConfiguracaoDTO, how a company's QtdUsers refuses one user too many, and that user deletion
 * takes its code from the configuration.
 */
using Sigee.BLL;
using Sigee.DataBase.DTO;
using Sigee.DTO;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static Testes.Apoio;

namespace Testes
{
    public class EmpresaTestes
    {
        [Fact]
        public void EmpresaGuardaLeAlteraEExclui()
        {
            EmpresaDTO empresa = NovaEmpresa();
            EmpresaBLL bll = new EmpresaBLL();

            // Read by code alone; the nested Email is expected back with the stored SMTP settings.
            EmpresaDTO lida = bll.RetornarEmpresas(new EmpresaDTO { CodEmpr = empresa.CodEmpr }, Config()).Single();
            Assert.Equal(empresa.RazaoEmpr, lida.RazaoEmpr);
            Assert.Equal("Sala 2", lida.ComplEndEmpr);
            Assert.Equal("Centro", lida.BairroEndEmpr);
            Assert.Equal(("smtp.local", 587, true, "envio@empresa.local", "s3nha"),
                (lida.Email.ServidorSmtp, lida.Email.Porta, lida.Email.HabilitaSsl, lida.Email.UsuarioAutenticacao, lida.Email.SenhaAutenticacao));

            // Changes three fields of the read object and writes all of it back; ComplEndEmpr is
            // then checked to stay as it was.
            lida.NReduzEmpr = "Novo nome";
            lida.BairroEndEmpr = "Vila Nova";
            lida.Email.HabilitaSsl = false;
            bll.AlterarEmpresa(lida, Config());
            EmpresaDTO alterada = bll.RetornarEmpresas(new EmpresaDTO { CodEmpr = empresa.CodEmpr }, Config()).Single();
            Assert.Equal(("Novo nome", "Sala 2", "Vila Nova", false), (alterada.NReduzEmpr, alterada.ComplEndEmpr, alterada.BairroEndEmpr, alterada.Email.HabilitaSsl));

            bll.DeletarEmpresa(new EmpresaDTO { CodEmpr = empresa.CodEmpr }, Config());
            // An empty list shows that the company row is gone.
            Assert.Empty(bll.RetornarEmpresas(new EmpresaDTO { CodEmpr = empresa.CodEmpr }, Config()));
        }

        [Fact]
        public void EmpresasFiltradasPorMatrizEAtivas()
        {
            // One head company, with one active and one inactive branch.
            int matriz = NovaEmpresa().CodEmpr;
            EmpresaDTO ativa = NovaEmpresa(codEmprMatriz: matriz);
            NovaEmpresa(codEmprMatriz: matriz, flagAtivo: 0);

            // Filtering by CodEmprMatriz alone returns both branches; adding FlagAtivoEmpr 1
            // leaves only the active one.
            List<EmpresaDTO> filiais = new EmpresaBLL().RetornarEmpresas(new EmpresaDTO { CodEmprMatriz = matriz }, Config());
            List<EmpresaDTO> ativas = new EmpresaBLL().RetornarEmpresas(new EmpresaDTO { CodEmprMatriz = matriz, FlagAtivoEmpr = 1 }, Config());

            Assert.Equal(2, filiais.Count);
            Assert.Equal(ativa.CodEmpr, ativas.Single().CodEmpr);
        }
    }

    public class UsuarioTestes
    {
        [Fact]
        public void UsuarioGuardaListaEAltera()
        {
            int codEmpr = NovaEmpresa().CodEmpr;
            int perfil = NovoPerfil();
            UsuarioDTO usuario = NovoUsuario(codEmpr, perfil);
            NovoUsuario(codEmpr, perfil);
            UsuarioBLL bll = new UsuarioBLL();

            // Two users in the company, listed by the DTO's CodEmpr.
            Assert.Equal(2, bll.RetornarUsuarios(new UsuarioDTO { CodEmpr = codEmpr }, Config()).Count);
            // HasCodUsu with CodUsu in the configuration narrows the list to one user.
            ConfiguracaoDTO umUsuario = new ConfiguracaoDTO { HasCodUsu = true, CodUsu = usuario.CodUsu };
            UsuarioDTO lido = bll.RetornarUsuarios(new UsuarioDTO { CodEmpr = codEmpr }, umUsuario).Single();
            // Perfil.CodPerfil and the coordinates are read back as NovoUsuario set them.
            Assert.Equal((usuario.LoginUsu, perfil, "Rua A", -46.7), (lido.LoginUsu, lido.Perfil.CodPerfil, lido.LogradouroIni, lido.LongitudeLogFim));

            lido.LogradouroFim = "Rua C";
            lido.SenhaUsu = "Outra";
            // AlterarDadosUsuario is expected to write both the address and the password.
            bll.AlterarDadosUsuario(lido, Config());
            UsuarioDTO alterado = bll.RetornarUsuarios(new UsuarioDTO { CodEmpr = codEmpr }, umUsuario).Single();
            Assert.Equal(("Rua C", "Outra"), (alterado.LogradouroFim, alterado.SenhaUsu));
        }

        [Fact]
        public void LoginCertoPreencheCodigosESenhaErradaNao()
        {
            int codEmpr = NovaEmpresa().CodEmpr;
            int perfil = NovoPerfil();
            UsuarioDTO usuario = NovoUsuario(codEmpr, perfil);

            ConfiguracaoDTO certo = Config();
            // A correct login fills CodUsu, CodEmpr and CodPerfil of the configuration and leaves
            // Erro empty.
            new UsuarioBLL().ValidarLoginUsuario(new UsuarioDTO { LoginUsu = usuario.LoginUsu, SenhaUsu = "Senha1" }, certo);
            Assert.Equal((usuario.CodUsu, codEmpr, perfil, true), (certo.CodUsu, certo.CodEmpr, certo.CodPerfil, string.IsNullOrEmpty(certo.Erro)));

            ConfiguracaoDTO errado = Config();
            // The password differs only in case and must be refused: Erro is set and the codes
            // stay 0.
            new UsuarioBLL().ValidarLoginUsuario(new UsuarioDTO { LoginUsu = usuario.LoginUsu, SenhaUsu = "senha1" }, errado);
            Assert.False(string.IsNullOrEmpty(errado.Erro));
            Assert.Equal((0, 0, 0), (errado.CodUsu, errado.CodEmpr, errado.CodPerfil));
        }

        [Fact]
        public void EmpresaComNUsuariosRecusaOProximo()
        {
            // A company allowed two users, filled up to that limit.
            int codEmpr = NovaEmpresa(qtdUsers: 2).CodEmpr;
            int perfil = NovoPerfil();
            NovoUsuario(codEmpr, perfil);
            NovoUsuario(codEmpr, perfil);

            ConfiguracaoDTO configuracaoDTO = Config();
            // The third insert gets its own configuration, so that its Erro can be read.
            UsuarioDTO excedente = NovoUsuario(codEmpr, perfil, configuracaoDTO);

            // The message starts with the contracted quantity, 2 here.
            Assert.StartsWith("A quantidade de usuário foi execedido. A quantidade de usuários contratada foi 2.", configuracaoDTO.Erro);
            // CodUsu is 0 because the lookup in NovoUsuario found no such login.
            Assert.Equal(0, excedente.CodUsu);
            // The refused user was not stored.
            Assert.Equal(2, new UsuarioBLL().RetornarUsuarios(new UsuarioDTO { CodEmpr = codEmpr }, Config()).Count);
        }

        [Fact]
        public void DeletarUsuarioExcluiSoODaConfiguracao()
        {
            int codEmpr = NovaEmpresa().CodEmpr;
            int perfil = NovoPerfil();
            UsuarioDTO excluido = NovoUsuario(codEmpr, perfil);
            UsuarioDTO fica = NovoUsuario(codEmpr, perfil);

            ConfiguracaoDTO configuracaoDTO = Config();
            // The user code comes from the configuration; the parameter list passed is empty.
            configuracaoDTO.CodUsu = excluido.CodUsu;
            new UsuarioBLL().DeletarUsuario(new List<ParamDTO>(), configuracaoDTO);

            // Only the other user of the company remains.
            Assert.Equal(fica.CodUsu, new UsuarioBLL().RetornarUsuarios(new UsuarioDTO { CodEmpr = codEmpr }, Config()).Single().CodUsu);
        }
    }

    public class PerfilTestes
    {
        [Fact]
        public void PerfilGuardaListaAtualizaEExclui()
        {
            // Profiles have no company, so the test checks by code among all profiles.
            int codPerfil = NovoPerfil();
            int outro = NovoPerfil();
            PerfilBLL bll = new PerfilBLL();

            Assert.Contains(bll.RetornarTodosPerfils(new PerfilDTO(), Config()), p => p.CodPerfil == outro);
            // DtHrCadPerfil is not sent, yet the read below expects it still to equal Dia.
            bll.AtualizarPerfil(new PerfilDTO { CodPerfil = codPerfil, NomPerfil = "Gestor", FlagAtivoPerfil = 0 }, Config());
            PerfilDTO lido = bll.RetornarTodosPerfils(new PerfilDTO { CodPerfil = codPerfil }, Config()).Single();
            Assert.Equal(("Gestor", 0, Dia), (lido.NomPerfil, lido.FlagAtivoPerfil, lido.DtHrCadPerfil));

            ConfiguracaoDTO configuracaoDTO = Config();
            // The delete gets a configuration with a company code, though profiles carry none.
            configuracaoDTO.CodEmpr = NovaEmpresa().CodEmpr;
            bll.DeletarPerfil(new PerfilDTO { CodPerfil = codPerfil }, configuracaoDTO);
            List<PerfilDTO> restantes = bll.RetornarTodosPerfils(new PerfilDTO(), Config());
            // Only the chosen profile is deleted.
            Assert.DoesNotContain(restantes, p => p.CodPerfil == codPerfil);
            Assert.Contains(restantes, p => p.CodPerfil == outro);
        }
    }
}
