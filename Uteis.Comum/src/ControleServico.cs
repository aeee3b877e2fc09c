using System;
using System.ServiceProcess;

using System.ComponentModel;

namespace Uteis.Comum
{
    /// <summary>
    /// Classe para gerenciar e controlar serviços do Windows.
    /// </summary>
    public class ControleServico
    {
        #region <Campos>

        /// <summary>
        /// Win32 native error codes to compare with Retorno.iiCodigoAdicional after iniciarServico
        /// fails.
        /// </summary>
        public const int CODIGO_WIN32_EXCEPTION_ACESSO_NEGADO = 5;
        public const int CODIGO_WIN32_EXCEPTION_FALHA_LOGON = 1069;

        /// <summary>
        /// Null until inicializarControleServico succeeds. iniciarServico, pararServico,
        /// isServicoIniciado and isServicoParado all use it, so initialize first.
        /// </summary>
        private ServiceController iServiceController;

        #endregion

        #region <Propriedades>

        private String isNomeServico {get; set;}

        #endregion

        #region <Métodos>

        public ControleServico(string asNomeServico)
        {
            this.isNomeServico = asNomeServico;
        }

        /// <summary>
        /// Procedimento de inicialização do objeto.
        /// </summary>
        /// <returns>Objeto retorno de execução.</returns>
        public Retorno inicializarControleServico()
        {
            // The controller is created only for a listed service, so a missing service comes back
            // as a message instead of a later failure.
            Retorno loRetorno = verificaServicoInstalado();
            
            if(loRetorno.ibSucesso == true)
            {
                loRetorno = criarControladorServico();
            }

            return loRetorno;
        }

        /// <summary>
        /// Verifica se o serviço está instalado.
        /// </summary>
        /// <returns>Objeto de retorno de execução.</returns>
        public Retorno verificaServicoInstalado()
        {
            Retorno loRetorno = new Retorno();
            
            // Matched by ServiceName, the short service name, not by DisplayName.
            foreach (ServiceController loServico in ServiceController.GetServices())
            {
                if (Utils.compararString(loServico.ServiceName, this.isNomeServico) == 0)
                {
                    loRetorno.ibSucesso = true;
                    
                    break;
                }
            }

            // Replaces the default Retorno so the caller gets a message when no service matched.
            if (loRetorno.ibSucesso == false)
            {
                loRetorno = new Retorno(false, "Serviço não instalado.");
            }

            return loRetorno;
        }

        /// <summary>
        /// Cria o objeto de controle do serviço.
        /// </summary>
        /// <returns>Objeto de retorno de execução.</returns>
        private Retorno criarControladorServico()
        {
            Retorno loRetorno = new Retorno();
            
            try
            {
                this.iServiceController = new ServiceController(this.isNomeServico);

                loRetorno.ibSucesso = true;
            }
            catch (Exception ex)
            {
                loRetorno = new Retorno(false, "Erro ao criar o controlador do serviço.", ex);
            }

            return loRetorno;
        }

        /// <summary>
        /// Procedimento para iniciar o serviço.
        /// </summary>
        /// <returns>Objeto de retorno de execução.</returns>
        public Retorno iniciarServico()
        {
            Retorno loRetorno;

            try
            {
                // Start only sends the request and does not wait for Running. Poll
                // isServicoIniciado to confirm.
                this.iServiceController.Start();

                loRetorno = new Retorno(true);
            }
            catch (Exception ex)
            {
                loRetorno = new Retorno(false, "Ocorreu um erro ao iniciar o serviço.", ex);

                // ServiceController wraps the Win32Exception from the service manager in an
                // InvalidOperationException, so the native code is read from the inner exception.
                if(ex.InnerException != null && ex.InnerException is Win32Exception)
                {
                    //Adicionando o código de forma específica para tratamento do mesmo no processo de chamada, buscando erros conhecidos.
                    loRetorno.iiCodigoAdicional = ((Win32Exception)ex.InnerException).NativeErrorCode;
                }
            }

            return loRetorno;
        }

        /// <summary>
        /// Procedimento para parar o serviço.
        /// </summary>
        /// <returns>Objeto de retorno de execução.</returns>
        public Retorno pararServico()
        {
            Retorno loRetorno = new Retorno();
            
            try
            {
                // Stop does not wait for Stopped either. Poll isServicoParado to confirm.
                this.iServiceController.Stop();

                loRetorno = new Retorno(true);
            }
            catch(Exception ex)
            {
                loRetorno = new Retorno(false, "Erro ao parar o serviço.", ex);
            }

            return loRetorno;
        }

        /// <summary>
        /// Verifica se o serviço está em execução.
        /// </summary>
        /// <returns></returns>
        public bool isServicoIniciado()
        {
            bool lbRetorno = false;
            ServiceControllerStatus lTipoExecucao = this.getSituacaoServico();
            
            // Pending states count as neither started nor stopped, so isServicoIniciado and
            // isServicoParado can both be false.
            if(lTipoExecucao == ServiceControllerStatus.Running)
            {
                lbRetorno = true;
            }

            return lbRetorno;
        }

        public bool isServicoParado()
        {
            bool lbRetorno = false;
            ServiceControllerStatus lTipoExecucao = this.getSituacaoServico();

            if (lTipoExecucao == ServiceControllerStatus.Stopped)
            {
                lbRetorno = true;
            }

            return lbRetorno;
        }

        private ServiceControllerStatus getSituacaoServico()
        {
            // Status is cached by the controller. Without Refresh, every poll would return the
            // same state.
            this.iServiceController.Refresh();

            return this.iServiceController.Status;
        }

        #endregion
    }
}
