/*
 * Integration tests for the task, task attachment, route history, reimbursement, reimbursement
 * expense and document business classes against the database. Each test works inside a new company
 * or a random reimbursement code, so the filters return only rows the test inserted. Rows are
 * written through the business class, or through Banco.Executar for route history. The same
 * class's listing methods then read them back to check stored fields, filters by employee, day,
 * profile, team or code, and updates and deletes. Some assertions compare whole sequences, so they
 * also fix the order the listings return.
 */
using BLL;
using DTO;
using Sigee.BLL;
using Sigee.DataBase;
using Sigee.DataBase.DTO;
using Sigee.DTO;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static Testes.Apoio;

namespace Testes
{
    public class TarefaTestes
    {
        [Fact]
        public void TarefaGuardaFiltraAtualizaEExclui()
        {
            int codEmpr = NovaEmpresa().CodEmpr;
            int perfil = NovoPerfil();
            int codFunc = NovoFuncionario(codEmpr, perfil).CodFunc;
            int outroFunc = NovoFuncionario(codEmpr, perfil).CodFunc;
            // Three tasks: two for codFunc, one on Dia and one the next day, and one for the other
            // employee.
            TarefaDTO tarefa = NovaTarefa(codEmpr, codFunc);
            NovaTarefa(codEmpr, outroFunc);
            NovaTarefa(codEmpr, codFunc, cadastro: Dia.AddDays(1));
            TarefaBLL bll = new TarefaBLL();

            TarefaDTO lida = bll.RetornarTodasTarefas(new TarefaDTO { CodEmpr = codEmpr, CodTarefa = tarefa.CodTarefa }, Config()).Single();
            // Check-in and check-out never set come back as DateTime.MinValue.
            Assert.Equal((tarefa.DescricaoTarefa, Dia, DateTime.MinValue, DateTime.MinValue), (lida.DescricaoTarefa, lida.DtHrCadTarefa, lida.DtHrCheckIn, lida.DtHrCheckOut));
            // The employee filter alone spans both days, so both of codFunc's tasks come back.
            Assert.Equal(2, bll.RetornarTodasTarefas(new TarefaDTO { CodEmpr = codEmpr, CodFunc = codFunc }, Config()).Count);
            // Adding DtHrCadTarefa at 23:00 on Dia's date narrows the filter to that day, so the
            // next-day task drops out and one task is left.
            Assert.Equal(tarefa.CodTarefa, bll.RetornarTodasTarefas(new TarefaDTO { CodEmpr = codEmpr, CodFunc = codFunc, DtHrCadTarefa = Dia.Date.AddHours(23) }, Config()).Single().CodTarefa);

            lida.FlagFinalizadaTarefa = 1;
            lida.DtHrCheckIn = Dia.AddHours(1);
            lida.DtHrCheckOut = Dia.AddHours(2);
            bll.AtualizarTarefa(lida, Config());
            TarefaDTO atualizada = bll.RetornarTodasTarefas(new TarefaDTO { CodEmpr = codEmpr, CodTarefa = tarefa.CodTarefa }, Config()).Single();
            Assert.Equal((1, Dia.AddHours(1), Dia.AddHours(2)), (atualizada.FlagFinalizadaTarefa, atualizada.DtHrCheckIn, atualizada.DtHrCheckOut));

            bll.DeletarTarefa(new TarefaDTO { CodEmpr = codEmpr, CodTarefa = tarefa.CodTarefa }, Config());
            // After the delete, the other employee's task and the next-day task remain.
            Assert.Equal(2, bll.RetornarTodasTarefas(new TarefaDTO { CodEmpr = codEmpr }, Config()).Count);
            Assert.Empty(bll.RetornarTodasTarefas(new TarefaDTO { CodEmpr = codEmpr, CodTarefa = tarefa.CodTarefa }, Config()));
        }

