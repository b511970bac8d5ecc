/*
 * Integration tests for the report and e-mail business classes. The report tests set up a fresh
 * company with employees, expense types, expenses or tasks, using the business classes and direct
 * SQL. They then check for fragments in the returned HTML, or for the error text left in the
 * configuration object when nothing matches. The e-mail tests start Python's smtpd DebuggingServer
 * as a child process on a free loopback port, send through EmailBLL, and read what the server
 * printed to check headers, body and attachment name. xUnit creates one class instance per test,
 * so each e-mail test starts and kills its own server.
 */
using Sigee.BLL;
using Sigee.DataBase;
using Sigee.DataBase.DTO;
using Sigee.DTO;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using Xunit;
using static Testes.Apoio;

namespace Testes
{
    public class RelatorioTestes
    {
        /// <summary>
        /// Builds the configuration whose Relatorio filter the report methods read: the given
        /// company, a range of the single day Dia, and employee code 0 unless one is given. The
        /// task report test below gets both finished and open tasks with FlagFinalizadaTarefa -1 in
        /// this filter.
        /// </summary>
        static ConfiguracaoDTO ComRelatorio(int codEmpr, int codFunc = 0) => new ConfiguracaoDTO
        {
            Relatorio = new RelatorioDTO
            {
                CodEmpr = codEmpr, DataInicial = Dia, DataFinal = Dia, Funcionario = new FuncionarioDTO { CodFunc = codFunc },
                Cliente = new ClienteDTO(), Tarefa = new TarefaDTO { FlagFinalizadaTarefa = -1 }
            }
        };

        [Fact]
        public void RelatorioDeReembolsoListaDespesasComTotal()
        {
            int codEmpr = NovaEmpresa().CodEmpr;
            FuncionarioDTO funcionario = NovoFuncionario(codEmpr, NovoPerfil());
            new TipoDespesaBLL().InserirTipoDespesa(new TipoDespesaDTO { NomeDespesa = "Estacionamento", FlagAtivoTipoDespesa = 1, DtHrCadTipoDespesa = Dia, CodEmpr = codEmpr }, Config());
            // Index 0 is the type inserted just above, the only one the new company has.
            int codTipo = new TipoDespesaBLL().RetornarTodosTiposDespesas(new TipoDespesaDTO { CodEmpr = codEmpr }, Config())[0].CodTipoDespesa;
            ReembolsoDespesaBLL despesas = new ReembolsoDespesaBLL();
            // Three expenses: 10.5 authorized on Dia, 2 on Dia without FlagAutorizado, and 100 on
            // the next day, which falls outside the one-day report range.
            despesas.InserirDespesa(new ReembolsoDespesaDTO { CodDespesa = codTipo, DtHrCadReembolsoDespesa = Dia, ValorDespesa = 10.5, CodEmpr = codEmpr, Funcionario = funcionario, FlagAutorizado = 1 }, Config());
            despesas.InserirDespesa(new ReembolsoDespesaDTO { CodDespesa = codTipo, DtHrCadReembolsoDespesa = Dia, ValorDespesa = 2, CodEmpr = codEmpr, Funcionario = funcionario }, Config());
            despesas.InserirDespesa(new ReembolsoDespesaDTO { CodDespesa = codTipo, DtHrCadReembolsoDespesa = Dia.AddDays(1), ValorDespesa = 100, CodEmpr = codEmpr, Funcionario = funcionario }, Config());
            // A fourth row written by SQL with no ValorDespesa; the report shows it as a zero
            // currency value under "Não Autorizado".
            Banco.Executar("INSERT INTO reembolsodespesa SET CodDespesa = @CodDespesa, DtHrCadReembolsoDespesa = @Dia, CodEmpr = @CodEmpr, CodFunc = @CodFunc, FlagAutorizado = 0",
                new List<ParamDTO> { new ParamDTO { NomeParametro = "@CodDespesa", ValorParametro = codTipo }, new ParamDTO { NomeParametro = "@Dia", ValorParametro = Dia },
                    new ParamDTO { NomeParametro = "@CodEmpr", ValorParametro = codEmpr }, new ParamDTO { NomeParametro = "@CodFunc", ValorParametro = funcionario.CodFunc } }, Config());

            ConfiguracaoDTO configuracaoDTO = ComRelatorio(codEmpr, funcionario.CodFunc);
            string html = new RelatorioBLL().RetornarRelatorioReembolso(configuracaoDTO);

            // Each row shows code-name of the employee, the date as dd/MM/yyyy, the type, the
            // authorization status and the value in the current culture's "c" currency format.
            Assert.Contains("<td>" + funcionario.CodFunc + "-" + funcionario.NomeFunc + "</td><td>" + Dia.ToString("dd/MM/yyyy") + "<td>Estacionamento</td><td>Autorizado</td><td>" + 10.5.ToString("c"), html);
            Assert.Contains("<td>Não Autorizado</td><td>" + 2.0.ToString("c"), html);
            Assert.Contains("<td>Não Autorizado</td><td>" + 0.0.ToString("c"), html);
            // Total 12.5 = 10.5 + 2 + 0; the 100 dated the next day is left out.
            Assert.Contains("<strong>Total</strong></td><td>" + 12.5.ToString("c") + "</td></tr>", html);
            Assert.Null(configuracaoDTO.Erro);
        }

