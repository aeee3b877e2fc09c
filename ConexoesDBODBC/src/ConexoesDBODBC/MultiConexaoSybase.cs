/*
 * Wraps one ODBC connection to a Sybase database behind the ConexaoBanco base class. conectar
 * builds the connection from a DSN, user, password and connection name stored by the constructor,
 * and it must run first, because Conexao and Adapter are created only there. Every query, command
 * and DataTable/DataSet update then goes through that single OdbcConnection and the one shared
 * OdbcDataAdapter. Each data-access method catches any failure and asks verificaReconexao whether
 * the connection was closed and has been reopened; if so it retries itself, otherwise it rethrows.
 * After each successful open it reads the database number used by the connected-user queries;
 * other helpers store and read key/section values in GEINICIAL, report file sizes and turn ODBC
 * native errors into Portuguese messages.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Windows.Forms;
using System.Timers;
using Microsoft.Win32;

namespace ConexoesDBODBC
{
    /// <summary>
    /// Relies on state inherited from ConexaoBanco: iDadosConexao for the connection data,
    /// ibConectada, the automatic-reconnection settings and abort flag, and the
    /// alterouEstadoConexao callback that is told of state changes.
    /// </summary>
    public class MultiConexaoSybase : ConexaoBanco
    {

        #region "Atributos"

        /// <summary>
        /// Shared by getDadosSelect, getDataSetSelect and both update methods; each call overwrites
        /// SelectCommand before using it, so two calls must not run at the same time on one
        /// instance.
        /// </summary>
        private OdbcDataAdapter Adapter;
        /// <summary>
        /// Replaced by a new OdbcConnection on every efetuarConexao and null until the first
        /// conectar; verificaReconexao reads its State to decide whether a failure means a lost
        /// connection.
        /// </summary>
        private OdbcConnection Conexao { get; set; }
        /// <summary>
        /// Filled by carregarNumeroBanco after every successful open and concatenated into the
        /// DS_USERS_CONECTED queries; it keeps its previous value (0 before any load) when the
        /// lookup returns no row or cannot be converted.
        /// </summary>
        protected long ilNumeroBanco { get; set; }
        /// <summary>
        /// Recomputed from the registry by isConexaoRemota on each connect, so it reflects the DSN
        /// as it was configured at the last (re)connection.
        /// </summary>
        public bool ibConexaoRemota { get; set; }
        #endregion

        #region "Construtores"
        /// <summary>
        /// Only stores the connection data; no connection is opened until conectar is called.
        /// </summary>
        public MultiConexaoSybase(string asConexao, string asUsuario, string asSenha, string asIdentificadorConexao)
        {
            // The four values are later joined unchanged into the ODBC connection string by
            // efetuarConexao.
            defineDadosConexao(asConexao, asUsuario, asSenha, asIdentificadorConexao);
        }
        #endregion

        #region "Rotinas gerais"

        private void defineDadosConexao(string asConexao, string asUsuario, string asSenha, string asIdentificadorConexao)
        {
            // A fresh DadosConexao replaces any earlier one, so no values from a previous
            // definition carry over.
            iDadosConexao = new DadosConexao();
            iDadosConexao.isConexao = asConexao;
            iDadosConexao.isUsuario= asUsuario;
            iDadosConexao.isSenha = asSenha;
            iDadosConexao.isIdentificadorConexao = asIdentificadorConexao;
        }
        //--

        /*
        Notifica o responsável pela conexão que ocorreu alteração(es) no estado da conexão
        */
        private void notificaAlteracaoEstadoConexao(int aiEstado)
        {
            // With no subscriber attached the state change is silently dropped.
            if (alterouEstadoConexao != null)
            {
                alterouEstadoConexao(aiEstado);
            }
        }
        //--

        private static string escapaTexto(string asTexto)
        {
            // Doubles single quotes so a value can sit inside a '...' SQL literal: O'Neil becomes
            // O''Neil. A null input stays null, and C# string concatenation turns that null into
            // an empty string, so the SQL gets ''.
            return asTexto == null ? null : asTexto.Replace("'", "''");
        }
        //--

        #endregion

        #region "Rotinas de conexão e execução"

        private void efetuarConexao()
        {
            // The previous adapter and connection are disposed before new ones are made, so a
            // reconnect does not keep the old handles open.
            Adapter?.Dispose();
            Conexao?.Dispose();
            Adapter = new OdbcDataAdapter();
            // With DSN X, user Y, password Z and identifier W the string reads
            // Dsn=X;UID=Y;PWD=Z;con=W. Nothing is quoted, so each value has to be valid inside an
            // ODBC connection string as it stands.
            Conexao = new OdbcConnection("Dsn=" + iDadosConexao.isConexao + ";UID=" + iDadosConexao.isUsuario + ";PWD=" + iDadosConexao.isSenha + ";con=" + iDadosConexao.isIdentificadorConexao);

            // If Open throws, none of the following steps run: ibConectada is not set, no
            // notification goes out, and the exception reaches conectar or reconectar.
            Conexao.Open();
            // Set before carregarNumeroBanco runs, because that method already issues a query
            // through getDadosSelect and its reconnection handling checks this flag.
            ibConectada = true;
            isConexaoRemota(iDadosConexao.isConexao);
            // Listeners hear CONECTADO before the database number is loaded, so ilNumeroBanco may
            // still hold its old value while they handle the event.
            notificaAlteracaoEstadoConexao(ESTADO_CONEXAO_CONECTADO);
            // Runs on every reconnection too, since the number is read through the newly opened
            // connection.
            carregarNumeroBanco();
        }
        //--

        public override void conectar()
        {
            // A failed open leaves the new Conexao Closed, so verificaReconexao reports the loss
            // and, with automatic reconnection on, keeps retrying; the original exception is
            // rethrown only when that yields no connection.
            try
            {
                efetuarConexao();
            }
            catch
            {
                if (!verificaReconexao())
                {
                    // A bare throw rethrows the original exception with its stack trace, so
                    // callers see the real ODBC error rather than a reconnection failure.
                    throw;
                }
            }
        }
        //--

        public override void desconectar()
        {
            // Close is skipped when conectar was never called, but the flag is still cleared and
            // DESCONECTADO is still sent.
            Conexao?.Close();
            ibConectada = false;
            notificaAlteracaoEstadoConexao(ESTADO_CONEXAO_DESCONECTADO);

            // The fields are disposed but not set to null; a later conectar disposes them again
            // through efetuarConexao and then replaces them.
            if (Adapter != null)
            {
                Adapter.Dispose();
            }

            if (Conexao != null)
            {
                Conexao.Dispose();
            }
        }
        //--

        private void carregarNumeroBanco()
        {
            // Asks the server for the DBNUMBER connection property of this connection; the result
            // is kept in ilNumeroBanco for QuantidadeConexoesUsuarioConectado and
            // verificaUsuarioConectado.
            using (DataTable tDados = getDadosSelect("SELECT DSDBA.C_CONNECTION_PROPERTY('DBNUMBER') AS NUMERO_BANCO", "Carregar número do Banco"))
            {
                if (tDados.Rows.Count > 0)
                {
                    // A value that cannot be converted, for example an empty string from a NULL,
                    // is ignored and ilNumeroBanco keeps its previous value instead of failing the
                    // connect.
                    try
                    {
                        ilNumeroBanco = Convert.ToInt64(tDados.Rows[0]["NUMERO_BANCO"].ToString());
                    }
                    catch
                    {

                    }
                }
            }
        }
        //--

        private bool reconectar()
        {
            // contador counts the seconds waited between attempts, tentativas counts failed
            // attempts when the mode limits them, and reconectou reports whether the last attempt
            // succeeded.
            int contador = 0;
            int tentativas = 0;
            bool reconectou = false;

            // Runs until a connection is open or the abort flag is set. If ibConectada is already
            // true the loop does not run and false is returned, which is why verificaReconexao
            // clears the flag before calling here.
            while (!ibConectada && !ibAbortarReconexao)
            {
                try
                {
                    // On success efetuarConexao sets ibConectada, which ends the loop on its next
                    // check.
                    efetuarConexao();

                    reconectou = true;

                    // Listeners get CONECTADO from efetuarConexao first and then RECUPERADA, so
                    // they can tell a recovery from a first connect.
                    notificaAlteracaoEstadoConexao(ESTADO_CONEXAO_RECUPERADA);
                }
                catch
                {
                    reconectou = false;

                    // In the finite mode the loop stops after the configured number of failures,
                    // without a final wait. With a limit of 3: failure 1 waits, failure 2 waits,
                    // failure 3 breaks. A limit of 0 or less stops after the first failure.
                    if (iiModoReconexaoAutomatica == MODO_RECONEXAO_AUTOMATICA_TENTATIVAS_FINITAS)
                    {
                        tentativas++;

                        if (tentativas >= iiQuantidadeMaximaTentativasReconexao)
                        {
                            break;
                        }
                    }

                    // Waits up to 30 one-second steps before the next attempt. DoEvents keeps
                    // processing Windows messages, so the UI stays responsive and can set
                    // ibAbortarReconexao, which is checked every second.
                    while (!ibAbortarReconexao && contador < 30)
                    {
                        contador++;

                        System.Threading.Thread.Sleep(1000);
                        Application.DoEvents();
                    }

                    contador = 0;
                }
            }

            // Cleared on the way out, so an abort request ends only this reconnection cycle and
            // does not block the next one.
            ibAbortarReconexao = false;

            return reconectou;
        }
        //--

        private bool verificaReconexao()
        {
            bool reconectou = false;

            // A failure counts as a lost connection only when the connection is Closed. Errors on
            // an open connection, such as bad SQL, return false, and the caller rethrows them.
            if (Conexao.State == ConnectionState.Closed)
            {
                ibConectada = false;

                // PERDIDA is sent even when automatic reconnection is off, so listeners always
                // learn about the loss.
                notificaAlteracaoEstadoConexao(ESTADO_CONEXAO_PERDIDA);

                // With automatic reconnection disabled the method returns false right after
                // notifying, and the caller rethrows its original exception.
                if (ibReconexaoAutomatica)
                {
                    if (reconectar())
                    {
                        reconectou = true;
                    }
                }
            }

            return reconectou;
        }
        //--

        public int QuantidadeConexoesUsuarioConectado(string asUsuario)
        {
            // Reads NUMCONN for the user from DS_USERS_CONECTED, filtered by ilNumeroBanco, and
            // returns 0 when there is no matching row. Only the first row is read.
            int quantidadeConexoes = 0;

            using (DataTable tDados = getDadosSelect("SELECT NUMCONN FROM DSDBA.DS_USERS_CONECTED(" +  ilNumeroBanco + ") WHERE USERNAME = '" + escapaTexto(asUsuario) + "'", "numeroUsuarioConectado"))
            {
                if (tDados.Rows.Count > 0)
                {
                    // An empty or non-numeric NUMCONN makes Convert.ToInt32 throw, and this method
                    // does not catch it.
                    quantidadeConexoes = Convert.ToInt32(tDados.Rows[0]["NUMCONN"].ToString());
                }
            }

            return quantidadeConexoes;
        }
        //--

        public bool verificaUsuarioConectado(string asUsuario)
        {
            // True when DS_USERS_CONECTED for this database number has at least one row for the
            // user; DISTINCT 1 returns a single row however many connections exist.
            bool conectado = false;

            using (DataTable tDados = getDadosSelect("SELECT DISTINCT 1 FROM DSDBA.DS_USERS_CONECTED(" +  ilNumeroBanco + ") WHERE USERNAME = '" + escapaTexto(asUsuario) + "'", "usuarioConectado"))
            {
                if (tDados.Rows.Count > 0)
                {
                    conectado = true;
                }
            }

            return conectado;
        }
        //--

        public bool isConexaoRemota(string asConexao)
        {
            // Reset first, so a missing DSN key or a missing or different tipoConexao value leaves
            // the connection marked local.
            ibConexaoRemota = false;

            // Looks up the DSN's entry under HKEY_LOCAL_MACHINE\SOFTWARE\ODBC\ODBC.INI; OpenSubKey
            // returns null when that key does not exist.
            using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ODBC\ODBC.INI\" + asConexao))
            {
                if (regKey != null)
                {
                    string[] chaves = regKey.GetValueNames();

                    foreach (string chave in chaves)
                    {
                        // Only a tipoConexao value whose text is exactly "2" marks the connection
                        // as remote. The name comes from GetValueNames, so GetValue returns that
                        // existing value.
                        if (chave == "tipoConexao" && regKey.GetValue(chave).ToString() == "2")
                        {
                            ibConexaoRemota = true;
                        }
                    }
                }
            }

            return ibConexaoRemota;
        }
        //--

        public void updateDataSet(DataSet adsDados, string asNome, string asSql)
        {
            // asSql must be the SELECT that describes the table being saved. OdbcCommandBuilder
            // derives the UPDATE from its metadata and needs a key or unique column in it;
            // otherwise GetUpdateCommand throws, and since the connection is still open, that
            // error is rethrown.
            try
            {
                using (OdbcCommand cmdDados = new OdbcCommand(asSql, Conexao))
                {
                    Adapter.SelectCommand = cmdDados;

                    using (OdbcCommandBuilder cbConstrutor = new OdbcCommandBuilder(Adapter))
                    {
                        Adapter.UpdateCommand = cbConstrutor.GetUpdateCommand();

                        // Sends the changed rows of the DataTable named asNome in the DataSet back
                        // to the database.
                        Adapter.Update(adsDados, asNome);
                    }
                }
            }
            catch
            {
                if (verificaReconexao())
                {
                    // After a successful reconnection the whole update is run again with the same
                    // arguments on the new connection.
                    updateDataSet(adsDados, asNome, asSql);
                }
                else
                {
                    throw;
                }
            }
        }
        //--

        public override void updateDataTable(DataTable adtDados, string asSql)
        {

            // Works like updateDataSet but saves a DataTable directly; asSql must again be a
            // SELECT whose metadata lets the command builder derive the UPDATE.
            try
            {
                using (OdbcCommand cmdDados = new OdbcCommand(asSql, Conexao))
                {
                    Adapter.SelectCommand = cmdDados;

                    using (OdbcCommandBuilder cbConstrutor = new OdbcCommandBuilder(Adapter))
                    {
                        Adapter.UpdateCommand = cbConstrutor.GetUpdateCommand();

                        // Saves the rows of adtDados that have changes.
                        Adapter.Update(adtDados);
                    }
                }
            }
            catch
            {
                if (verificaReconexao())
                {
                    updateDataTable(adtDados, asSql);
                }
                else
                {
                    throw;
                }
            }
        }
        //--

        public override bool executaSQL(string as_sql)
        {
            // Holds the affected-row count from ExecuteNonQuery; it stays 0 if the call throws and
            // the exception is rethrown.
            int resultado = 0;

            try
            {
                using (OdbcCommand cmd = new OdbcCommand())
                {
                    cmd.Connection = Conexao;
                    cmd.CommandText = as_sql;
                    // ExecuteNonQuery returns the number of rows changed, or -1 for statements
                    // such as SELECT or DDL.
                    resultado = cmd.ExecuteNonQuery();
                }
            }
            catch
            {
                if (verificaReconexao())
                {
                    // The retry's result is returned directly, so the count from a failed first
                    // try is never used.
                    return executaSQL(as_sql);
                }
                else
                {
                    throw;
                }
            }

            // True only when at least one row was affected, so an UPDATE matching nothing and any
            // statement reporting -1 both return false.
            return resultado > 0;
        }
        //--

        public override DataTable getDadosSelect(string asSql, string asnome)
        {
            // The table is filled inside a temporary DataSet and taken out by name; callers in
            // this class dispose it with a using block.
            DataTable tDados;

            try
            {
                using (DataSet dsDados = new DataSet())
                {
                    using (OdbcCommand cmdDados = new OdbcCommand(asSql, Conexao))
                    {
                        Adapter.SelectCommand = cmdDados;

                        // Fill creates a table named asnome, for example "GEINICIAL", which the
                        // next step reads back by that name.
                        Adapter.Fill(dsDados, asnome);

                        tDados = dsDados.Tables[asnome];
                    }
                }
            }
            catch
            {
                if (verificaReconexao())
                {
                    // After reconnection the select is rerun and its fresh table is returned.
                    return getDadosSelect(asSql, asnome);
                }
                else
                {
                    throw;
                }
            }

            return tDados;
        }
        //--

        public DataSet getDataSetSelect(string asSql, string asnome)
        {
            // Unlike getDadosSelect, the caller receives and owns the whole DataSet; when a retry
            // happens, this first DataSet is dropped and the retry's new one is returned.
            DataSet dsDados = new DataSet();

            try
            {
                using (OdbcCommand cmdDados = new OdbcCommand(asSql, Conexao))
                {
                    Adapter.SelectCommand = cmdDados;

                    // Adds or fills the table named asnome inside the returned DataSet.
                    Adapter.Fill(dsDados, asnome);
                }
            }
            catch
            {
                if (verificaReconexao())
                {
                    return getDataSetSelect(asSql, asnome);
                }
                else
                {
                    throw;
                }
            }

            return dsDados;
        }
        //--

        public static string getMensagemODBCException(OdbcException ex)
        {
            // Turns the native error code of an OdbcException into a fixed Portuguese message; for
            // example -103 gives the invalid user or password text.
            string mensagem = "";

            // Only the first entry in ex.Errors is looked at; any other errors in the collection
            // do not affect the message.
            switch (ex.Errors[0].NativeError)
            {
                case -1005:
                    // Placeholders such as %1 and %2 in the messages below are returned as literal
                    // text; nothing here fills them in.
                    mensagem = "Banco selecionado está na versão 9 do Sybase e a conexão está na versão 16. Adicione ou configure uma conexão Sybase 9 ou entre em contato com o departamento de suporte.";
                    break;
                case -816:
                    mensagem = "O arquivo do banco de dados já está sendo utilizado.";
                    break;
                case -645:
                    mensagem = "Erro na criação do banco de dados.";
                    break;
                case -644:
                    mensagem = "O tamanho da página do banco de dados é inválido.";
                    break;
                case -642:
                    mensagem = "Nome inválido da descrição SQL.";
                    break;
                case -641:
                    mensagem = "Erro na indicação.";
                    break;
                case -640:
                    mensagem = "Descrição do indice é inválida.";
                    break;
                case -639:
                    mensagem = "Falta parâmetros para executar a função '%1'.";
                    break;
                case -638:
                    mensagem = "O valor da string foi truncado a direita.";
                    break;
                case -637:
                    mensagem = "Ao inserir a coluna foi duplicada.";
                    break;
                case -636:
                    mensagem = "Duplicada referencia da coluna.";
                    break;
                case -635:
                    mensagem = "Erro dando permissão(GRANT) da coluna na view não consedida.";
                    break;
                case -634:
                    mensagem = "Não terminada C string.";
                    break;
                case -633:
                    mensagem = "Foi tentada uma operação de UPDATE em um cursor somente-leitura.";
                    break;
                case -632:
                    mensagem = "Opção WITH CHECK violada para a visualização '%1'.";
                    break;
                case -631:
                    mensagem = "RAISERROR encontrado:  %1.";
                    break;
                case -630:
                    mensagem = "Sequência de escape inválida: '%1'.";
                    break;
                case -629:
                    mensagem = "Caractere de escape inválido: '%1'.";
                    break;
                case -628:
                    mensagem = "Erro na divisão por Zero.";
                    break;
                case -627:
                    mensagem = "Extensão de linguagem não permitida detectada na sintaxe perto de '%1'.";
                    break;
                case -626:
                    mensagem = "Uma thread utilizada internamente não pôde ser iniciada.";
                    break;
                case -625:
                    mensagem = "Muitos parâmetros para um procedimento externo.";
                    break;
                case -624:
                    mensagem = "Um parâmetro para uma função externa é de um tipo não suportado.";
                    break;
                case -623:
                    mensagem = "Comandos DDL não permitidos em procedures ou triggers.";
                    break;
                case -622:
                    mensagem = "Não foi possível alocar recursos para a chamada da função externa.";
                    break;
                case -621:
                    mensagem = "Não foi possível encontrar a função na biblioteca dinâmica.";
                    break;
                case -620:
                    mensagem = "Não foi possível carregar a biblioteca dinâmica.";
                    break;
                case -619:
                    mensagem = "É necessário um nome da biblioteca dinâmica.";
                    break;
                case -618:
                    mensagem = "Confilto entre pltaforma da função externa e o sistema operacional corrente.";
                    break;
                case -617:
                    mensagem = "Funções fora do motor do banco de dados não são suportadas.";
                    break;
                case -616:
                    mensagem = "Muitas colunas na tabela.";
                    break;
                case -615:
                    mensagem = "Parâmetro '%1' não encontrado no procedimento '%2'.";
                    break;
                case -614:
                    mensagem = "Não é possível excluir um usuário que detém mensagems ou tipos de dados.";
                    break;
                case -613:
                    mensagem = "Tipo definido por usuário %1 não encontrado.";
                    break;
                case -612:
                    mensagem = "Mensagem de usuário %1 não encontrado.";
                    break;
                case -611:
                    mensagem = "Recurso de transação de SQL não suportado.";
                    break;
                case -610:
                    mensagem = "Mensagem de usuário %1 já existe.";
                    break;
                case -609:
                    mensagem = "Tipo de dado inválido para a coluna em WRITETEXT ou READTEXT.";
                    break;
                case -608:
                    mensagem = "Valor TEXTPTR inválido utilizado em WRITETEXT ou READTEXT.";
                    break;
                case -407:
                    mensagem = "Um arugmento passado para uma função SQL Anywhere HLI estava inválido.";
                    break;
                case -406:
                    mensagem = "Erro interno no SQL Anywhere HLI.";
                    break;
                case -405:
                    mensagem = "Função de callback SQL Anywhere HLI inválida.";
                    break;
                case -404:
                    mensagem = "Valor de variável SQL Anywhere HLI inválido.";
                    break;
                case -403:
                    mensagem = "Nome de variável SQL Anywhere HLI inválido.";
                    break;
                case -402:
                    mensagem = "Nome da operação SQL Anywhere HLI inválido.";
                    break;
                case -401:
                    mensagem = "Nome de cursor SQL Anywhere HLI inválido.";
                    break;
                case -400:
                    mensagem = "Sintaxe de comando SQL Anywhere HLI inválido.";
                    break;
                case -313:
                    mensagem = "O id de login '%1' não foi mapeado para nenhum usuário de banco.";
                    break;
                case -312:
                    mensagem = "Usuário '%1' já é membro do grupo '%2'.";
                    break;
                case -308:
                    mensagem = "A conexão foi interrompida.";
                    break;
                case -307:
                    mensagem = "Todas as threads estão bloqueadas.";
                    break;
                case -306:
                    mensagem = "Deadlock encontrado.";
                    break;
                case -305:
                    mensagem = "Erro de I/O %1 -- operação cancelada.";
                    break;
                case -304:
                    mensagem = "Disco cheio '%1' -- operação cancelada.";
                    break;
                case -302:
                    mensagem = "Cancelado pelo usuário -- operação cancelada.";
                    break;
                case -301:
                    mensagem = "Erro interno no banco de dados %1 -- operação cancelada.";
                    break;
                case -300:
                    mensagem = "Erro de execução de SQL --  %1.";
                    break;
                case -299:
                    mensagem = "Execução interrompida pelo usuário.";
                    break;
                case -298:
                    mensagem = "Duas requisições ativas para o banco de dados realizadas.";
                    break;
                case -297:
                    mensagem = "Exceção definida por usuário disparada.";
                    break;
                case -296:
                    mensagem = "Número de erro %1 para RAISERROR é menor que 17000.";
                    break;
                case -295:
                    mensagem = "Não é possível identificar unicamente as linhas no cursor.";
                    break;
                case -294:
                    mensagem = "Formato de string do argumento de número %1 é inválido.";
                    break;
                case -288:
                    mensagem = "Operação remota falhou.";
                    break;
                case -287:
                    mensagem = "Operação de 'Passthrough' inconsistente.";
                    break;
                case -286:
                    mensagem = "Mensagem remota do tipo '%1' não encontrada.";
                    break;
                case -285:
                    mensagem = "Usuário '%1' não é um usuário remoto para este banco.";
                    break;
                case -284:
                    mensagem = "Usuário '%1' já é o publicador deste para este banco.";
                    break;
                case -283:
                    mensagem = "Subscrição para '%1' para '%2' não encontrada.";
                    break;
                case -282:
                    mensagem = "Subscrição para '%1' para '%2' já existe.";
                    break;
                case -281:
                    mensagem = "Tabela '%1' tem publicações.";
                    break;
                case -280:
                    mensagem = "Publicação '%1' não encontrada.";
                    break;
                case -275:
                    mensagem = "Triggers e procedures não são suportadas em banco de dados Desktop.";
                    break;
                case -274:
                    mensagem = "Chamadas de trigger ou procedure tiveram muitas recursões.";
                    break;
                case -273:
                    mensagem = "COMMIT/ROLLBACK não permitidos em ações de trigger.";
                    break;
                case -272:
                    mensagem = "Cláusula REFERENCES inválida na definição da trigger.";
                    break;
                case -271:
                    mensagem = "Definição de trigger conflitou com triggers já existentes.";
                    break;
                case -270:
                    mensagem = "Não é possível excluir um usuário que detém procedures no motor do banco de dados.";
                    break;
                case -269:
                    mensagem = "Não é possível excluir uma coluna referenciada em triggers.";
                    break;
                case -268:
                    mensagem = "Trigger '%1' não encontrada.";
                    break;
                case -267:
                    mensagem = "COMMIT/ROLLBACK não permitidos em operações atômicas.";
                    break;
                case -266:
                    mensagem = "Banco de dados foi inicializado com uma versão anterior do gerenciador.";
                    break;
                case -265:
                    mensagem = "Procedure '%1' não encontrada.";
                    break;
                case -264:
                    mensagem = "Número de variáveis incorreto no FETCH.";
                    break;
                case -263:
                    mensagem = "Offset absoluto ou relativo inválido no FETCH.";
                    break;
                case -262:
                    mensagem = "Label '%1' não encontrado.";
                    break;
                case -261:
                    mensagem = "Já existe uma variável com o nome '%1'.";
                    break;
                case -260:
                    mensagem = "Variável '%1' não encontrada.";
                    break;
                case -251:
                    mensagem = "Chave estrangeira '%1' para a tabela '%2' conflita com uma chave estrangeira existente.";
                    break;
                case -250:
                    mensagem = "Identificador '%1' é muito longo.";
                    break;
                case -249:
                    mensagem = "O LoginID '%1' já está mapeado para o usuário '%2'.";
                    break;
                case -248:
                    mensagem = "Não é possível mapear um LoginID para o usuário SYS ou PUBLIC.";
                    break;
                case -247:
                    mensagem = "O LoginID integrado de convidado só pode ser mapeado para um usuário de banco convidado.";
                    break;
                case -246:
                    mensagem = "Logins integrados não são suportados para este banco.";
                    break;
                case -245:
                    mensagem = "Login integrado falhou.";
                    break;
                case -244:
                    mensagem = "Log de transações foi truncado.";
                    break;
                case -243:
                    mensagem = "Não esta habilitado para excluir o arquivo do banco de dados.";
                    break;
                case -242:
                    mensagem = "Transações incompletas preveniram a renomeação do LOG.";
                    break;
                case -241:
                    mensagem = "Backup do banco não iniciado.";
                    break;
                case -240:
                    mensagem = "Operação de backup desconhecida.";
                    break;
                case -232:
                    mensagem = "Versão do motor do servidor/banco conflitante.";
                    break;
                case -231:
                    mensagem = "Versão do motor do Dblib/banco conflitante.";
                    break;
                case -230:
                    mensagem = "Versão do Sqlpp/dblib conflitante.";
                    break;
                case -222:
                    mensagem = "Resultado não permitido de uma operação atômica.";
                    break;
                case -221:
                    mensagem = "ROLLBACK TO SAVEPOINT não permitido.";
                    break;
                case -220:
                    mensagem = "Savepoint '%1' não encontrado.";
                    break;
                case -215:
                    mensagem = "Procedure em uso.";
                    break;
                case -214:
                    mensagem = "Tabela em uso.";
                    break;
                case -213:
                    mensagem = "Savepoints requerém um rollback log.";
                    break;
                case -212:
                    mensagem = "Comando CHECKPOINT requer rollback log.";
                    break;
                case -211:
                    mensagem = "Não permitido enquanto %1 estiver usando o banco.";
                    break;
                case -210:
                    mensagem = "Usuário '%1' tem a linha em '%2' bloqueada.";
                    break;
                case -209:
                    mensagem = "Valor inválido para a coluna '%1' na tabela '%2'.";
                    break;
                case -208:
                    mensagem = "Linha foi alterada desde a última leitura. Operação cancelada.";
                    break;
                case -207:
                    mensagem = "Número errado de valores para o INSERT.";
                    break;
                case -206:
                    mensagem = "Logins normais não são permitidos.";
                    break;
                case -205:
                    mensagem = "Logins integrados não são permitidos.";
                    break;
                case -204:
                    mensagem = "Apenas o DBA pode alterar a opção %1.";
                    break;
                case -203:
                    mensagem = "Não é possível atribuir uma opção temporária para o usuário '%1'.";
                    break;
                case -202:
                    mensagem = "Apenas configurações públicas são permitidas para a opção '%1'.";
                    break;
                case -201:
                    mensagem = "Configuração inválida para a opção '%1'.";
                    break;
                case -200:
                    mensagem = "Opção inválida '%1' -- Não existe configuração pública.";
                    break;
                case -199:
                    mensagem = "INSERT/DELETE no cursor pode modificar apenas uma tabela.";
                    break;
                case -198:
                    mensagem = "Chave primária para a linha na tabela '%1' é referenciada em outra tabela.";
                    break;
                case -197:
                    mensagem = "Nenhuma linha corrente no cursor.";
                    break;
                case -196:
                    mensagem = "Indíce '%1' para a tabela '%2' não é único.";
                    break;
                case -195:
                    mensagem = "Coluna '%1' na tabela '%2' não pode ser nula.";
                    break;
                case -194:
                    mensagem = "Um os dados informados dependem de outro cadastro, e este dado não foi encontrato onde deveria estar. Ex: Código não cadastrado.";
                    break;
                case -193:
                    mensagem = "Chave primária para a tabela '%1' não é única.";
                    break;
                case -192:
                    mensagem = "Foi tentado realizar uma operação de UPDATE em uma tabela não atualizável.";
                    break;
                case -191:
                    mensagem = "Não é possível modificar a coluna '%1' na tabela '%2'.";
                    break;
                case -190:
                    mensagem = "Não é possível atualizar uma expressão.";
                    break;
                case -189:
                    mensagem = "Não é possível encontrar o indíce '%1' na tabela '%2'.";
                    break;
                case -188:
                    mensagem = "Valores para as varíaveis insuficientes.";
                    break;
                case -187:
                    mensagem = "Operação inválida para o cursor.";
                    break;
                case -186:
                    mensagem = "Sub-consulta não pode retornar mais de um resultado.";
                    break;
                case -185:
                    mensagem = "SELECT retorna mais de uma linha.";
                    break;
                case -184:
                    mensagem = "Erro inserindo no cursor.";
                    break;
                case -183:
                    mensagem = "Não é possível encontrar um índice de nome '%1'.";
                    break;
                case -182:
                    mensagem = "Os campos alocados no SQLDA não são suficientes.";
                    break;
                case -181:
                    mensagem = "Nenhuma variável de indicação fornecida para o resultado NULL.";
                    break;
                case -180:
                    mensagem = "Cursor fechado.";
                    break;
                case -172:
                    mensagem = "Cursor já aberto.";
                    break;
                case -171:
                    mensagem = "Erro abrindo cursor.";
                    break;
                case -170:
                    mensagem = "Cursor não declarado.";
                    break;
                case -162:
                    mensagem = "Não é possível juntar externamente uma visualização com um UNION ou um GROUP BY.";
                    break;
                case -161:
                    mensagem = "Tipo inválido no DESCRIBE.";
                    break;
                case -160:
                    mensagem = "Só é possível descrever um SELECT.";
                    break;
                case -159:
                    mensagem = "Número de coluna inválido.";
                    break;
                case -158:
                    mensagem = "Valor %1 fora da faixa de valores para o destino.";
                    break;
                case -157:
                    mensagem = "Não é possível converter %1 em um %2.";
                    break;
                case -156:
                    mensagem = "Expressão inválida perto de '%1'.";
                    break;
                case -155:
                    mensagem = "Valor de variável inválido.";
                    break;
                case -154:
                    mensagem = "Número incorreto de parâmetros para a função '%1'.";
                    break;
                case -153:
                    mensagem = "colunas do SELECT e no UNION não são correspondentes em tamanho.";
                    break;
                case -152:
                    mensagem = "Número no ORDER BY é muito grande.";
                    break;
                case -151:
                    mensagem = "Sub-consulta permitida apenas em um item do SELECT.";
                    break;
                case -150:
                    mensagem = "Funções agregadas não são permitidas.";
                    break;
                case -149:
                    mensagem = "Função ou coluna referenciada com '%1' na lista de colunas do SELECT deve aparecer no GROUP BY.";
                    break;
                case -148:
                    mensagem = "Função desconhecida'%1'.";
                    break;
                case -147:
                    mensagem = "Há mais de uma forma de relacionar '%1' com '%2'.";
                    break;
                case -146:
                    mensagem = "Não há forma de relacionar '%1' com '%2'.";
                    break;
                case -145:
                    mensagem = "Chave estrangeira de nome '%1' não encontrada.";
                    break;
                case -144:
                    mensagem = "Column '%1' found in more than one tabela -- need a correlation name.";
                    break;
                case -143:
                    mensagem = "Coluna '%1' não encontrada.";
                    break;
                case -142:
                    mensagem = "Nome da relação '%1' não encontrado.";
                    break;
                case -141:
                    mensagem = "Tabela '%1' não encontrada.";
                    break;
                case -140:
                    mensagem = "Identificação(ID) do usuário '%1' não existe.";
                    break;
                case -139:
                    mensagem = "Mais de uma tabela esta identificada com '%1'.";
                    break;
                case -138:
                    mensagem = "Dbspace '%1' não encontrado.";
                    break;
                case -137:
                    mensagem = "Tabela '%1' requer um unico nome de relação.";
                    break;
                case -136:
                    mensagem = "Tabela '%1' está em um ciclo de junção externa.";
                    break;
                case -135:
                    mensagem = "Linguagem expressão.";
                    break;
                case -134:
                    mensagem = "Aspecto '%1' não implementado.";
                    break;
                case -133:
                    mensagem = "Tipo da preparação da sintaxe é inválido.";
                    break;
                case -132:
                    mensagem = "Erro de sintaxe SQL.";
                    break;
                case -131:
                    mensagem = "Erro de sintaxe em '%1'.";
                    break;
                case -130:
                    mensagem = "Declaração inválida.";
                    break;
                case -128:
                    mensagem = "Não é possível excluir um usuário que possui tabelas de sistema.";
                    break;
                case -127:
                    mensagem = "Coluna com indice não pode ser alterada.";
                    break;
                case -126:
                    mensagem = "Tabela não pode ter duas chaves primárias.";
                    break;
                case -125:
                    mensagem = "Confito na clausula ALTER.";
                    break;
                case -124:
                    mensagem = "Excluir todas as colunas da tabela %1 não é permitido.";
                    break;
                case -123:
                    mensagem = "Usuário '%1' não esta no grupo.";
                    break;
                case -122:
                    mensagem = "Operação causou um ciclo de grupo.";
                    break;
                case -121:
                    mensagem = "Não tem permissão para %1.";
                    break;
                case -120:
                    mensagem = "Usuário '%1' já tem permissão.";
                    break;
                case -119:
                    mensagem = "Coluna da chave primária '%1' já definida.";
                    break;
                case -118:
                    mensagem = "Tabela '%1' não tem uma chave primária.";
                    break;
                case -116:
                    mensagem = "Tabela é obrigada estar vazia.";
                    break;
                case -114:
                    mensagem = "Número de colunas é diferente do selecionado.";
                    break;
                case -113:
                    mensagem = "Coluna %1 na chave estrangeira é diferente da definição da chave primária.";
                    break;
                case -112:
                    mensagem = "A tabela já possue uma chave primaria.";
                    break;
                case -111:
                    mensagem = "Indice '%1' não é unico.";
                    break;
                case -110:
                    mensagem = "Item '%1' já existe.";
                    break;
                case -109:
                    mensagem = "Ainda existem conexões ativas ao banco de dados.";
                    break;
                case -108:
                    mensagem = "Conexão não contrada.";
                    break;
                case -107:
                    mensagem = "Erro gravando arquivo LOG.";
                    break;
                case -106:
                    mensagem = "Não foi possivel abrir arquivo LOG %1.";
                    break;
                case -105:
                    mensagem = "Banco não pode ser inicializado -- %1.";
                    break;
                case -104:
                    mensagem = "Senha ou usuário inválido no módulo de pré-processado.";
                    break;
                case -103:
                    mensagem = "Senha ou usuário inválido.";
                    break;
                case -102:
                    mensagem = "Muitas conexões para o banco de dados.";
                    break;
                case -101:
                    mensagem = "Não conectado em banco de dados SQL.";
                    break;
                case -100:
                    mensagem = "Motor do banco de dados não esta sendo executado.";
                    break;
                case -99:
                    mensagem = "Conexões para o banco foram desabilitadas.";
                    break;
                case -98:
                    mensagem = "Autenticação violada.";
                    break;
                case -97:
                    mensagem = "Tamanho de páginas do banco é muito grande.";
                    break;
                case -96:
                    mensagem = "Motor do banco de dados já esta sendo executado.";
                    break;
                case -95:
                    mensagem = "Parâmetro inválido.";
                    break;
                case -89:
                    mensagem = "Motor do banco de dados não pode ser executado em modo de multiusuário.";
                    break;
                case -88:
                    mensagem = "Protocolo de comunicação de cliente/servidor não conhecida.";
                    break;
                case -87:
                    mensagem = "É necessário no nome do banco de dados para se inicializado!.";
                    break;
                case -86:
                    mensagem = "Sem memória para iniciar.";
                    break;
                case -85:
                    mensagem = "Erro de comunicação com o banco de dados.";
                    break;
                case -84:
                    mensagem = "Arquivo do banco de dados especificado é inválido.";
                    break;
                case -83:
                    mensagem = "Arquivo do banco de dados não foi encontrado no lugar especificado.";
                    break;
                case -82:
                    mensagem = "Não é possível inicializar o arquivo do banco de dados especificado. Favor entrar em contato com o departamento de suporte.";
                    break;
                case -81:
                    mensagem = "A linha de comando de inicialização do banco de dados é inválida.";
                    break;
                case -80:
                    mensagem = "Não é possivel inicializar o motor do banco de dados.";
                    break;
                case -79:
                    mensagem = "Inválido local do banco de dados selecionado.";
                    break;
                case -78:
                    mensagem = "Memoria dinâmica esta super carregada!.";
                    break;
                case -77:
                    mensagem = "Nome do banco de dados não é unico.";
                    break;
                case -76:
                    mensagem = "Pedido negado -- o banco de dados não esta ativo.";
                    break;
                case -75:
                    mensagem = "Pedido para iniciar/parar banco de dados foi negado.";
                    break;
                case -74:
                    mensagem = "O banco de dados selecionado é inativo.";
                    break;
                // Codes not listed fall back to the driver's own exception message.
                default:
                    mensagem = ex.Message;
                    break;
            }

            return mensagem;
        }
        //--

        private bool verificaColunaUsuarioPresenteInicial()
        {
            // Probes whether GEINICIAL has a USUARIO column by running a SELECT on it: any
            // exception means false, success means true.
            string ssql;
            bool existe = false;

            try
            {
                ssql = "SELECT USUARIO";
                ssql += " FROM BETHADBA.GEINICIAL";

                // executaSQL's return value is ignored, since a SELECT reports -1. A failure still
                // passes through verificaReconexao first, so with a closed connection and
                // automatic reconnection on, this probe can wait for reconnection before
                // answering.
                executaSQL(ssql);

                existe = true;
            }
            catch
            {
                existe = false;
            }

            return existe;
        }
        //--
        public void setInicial(DadosGeInicial aDadosGeInicial)
        {
            string ssql;
            // The column probe runs on every call, and its answer chooses both the INSERT form and
            // the filter of the fallback UPDATE.
            bool efetuarUpdate = verificaColunaUsuarioPresenteInicial();

            if (aDadosGeInicial.ibValorHexa)
            {
                // Changes the caller's object in place: each backslash becomes the literal text
                // \x5C, so a\b is stored as a\x5Cb. The replacement itself contains a backslash,
                // so passing the same object again with ibValorHexa set escapes it a second time.
                aDadosGeInicial.isValor = aDadosGeInicial.isValor.Replace("\\", @"\x5C");
            }

            // When the USUARIO column exists, the value is stored per user; otherwise it is shared
            // by key and section alone.
            if (efetuarUpdate)
            {
                ssql = "INSERT INTO BETHADBA.GEINICIAL ( CHAVE, SECAO, VALOR, USUARIO )";
                ssql = ssql + " VALUES ( '" + escapaTexto(aDadosGeInicial.isChave) + "', '" + escapaTexto(aDadosGeInicial.isSecao) + "', '" + escapaTexto(aDadosGeInicial.isValor) + "', '" + escapaTexto(aDadosGeInicial.isUsuario) + "' )";
            }
            else
            {
                ssql = "INSERT INTO BETHADBA.GEINICIAL ( CHAVE, SECAO, VALOR )";
                ssql = ssql + " VALUES ( '" + escapaTexto(aDadosGeInicial.isChave) + "', '" + escapaTexto(aDadosGeInicial.isSecao) + "', '" + escapaTexto(aDadosGeInicial.isValor) + "' )";
            }

            // The INSERT is tried first; any failure, not only a duplicate key, switches to an
            // UPDATE of the existing row. If the UPDATE also fails, its exception goes to the
            // caller.
            try
            {
                executaSQL(ssql);
            }
            catch
            {
                ssql = "UPDATE BETHADBA.GEINICIAL SET VALOR = '" + escapaTexto(aDadosGeInicial.isValor) + "'";
                ssql = ssql + " WHERE CHAVE = '" + escapaTexto(aDadosGeInicial.isChave) + "' AND SECAO = '" + escapaTexto(aDadosGeInicial.isSecao) + "'";

                // The UPDATE is limited to the same user only when the table has that column,
                // matching how the INSERT chose its columns.
                if (efetuarUpdate)
                {
                    ssql = ssql + " AND USUARIO = '" + escapaTexto(aDadosGeInicial.isUsuario) + "'";
                }

                executaSQL(ssql);
            }
        }
        //--

        public string getInicial(DadosGeInicial aDadosGeInicial)
        {
            // Returns the stored VALOR for the key and section, and for the user when GEINICIAL
            // has a USUARIO column. When no row matches, it returns an empty string rather than
            // null.
            string ssql;
            string valor = "";

            ssql = "SELECT VALOR FROM BETHADBA.GEINICIAL";
            ssql = ssql + " WHERE CHAVE = '" + escapaTexto(aDadosGeInicial.isChave) + "'";
            ssql = ssql + "   AND SECAO = '" + escapaTexto(aDadosGeInicial.isSecao) + "'";

            // The column probe runs on every call, so each read costs one extra query.
            bool temColunaUsuario = verificaColunaUsuarioPresenteInicial();

            if (temColunaUsuario)
            {
                ssql = ssql + " AND USUARIO = '" + escapaTexto(aDadosGeInicial.isUsuario) + "'";
            }

            using (DataTable tDados = getDadosSelect(ssql, "GEINICIAL"))
            {
                if (tDados.Rows.Count > 0)
                {
                    // If more than one row matches, only the first one returned is used.
                    valor = tDados.Rows[0]["VALOR"].ToString();
                }
            }

            return valor;
        }
        //--

        public long getTamanhoBanco()
        {
            long tamanho = 0;

            // Reads the filesize and pagesize database properties in one row selected from DUMMY.
            using (DataTable tDados = getDadosSelect("SELECT DSDBA.C_DB_PROPERTY('filesize') AS FILESIZE, " + "DSDBA.C_DB_PROPERTY('pagesize') AS PAGESIZE " + "FROM DSDBA.DUMMY", "tamanho_banco"))
            {
                if (tDados.Rows.Count > 0)
                {
                    // The result is FILESIZE times PAGESIZE, for example 25600 and 4096 give
                    // 104857600. A value that is empty or not numeric makes Convert.ToInt64 throw,
                    // and this method does not catch it.
                    tamanho = Convert.ToInt64(tDados.Rows[0]["FILESIZE"].ToString()) * Convert.ToInt64(tDados.Rows[0]["PAGESIZE"].ToString());
                }
            }

            return tamanho;
        }
        //--
        public long getTamanhoLog()
        {
            long tamanho = 0;

            // Same calculation as getTamanhoBanco, but the filesize is requested for the
            // transaction log through the extended property function.
            using (DataTable tDados = getDadosSelect("SELECT DSDBA.C_DB_EXTENDED_PROPERTY('filesize', 'translog') AS FILESIZE, " + "DSDBA.C_DB_EXTENDED_PROPERTY('pagesize') AS PAGESIZE " + "FROM DSDBA.DUMMY", "tamanho_log"))
            {
                if (tDados.Rows.Count > 0)
                {
                    // The log's FILESIZE is multiplied by PAGESIZE, just as for the database; 1000
                    // and 4096 give 4096000.
                    tamanho = Convert.ToInt64(tDados.Rows[0]["FILESIZE"].ToString()) * Convert.ToInt64(tDados.Rows[0]["PAGESIZE"].ToString());
                }
            }

            return tamanho;
        }
        //--
        public long getTamanhoTotal()
        {
            long tamanho = 0;

            // The two sizes come from two separate queries, so either may trigger a reconnection,
            // and an exception in either one ends the call.
            tamanho = getTamanhoBanco() + getTamanhoLog();

            return tamanho;
        }

        /// <summary>
        /// Carries the key, section, value and user for setInicial and getInicial, plus the flag
        /// that makes setInicial escape backslashes in the value.
        /// </summary>
        public class DadosGeInicial
        {
            public string isUsuario { get; set; }
            public string isChave { get; set; }
            public string isSecao { get; set; }
            public string isValor { get; set; }
            public bool ibValorHexa { get; set; }

            /// <summary>
            /// All strings start out empty rather than null, so an unset field becomes '' in the
            /// generated SQL; ibValorHexa starts false, so the value is stored unchanged unless the
            /// caller sets it.
            /// </summary>
            public DadosGeInicial()
            {
                isUsuario = "";
                isChave = "";
                isSecao = "";
                isValor = "";
                ibValorHexa = false;
            }
        }
        //--

        #endregion
    }
}