        [Fact]
        public void TarefasPorPerfilEPorGestor()
        {
            int codEmpr = NovaEmpresa().CodEmpr;
            int perfilA = NovoPerfil();
            FuncionarioDTO a = NovoFuncionario(codEmpr, perfilA);
            FuncionarioDTO b = NovoFuncionario(codEmpr, NovoPerfil());
            FuncionarioDTO c = NovoFuncionario(codEmpr, NovoPerfil());
            int deA = NovaTarefa(codEmpr, a.CodFunc).CodTarefa;
            int deB = NovaTarefa(codEmpr, b.CodFunc).CodTarefa;
            NovaTarefa(codEmpr, c.CodFunc);
            TarefaBLL bll = new TarefaBLL();

            // The profile is reached through Usuario.Perfil; only employee a has perfilA, so only
            // a's task matches.
            FuncionarioDTO doPerfil = new FuncionarioDTO { CodEmpr = codEmpr, Usuario = new UsuarioDTO { Perfil = new PerfilDTO { CodPerfil = perfilA } } };
            Assert.Equal(deA, bll.RetornarTarefasPorCodigoPerfil(doPerfil, Config()).Single().CodTarefa);

            ConfiguracaoDTO equipe = Config();
            // The team list holds a and b, so c's task is left out; the result comes back in the
            // order deA, deB.
            equipe.ListCodFunc = new List<int> { a.CodFunc, b.CodFunc };
            Assert.Equal(new[] { deA, deB }, bll.RetornarTarefasFuncionarioPorGestor(codEmpr, equipe).Select(t => t.CodTarefa));
        }
    }

    public class AnexoTarefaTestes
    {
        [Fact]
        public void AnexoGuardaListaEditaEDaBase64()
        {
            // Task with employee code 0; the reimbursement code is random in [1000000,
            // int.MaxValue), so its attachment row is separate from any task.
            int codTarefa = NovaTarefa(NovaEmpresa().CodEmpr, 0).CodTarefa;
            int codReembolso = new Random().Next(1000000, int.MaxValue);
            AnexoTarefaBLL bll = new AnexoTarefaBLL();
            bll.Inserir(new AnexoTarefaDTO { CodTarefa = codTarefa, DocBin = new byte[] { 1, 2, 3 } }, Config());
            bll.Inserir(new AnexoTarefaDTO { CodReembolso = codReembolso, DocBin = new byte[] { 9 } }, Config());

            AnexoTarefaDTO daTarefa = bll.Listar(new AnexoTarefaDTO { CodTarefa = codTarefa }, Config()).Single();
            Assert.Equal(new byte[] { 1, 2, 3 }, daTarefa.DocBin);
            Assert.Equal(new byte[] { 9 }, bll.Listar(new AnexoTarefaDTO { CodReembolso = codReembolso }, Config()).Single().DocBin);
            // "AQID" is the Base64 of bytes 1, 2, 3.
            Assert.Equal("AQID", bll.GetImageBinaryFromBase64String(codTarefa));

            daTarefa.DocBin = new byte[] { 0xFF, 0xFE };
            bll.Editar(daTarefa, Config());
            // After the edit, bytes FF FE encode to "//4=".
            Assert.Equal("//4=", bll.GetImageBinaryFromBase64String(codTarefa));
            // A task without an attachment yields an empty string.
            Assert.Equal("", bll.GetImageBinaryFromBase64String(NovaTarefa(NovaEmpresa().CodEmpr, 0).CodTarefa));
        }
    }

    public class HistoricoTrajetoTestes
    {
        /// <summary>
        /// Writes a position row by SQL with fixed coordinates; user codes are plain numbers, with
        /// no user rows behind them.
        /// </summary>
        static void Posicao(int codEmpr, int codUsu, DateTime quando)
        {
            Banco.Executar("INSERT INTO historicotrajeto SET CodEmpr = @CodEmpr, CodUsu = @CodUsu, DtHrHistorico = @DtHrHistorico, Latitude = -23.5, Longitude = -46.6",
                new List<ParamDTO> { new ParamDTO { NomeParametro = "@CodEmpr", ValorParametro = codEmpr }, new ParamDTO { NomeParametro = "@CodUsu", ValorParametro = codUsu },
                    new ParamDTO { NomeParametro = "@DtHrHistorico", ValorParametro = quando } }, Config());
        }