        [Fact]
        public void RelatoriosSemDadosAvisam()
        {
            int codEmpr = NovaEmpresa().CodEmpr;

            ConfiguracaoDTO reembolso = ComRelatorio(codEmpr);
            // On no data the two RelatorioBLL methods return an empty string and put the message
            // in Erro, while RetornarQuantidadeUsuarioEmpresa below returns the message itself as
            // its result.
            Assert.Equal("", new RelatorioBLL().RetornarRelatorioReembolso(reembolso));
            Assert.Equal("Não há dados para essa consulta.", reembolso.Erro);
            ConfiguracaoDTO tarefas = ComRelatorio(codEmpr);
            Assert.Equal("", new RelatorioBLL().RetornarRelatorioTarefas(tarefas));
            Assert.Equal("Não há dados para essa consulta.", tarefas.Erro);
            Assert.Equal("Nenhum dado foi encontrado para essa consulta.",
                new RelatorioEmpresaBLL().RetornarQuantidadeUsuarioEmpresa(new RelatorioDTO { CodEmpr = int.MaxValue }, Config()));
        }

        [Fact]
        public void RelatorioDeTarefasMostraFinalizadaEAberta()
        {
            int codEmpr = NovaEmpresa().CodEmpr;
            FuncionarioDTO funcionario = NovoFuncionario(codEmpr, NovoPerfil());
            int codCli = NovoCliente(codEmpr, funcionario.CodFunc, "Padaria");
            TarefaDTO finalizada = NovaTarefa(codEmpr, funcionario.CodFunc, codCli);
            // Finished with check-in at Dia and check-out 90 minutes later, which the report shows
            // as duration 01:30:00.
            finalizada.FlagFinalizadaTarefa = 1;
            finalizada.DtHrCheckIn = Dia;
            finalizada.DtHrCheckOut = Dia.AddMinutes(90);
            new TarefaBLL().AtualizarTarefa(finalizada, Config());
            TarefaDTO aberta = NovaTarefa(codEmpr, funcionario.CodFunc, codCli);
            // Gives the report call a current HttpContext rooted at "/" with the temp directory as
            // its physical path.
            HttpContext.Current = new HttpContext(new SimpleWorkerRequest("/", Path.GetTempPath(), "relatorio.aspx", "", new StringWriter()));

            string html = new RelatorioBLL().RetornarRelatorioTarefas(ComRelatorio(codEmpr));

            // Columns both rows share: employee name, the same 14:30 timestamp on Dia's date, and
            // the client name.
            string linha = "<td>" + funcionario.NomeFunc + "</td><td>" + Dia.Date.AddHours(14).AddMinutes(30) + "</td><td>Padaria</td>";
            // The link goes to the task id, while the link text is the code zero-padded to six
            // digits, e.g. 42 becomes "000042"; the row ends with check-in, check-out, duration
            // and a trailing 0.
            Assert.Contains("<td><a href=\"/Sigee/Tarefa_Action.aspx?id=" + finalizada.CodTarefa + "\" target=\"_blank\">" + finalizada.CodTarefa.ToString().PadLeft(6, '0') + "</a></td><td>"
                + finalizada.DescricaoTarefa + "</td><td>Finalizada</td>" + linha + "<td>" + Dia.ToString("dd/MM/yyyy HH:mm:ss") + "</td><td>" + Dia.AddMinutes(90).ToString("dd/MM/yyyy HH:mm:ss") + "</td><td>01:30:00</td><td>0</td></tr>", html);
            // An open task has no check-in or check-out, so both show " - " and the duration is
            // "Indefinido".
            Assert.Contains(aberta.DescricaoTarefa + "</td><td>Aberta</td>" + linha + "<td> - </td><td> - </td><td>Indefinido</td>", html);
        }

        [Fact]
        public void RelatorioDeUsuariosPorEmpresaFechaCadaLinha()
        {
            // The company is created with qtdUsers 3 and gets two users, so the row expects 3 and
            // then 2.
            int codEmpr = NovaEmpresa(qtdUsers: 3).CodEmpr;
            int perfil = NovoPerfil();
            NovoUsuario(codEmpr, perfil);
            NovoUsuario(codEmpr, perfil);

            string html = new RelatorioEmpresaBLL().RetornarQuantidadeUsuarioEmpresa(new RelatorioDTO { CodEmpr = codEmpr, DataInicial = Dia, DataFinal = Dia }, Config());

            Assert.Contains("<tbody><tr><td>" + codEmpr + "</td><td>Reduzido</td><td>3</td><td>2</td></tr></tbody>", html);
            // The same company with the range starting the next day and no DataFinal yields the
            // no-data message.
            Assert.Equal("Nenhum dado foi encontrado para essa consulta.",
                new RelatorioEmpresaBLL().RetornarQuantidadeUsuarioEmpresa(new RelatorioDTO { CodEmpr = codEmpr, DataInicial = Dia.AddDays(1) }, Config()));
        }
    }

