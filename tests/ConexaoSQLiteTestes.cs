/*
 * Tests ConexaoSQLite and ThreadBaseConexao against a new SQLite file for each test; xUnit builds
 * a new instance per test, the constructor creates the file and Dispose deletes it. ThreadGravacao
 * records every log message and the managed thread id of each cycle. On request it fails its first
 * cycle or its first disconnect, or slows its disconnect, so the tests can check that connects and
 * disconnects pair up, that a restart after an exception gets its own connection, and that a
 * thread stops while its connection is lost.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ConexoesDBODBC;
using ServicoComunicadorWeb.BancoCW.ServicoComunicadorWeb.BancoCW;
using Uteis.Comum;
using Xunit;

namespace Testes
{
    public class ConexaoSQLiteTestes : IDisposable
    {
        private readonly string isBanco = Path.Combine(Path.GetTempPath(), "banco-" + Guid.NewGuid().ToString("N") + ".db");

        public ConexaoSQLiteTestes()
        {
            // CreateFile makes an empty file, which SQLite opens as an empty database. Tests that
            // need a missing file append .inexistente to the name instead.
            SQLiteConnection.CreateFile(isBanco);
        }

        public void Dispose()
        {
            File.Delete(isBanco);
        }

        private class ThreadGravacao : ThreadBaseConexao
        {
            public readonly List<string> iListaLog = new List<string>();
            public readonly List<int> iListaThreads = new List<int>();
            public int iiPrimeirasConexoes;
            public int iiProcessamentos;
            public bool ibFalharPrimeira;
            public bool ibFalharDesconexao;
            /// <summary>
            /// The number of milliseconds inserirLogThread sleeps on the disconnect message; it is
            /// zero unless a test sets it.
            /// </summary>
            public int iiEsperaDesconexao;
            /// <summary>
            /// Counts processoThread calls. It is read only by the ibFalharPrimeira check, so that
            /// only the first call throws.
            /// </summary>
            private int iiChamadas;
            /// <summary>
            /// Counts disconnected-state notices, so that with ibFalharDesconexao only the first
            /// one throws.
            /// </summary>
            private int iiDesconexoes;
            private readonly string isBanco;

            public ThreadGravacao(string asBanco, bool abConectaNoCiclo) : base("Gravacao")
            {
                isBanco = asBanco;
                ibConectaNoCiclo = abConectaNoCiclo;
                iiSegundosAguardar = 1;
            }

            protected override ConexaoBanco criaClasseConexao()
            {
                // With ibFalharDesconexao, the first disconnect throws from the connection's notice.
                ConexaoSQLite loConexao = new ConexaoSQLite(isBanco);
                if (ibFalharDesconexao)
                    loConexao.alterouEstadoConexao += e =>
                    {
                        // Post-increment: the first disconnected notice sees 0 and throws, and
                        // every later one sees 1 or more and passes. Notices for other states
                        // never reach the counter.
                        if (e == ConexaoBanco.ESTADO_CONEXAO_DESCONECTADO && iiDesconexoes++ == 0)
                            throw new InvalidOperationException("falha ao desconectar");
                    };
                return loConexao;
            }

            /// <summary>
            /// Counted so that ThreadConectaACadaCiclo can expect exactly one call even when every
            /// cycle connects again.
            /// </summary>
            protected override void depoisPrimeiraConexao() => iiPrimeirasConexoes++;

            protected override void processoThread()
            {
                // Locked because a restarted thread and the one before it may both reach this
                // point. The id is added before the failure check, so a cycle that throws still
                // shows up in the list.
                lock (iListaThreads)
                    iListaThreads.Add(Thread.CurrentThread.ManagedThreadId);
                if (ibFalharPrimeira && iiChamadas++ == 0)
                    throw new InvalidOperationException("falha no primeiro ciclo");
                // The tests create the table as CICLO, while this insert names BETHADBA.CICLO, and
                // ThreadConectaProcessaEDesconecta expects the row in CICLO. iiProcessamentos
                // counts only cycles that got past this insert.
                iConexao.executaSQL("INSERT INTO BETHADBA.CICLO (DATA) VALUES (CURRENT DATE)");
                iiProcessamentos++;
            }

            protected override void inserirLogThread(string asMensagem)
            {
                lock (iListaLog)
                    iListaLog.Add(asMensagem);
                // A slow disconnect, so that a restarted thread connects meanwhile.
                if (asMensagem == "Desconectar thread.")
                    Thread.Sleep(iiEsperaDesconexao);
            }

            /// <summary>
            /// The exception overload passes the message on alone, so failures are counted by
            /// message, for example "Exceção na Thread".
            /// </summary>
            protected override void inserirLogThread(string asMensagem, Exception aException) => inserirLogThread(asMensagem);

            /// <summary>
            /// The read is locked because the thread under test keeps appending while the tests
            /// poll.
            /// </summary>
            public int Contar(string asMensagem)
            {
                lock (iListaLog)
                    return iListaLog.Count(s => s == asMensagem);
            }
        }

        [Fact]
        public async Task ExecutaConsultaEAtualizaTabela()
        {
            ConexaoSQLite loConexao = new ConexaoSQLite(isBanco);
            loConexao.conectar();

            loConexao.executaSQL("CREATE TABLE BETHADBA.PESSOA (ID INTEGER PRIMARY KEY, NOME TEXT, CADASTRO TEXT)");
            loConexao.executaSQL("INSERT INTO BETHADBA.PESSOA (ID, NOME, CADASTRO) VALUES (1, 'Ana', CURRENT DATE)");
            DataTable ldtPessoas = loConexao.getDadosSelect("SELECT * FROM BETHADBA.PESSOA", "PESSOA");

            Assert.Equal("Ana", ldtPessoas.Rows[0]["NOME"]);
            // The test expects CURRENT DATE to be stored as today's UTC date in yyyy-MM-dd text.
            Assert.Equal(DateTime.UtcNow.ToString("yyyy-MM-dd"), ldtPessoas.Rows[0]["CADASTRO"]);

            ldtPessoas.Rows[0]["NOME"] = "Beatriz";
            // The changed row is written back through the SELECT given here. The assertion below
            // checks it with a new query instead of the same DataTable.
            loConexao.updateDataTable(ldtPessoas, "SELECT * FROM BETHADBA.PESSOA");

            Assert.Equal("Beatriz", loConexao.getDadosSelect("SELECT NOME FROM BETHADBA.PESSOA WHERE ID = 1", "PESSOA").Rows[0]["NOME"]);

            // A row that another writer deleted first: the error reaches the caller.
            ldtPessoas = loConexao.getDadosSelect("SELECT * FROM BETHADBA.PESSOA", "PESSOA");
            // The row is deleted in the database before it is marked deleted in the table. The
            // adapter's DELETE then affects zero rows, which a DataAdapter reports as
            // DBConcurrencyException.
            loConexao.executaSQL("DELETE FROM BETHADBA.PESSOA WHERE ID = 1");
            ldtPessoas.Rows[0].Delete();
            // Runs on a task that the next line bounds at 5 s, so that a hang fails the test
            // instead of blocking it.
            Task loAtualizacao = Task.Run(() => loConexao.updateDataTable(ldtPessoas, "SELECT * FROM BETHADBA.PESSOA"));

            Assert.Same(loAtualizacao, await Task.WhenAny(loAtualizacao, Task.Delay(5000)));
            // Task.Exception is an AggregateException, and the exception thrown by updateDataTable
            // is its InnerException.
            Assert.IsType<DBConcurrencyException>(loAtualizacao.Exception.InnerException);
        }

        [Fact]
        public async Task ConectarEmArquivoInexistenteFalha()
        {
            ConexaoSQLite loConexao = new ConexaoSQLite(isBanco + ".inexistente");
            List<int> loEstados = new List<int>();
            loConexao.alterouEstadoConexao += loEstados.Add;

            // With no file at that path, the test expects conectar to throw, ibConectada to stay
            // false and exactly one state notice, ESTADO_CONEXAO_PERDIDA.
            Assert.ThrowsAny<Exception>(() => loConexao.conectar());
            Assert.False(loConexao.ibConectada);
            Assert.Equal(new[] { ConexaoBanco.ESTADO_CONEXAO_PERDIDA }, loEstados);

            // Reconnection aborted before it begins.
            ConexaoSQLite loAbortada = new ConexaoSQLite(isBanco + ".inexistente") { ibReconexaoAutomatica = true, ibAbortarReconexao = true };
            // With automatic reconnection on and the abort flag already set, the test expects
            // conectar to fail within 5 s instead of retrying.
            Task loConectar = Task.Run(() => loAbortada.conectar());

            Assert.Same(loConectar, await Task.WhenAny(loConectar, Task.Delay(5000)));
            Assert.True(loConectar.IsFaulted);
        }

        [Fact]
        public void ThreadConectaProcessaEDesconecta()
        {
            // A separate connection creates the table; the thread opens its own through
            // criaClasseConexao.
            new ConexaoSQLite(isBanco).executaSQL("CREATE TABLE CICLO (DATA TEXT)");
            // With a single run, the log must be exactly one connect message followed by one
            // disconnect message.
            ThreadGravacao loThread = new ThreadGravacao(isBanco, false) { ibExecucaoUnica = true };

            loThread.iniciarThread();
            loThread.aguardarThreadFinalizada();

            Assert.Equal(new[] { "Thread conectada.", "Desconectar thread." }, loThread.iListaLog);
            Assert.Equal(1, loThread.iiProcessamentos);
            // SQLite returns COUNT(*) as a 64-bit integer, so the expected value is 1L.
            Assert.Equal(1L, new ConexaoSQLite(isBanco).getDadosSelect("SELECT COUNT(*) AS N FROM CICLO", "N").Rows[0]["N"]);
        }

        [Fact]
        public void ThreadConectaACadaCiclo()
        {
            new ConexaoSQLite(isBanco).executaSQL("CREATE TABLE CICLO (DATA TEXT)");
            // The thread connects in every cycle. The test waits for two disconnects and stops the
            // thread. It then expects one connect and one disconnect per processed cycle, but only
            // one call to depoisPrimeiraConexao.
            ThreadGravacao loThread = new ThreadGravacao(isBanco, true);

            loThread.iniciarThread();
            while (loThread.Contar("Desconectar thread.") < 2)
                Thread.Sleep(100);
            loThread.pararThreadAguardarFinalizacao();

            Assert.Equal(loThread.iiProcessamentos, loThread.Contar("Thread conectada."));
            Assert.Equal(loThread.iiProcessamentos, loThread.Contar("Desconectar thread."));
            Assert.Equal(1, loThread.iiPrimeirasConexoes);
        }

        [Fact]
        public async Task ExcecaoReiniciaComConexaoPropria()
        {
            // The failed run's connection is closed before the restart, and the new run keeps its own.
            new ConexaoSQLite(isBanco).executaSQL("CREATE TABLE CICLO (DATA TEXT)");
            // The first cycle throws and ibReiniciarThreadExcecao restarts the thread. The 500 ms
            // disconnect lets the new run connect while the failed run is still closing. The test
            // expects one exception, two disconnects (one from the failed run, one from the run
            // that finished) and one processed cycle.
            ThreadGravacao loThread = new ThreadGravacao(isBanco, false) { ibExecucaoUnica = true, ibReiniciarThreadExcecao = true, ibFalharPrimeira = true, iiEsperaDesconexao = 500 };

            loThread.iniciarThread();
            // The wait runs on a task bounded at 20 s, so that a restart that never ends fails the
            // test instead of hanging it.
            Task loEspera = Task.Run(() => loThread.aguardarThreadFinalizada());

            Assert.Same(loEspera, await Task.WhenAny(loEspera, Task.Delay(20000)));
            Assert.Equal(1, loThread.iiProcessamentos);
            Assert.Equal(1, loThread.Contar("Exceção na Thread"));
            Assert.Equal(2, loThread.Contar("Desconectar thread."));
        }

        [Fact]
        public void FalhaAoDesconectarNoCicloNaoDeixaDuasThreads()
        {
            new ConexaoSQLite(isBanco).executaSQL("CREATE TABLE CICLO (DATA TEXT)");
            // Every cycle connects and disconnects, and the first disconnect throws, which forces
            // one restart while cycles go on.
            ThreadGravacao loThread = new ThreadGravacao(isBanco, true) { ibReiniciarThreadExcecao = true, ibFalharDesconexao = true };

            loThread.iniciarThread();
            while (loThread.iiProcessamentos < 4)
                Thread.Sleep(100);
            loThread.pararThreadAguardarFinalizacao();

            // Once another thread processes, the one before it never does again.
            List<int> loSequencia = loThread.iListaThreads.Where((t, i) => i == 0 || t != loThread.iListaThreads[i - 1]).ToList();
            Assert.Equal(loSequencia.Distinct().Count(), loSequencia.Count);
            Assert.Equal(1, loThread.Contar("Exceção na Thread"));
        }

        [Fact]
        public async Task ThreadSemBancoParaDuranteAReconexao()
        {
            // With no file, connecting fails and the thread logs the lost connection. The test
            // then expects the stop to return within 5 s with no cycle processed.
            ThreadGravacao loThread = new ThreadGravacao(isBanco + ".inexistente", false);

            loThread.iniciarThread();
            while (loThread.Contar("Thread com conexão perdida.") == 0)
                Thread.Sleep(100);
            Task loParada = Task.Run(() => loThread.pararThreadAguardarFinalizacao());

            Assert.Same(loParada, await Task.WhenAny(loParada, Task.Delay(5000)));
            Assert.Equal(0, loThread.iiProcessamentos);
        }
    }
}