        [Fact]
        public void HistoricoDoUsuarioETrajetoDaEmpresaNoDia()
        {
            int codEmpr = NovaEmpresa().CodEmpr;
            // User 1 at 08:00 and 23:59, user 2 at 09:00, then user 1 at midnight of the next day.
            Posicao(codEmpr, 1, Dia.Date.AddHours(8));
            Posicao(codEmpr, 1, Dia.Date.AddHours(23).AddMinutes(59));
            Posicao(codEmpr, 2, Dia.Date.AddHours(9));
            Posicao(codEmpr, 1, Dia.Date.AddDays(1));
            HistoricoTrajetoBLL bll = new HistoricoTrajetoBLL();

            List<HistoricoTrajetoDTO> doUsuario = bll.RetornarHistorico(new HistoricoTrajetoDTO { CodEmpr = codEmpr, CodUsu = 1, DtHrHistorico = Dia }, Config());
            // The day filter keeps 23:59 and leaves out the next midnight; results are in time
            // order.
            Assert.Equal(new[] { Dia.Date.AddHours(8), Dia.Date.AddHours(23).AddMinutes(59) }, doUsuario.Select(h => h.DtHrHistorico));
            Assert.Equal(-46.6, doUsuario[0].Longitude);
            List<HistoricoTrajetoDTO> daEmpresa = bll.RetornarTrajetoPorFuncionarioEmpresa(new HistoricoTrajetoDTO { CodEmpr = codEmpr, DtHrHistorico = Dia }, Config());
            // All three positions of the day in time order: 08:00 user 1, 09:00 user 2, 23:59 user
            // 1.
            Assert.Equal(new[] { 1, 2, 1 }, daEmpresa.Select(h => h.CodUsu));
        }
    }

    public class ReembolsoTestes
    {
        [Fact]
        public void ReembolsoGuardaEFiltra()
        {
            int codEmpr = NovaEmpresa().CodEmpr;
            ReembolsoBLL bll = new ReembolsoBLL();
            bll.InserirReembolso(new ReembolsoDTO { CodTarefa = 5, CodCliente = 6, Kilometragem = 12.5, Situacao = 1, DtHrCadReembolso = Dia, CodEmpr = codEmpr, CodFunc = 7 }, Config());
            // Only company, employee and date are set; the other fields keep their defaults.
            bll.InserirReembolso(new ReembolsoDTO { CodEmpr = codEmpr, CodFunc = 8, DtHrCadReembolso = Dia }, Config());

            // An empty FuncionarioDTO (CodFunc 0) returns every reimbursement of the company, in
            // insertion order.
            List<ReembolsoDTO> todos = bll.RetornarReembolsos(new ReembolsoDTO { CodEmpr = codEmpr, Funcionario = new FuncionarioDTO() }, Config());
            Assert.Equal(new[] { 7, 8 }, todos.Select(r => r.Funcionario.CodFunc));
            ReembolsoDTO um = bll.RetornarReembolsos(new ReembolsoDTO { CodEmpr = codEmpr, CodReembolso = todos[0].CodReembolso, Funcionario = new FuncionarioDTO() }, Config()).Single();
            Assert.Equal((5, 6, 12.5, 1, Dia), (um.CodTarefa, um.CodCliente, um.Kilometragem, um.Situacao, um.DtHrCadReembolso));
            // Setting CodFunc 8 narrows the result to the second reimbursement.
            Assert.Equal(todos[1].CodReembolso, bll.RetornarReembolsos(new ReembolsoDTO { CodEmpr = codEmpr, Funcionario = new FuncionarioDTO { CodFunc = 8 } }, Config()).Single().CodReembolso);
        }
    }

