/*
 * Runs each library once from the command line. It downloads the URL in the first argument to the
 * path in the second and polls until the download ends. It then creates a table in a new temporary
 * SQLite file, inserts one row and reads it back. Next it lists ODBC data sources from the
 * registry, and last it runs a ThreadBase subclass a single time. Each step prints one line to the
 * console. Both arguments are read by index, so a call with fewer than two throws before any step
 * starts.
 */
using System;
using System.Data;
using System.IO;
using System.Threading;
using Internet;
using ServicoComunicadorWeb.BancoCW.ServicoComunicadorWeb.BancoCW;
using Uteis.Comum;

namespace Exemplo
{
    /// <summary>
    /// Exemplo de uso das bibliotecas. Uso: Exemplo.exe &lt;url&gt; &lt;arquivo a salvar&gt;
    /// </summary>
    public static class Programa
    {
        /// <summary>
        /// A minimal ThreadBase subclass whose only work in a cycle is one console line naming the
        /// thread through the base's isNomeThread.
        /// </summary>
        private class ThreadExemplo : ThreadBase
        {
            public ThreadExemplo() : base("ThreadExemplo") { }

            protected override void processoThread()
            {
                Console.WriteLine("ThreadBase: processoThread executado em " + isNomeThread + ".");
            }
        }

        /// <summary>
        /// No argument is checked: asArgumentos[1] is read first to build the Windows-style path,
        /// then asArgumentos[0] is passed as the URL.
        /// </summary>
        public static void Main(String[] asArgumentos)
        {
            // Download: o arquivo é informado como no Windows, pasta\arquivo.
            String lsArquivo = Path.GetDirectoryName(Path.GetFullPath(asArgumentos[1])) + "\\" + Path.GetFileName(asArgumentos[1]);
            int liPercentual = 0;
            Download loDownload = new Download();
            loDownload.IniciaDownload(asArgumentos[0], lsArquivo, aiPercentual => liPercentual = aiPercentual, aiVelocidade => { }, (asMensagem, aiTipo) => { });
            // Polls every 100 ms with no time limit while the status is NAO_BAIXADO, or while it
            // is BAIXADO and the last reported percentage is under 100. Any other status ends the
            // wait at once, and the line below prints it.
            while (loDownload.Status == Download.NAO_BAIXADO || (loDownload.Status == Download.BAIXADO && liPercentual < 100))
            {
                Thread.Sleep(100);
            }
            Console.WriteLine("Download: status " + loDownload.Status + " (BAIXADO = " + Download.BAIXADO + "), " + liPercentual + "%.");

            // ConexaoSQLite: um arquivo vazio é um banco SQLite novo.
            String lsBanco = Path.GetTempFileName();
            // GetTempFileName leaves an empty file behind, and the connection opens it as an empty
            // database, so CREATE TABLE runs on a clean file.
            ConexaoSQLite loConexao = new ConexaoSQLite(lsBanco);
            loConexao.conectar();
            loConexao.executaSQL("CREATE TABLE BETHADBA.CLIENTE (ID INTEGER PRIMARY KEY, NOME TEXT, CADASTRO TEXT)");
            loConexao.executaSQL("INSERT INTO BETHADBA.CLIENTE (ID, NOME, CADASTRO) VALUES (1, 'Maria', CURRENT DATE)");
            DataRow loCliente = loConexao.getDadosSelect("SELECT * FROM BETHADBA.CLIENTE", "CLIENTE").Rows[0];
            Console.WriteLine("ConexaoSQLite: " + loCliente["ID"] + ", " + loCliente["NOME"] + ", " + loCliente["CADASTRO"] + " em " + lsBanco + ".");
            loConexao.desconectar();

            Console.WriteLine("ControleRegistro: ODBC SQL Anywhere: " + String.Join(", ", ControleRegistro.getTodasConexoesODBC()) + ".");

            // ibExecucaoUnica is set before iniciarThread. aguardarThreadFinalizada then blocks,
            // so the closing line comes only after the wait for that single run returns.
            ThreadExemplo loThread = new ThreadExemplo { ibExecucaoUnica = true };
            loThread.iniciarThread();
            loThread.aguardarThreadFinalizada();
            Console.WriteLine("ThreadBase: execução única finalizada.");
        }
    }
}
