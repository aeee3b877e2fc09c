using System;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace Testes
{
    /// <summary>
    /// One thread for all the Windows Forms code of the tests, as an application has one UI thread:
    /// Mono's WindowsFormsSynchronizationContext posts to a single static control, so BackgroundWorker's
    /// events reach only the thread that first created a control.
    /// </summary>
    internal static class ThreadTela
    {
        private static readonly BlockingCollection<Action> iFila = new BlockingCollection<Action>();

        static ThreadTela()
        {
            Thread loThread = new Thread(() => { foreach (Action loAcao in iFila.GetConsumingEnumerable()) loAcao(); }) { IsBackground = true };
            loThread.SetApartmentState(ApartmentState.STA);
            loThread.Start();
        }

        public static void Executar(Action aAcao)
        {
            ExceptionDispatchInfo loErro = null;
            using (ManualResetEventSlim loFim = new ManualResetEventSlim())
            {
                iFila.Add(() =>
                {
                    try { aAcao(); }
                    catch (Exception ex) { loErro = ExceptionDispatchInfo.Capture(ex); }
                    finally { loFim.Set(); }
                });
                loFim.Wait();
            }
            loErro?.Throw();
        }
    }
}