    public class ReembolsoDespesaTestes
    {
        /// <summary>
        /// Every expense gets CodReembolso 4 and type 3 unless a codDespesa is given.
        /// </summary>
        static ReembolsoDespesaDTO Despesa(int codEmpr, int codFunc, DateTime quando, int codDespesa = 3) => new ReembolsoDespesaDTO
        {
            CodReembolso = 4, CodDespesa = codDespesa, DtHrCadReembolsoDespesa = quando, ValorDespesa = 10.5, CodEmpr = codEmpr,
            Funcionario = new FuncionarioDTO { CodFunc = codFunc }, Observacao = "Obs", QtdKm = 20, LogAcoes = "criada"
        };

        [Fact]
        public void DespesaGuardaAtualizaEExclui()
        {
            int codEmpr = NovaEmpresa().CodEmpr;
            // Employee codes come from the company code, e.g. company 12 gives 127 and 128; no
            // employee rows are created for them.
            int f7 = codEmpr * 10 + 7, f8 = f7 + 1;
            ReembolsoDespesaBLL bll = new ReembolsoDespesaBLL();
            bll.InserirDespesa(Despesa(codEmpr, f7, Dia), Config());
            bll.InserirDespesa(Despesa(codEmpr, f8, Dia), Config());

            ReembolsoDespesaDTO lida = bll.RetornarReembolsoDespesas(new ReembolsoDespesaDTO { CodEmpr = codEmpr, Funcionario = new FuncionarioDTO { CodFunc = f7 } }, Config()).Single();
            Assert.Equal((4, 3, Dia, 10.5, "Obs", 20.0, "criada"), (lida.CodReembolso, lida.CodDespesa, lida.DtHrCadReembolsoDespesa, lida.ValorDespesa, lida.Observacao, lida.QtdKm, lida.LogAcoes));
            // Adding CodReembolsoDespesa 4 to the filter still returns exactly one row.
            Assert.Single(bll.RetornarReembolsoDespesas(new ReembolsoDespesaDTO { CodEmpr = codEmpr, CodReembolsoDespesa = 4, Funcionario = new FuncionarioDTO { CodFunc = f7 } }, Config()));

            lida.FlagAutorizado = 1;
            lida.Pago = 1;
            lida.LogAcoes = "autorizada";
            bll.AtualizarDespesa(lida, Config());
            ReembolsoDespesaDTO atualizada = bll.RetornarReembolsoDespesas(new ReembolsoDespesaDTO { CodEmpr = codEmpr, Funcionario = new FuncionarioDTO { CodFunc = f7 } }, Config()).Single();
            Assert.Equal((1, 1, "autorizada"), (atualizada.FlagAutorizado, atualizada.Pago, atualizada.LogAcoes));

            // The delete takes its key from ConfiguracaoDTO.CodReembolsoDespesa, so the DTO
            // argument is left empty.
            ConfiguracaoDTO configuracaoDTO = Config();
            configuracaoDTO.CodReembolsoDespesa = lida.CodReembolsoDespesa;
            bll.DeletarReembolsoDespesa(new ReembolsoDespesaDTO(), configuracaoDTO);
            // Only f8's expense remains in the company.
            Assert.Equal(f8, bll.RetornarReembolsoDespesas(new ReembolsoDespesaDTO { CodEmpr = codEmpr }, Config()).Single().Funcionario.CodFunc);
        }

