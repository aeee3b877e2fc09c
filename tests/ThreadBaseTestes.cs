/*
 * Tests ThreadBase through a subclass whose processoThread records the managed thread id of each
 * run and can throw on its first run. The tests check that a single run ends after one call and
 * that a cyclic run stops when asked. They also check that an exception with restart enabled
 * reruns the work on a new thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Uteis.Comum;
using Xunit;

namespace Testes
{
    public class ThreadBaseTestes
    {
        private class ThreadContadora : ThreadBase
        {
            public List<int> iListaThreads = new List<int>();
            public bool ibFalharPrimeira;

            public ThreadContadora(int aiSegundosAguardar) : base("Contadora")
            {
                this.iiSegundosAguardar = aiSegundosAguardar;
            }

            protected override void processoThread()
            {
                lock (iListaThreads)
                    iListaThreads.Add(Thread.CurrentThread.ManagedThreadId);

                // Count is 1 only during the first run, so only that run throws; the rerun adds a
                // second id and returns normally.
                if (ibFalharPrimeira && iListaThreads.Count == 1)
                    throw new InvalidOperationException("falha no primeiro ciclo");
            }
        }

        [Fact]
        public async Task ExecucaoUnicaProcessaUmaVezETermina()
        {
            // Many short runs, so that a thread ending before iniciarThread returns is seen.
            ThreadContadora[] laThreads = new ThreadContadora[100];
            for (int i = 0; i < laThreads.Length; i++)
            {
                laThreads[i] = new ThreadContadora(60) { ibExecucaoUnica = true };
                laThreads[i].iniciarThread();
            }

            Task loEspera = Task.Run(() => Array.ForEach(laThreads, loThread => loThread.aguardarThreadFinalizada()));

            // All waits must return within 20 seconds, so every single-run thread has to finish on
            // its own.
            Assert.Same(loEspera, await Task.WhenAny(loEspera, Task.Delay(20000)));
            // A second run would add a second id, which Assert.Single rejects.
            Assert.All(laThreads, loThread => Assert.Single(loThread.iListaThreads));
        }

        [Fact]
        public void ExecucaoCiclicaRepeteAteSerParada()
        {
            ThreadContadora loThread = new ThreadContadora(1);

            loThread.iniciarThread();
            while (loThread.iListaThreads.Count < 2)
                Thread.Sleep(100);
            loThread.pararThreadAguardarFinalizacao();
            int liCiclos = loThread.iListaThreads.Count;
            // Waiting 1.5 seconds, past the one-second interval, would give another cycle time to
            // run; the count must stay where stopping left it.
            Thread.Sleep(1500);

            Assert.Equal(liCiclos, loThread.iListaThreads.Count);
        }

        [Fact]
        public void ExcecaoReiniciaEmNovaThread()
        {
            ThreadContadora loThread = new ThreadContadora(1) { ibExecucaoUnica = true, ibReiniciarThreadExcecao = true, ibFalharPrimeira = true };

            loThread.iniciarThread();
            loThread.aguardarThreadFinalizada();

            Assert.Equal(2, loThread.iListaThreads.Count);
            // Two differing ids show the work ran twice, the second time on another thread.
            Assert.NotEqual(loThread.iListaThreads[0], loThread.iListaThreads[1]);
        }
    }
}