    /// <summary>
    /// E-mail through Python's smtpd DebuggingServer on a free loopback port, which prints each
    /// message it receives.
    /// </summary>
    public class EmailTestes : IDisposable
    {
        /// <summary>
        /// Python child process; the test instance owns it and kills it in Dispose.
        /// </summary>
        readonly Process servidor;
        /// <summary>
        /// Lines the server printed; OutputDataReceived runs on another thread, so every read and
        /// write locks this list.
        /// </summary>
        readonly List<string> recebido = new List<string>();
        readonly int porta;

        public EmailTestes()
        {
            // Binding port 0 lets the OS pick a free port; it is read and released so the server
            // can bind it.
            TcpListener livre = new TcpListener(IPAddress.Loopback, 0);
            livre.Start();
            porta = ((IPEndPoint)livre.LocalEndpoint).Port;
            livre.Stop();
            // -u keeps Python's output unbuffered so lines arrive while the test waits; -c
            // DebuggingServer picks the smtpd class that prints messages instead of delivering
            // them.
            servidor = Process.Start(new ProcessStartInfo("python3", "-u -W ignore -m smtpd -n -c DebuggingServer 127.0.0.1:" + porta)
            {
                UseShellExecute = false, RedirectStandardOutput = true
            });
            servidor.OutputDataReceived += (s, e) => { lock (recebido) recebido.Add(e.Data); };
            servidor.BeginOutputReadLine();
            // Polls up to 100 times with 100 ms sleeps, about 10 seconds, until the port accepts
            // connections; if it never does, the constructor returns anyway and the test fails
            // later.
            for (int i = 0; i < 100 && !Aceita(); i++) Thread.Sleep(100);
        }

        bool Aceita()
        {
            // A completed connect means the server is listening; SocketException means not yet.
            try { new TcpClient("127.0.0.1", porta).Close(); return true; } catch (SocketException) { return false; }
        }

        // What the server printed, once a whole message is in or after the tries run out.
        string Recebido(int tentativas)
        {
            // Checks once per try and sleeps between tries, so Recebido(5) checks 5 times over
            // about 0.4 s and Recebido(50) waits up to about 4.9 s.
            for (int i = 1; ; i++)
            {
                string texto;
                lock (recebido) texto = string.Join("\n", recebido);
                // DebuggingServer prints an END MESSAGE banner after each message, which marks the
                // message as complete.
                if (texto.Contains("END MESSAGE") || i >= tentativas) return texto;
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// The login has uppercase and a trailing space, which the test expects to come out as a
        /// lowercase From; the recipient list ends in a comma, which the test expects to yield just
        /// two To addresses.
        /// </summary>
        EmpresaDTO Empresa(List<string> anexos) => new EmpresaDTO
        {
            Email = new EmailDTO
            {
                ServidorSmtp = "127.0.0.1", Porta = porta, UsuarioAutenticacao = "Envio@Empresa.local ", SenhaAutenticacao = "s3nha",
                Destinararios = "a@cliente.local,b@cliente.local,", Cc = "c@cliente.local", Assunto = "Relatorio de marco", EmailHtml = true,
                CorpoEmail = "<p>Segue o relatorio</p>", Anexos = anexos
            }
        };

        [Fact]
        public void EnviaAMensagemDaEmpresa()
        {
            string anexo = Path.GetTempFileName();
            File.WriteAllText(anexo, "conteudo do anexo");

            // An empty return string means the send succeeded.
            Assert.Equal("", new EmailBLL().EnviarEmail(Empresa(new List<string> { anexo })));

            string mensagem = Recebido(50);
            Assert.Contains("To: a@cliente.local, b@cliente.local", mensagem);
            Assert.Contains("Cc: c@cliente.local", mensagem);
            Assert.Contains("From: envio@empresa.local", mensagem);
            Assert.Contains("Subject: Relatorio de marco", mensagem);
            Assert.Contains("<p>Segue o relatorio</p>", mensagem);
            // The attachment is sent under the temp file's own name.
            Assert.Contains("filename=" + Path.GetFileName(anexo), mensagem);
        }

        [Fact]
        public void AnexoInexistenteDaErroENaoEnvia()
        {
            string resultado = new EmailBLL().EnviarEmail(Empresa(new List<string> { "/nao/existe/anexo.pdf" }));

            Assert.StartsWith("Erro ao enviar o e-mail: ", resultado);
            // DebuggingServer prints a MESSAGE FOLLOWS banner before each message; after a short
            // wait its absence shows nothing was sent.
            Assert.DoesNotContain("MESSAGE FOLLOWS", Recebido(5));
        }

        public void Dispose()
        {
            // WaitForExit makes sure the process is gone before the next test picks a port.
            servidor.Kill();
            servidor.WaitForExit();
        }
    }
}