        [Fact]
        public void DespesasDeVariosFuncionariosENaJanelaDoDia()
        {
            int codEmpr = NovaEmpresa().CodEmpr;
            int f7 = codEmpr * 10 + 7, f8 = f7 + 1, f9 = f7 + 2;
            ReembolsoDespesaBLL bll = new ReembolsoDespesaBLL();
            // f7 gets type-3 expenses at 00:00 and 23:00 on Dia's date and at midnight of the next
            // day, plus a type-2 one; f8 and f9 get one each.
            bll.InserirDespesa(Despesa(codEmpr, f7, Dia.Date), Config());
            bll.InserirDespesa(Despesa(codEmpr, f7, Dia.Date.AddHours(23)), Config());
            bll.InserirDespesa(Despesa(codEmpr, f7, Dia.Date.AddDays(1)), Config());
            bll.InserirDespesa(Despesa(codEmpr, f7, Dia, codDespesa: 2), Config());
            bll.InserirDespesa(Despesa(codEmpr, f8, Dia), Config());
            bll.InserirDespesa(Despesa(codEmpr, f9, Dia), Config());

            ConfiguracaoDTO equipe = Config();
            // HasManyFunc with ListCodFunc limits the listing to f8 and f9, in that order.
            equipe.HasManyFunc = true;
            equipe.ListCodFunc = new List<int> { f8, f9 };
            Assert.Equal(new[] { f8, f9 }, bll.RetornarReembolsoDespesas(new ReembolsoDespesaDTO { CodEmpr = codEmpr }, equipe).Select(d => d.Funcionario.CodFunc));

            List<ReembolsoDespesaDTO> todas = bll.RetornarReembolsoDespesas(new ReembolsoDespesaDTO { CodEmpr = codEmpr }, Config());
            // The expected 2 matches f7's two type-3 expenses on Dia's date (00:00 and 23:00),
            // leaving out the next-day one and the type-2 one.
            Assert.Equal(2, bll.RetornarQtdDespesaQuilometragem(Despesa(codEmpr, f7, Dia), Config()));
            // The code returned is that of the first listed expense, todas[0].
            Assert.Equal(todas[0].CodReembolsoDespesa, bll.RetornarCodigoDespesaQuilometragemDia(Despesa(codEmpr, f7, Dia), Config()));
            // Two days later there is no matching expense, and the code returned is 0.
            Assert.Equal(0, bll.RetornarCodigoDespesaQuilometragemDia(Despesa(codEmpr, f7, Dia.AddDays(2)), Config()));
        }
    }

    public class DocumentoTestes
    {
        [Fact]
        public void AnexoDeReembolsoGuardaListaEExclui()
        {
            int codReembolso = new Random().Next(1000000, int.MaxValue);
            DocumentoBLL bll = new DocumentoBLL();
            bll.InserirAnexoReemBolso(new DocumentoDTO { CodReembolso = codReembolso, NomeAnexo = "nota.pdf", UrlAnexo = "/anexos/nota.pdf", AnexoBin = new byte[] { 4, 5 } }, Config());
            // A second attachment with only a name, so the listing by reimbursement returns two
            // rows.
            bll.InserirAnexoReemBolso(new DocumentoDTO { CodReembolso = codReembolso, NomeAnexo = "recibo.pdf" }, Config());

            List<DocumentoDTO> anexos = bll.RetornarAnexosReembolso(new DocumentoDTO { CodReembolso = codReembolso }, Config());
            Assert.Equal(new[] { "nota.pdf", "recibo.pdf" }, anexos.Select(a => a.NomeAnexo));
            // The attachment key alone finds the row, along with its URL and bytes.
            DocumentoDTO nota = bll.RetornarAnexosReembolso(new DocumentoDTO { AnexoReembolso = anexos[0].AnexoReembolso }, Config()).Single();
            Assert.Equal("/anexos/nota.pdf", nota.UrlAnexo);
            Assert.Equal(new byte[] { 4, 5 }, nota.AnexoBin);

            bll.DeletarAnexoReembolso(new DocumentoDTO { AnexoReembolso = anexos[0].AnexoReembolso }, Config());
            // After the delete, only the nameless-URL attachment "recibo.pdf" remains for the
            // reimbursement.
            Assert.Equal("recibo.pdf", bll.RetornarAnexosReembolso(new DocumentoDTO { CodReembolso = codReembolso }, Config()).Single().NomeAnexo);
        }
    }
}
