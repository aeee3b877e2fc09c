/*
 * Works against a SQLite database file whose path is kept in iDadosConexao.isLocalBanco, opening a
 * fresh connection for each command, query, table update and connect check. SQL text is rewritten
 * before it runs. A "database is locked" or "descartada" error makes the operation pause and run
 * again. conectar only tests that the file opens; on failure it reports the loss and, if automatic
 * reconnection is on, retries in a waiting loop, reporting every state change through
 * alterouEstadoConexao.
 */
using ConexoesDBODBC;
using System;
using System.Data;
using System.Data.SQLite;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace ServicoComunicadorWeb.BancoCW.ServicoComunicadorWeb.BancoCW
{
    public class ConexaoSQLite : ConexaoBanco
    {
        private static string _LinhaConexao;
        private static string _Banco;

        private static string LinhaConexao { get => _LinhaConexao; set => _LinhaConexao = value; }
        private static string Banco { get => _Banco; set => _Banco = value; }

        public ConexaoSQLite(string asLocalBanco)
        {
            defineDadosConexao(asLocalBanco);
        }

        private void defineDadosConexao(string asLocalBanco)
        {
            iDadosConexao = new DadosConexao();
            iDadosConexao.isLocalBanco = asLocalBanco;
        }

        /// <summary>
        /// No connection is held open, so disconnecting only clears ibConectada and reports 2.
        /// </summary>
        public override void desconectar()
        {
            ibConectada = false;
            notificaAlteracaoEstadoConexao(ESTADO_CONEXAO_DESCONECTADO);
        }

        public override bool executaSQL(string asSql)
        {
            bool lbRetorno = false;
            try
            {
                // FailIfMissing=True makes Open throw when the file does not exist instead of
                // creating an empty database. ibConectada is not checked, so this runs whether or
                // not conectar succeeded.
                using (var lDataBase = new SQLiteConnection("Data Source=" + iDadosConexao.isLocalBanco + ";Version=3;New=False;Compress=True;FailIfMissing=True;"))
                {
                    lDataBase.Open();
                    using (SQLiteCommand lSQLCommand = lDataBase.CreateCommand())
                    {
                        // Strips the "BETHADBA." prefix and turns "CURRENT DATE" into
                        // "CURRENT_DATE", so "SELECT CURRENT DATE FROM BETHADBA.X" runs as "SELECT
                        // CURRENT_DATE FROM X".
                        lSQLCommand.CommandText = asSql.Replace("BETHADBA.", "")
                                                                .Replace("CURRENT DATE", "CURRENT_DATE");

                        lSQLCommand.ExecuteNonQuery();
                    }
                    lbRetorno = true;
                }
            }
            catch (Exception e)
            {
                if (isExcecaoControlada(e))
                {
                    // After the 500 ms pause in isExcecaoControlada, the whole call is repeated
                    // with the original text as a new recursive call, and this repeats while the
                    // same kind of error persists.
                    lbRetorno = executaSQL(asSql);
                }
                else
                    throw e;
            }
            return lbRetorno;
        }

        public override DataTable getDadosSelect(string asSql, string asnome)
        {
            DataSet ldtDataSet = new DataSet();
            DataTable ldtDataTable = new DataTable();
            try
            {
                using (SQLiteConnection lDataBase = new SQLiteConnection("Data Source=" + iDadosConexao.isLocalBanco + ";Version=3;New=False;Compress=True;FailIfMissing=True;"))
                {
                    lDataBase.Open();
                    using (var ldaDataAdapter = new SQLiteDataAdapter(asSql.Replace("BETHADBA.", "")
                                                                                            .Replace("CURRENT DATE", "CURRENT_DATE"), lDataBase))
                    {
                        ldtDataSet.Reset();
                        ldaDataAdapter.Fill(ldtDataSet, asnome);
                        ldtDataTable = ldtDataSet.Tables[asnome];
                    }
                }
            }
            catch (Exception e)
            {
                if (isExcecaoControlada(e))
                {
                    ldtDataTable = getDadosSelect(asSql, asnome);
                }
                else throw e;
            }
            return ldtDataTable;
        }

        public override void updateDataTable(DataTable adtDados, string asSql)
        {
            try
            {
                using (SQLiteConnection lDataBase = new SQLiteConnection("Data Source=" + iDadosConexao.isLocalBanco + ";Version=3;New=False;Compress=True;FailIfMissing=True;"))
                {
                    lDataBase.Open();
                    using (SQLiteDataAdapter ldaDataAdapter = new SQLiteDataAdapter(asSql.Replace("BETHADBA.", "").Replace("CURRENT DATE", "CURRENT_DATE"), lDataBase))
                    {
                        using (SQLiteCommandBuilder ldcCommandBuider = new SQLiteCommandBuilder(ldaDataAdapter))
                        {
                            // The command builder derives the UPDATE from the rewritten select, so
                            // asSql must select from the table whose rows adtDados holds. Update
                            // then writes the changed rows back.
                            ldaDataAdapter.UpdateCommand = ldcCommandBuider.GetUpdateCommand();
                            ldaDataAdapter.Update(adtDados);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (isExcecaoControlada(e))
                {
                    updateDataTable(adtDados, asSql);
                }
                else
                    throw e;
            }
        }

        /// <summary>
        /// Loops until efetuarConexao succeeds, ibAbortarReconexao is set, or (in finite mode) the
        /// failure count reaches iiQuantidadeMaximaTentativasReconexao. Returns whether the last
        /// attempt connected.
        /// </summary>
        private bool reconectar()
        {
            int liTentativa = 0;
            int liTentativasReconexao = 0;
            bool lbConectado = false;

            while (!ibConectada && !ibAbortarReconexao)
            {
                try
                {
                    efetuarConexao();
                    lbConectado = true;
                    // efetuarConexao has already sent CONECTADO, so a recovered connection reports
                    // 1 and then 4.
                    notificaAlteracaoEstadoConexao(ESTADO_CONEXAO_RECUPERADA);
                }
                catch (Exception e)
                {
                    lbConectado = false;

                    if (iiModoReconexaoAutomatica == MODO_RECONEXAO_AUTOMATICA_TENTATIVAS_FINITAS)
                    {
                        liTentativasReconexao++;

                        // With a maximum of 3, the first two failures each wait before retrying
                        // and the third ends the loop at once. A maximum of 0 or less ends it
                        // after the first failure.
                        if (liTentativasReconexao >= iiQuantidadeMaximaTentativasReconexao)
                            break;
                    }
                    // Waits about 30 seconds in one-second steps, checking the abort flag each
                    // second. Application.DoEvents keeps a message loop on this thread processing
                    // while it waits.
                    while (!ibAbortarReconexao && liTentativa < 30)
                    {
                        liTentativa++;
                        Thread.Sleep(1000);
                        Application.DoEvents();
                    }

                    liTentativa = 0;
                }
            }

            // Clears the abort request so it does not cancel the next reconnection.
            ibAbortarReconexao = false;

            return lbConectado;
        }

        private bool verificaReconexao()
        {
            bool lbRetorno = false;

            // Marks the connection lost and reports 3 before any retry. Without automatic
            // reconnection it returns false at once, so conectar rethrows.
            ibConectada = false;
            notificaAlteracaoEstadoConexao(ESTADO_CONEXAO_PERDIDA);

            if (ibReconexaoAutomatica)
            {
                if (reconectar())
                {
                    lbRetorno = true;
                }
            }

            return lbRetorno;
        }

        private void efetuarConexao()
        {
            using (var lDataBase = new SQLiteConnection("Data Source=" + iDadosConexao.isLocalBanco + ";Version=3;New=False;Compress=True;FailIfMissing=True;"))
            {
                lDataBase.Open();
            }
            // Reached only if Open did not throw. The connection is already closed, so ibConectada
            // records that the file could be opened, not that a connection stays open.
            ibConectada = true;
            notificaAlteracaoEstadoConexao(ESTADO_CONEXAO_CONECTADO);
        }

        public override void conectar()
        {
            try
            {
                efetuarConexao();
            }
            catch
            {
                if (!verificaReconexao())
                {
                    throw;
                }
            }
        }

        private void notificaAlteracaoEstadoConexao(int aiEstado)
        {
            if (alterouEstadoConexao != null)
            {
                alterouEstadoConexao(aiEstado);
            }
        }

        private bool isExcecaoControlada(Exception aEx)
        {
            bool lbRetorno = false;
            // Matches the message text case-insensitively. The 500 ms sleep happens here, before
            // the caller retries; any other error returns false, so the caller rethrows it.
            if (aEx.Message.ToLower().Contains("database is locked") || aEx.Message.ToLower().Contains("descartada"))
            {
                Thread.Sleep(500);
                lbRetorno = true;
            }
            return lbRetorno;
        }
    }
}
