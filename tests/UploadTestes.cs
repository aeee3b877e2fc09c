/*
 * Tests BackgroundWorkerProgressUpload against local ServidorHttp instances by uploading a random
 * temporary file. Each upload runs on the shared UI thread, pumping messages until the worker
 * stops. Each test then checks the response, the progress bar of the worker's form, or what the
 * server received. Covered are the exact multipart body, a 500 reply, cancellation and routing
 * through the proxy.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Internet;
using Xunit;

namespace Testes
{
    public class UploadTestes : IDisposable
    {
        private readonly string isArquivo = Path.Combine(Path.GetTempPath(), "envio-" + Guid.NewGuid().ToString("N") + ".bin");
        /// <summary>
        /// 3 * 1024 + 100 = 3172 bytes; the cancel test expects the server to get fewer than this.
        /// </summary>
        private readonly byte[] iabConteudo = new byte[3 * 1024 + 100];

        public UploadTestes()
        {
            // The fixed seed 7 gives the same bytes on every run.
            new Random(7).NextBytes(iabConteudo);
            File.WriteAllBytes(isArquivo, iabConteudo);
        }

        private BackgroundWorkerProgressUpload iWorker;

        public void Dispose()
        {
            // The form belongs to the UI thread, so it is closed there; iWorker stays null if
            // Enviar was never called.
            if (iWorker != null)
                ThreadTela.Executar(() => iWorker.getFormProgress().Close());
            File.Delete(isArquivo);
            // DadosProxy is static, so the proxy test's setting is switched off here to keep it
            // from other tests.
            DadosProxy.ibUtilizaProxy = false;
        }

        private static byte[] LerCorpo(HttpListenerRequest aRequisicao)
        {
            using (MemoryStream loCorpo = new MemoryStream())
            {
                aRequisicao.InputStream.CopyTo(loCorpo);
                return loCorpo.ToArray();
            }
        }

        /// <summary>Runs the upload as a Windows Forms caller does, pumping messages until it ends.</summary>
        private BackgroundWorkerProgressUpload Enviar(string asEndereco, Action<BackgroundWorkerProgressUpload> aAoProgredir = null)
        {
            ThreadTela.Executar(() =>
            {
                // BackgroundWorker captures the current context at RunWorkerAsync, so its events
                // are posted to this thread and run by the loop below.
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                iWorker = new BackgroundWorkerProgressUpload(new Requisicao(asEndereco), isArquivo, 1);
                if (aAoProgredir != null)
                    iWorker.ProgressChanged += (s, e) => aAoProgredir(iWorker);
                iWorker.RunWorkerAsync();
                // Executar does not return until IsBusy is false, so progress and completion
                // handlers have run before Enviar returns the worker.
                while (iWorker.IsBusy)
                    Application.DoEvents();
            });
            return iWorker;
        }

        /// <summary>
        /// The bar is the only ProgressBar inside the only GroupBox of the form; Single throws if
        /// there are none or several.
        /// </summary>
        private static ProgressBar BarraProgresso(FormProgress aForm) =>
            aForm.Controls.OfType<GroupBox>().Single().Controls.OfType<ProgressBar>().Single();

        [Fact]
        public void UploadEnviaOArquivoEmMultipart()
        {
            byte[] labRecebido = null;
            string lsTipo = null;
            using (ServidorHttp loServidor = new ServidorHttp(c =>
            {
                lsTipo = c.Request.ContentType;
                labRecebido = LerCorpo(c.Request);
                c.Response.StatusCode = 201;
                byte[] labResposta = Encoding.UTF8.GetBytes("recebido");
                c.Response.OutputStream.Write(labResposta, 0, labResposta.Length);
            }))
            {
                BackgroundWorkerProgressUpload loWorker = Enviar(loServidor.isEndereco + "envio");

                Assert.Equal(201, loWorker.resposta.StatusCode);
                Assert.Equal("recebido", loWorker.resposta.Conteudo);
                Assert.Equal(100, BarraProgresso(loWorker.getFormProgress()).Value);
            }

            // The boundary comes from the Content-Type, so the body can be rebuilt byte for byte:
            // the part header, the raw file bytes, then the closing boundary.
            string lsBoundary = lsTipo.Substring(lsTipo.IndexOf("boundary=") + 9);
            string lsCabecalho = "--" + lsBoundary + "\r\nContent-Disposition: form-data; name=\"arquivo\"; filename=\"" + Path.GetFileName(isArquivo) + "\"\r\nContent-Type: application/octet-stream\r\n\r\n";
            byte[] labEsperado = Encoding.ASCII.GetBytes(lsCabecalho).Concat(iabConteudo).Concat(Encoding.ASCII.GetBytes("\r\n--" + lsBoundary + "--\r\n")).ToArray();
            Assert.StartsWith("multipart/form-data", lsTipo);
            Assert.Equal(labEsperado, labRecebido);
        }

        [Fact]
        public void UploadComErroDoServidorTrazStatusECorpo()
        {
            using (ServidorHttp loServidor = new ServidorHttp(c =>
            {
                LerCorpo(c.Request);
                c.Response.StatusCode = 500;
                byte[] labResposta = Encoding.UTF8.GetBytes("falha ao gravar");
                c.Response.OutputStream.Write(labResposta, 0, labResposta.Length);
            }))
            {
                BackgroundWorkerProgressUpload loWorker = Enviar(loServidor.isEndereco);

                Assert.Equal(500, loWorker.resposta.StatusCode);
                Assert.Equal("falha ao gravar", loWorker.resposta.Conteudo);
            }
        }

        [Fact]
        public void CancelamentoInterrompeOEnvio()
        {
            long llRecebidos = -1;
            using (ServidorHttp loServidor = new ServidorHttp(c =>
            {
                byte[] labBloco = new byte[4096];
                int liLidos;
                llRecebidos = 0;
                try
                {
                    while ((liLidos = c.Request.InputStream.Read(labBloco, 0, labBloco.Length)) > 0)
                        llRecebidos += liLidos;
                }
                catch (Exception) { }
            }))
            {
                // Every progress event calls CancelAsync, so the upload is cut short after its
                // first reported step.
                BackgroundWorkerProgressUpload loWorker = Enviar(loServidor.isEndereco, w => w.CancelAsync());

                Assert.Equal(Requisicao.MENSAGEM_UPLOAD_CANCELADO, loWorker.resposta.Mensagem);
                // A bar below 100 shows the upload did not finish.
                Assert.True(BarraProgresso(loWorker.getFormProgress()).Value < 100);
            }
            // Gives the handler thread time to finish counting after the connection ends, before
            // the total is compared with 3172.
            Thread.Sleep(500);
            Assert.True(llRecebidos < iabConteudo.Length);
        }

        [Fact]
        public void UploadPassaPeloProxy()
        {
            string lsUrlPedida = null;
            using (ServidorHttp loProxy = new ServidorHttp(c =>
            {
                lsUrlPedida = c.Request.RawUrl;
                LerCorpo(c.Request);
            }, "*"))
            {
                DadosProxy.ibUtilizaProxy = true;
                DadosProxy.isEndereco = "127.0.0.1";
                // Points the static proxy settings at the local server, so the request for
                // servidor.exemplo arrives there.
                DadosProxy.iiPorta = loProxy.iiPorta;

                BackgroundWorkerProgressUpload loWorker = Enviar("http://servidor.exemplo/envio");

                // The handler sets no status, so 200 is the listener's default; through a proxy
                // the request line carries the absolute URL, which RawUrl returns.
                Assert.Equal(200, loWorker.resposta.StatusCode);
                Assert.Equal("http://servidor.exemplo/envio", lsUrlPedida);
            }
        }
    }
}
