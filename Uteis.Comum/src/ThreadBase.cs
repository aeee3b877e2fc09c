using System;

namespace Uteis.Comum
{
    /// <summary>
    /// Classe agregadora de mecanismos de controle e execução cíclica de processo por Thread
    /// </summary>
    public abstract class ThreadBase
    {
        #region <Constants>

        /// <summary>
        /// Values in seconds, for iiSegundosAguardar.
        /// </summary>
        public const int UM_MINUTO = 60;
        public const int UMA_HORA = 3600;
        public const int UM_DIA = 86400;

        #endregion

        #region <Propriedades>

        /// <summary>
        /// Indica se é para o Thread ser parado.
        /// </summary>
        public bool ibPararThread { get; set; }

        /// <summary>
        /// Indica se é para o Thread ser executado uma única vez
        /// </summary>
        public bool ibExecucaoUnica { get; set; }

        /// <summary>
        /// Informa se é para a thread ser reiniciada em caso de exceção não tratada.
        /// </summary>
        public bool ibReiniciarThreadExcecao { get; set; }

        /// <summary>
        /// Tempo (em segundos) para a Thread aguardar após processar.
        /// </summary>
        protected int iiSegundosAguardar { get; set; }

        /// <summary>
        /// Nome da Thread.
        /// </summary>
        protected String isNomeThread { get; set; }

        /// <summary>
        /// Indica se a Thread está aguardando o termino o tempo para executar novamente o processamento.
        /// </summary>
        protected bool ibThreadAguardando { get; set; }

        /// <summary>
        /// Indica se a Thread está executando.
        /// </summary>
        protected bool ibThreadExecutando { get; set; }

        /// <summary>
        /// Indica se a thread eestá sendo reiniciada.
        /// </summary>
        protected bool ibThreadReiniciando { get; set; }

        #endregion

        #region <Métodos>

        public ThreadBase()
        {
            this.inicializa();
        }

        public ThreadBase(String asNomeThread)
        {
            this.isNomeThread = asNomeThread;

            this.inicializa();
        }

        /// <summary>
        /// Procedimento de inicialização.
        /// </summary>
        protected virtual void inicializa()
        {
            this.iiSegundosAguardar = 0;

            this.ibThreadAguardando = false;
            this.ibThreadExecutando = false;
            this.ibPararThread = false;
            this.ibExecucaoUnica = false;
            this.ibReiniciarThreadExcecao = false;
            this.ibThreadReiniciando = false;
        }        

        protected virtual void antesExecutar() { }

        /// <summary>
        /// Restart: sets the stop flag so this run's loop ends, marks the restart and starts a new
        /// thread. Nothing happens when restart is off or a stop was already requested.
        /// </summary>
        protected virtual void acoesExcecao(Exception ex)
        {
            if (this.ibReiniciarThreadExcecao && !this.ibPararThread)
            {
                this.ibPararThread = true;
                this.ibThreadReiniciando = true;
                this.iniciarThread();
            }
        }

        protected abstract void processoThread();

        protected virtual bool isProcessar()
        {
            return true;
        }

        protected virtual void antesProcessoThread() { }

        protected virtual void depoisExecutar() { }

        /// <summary>
        /// Inicializar Thread de processamento.
        /// </summary>
        public void iniciarThread()
        {
            // Cleared before Start so that an instance stopped earlier runs again.
            this.ibPararThread = false;

            this.ibThreadExecutando = true;

            System.Threading.Thread loThread = new System.Threading.Thread(this.executar);
            loThread.Name = this.isNomeThread;
            loThread.Start();
        }

        /// <summary>
        /// Procedimento chamado para executar o processo da Thread.
        /// </summary>
        protected virtual void executar()
        {
            try
            {
                antesExecutar();

                // A restarted thread first waits one full interval, so failing work is not retried
                // at once.
                if (this.ibThreadReiniciando)
                {
                    aguardar();

                    this.ibThreadReiniciando = false;
                }
                
                while (!this.ibPararThread)
                {
                    // When isProcessar returns false, the work is skipped but the wait still
                    // happens.
                    if (this.isProcessar())
                    {
                        antesProcessoThread();
                        this.processoThread();
                    }

                    // A single run processes once, skips the wait and goes on to depoisExecutar.
                    if (this.ibExecucaoUnica)
                    {
                        break;
                    }
     
                    this.aguardar();
                }

                depoisExecutar();
            }
            catch (Exception ex)
            {
                this.acoesExcecao(ex);
            }
            finally
            {
                // During a restart the new thread has taken over, so ibThreadExecutando stays
                // true.
                if (!this.ibThreadReiniciando)
                {
                    this.ibThreadExecutando = false;
                }
            }
        }

        /// <summary>
        /// Procedimento chamado para dar a pausa na Thread de acordo com o intervalo de tempo setado para a mesma.
        /// </summary>
        protected void aguardar()
        {
            try
            {
                int lCont = 0;
                this.ibThreadAguardando = true;

                // Sleeps in 1-second steps so that a stop request ends the wait within about a
                // second. For example, with 3600 the wait ends at most about one second after
                // ibPararThread is set. A value of 0 or less means no pause.
                while (lCont < iiSegundosAguardar)
                {
                    System.Threading.Thread.Sleep(1000);
                    ++lCont;

                    if (this.ibPararThread)
                        break;
                }
            }
            catch (Exception ex)
            {
                this.acoesExcecao(ex);
            }
            finally
            {
                this.ibThreadAguardando = false;
            }
        }

        /// <summary>
        /// Aguarda o termino do ciclo da thread.
        /// </summary>
        public void aguardarThreadFinalizada()
        {
            // Polls every 500 ms. Returns at once if the thread never started or has already
            // ended.
            while (this.ibThreadExecutando)
            {
                System.Threading.Thread.Sleep(500);
            }
        }

        /// <summary>
        /// Aguarda até a thread estar pausada para uma nova execução.
        /// </summary>
        public void aguardarThreadPausada()
        {
            // Returns at once when no thread is running. Otherwise it waits until the thread is
            // sleeping in aguardar.
            if (this.ibThreadExecutando)
            {
                while (!this.ibThreadAguardando)
                {
                    System.Threading.Thread.Sleep(500);
                }
            }
        }

        /// <summary>
        /// Solicita o termino do execução da thread e aguada o seu termino.
        /// </summary>
        public virtual void pararThreadAguardarFinalizacao()
        {
            // The flag is checked only between steps, so a processoThread call that is running
            // finishes first.
            this.ibPararThread = true;

            this.aguardarThreadFinalizada();
        }

        #endregion
    }
}
