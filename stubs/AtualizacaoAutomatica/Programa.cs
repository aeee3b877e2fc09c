// Stand-in for AtualizacaoAutomatica.exe, the updater program that
// GerenciaExecucaoAtualizacaoAutomatica starts and that this project doesn't hold. It updates
// nothing: it writes the arguments it received, one a line, to AtualizacaoAutomatica.log beside
// itself, and ends.
using System;
using System.IO;

namespace AtualizacaoAutomatica
{
    public static class Programa
    {
        public static void Main(String[] asArgumentos)
        {
            File.WriteAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AtualizacaoAutomatica.log"), asArgumentos);
        }
    }
}
