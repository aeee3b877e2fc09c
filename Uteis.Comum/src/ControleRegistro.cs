using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace Uteis.Comum
{
    /// <summary>
    /// Static helpers for reading registry values and listing the names of SQL Anywhere ODBC data
    /// sources.
    /// </summary>
    public static class ControleRegistro
    {
        /// <summary>
        /// Selector values for aiTipoRegistro. Only HKLM is tested, so any other value, such as 0
        /// or 3, reads from CurrentUser.
        /// </summary>
        public const int HKLM = 1;
        public const int HKCU = 2;

        private const String CAMINHO_ODBC = @"Software\ODBC\ODBC.INI\ODBC Data Sources";
        
        /// <summary>
        /// Obtem chave do registro.
        /// </summary>
        /// <param name="asDiretorioChave">Diretorio da chave no registro</param>
        /// <param name="aiTipoRegistro">Tipo: Local Machine ou Current User. utilizar constantes HKLM ou HKCU</param>
        /// <returns></returns>
        public static RegistryKey getChave(String asDiretorioChave, int aiTipoRegistro = HKLM)
        {
            // Opened read-only. The result is null when the path does not exist, and the caller
            // must dispose a non-null key.
            RegistryKey laChave;

            if (aiTipoRegistro == HKLM)
            {
                laChave = Registry.LocalMachine.OpenSubKey(asDiretorioChave);
            }
            else
            {
                laChave = Registry.CurrentUser.OpenSubKey(asDiretorioChave);
            }

            return laChave;
        }

        /// <summary>
        /// obtem o valor de registro informado
        /// </summary>
        /// <param name="asCaminhoChave">Informar o caminho total da chave de registro</param>
        /// <param name="asChave">Nome da chave</param>
        /// <param name="aiTipoRegistro">Tipo: Local Machine ou Current User. utilizar constantes HKLM ou HKCU</param>
        /// <returns></returns>
        public static String getValorRegistro(String asCaminhoChave, string asChave, int aiTipoRegistro = HKLM)
        {
            // An empty string is returned when the key path or the value does not exist.
            String lsRetorno = "";

            using(RegistryKey laChave = getChave(asCaminhoChave, aiTipoRegistro))
            {
                if (laChave != null)
                {
                    lsRetorno = laChave.GetValue(asChave, "").ToString();
                }
            }
            
            return lsRetorno;
        }

        /// <summary>
        /// Carrega todos os bancos configurados com ODBC
        /// </summary>
        /// <returns>Bancos encontrados</returns>
        public static String[] getConexoesODBC()
        {
            List<string> loRetorno = new List<string>();

            // Only machine data sources are read here, and only those using the "SQL Anywhere 16"
            // driver. The array is empty when the machine has no ODBC data sources key.
            using (RegistryKey laChave = Registry.LocalMachine.OpenSubKey(CAMINHO_ODBC))
            {
                if (laChave != null)
                {
                     foreach(string lsNomeChave in laChave.GetValueNames())
                     {
                         // Each value under ODBC Data Sources maps a data source name to its driver
                         // name. Only the value name is kept, and a result of 0 from compararString
                         // counts as a match.
                         if (Utils.compararString(laChave.GetValue(lsNomeChave).ToString(), "SQL Anywhere 16") == 0)
                         {
                            loRetorno.Add(lsNomeChave);
                         }
                     }
                }
            }

            

            return loRetorno.ToArray();
        }

        /// <summary>
        /// Carrega todos os ODBCs de SQLAnywhere
        /// </summary>
        /// <returns></returns>
        public static String[] getTodasConexoesODBC()
        {
            List<string> loRetorno = new List<string>();



            // Each hive has its own try, so a missing or unreadable key in one hive adds nothing
            // from it but does not stop the other.
            try
            {
                using (RegistryKey laChave = Registry.LocalMachine.OpenSubKey(CAMINHO_ODBC))
                {
                    foreach (string lsNomeChave in laChave.GetValueNames())
                    {
                        if (Utils.compararString(laChave.GetValue(lsNomeChave).ToString(), "SQL Anywhere 16") == 0 ||
                            Utils.compararString(laChave.GetValue(lsNomeChave).ToString(), "Sybase SQL Anywhere 5.0") == 0 ||
                            Utils.compararString(laChave.GetValue(lsNomeChave).ToString(), "Adaptive Server Anywhere 6.0") == 0 ||
                            Utils.compararString(laChave.GetValue(lsNomeChave).ToString(), "Adaptive Server Anywhere 7.0") == 0 ||
                            Utils.compararString(laChave.GetValue(lsNomeChave).ToString(), "Adaptive Server Anywhere 9.0") == 0)
                        {
                            loRetorno.Add(lsNomeChave);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
           

            // User data sources are appended after the machine ones, so a name defined in both
            // hives appears twice.
            try
            {
                using (RegistryKey laChave = Registry.CurrentUser.OpenSubKey(CAMINHO_ODBC))
                {
                    foreach (string lsNomeChave in laChave.GetValueNames())
                    {
                        if (Utils.compararString(laChave.GetValue(lsNomeChave).ToString(), "SQL Anywhere 16") == 0 ||
                            Utils.compararString(laChave.GetValue(lsNomeChave).ToString(), "Sybase SQL Anywhere 5.0") == 0 ||
                            Utils.compararString(laChave.GetValue(lsNomeChave).ToString(), "Adaptive Server Anywhere 6.0") == 0 ||
                            Utils.compararString(laChave.GetValue(lsNomeChave).ToString(), "Adaptive Server Anywhere 7.0") == 0 ||
                            Utils.compararString(laChave.GetValue(lsNomeChave).ToString(), "Adaptive Server Anywhere 9.0") == 0)
                        {
                            loRetorno.Add(lsNomeChave);
                        }
                    }
                }
            }
            catch (Exception)
            {
               
            }

            // The array is empty when neither hive has a matching data source.
            return loRetorno.ToArray();
        }
    }
}
