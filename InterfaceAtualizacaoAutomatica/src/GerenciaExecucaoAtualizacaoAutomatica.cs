/*
 * Builds a single command line from name/value pairs and starts AtualizacaoAutomatica.exe from the
 * application's base directory. Callers add pairs with adicionarParametro, then call
 * executarAtualizacaoAutomatica, which formats them in insertion order. The constants hold the
 * separator, delimiter and key names used in that string.
 */
using System.Diagnostics;
using System;
using System.Collections.Generic;

namespace InterfaceAtualizacaoAutomatica
{
    public class GerenciaExecucaoAtualizacaoAutomatica
    {
        public const String SEPARADOR_PARAMETRO = "@";
        public const String DELIMITADOR_VALOR_PARAMETRO = "'";

        public const String PARAMETRO_GERAR_LOG = "GerarLog";
        public const String PARAMETRO_EXECUTAVEL = "Executavel";
        public const String PARAMETRO_ARGUMENTOS_EXECUTAVEL = "ArgumentosExecutavel";
        public const String PARAMETRO_DIRETORIO_DESTINO_INSTALACAO = "DiretorioDestino";
        public const String PARAMETRO_DIRETORIO_INSTALADOR = "DiretorioInstalador";
        public const String PARAMETRO_AGUARDAR_ENCERRAMENTO = "AguardarEncerramento";
        public const String PARAMETRO_NOME_PROCESSO_AGUARDAR = "NomeProcessoAguardar";
        public const String PARAMETRO_NOME_SERVICO_AGUARDAR = "NomeServicoAguardar";

        /// <summary>
        /// Pairs are kept in the order added, and a repeated name is appended again rather than
        /// replaced.
        /// </summary>
        private List<ParParametroValor> iListaParametros = new List<ParParametroValor>();

        public String isDiretorioAplicacao { get; set; }

        public GerenciaExecucaoAtualizacaoAutomatica()
        {
            // The trailing separator is trimmed so that adding "\\" before the executable name
            // does not double it.
            isDiretorioAplicacao = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(System.IO.Path.DirectorySeparatorChar);
        }

        public void adicionarParametro(ParParametroValor aParParametroValor)
        {
            iListaParametros.Add(aParParametroValor);
        }

        public void executarAtualizacaoAutomatica()
        {
            String vsAgumentos = "";

            foreach (ParParametroValor vParParametroValor in iListaParametros)
            {
                String vsValorParametro;

                // A value containing a space is wrapped in double quotes inside the single quotes.
                // For example, Executavel with "a b" becomes @Executavel='"a b"'. An empty list
                // gives an empty argument string.
                if (vParParametroValor.isValor.Contains(" "))
                {
                    vsValorParametro = "\"" + vParParametroValor.isValor + "\"";
                }
                else
                {
                    vsValorParametro = vParParametroValor.isValor;
                }

                vsAgumentos += SEPARADOR_PARAMETRO + vParParametroValor.isParametro + "=" +
                               DELIMITADOR_VALOR_PARAMETRO + vsValorParametro + DELIMITADOR_VALOR_PARAMETRO;
            }

            // Start returns without waiting, so disposing the Process object here leaves the
            // launched program running.
            using (Process vProcess = new Process())
            {
                vProcess.StartInfo.FileName = isDiretorioAplicacao + "\\AtualizacaoAutomatica.exe";
                vProcess.StartInfo.Arguments = vsAgumentos;
                vProcess.StartInfo.UseShellExecute = true;
                vProcess.StartInfo.CreateNoWindow = true;
                vProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                vProcess.Start();
            }
        }

    }

    public class ParParametroValor
    {
        public String isParametro { get; set; }
        public String isValor { get; set; }

        /// <summary>
        /// Neither argument is checked. A null value makes executarAtualizacaoAutomatica throw at
        /// the Contains call.
        /// </summary>
        public ParParametroValor(String asParametro, String asValor)
        {
            isParametro = asParametro;
            isValor = asValor;
        }
    }

}
