/*
 * Tests ControleRegistro's registry reads. A single value is read from HKLM by default or from
 * HKCU on request, and a missing key or value gives an empty string. getConexoesODBC is expected
 * to list only HKLM data sources whose driver is SQL Anywhere 16, in any letter case.
 * getTodasConexoesODBC also lists HKCU sources and Adaptive Server Anywhere drivers, and neither
 * lists other drivers. Finally blocks remove the values the tests added, or restore the machine's
 * ODBC key, so a failed assertion leaves the registry as it was.
 */
using Microsoft.Win32;
using Uteis.Comum;
using Xunit;

namespace Testes
{
    public class ControleRegistroTestes
    {
        /// <summary>
        /// Each value under this key names a data source, and the value's data is the driver's
        /// name.
        /// </summary>
        private const string CAMINHO_ODBC = @"Software\ODBC\ODBC.INI\ODBC Data Sources";

        [Fact]
        public void GetValorRegistroLeHklmEHkcu()
        {
            // Each hive gets the same path but a different value name, so each read can only
            // succeed from the hive it targets.
            using (RegistryKey loChave = Registry.LocalMachine.CreateSubKey(@"Software\TesteBackEnd"))
                loChave.SetValue("Versao", "16.0");
            using (RegistryKey loChave = Registry.CurrentUser.CreateSubKey(@"Software\TesteBackEnd"))
                loChave.SetValue("Usuario", "joao");

            Assert.Equal("16.0", ControleRegistro.getValorRegistro(@"Software\TesteBackEnd", "Versao"));
            Assert.Equal("joao", ControleRegistro.getValorRegistro(@"Software\TesteBackEnd", "Usuario", ControleRegistro.HKCU));
            // A missing subkey and a missing value must both give "" rather than null or an
            // exception.
            Assert.Equal("", ControleRegistro.getValorRegistro(@"Software\TesteBackEnd\NaoExiste", "Versao"));
            Assert.Equal("", ControleRegistro.getValorRegistro(@"Software\TesteBackEnd", "NaoExiste"));
        }

        [Fact]
        public void ConexoesOdbcFiltramPeloDriver()
        {
            using (RegistryKey loChave = Registry.LocalMachine.CreateSubKey(CAMINHO_ODBC))
            {
                loChave.SetValue("TesteSA16", "SQL Anywhere 16");
                loChave.SetValue("TesteSA16Minusculo", "sql anywhere 16");
                loChave.SetValue("TesteASA9", "Adaptive Server Anywhere 9.0");
                loChave.SetValue("TesteOutroDriver", "PostgreSQL Unicode");
            }
            using (RegistryKey loChave = Registry.CurrentUser.CreateSubKey(CAMINHO_ODBC))
                loChave.SetValue("TesteUsuarioSA16", "SQL Anywhere 16");

            try
            {
                string[] lasConexoes = ControleRegistro.getConexoesODBC();
                Assert.Contains("TesteSA16", lasConexoes);
                Assert.Contains("TesteSA16Minusculo", lasConexoes);
                Assert.DoesNotContain("TesteASA9", lasConexoes);
                Assert.DoesNotContain("TesteOutroDriver", lasConexoes);
                Assert.DoesNotContain("TesteUsuarioSA16", lasConexoes);

                string[] lasTodas = ControleRegistro.getTodasConexoesODBC();
                Assert.Contains("TesteSA16", lasTodas);
                Assert.Contains("TesteASA9", lasTodas);
                Assert.Contains("TesteUsuarioSA16", lasTodas);
                Assert.DoesNotContain("TesteOutroDriver", lasTodas);
            }
            finally
            {
                // Only the four names this test added are deleted, so other data sources stay in
                // place. DeleteValue throws for a missing name, so all four must have been
                // written.
                using (RegistryKey loChave = Registry.LocalMachine.OpenSubKey(CAMINHO_ODBC, true))
                    foreach (string lsNome in new[] { "TesteSA16", "TesteSA16Minusculo", "TesteASA9", "TesteOutroDriver" })
                        loChave.DeleteValue(lsNome);
                using (RegistryKey loChave = Registry.CurrentUser.OpenSubKey(CAMINHO_ODBC, true))
                    loChave.DeleteValue("TesteUsuarioSA16");
            }
        }

        [Fact]
        public void ConexoesOdbcSemChaveNaMaquina()
        {
            // The machine's data sources are put back afterwards.
            string[] lasNomes;
            object[] laoValores;
            using (RegistryKey loChave = Registry.LocalMachine.CreateSubKey(CAMINHO_ODBC))
            {
                // Names and data are copied first because DeleteSubKeyTree below removes the whole
                // key, other sources included.
                lasNomes = loChave.GetValueNames();
                laoValores = System.Array.ConvertAll(lasNomes, n => loChave.GetValue(n));
            }
            Registry.LocalMachine.DeleteSubKeyTree(CAMINHO_ODBC);
            try
            {
                // With no HKLM key at all, the expected result is an empty array, not an
                // exception.
                Assert.Empty(ControleRegistro.getConexoesODBC());
            }
            finally
            {
                // CreateSubKey builds the key again, then each saved value is written back as the
                // object GetValue returned.
                using (RegistryKey loChave = Registry.LocalMachine.CreateSubKey(CAMINHO_ODBC))
                    for (int i = 0; i < lasNomes.Length; i++)
                        loChave.SetValue(lasNomes[i], laoValores[i]);
            }
        }
    }
}
