// Stand-in for System.ServiceProcess.ServiceController, whose members throw NotImplementedException
// under Mono. It holds only what Uteis.Comum.ControleServico calls. The services are the subkeys of
// HKLM\SYSTEM\CurrentControlSet\Services in the registry (Mono's file-backed one here), where Windows
// lists them, and each one's state is kept there in the value "Status": Start makes it Running, Stop
// makes it Stopped. No service program is run.
using System.ComponentModel;
using Microsoft.Win32;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4,
        ContinuePending = 5,
        PausePending = 6,
        Paused = 7
    }

    public class ServiceController
    {
        private const String CAMINHO_SERVICOS = @"SYSTEM\CurrentControlSet\Services";

        /// <summary>Code of the Win32 error "the specified service does not exist".</summary>
        private const int ERRO_SERVICO_NAO_EXISTE = 1060;

        public String ServiceName { get; private set; }

        /// <summary>The state read by the last Refresh.</summary>
        public ServiceControllerStatus Status { get; private set; }

        public ServiceController(String asNomeServico)
        {
            this.ServiceName = asNomeServico;
        }

        public static ServiceController[] GetServices()
        {
            using (RegistryKey loServicos = Registry.LocalMachine.OpenSubKey(CAMINHO_SERVICOS))
            {
                if (loServicos == null)
                {
                    return new ServiceController[0];
                }

                return Array.ConvertAll(loServicos.GetSubKeyNames(), lsNome => new ServiceController(lsNome));
            }
        }

        public void Start()
        {
            gravarSituacao(ServiceControllerStatus.Running);
        }

        public void Stop()
        {
            gravarSituacao(ServiceControllerStatus.Stopped);
        }

        public void Refresh()
        {
            using (RegistryKey loServico = abrirServico(false))
            {
                this.Status = (ServiceControllerStatus)Convert.ToInt32(loServico.GetValue("Status", (int)ServiceControllerStatus.Stopped));
            }
        }

        private void gravarSituacao(ServiceControllerStatus aSituacao)
        {
            using (RegistryKey loServico = abrirServico(true))
            {
                loServico.SetValue("Status", (int)aSituacao);
            }
        }

        /// <summary>
        /// Opens the service's key, or throws as the service manager does for a service that isn't there.
        /// </summary>
        private RegistryKey abrirServico(bool abEscrita)
        {
            RegistryKey loServico = Registry.LocalMachine.OpenSubKey(CAMINHO_SERVICOS + "\\" + this.ServiceName, abEscrita);

            if (loServico == null)
            {
                throw new InvalidOperationException("Cannot open " + this.ServiceName + " service on computer '.'.", new Win32Exception(ERRO_SERVICO_NAO_EXISTE));
            }

            return loServico;
        }
    }
}
