using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace Internet
{
    /// <summary>
    /// Requisição HTTP a um endereço.
    /// </summary>
    public class Requisicao
    {
        public const String MENSAGEM_UPLOAD_CANCELADO = "Upload cancelado.";

        private String isEndereco;

        public Requisicao(String asEndereco)
        {
            this.isEndereco = asEndereco;
        }

        /// <summary>
        /// Envia o arquivo como multipart/form-data, em blocos de aiVelocidadeUpload kilobytes, no máximo um bloco por segundo.
        /// </summary>
        /// <param name="asArquivo">Arquivo a enviar.</param>
        /// <param name="aiVelocidadeUpload">Tamanho do bloco enviado a cada segundo, em kilobytes.</param>
        /// <param name="abReportarProgresso">Indica se cada bloco enviado é reportado ao BackgroundWorker (percentual, bytes do bloco).</param>
        /// <param name="aBackgroundWorker">Worker que recebe o progresso e cujo cancelamento interrompe o envio.</param>
        /// <param name="asHeaderConteudo">Cabeçalho da parte do arquivo. Vazio: Content-Type: application/octet-stream.</param>
        /// <param name="asNomeCampo">Nome do campo do formulário. Vazio: arquivo.</param>
        /// <param name="asCodificacao">Codificação do boundary e dos cabeçalhos.</param>
        /// <param name="asMetodo">Método HTTP.</param>
        /// <returns>Status, conteúdo, descrição e cabeçalhos da resposta.</returns>
        public RequisicaoResposta ExecutaUploadMultiPart(String asArquivo, int aiVelocidadeUpload, bool abReportarProgresso, BackgroundWorker aBackgroundWorker, String asHeaderConteudo, String asNomeCampo, String asCodificacao, String asMetodo)
        {
            String lsBoundary = "----------" + DateTime.Now.Ticks.ToString("x");
            Encoding loCodificacao = Encoding.GetEncoding(asCodificacao);
            FileInfo loArquivo = new FileInfo(asArquivo);

            byte[] labInicio = loCodificacao.GetBytes("--" + lsBoundary + "\r\n" +
                "Content-Disposition: form-data; name=\"" + (String.IsNullOrEmpty(asNomeCampo) ? "arquivo" : asNomeCampo) + "\"; filename=\"" + loArquivo.Name + "\"\r\n" +
                (String.IsNullOrEmpty(asHeaderConteudo) ? "Content-Type: application/octet-stream" : asHeaderConteudo) + "\r\n\r\n");
            byte[] labFim = loCodificacao.GetBytes("\r\n--" + lsBoundary + "--\r\n");

            HttpWebRequest loRequisicao = (HttpWebRequest)WebRequest.Create(isEndereco);
            loRequisicao.Method = asMetodo;
            loRequisicao.ContentType = "multipart/form-data; boundary=" + lsBoundary;
            loRequisicao.ContentLength = labInicio.Length + loArquivo.Length + labFim.Length;
            // Sem buffer, cada bloco segue para o servidor quando é escrito.
            loRequisicao.AllowWriteStreamBuffering = false;
            loRequisicao.Proxy = DadosProxy.getWebProxy();

            try
            {
                using (FileStream loLeitura = loArquivo.OpenRead())
                using (Stream loEnvio = loRequisicao.GetRequestStream())
                {
                    byte[] labBloco = new byte[aiVelocidadeUpload * 1024];
                    long llEnviado = 0;
                    int liLidos;

                    loEnvio.Write(labInicio, 0, labInicio.Length);

                    while ((liLidos = loLeitura.Read(labBloco, 0, labBloco.Length)) > 0)
                    {
                        if (aBackgroundWorker != null && aBackgroundWorker.CancellationPending)
                        {
                            loRequisicao.Abort();

                            return new RequisicaoResposta(0, "", MENSAGEM_UPLOAD_CANCELADO);
                        }

                        DateTime ldtInicioBloco = DateTime.Now;

                        loEnvio.Write(labBloco, 0, liLidos);
                        llEnviado += liLidos;

                        if (abReportarProgresso)
                        {
                            aBackgroundWorker.ReportProgress((int)(llEnviado * 100 / loArquivo.Length), liLidos);
                        }

                        // Limite de velocidade: o próximo bloco só segue um segundo após o início deste.
                        TimeSpan lRestante = TimeSpan.FromSeconds(1) - (DateTime.Now - ldtInicioBloco);

                        if (lRestante > TimeSpan.Zero && loLeitura.Position < loLeitura.Length)
                        {
                            Thread.Sleep(lRestante);
                        }
                    }

                    loEnvio.Write(labFim, 0, labFim.Length);
                }

                using (HttpWebResponse loResposta = (HttpWebResponse)loRequisicao.GetResponse())
                {
                    return criaResposta(loResposta);
                }
            }
            catch (WebException ex)
            {
                if (aBackgroundWorker != null && aBackgroundWorker.CancellationPending)
                {
                    return new RequisicaoResposta(0, "", MENSAGEM_UPLOAD_CANCELADO);
                }

                if (ex.Response != null)
                {
                    using (HttpWebResponse loResposta = (HttpWebResponse)ex.Response)
                    {
                        return criaResposta(loResposta);
                    }
                }

                return new RequisicaoResposta(0, "", ex.Message);
            }
        }

        private RequisicaoResposta criaResposta(HttpWebResponse aResposta)
        {
            using (StreamReader loLeitor = new StreamReader(aResposta.GetResponseStream()))
            {
                return new RequisicaoResposta(aResposta.StatusCode, loLeitor.ReadToEnd(), aResposta.StatusDescription, aResposta.Headers);
            }
        }
    }
}
