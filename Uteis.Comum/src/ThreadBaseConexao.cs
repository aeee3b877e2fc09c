using Uteis.Comum;

using ConexoesDBODBC;
using System;

namespace Uteis.Comum
{
    /// <summary>
    /// Classe agregadora de mecanismos de controle e execução cíclica de processo por Thread,
    /// implementando a base de conexão com aplicação
    /// </summary>
    public abstract class ThreadBaseConexao : ThreadBase
    {
        #region <Propriedades>

        /// <summary>
        /// Indica se a conexão é suportada em todo ciclo do process.
        /// Caso false, a conexão é efetuada apenas no inicio da execução da thread e desconectada ao final do processo.
        /// </summary>
        protected bool ibConectaNoCiclo { get; set; }

        /// <summary>
        /// A new instance from criaClasseConexao is assigned on each connect. The field is null
        /// after desconectar.
        /// </summary>
        protected ConexaoBanco iConexao { get; set; }

        protected String isConexao { get; set; }

        protected String isUsuario { get; set; }

        protected String isSenha { get; set; }

        protected int iiOrigemLog { get; set; }

        #endregion

        #region <Métodos>

        public ThreadBaseConexao() : base() { }

        public ThreadBaseConexao(String asNomeThread) : base(asNomeThread) { }

        public ThreadBaseConexao(String asNomeThread, int aiOrigemLog)
            : base(asNomeThread)
        { 
            this.iiOrigemLog = aiOrigemLog; 
        }

        /// <summary>
        /// Procedimento de inicialização.
        /// </summary>
        protected override void inicializa()
        {
            base.inicializa();

            this.ibConectaNoCiclo = false;
        }

        protected virtual void depoisConexao()
        {

        }

        protected virtual void depoisPrimeiraConexao()
        {

        }

        /// <summary>
        /// Logs first, so the entry is written before the base class may start a restarted thread.
        /// </summary>
        protected override void acoesExcecao(Exception ex)
        {
            inserirLogThread("Exceção na Thread", ex);

            base.acoesExcecao(ex);
        }

        /// <summary>
        /// Procedimento chamado para executar o processo da Thread.
        /// </summary>
        protected override void executar()
        {
            try
            {
                // Also set here, so the flag is true for the whole run of the thread.
                this.ibThreadExecutando = true;

                antesExecutar();

                // When ibConectaNoCiclo is false there is one connection for the whole run and
                // both hooks run once. When it is true, each cycle connects and disconnects.
                if (this.ibConectaNoCiclo == false)
                {
                    conectar();

                    depoisConexao();
                    depoisPrimeiraConexao();
                }

                if (this.ibThreadReiniciando)
                {
                    aguardar();

                    this.ibThreadReiniciando = false;
                }

                while (!this.ibPararThread)
                {
                    if (this.ibConectaNoCiclo == true)
                    {
                        conectar();
                        depoisConexao();
                        // depoisPrimeiraConexao runs only on the first cycle of a run. The flag is
                        // reset in finally, so a restarted thread calls it again.
                        if(!this.ibPrimeiraConexao)
                        {
                            this.ibPrimeiraConexao = true;
                            depoisPrimeiraConexao();
                        }
                    }

                    if (this.isProcessar())
                    {
                        antesProcessoThread();
                        this.processoThread();
                    }

                    // Disconnects before the single-run break and before the wait, so no
                    // connection is held while sleeping.
                    if (this.ibConectaNoCiclo == true)
                    {
                        desconectar();
                    }

                    if(this.ibExecucaoUnica)
                    {
                        break;
                    }

                    aguardar();
                }

                depoisExecutar();

                if (this.ibConectaNoCiclo == false)
                    desconectar();
            }
            catch (Exception ex)
            {
                // The connection of this run is closed before acoesExcecao, which may start a new
                // thread that connects on its own.
                desconectar();

                acoesExcecao(ex);
            }
            finally
            {
                if (this.ibConectaNoCiclo == true)
                    this.ibPrimeiraConexao = false;

                if (!this.ibThreadReiniciando)
                {
                    this.ibThreadExecutando = false;
                }
            }
        }

        private void conectar()
        {
            // Each call creates a new ConexaoBanco and replaces the previous reference.
            iConexao = criaClasseConexao();

            // Reconnection stays on until pararThreadAguardarFinalizacao sets ibAbortarReconexao.
            this.iConexao.ibReconexaoAutomatica = true;

            iConexao.alterouEstadoConexao += alterouEstadoConexao;

            iConexao.conectar();
        }

        protected abstract ConexaoBanco criaClasseConexao();

        /// <summary>
        /// Only the states connected, recovered and lost are logged, with the texts below. Other states are ignored.
        /// </summary>
        public void alterouEstadoConexao(int aiEstado)
        {
            switch (aiEstado)
            {
                case ConexaoBanco.ESTADO_CONEXAO_CONECTADO: inserirLogThread("Thread conectada."); break;
                case ConexaoBanco.ESTADO_CONEXAO_RECUPERADA: inserirLogThread("Thread com conexão recuperada."); break;
                case ConexaoBanco.ESTADO_CONEXAO_PERDIDA: inserirLogThread("Thread com conexão perdida."); break;
            }
        }

        private void desconectar()
        {
            try
            {
                if (iConexao != null)
                {
                    inserirLogThread("Desconectar thread.");

                    iConexao.desconectar();
                    iConexao = null;
                }
            }
            catch (Exception ex)
            {
                // An error while disconnecting is logged as acoesExcecao logs it, but restarts
                // nothing: a new thread started from inside the cycle would run beside this one.
                inserirLogThread("Exceção na Thread", ex);
            }
            finally
            {
                // The reference is dropped even when desconectar threw.
                if (iConexao != null)
                    iConexao = null;
            }
        }

        private bool ibPrimeiraConexao = false;

        /// <summary>
        /// Does nothing by default. Subclasses supply the logging.
        /// </summary>
        protected virtual void inserirLogThread(String asMensagem) { }

        protected virtual void inserirLogThread(String asMensagem, Exception aException) { }

        public override void pararThreadAguardarFinalizacao()
        {
            this.ibPararThread = true;

            // Aborts automatic reconnection, so a thread stuck reconnecting can reach the stop
            // check and finish.
            if (this.iConexao != null)
            {
                iConexao.ibAbortarReconexao = true;
            }

            this.aguardarThreadFinalizada();
        }
        #endregion

    }
}
