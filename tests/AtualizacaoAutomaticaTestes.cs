/*
 * Checks that GerenciaExecucaoAtualizacaoAutomatica starts the updater it finds in
 * isDiretorioAplicacao and passes it the parameters as one command line. The updater beside the
 * tests writes each argument it receives to AtualizacaoAutomatica.log, one per line, so the log's
 * text shows exactly what was passed.
 */
using System;
using System.IO;
using System.Threading;
using InterfaceAtualizacaoAutomatica;
using Xunit;

namespace Testes
{
    public class AtualizacaoAutomaticaTestes
    {
        [Fact]
        public void ExecutaAtualizadorComOsParametros()
        {
            // The stand-in updater (stubs/AtualizacaoAutomatica) is copied beside the tests.
            string lsDiretorio = Path.GetDirectoryName(typeof(AtualizacaoAutomaticaTestes).Assembly.Location);
            string lsLog = Path.Combine(lsDiretorio, "AtualizacaoAutomatica.log");
            // The old log is deleted first so that the wait below can only find this run's file.
            // File.Delete does not throw when the file is missing.
            File.Delete(lsLog);
            GerenciaExecucaoAtualizacaoAutomatica loGerencia = new GerenciaExecucaoAtualizacaoAutomatica { isDiretorioAplicacao = lsDiretorio };
            loGerencia.adicionarParametro(new ParParametroValor(GerenciaExecucaoAtualizacaoAutomatica.PARAMETRO_GERAR_LOG, "S"));
            loGerencia.adicionarParametro(new ParParametroValor(GerenciaExecucaoAtualizacaoAutomatica.PARAMETRO_EXECUTAVEL, "/opt/Sistema Folha/folha.exe"));
            loGerencia.adicionarParametro(new ParParametroValor(GerenciaExecucaoAtualizacaoAutomatica.PARAMETRO_DIRETORIO_DESTINO_INSTALACAO, "/opt/destino"));

            loGerencia.executarAtualizacaoAutomatica();
            // The updater runs as a separate program, so the test polls for the log up to 100
            // times, 100 ms apart, for about 10 s in all.
            for (int i = 0; i < 100 && !File.Exists(lsLog); i++)
                Thread.Sleep(100);

            // Each parameter becomes @Name=value, and a value that holds a space is quoted. The
            // expected text has no line break, so the whole string must arrive as a single
            // argument. Trim only removes the line break that ends the log.
            Assert.Equal("@GerarLog=S@Executavel=\"/opt/Sistema Folha/folha.exe\"@DiretorioDestino=/opt/destino", File.ReadAllText(lsLog).Trim());
        }
    }
}
