/*
 * Integration tests that run MultiConexaoSybase against an ODBC data source, using a connection
 * opened in the constructor and closed in Dispose. They cover SQL execution, writing edited
 * DataTables and DataSets back, counting a user's connections and the GEINICIAL key/value rows
 * with hexadecimal escaping. They also cover database and log sizes, a registry flag for remote
 * connections, driver error messages and aborting automatic reconnection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Threading;
using System.Threading.Tasks;
using ConexoesDBODBC;
using Microsoft.Win32;
using Xunit;

namespace Testes
{
    /// <summary>
    /// Against the data source BancoBackEnd of the stand-in in stubs/sqlanywhere (iniciar.sh).
    /// </summary>
    public class MultiConexaoSybaseTestes : IDisposable
    {
        private const string DSN = "BancoBackEnd";
        private readonly MultiConexaoSybase iConexao = new MultiConexaoSybase(DSN, "dba", "sql", "Testes");
        private readonly List<int> iListaEstados = new List<int>();

        public MultiConexaoSybaseTestes()
        {
            // Subscribed before conectar, so the list records every state change from the first
            // connection on.
            iConexao.alterouEstadoConexao += iListaEstados.Add;
            iConexao.conectar();
        }

        public void Dispose()
        {
            // ConsultaEAtualizaTabela disconnects by itself, so this check keeps Dispose from
            // disconnecting twice.
            if (iConexao.ibConectada)
                iConexao.desconectar();
        }

        [Fact]
        public void ConsultaEAtualizaTabela()
        {
            iConexao.executaSQL("DROP TABLE IF EXISTS cidade");
            iConexao.executaSQL("CREATE TABLE cidade (id integer PRIMARY KEY, nome varchar(60))");
            Assert.True(iConexao.executaSQL("INSERT INTO cidade VALUES (1, 'Tubarão'), (2, 'Laguna')"));

            DataTable ldtCidades = iConexao.getDadosSelect("SELECT id, nome FROM cidade ORDER BY id", "cidade");
            // NOME is read while the query says nome, relying on DataTable column lookup ignoring
            // case when no exact match exists.
            Assert.Equal("Tubarão", ldtCidades.Rows[0]["NOME"]);
            ldtCidades.Rows[0]["nome"] = "Criciúma";
            // Writes the edited row back; the DataSet read that follows is what proves the change
            // reached the table.
            iConexao.updateDataTable(ldtCidades, "SELECT id, nome FROM cidade");

            DataSet ldsCidades = iConexao.getDataSetSelect("SELECT id, nome FROM cidade ORDER BY id", "cidade");
            Assert.Equal("Criciúma", ldsCidades.Tables["cidade"].Rows[0]["nome"]);
            ldsCidades.Tables["cidade"].Rows[1]["nome"] = "Imbituba";
            iConexao.updateDataSet(ldsCidades, "cidade", "SELECT id, nome FROM cidade");
            Assert.Equal("Imbituba", iConexao.getDadosSelect("SELECT nome FROM cidade WHERE id = 2", "cidade").Rows[0]["nome"]);

            iConexao.desconectar();
            // Only the constructor's connect and this disconnect are recorded, in that order; the
            // queries and updates add no states.
            Assert.Equal(new[] { ConexaoBanco.ESTADO_CONEXAO_CONECTADO, ConexaoBanco.ESTADO_CONEXAO_DESCONECTADO }, iListaEstados);
        }

        [Fact]
        public void UsuariosConectados()
        {
            int liConexoes = iConexao.QuantidadeConexoesUsuarioConectado("dba");

            Assert.True(iConexao.verificaUsuarioConectado("dba"));
            Assert.False(iConexao.verificaUsuarioConectado("outro"));
            Assert.True(liConexoes >= 1);

            MultiConexaoSybase loSegunda = new MultiConexaoSybase(DSN, "dba", "sql", "Segunda");
            loSegunda.conectar();
            try
            {
                // A second connection under the same user must raise the count by exactly one; the
                // finally block closes it even when the assertion fails.
                Assert.Equal(liConexoes + 1, iConexao.QuantidadeConexoesUsuarioConectado("dba"));
            }
            finally
            {
                loSegunda.desconectar();
            }
        }

        [Fact]
        public void GravaELeInicial()
        {
            // Removes rows left by earlier runs whose key starts with Teste, so this key starts
            // absent.
            iConexao.executaSQL("DELETE FROM BETHADBA.GEINICIAL WHERE CHAVE LIKE 'Teste%'");
            MultiConexaoSybase.DadosGeInicial loDados = new MultiConexaoSybase.DadosGeInicial { isChave = "TesteCaminho", isSecao = "Geral", isUsuario = "dba", isValor = "primeiro" };

            iConexao.setInicial(loDados);
            Assert.Equal("primeiro", iConexao.getInicial(loDados));

            loDados.isValor = @"C:\Dados";
            loDados.ibValorHexa = true;
            iConexao.setInicial(loDados);
            // With ibValorHexa set, the backslash comes back as \x5C, the hexadecimal ASCII
            // escape, while the other characters stay as written.
            Assert.Equal(@"C:\x5CDados", iConexao.getInicial(loDados));
        }

        [Fact]
        public void TamanhoDoBancoEDoLog()
        {
            long llBanco = iConexao.getTamanhoBanco();
            long llLog = iConexao.getTamanhoLog();

            Assert.True(llBanco > 0);
            Assert.True(llLog > 0);
            Assert.Equal(llBanco + llLog, iConexao.getTamanhoTotal());
        }

        [Fact]
        public void ConexaoRemotaPeloRegistro()
        {
            using (RegistryKey loChave = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ODBC\ODBC.INI\" + DSN))
            {
                // The value 2 under this data source's ODBC.INI key is expected to make it remote;
                // once the value is deleted, isConexaoRemota must be false again.
                loChave.SetValue("tipoConexao", "2");
                Assert.True(iConexao.isConexaoRemota(DSN));
                loChave.DeleteValue("tipoConexao");
            }
            Assert.False(iConexao.isConexaoRemota(DSN));
        }

        [Fact]
        public void MensagemDeErroDoDriver()
        {
            OdbcException loErro = Assert.Throws<OdbcException>(() => iConexao.executaSQL("SELEC 1"));

            // For a driver error, the helper is expected to return the exception's own message
            // unchanged.
            Assert.Equal(loErro.Message, MultiConexaoSybase.getMensagemODBCException(loErro));
            Assert.Contains("syntax", loErro.Message);
        }

        [Fact]
        public async Task FonteInexistenteFalhaOuParaAoAbortar()
        {
            MultiConexaoSybase loSemReconexao = new MultiConexaoSybase("FonteInexistente", "dba", "sql", "Testes");
            Assert.ThrowsAny<Exception>(() => loSemReconexao.conectar());

            MultiConexaoSybase loComReconexao = new MultiConexaoSybase("FonteInexistente", "dba", "sql", "Testes") { ibReconexaoAutomatica = true };
            Task loConectar = Task.Run(() => loComReconexao.conectar());
            Thread.Sleep(2000);
            // After two seconds of retrying, the abort flag must end conectar with an exception
            // within five seconds.
            loComReconexao.ibAbortarReconexao = true;

            Assert.Same(loConectar, await Task.WhenAny(loConectar, Task.Delay(5000)));
            Assert.True(loConectar.IsFaulted);

            // Aborted before the reconnection begins.
            MultiConexaoSybase loAbortada = new MultiConexaoSybase("FonteInexistente", "dba", "sql", "Testes") { ibReconexaoAutomatica = true, ibAbortarReconexao = true };
            loConectar = Task.Run(() => loAbortada.conectar());

            // WhenAny returning the connect task rather than the delay shows it finished in time,
            // and IsFaulted shows it ended by throwing.
            Assert.Same(loConectar, await Task.WhenAny(loConectar, Task.Delay(5000)));
            Assert.True(loConectar.IsFaulted);
        }
    }
}
