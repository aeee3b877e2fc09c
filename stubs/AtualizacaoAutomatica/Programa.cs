// Stand-in for AtualizacaoAutomatica.exe, the updater program that
// GerenciaExecucaoAtualizacaoAutomatica starts and that this project doesn't hold. It updates
// nothing: it writes the arguments it received, one a line, to AtualizacaoAutomatica.log beside
// itself, and ends. Mono, started with a Windows path ("dir\AtualizacaoAutomatica.exe"), doesn't
// split that path at the backslash, so the folder is taken from it with the backslash as separator.
using System;
using System.IO;
using System.Reflection;

namespace AtualizacaoAutomatica
{
    public static class Programa
    {
        public static void Main(String[] asArgumentos)
        {
            String lsDiretorio = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location.Replace('\\', '/'));

            File.WriteAllLines(Path.Combine(lsDiretorio, "AtualizacaoAutomatica.log"), asArgumentos);
        }
    }
}
