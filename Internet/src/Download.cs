/*
 * Downloads one URL to a local file on a background thread. It resumes from the size of an
 * existing file with an HTTP Range request, and reports progress, speed, errors and final status
 * through delegate fields. An IniciaDownload overload stores the callbacks and starts a thread
 * that runs realizaDownload, which retries the request, copies the body in 16 KB chunks and sets
 * Status. When calculaVelocidade is on, a second thread reads QtBytesLidos and DtInicioDownload
 * every second. Callers stop a transfer by setting Abortar or Aguardar from another thread, and
 * the speed thread ends once Status leaves NAO_BAIXADO.
 */
using System.IO;
using System.Net;
using System.Threading;
using System;

namespace Internet
{
    public class Download
    {
        public string userAgent;

        /// <summary>
        /// These are the values for Status and AtualizaDownloadStatus. CalculaVelocidade runs only
        /// while Status is NAO_BAIXADO, and the exit paths of realizaDownload set BAIXADO, ERRO or
        /// ABORTADO.
        /// </summary>
        public const int NAO_BAIXADO = 0;
        public const int BAIXADO     = 1;
        public const int ERRO        = 2;
        public const int ABORTADO    = 3;

        /// <summary>
        /// Erro gets a message and a type number. The shown calls pass 1 with technical detail, 2
        /// with the final message of a failure, 3 with DOWNLOAD_INICIADO and 4 on the first failed
        /// request.
        /// </summary>
        public delegate void CallBackErro(string as_mensagem, int ai_tipo);
        public delegate void CallBackAtualizaPercentual(int ai_porcentagem);
        public delegate void CallBackAtualizaVelocidade(int ai_velocidade);
        public delegate void CallBackAtualizaTamanhoBaixado(long al_tamanho);
        public delegate void CallBackAtualizaDownloadStatus(int status);

        /// <summary>
        /// Erro, AtualizaPercentual and AtualizaVelocidade are called without a null check, so they
        /// must be set before a download starts. AtualizaTamanhoBaixado and AtualizaDownloadStatus
        /// are checked before each call.
        /// </summary>
        public CallBackErro Erro;
        public CallBackAtualizaPercentual AtualizaPercentual;
        public CallBackAtualizaVelocidade AtualizaVelocidade;
        public CallBackAtualizaTamanhoBaixado AtualizaTamanhoBaixado;
        public CallBackAtualizaDownloadStatus AtualizaDownloadStatus;

        /// <summary>
        /// realizaDownload sets this when it gets a proxy address. The value is kept for later
        /// calls and is also used by getFileSize.
        /// </summary>
        public WebProxy Proxy { get; set; }
        /// <summary>
        /// Abortar and Aguardar are read by both the download and the speed threads. Either one
        /// stops the copy loop after the current chunk and leaves the partial file in place, so a
        /// later run appends to it.
        /// </summary>
        public bool Abortar { get; set; }
        public bool Aguardar { get; set; }
        public bool OcorreuErro { get; set; }
        /// <summary>
        /// A value above zero becomes the starting percent of the copy loop, so a resumed download
        /// can count on from a value the caller sets.
        /// </summary>
        public int Porcentagem { get; set; }
        public int Status { get; set; }
        public DateTime DtInicioDownload { get; set; }
        public String metodoRequest { get; set; }
        public bool calculaVelocidade { get; set; }
        public long ilTamanhoTotal { get; set; }
        public bool ibTimeoutInfinito { get; set; }
        public bool ibVerificaAbortarTimeout { get; set; }
        public bool ibFazResquestTamanhoArquivo { get; set; }
        public bool ibIgnorarAddRangeTamanhoArquivoZero { get; set; }
        /// <summary>
        /// Counts bytes received in the current transfer only, not what was already on disk, and is
        /// reset before the copy loop.
        /// </summary>
        public long QtBytesLidos { get; set; }

        public Download()
        {
            // This sets the protocols for the whole process through ServicePointManager, not just
            // for this object.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            metodoRequest = "GET";
            reiniciaVariaveis();
        }

        /// <summary>
        /// Only the constructor calls this in the shown code. Reusing an instance needs it, since a
        /// Status left at BAIXADO, ERRO or ABORTADO keeps CalculaVelocidade from running. Aguardar,
        /// Porcentagem, Proxy and the callbacks are not reset.
        /// </summary>
        public void reiniciaVariaveis()
        {
            Status = NAO_BAIXADO;
            Abortar = false;
            ibTimeoutInfinito = false;
            ibVerificaAbortarTimeout = false;
            ibFazResquestTamanhoArquivo = false;
            ibIgnorarAddRangeTamanhoArquivoZero = false;
        }

        /// <summary>
        /// Sets the per-chunk callback, then goes through the five-argument overload, which leaves
        /// AtualizaDownloadStatus as it was.
        /// </summary>
        public void IniciaDownload(string as_link, string as_diretorio_arquivo_salvar, CallBackAtualizaPercentual atualizaPercentual, CallBackAtualizaVelocidade atualizaVelocidade, CallBackErro aCallBackErro, CallBackAtualizaTamanhoBaixado AtualizaTamanhoBaixado)
        {
            this.AtualizaTamanhoBaixado = AtualizaTamanhoBaixado;
            IniciaDownload(as_link, as_diretorio_arquivo_salvar, atualizaPercentual, atualizaVelocidade, aCallBackErro);
        }

        /// <summary>
        /// Returns at once. The work and every callback run on the new thread, so callbacks that
        /// touch controls have to marshal to the UI thread.
        /// </summary>
        public void IniciaDownload(string as_link, string as_diretorio_arquivo_salvar, CallBackAtualizaPercentual atualizaPercentual, CallBackAtualizaVelocidade atualizaVelocidade, CallBackErro aCallBackErro)
        {
            Erro = aCallBackErro;
            AtualizaPercentual = atualizaPercentual;
            AtualizaVelocidade = atualizaVelocidade;

            Thread t = new Thread(() => { realizaDownload(as_link, as_diretorio_arquivo_salvar); });
            t.Start();
        }

        /// <summary>
        /// Works like the overload above, but also passes a proxy and a user agent that
        /// realizaDownload applies before the first request.
        /// </summary>
        public void IniciaDownload(string as_link, string as_diretorio_arquivo_salvar, string enderecoProxy, int portaProxy, string usuarioProxy, string senhaUsuarioProxy, string externalUserAgent, CallBackAtualizaPercentual atualizaPercentual, CallBackAtualizaVelocidade atualizaVelocidade, CallBackErro aCallBackErro, CallBackAtualizaDownloadStatus atualizaDownloadStatus)
        {
            Erro = aCallBackErro;
            AtualizaPercentual = atualizaPercentual;
            AtualizaVelocidade = atualizaVelocidade;
            AtualizaDownloadStatus = atualizaDownloadStatus;

            Thread t = new Thread(() =>
            {
                realizaDownload(as_link, as_diretorio_arquivo_salvar, enderecoProxy, portaProxy, usuarioProxy, senhaUsuarioProxy, externalUserAgent);
            });
            t.Start();
        }

        /// <summary>
        /// Gets the remote size with a HEAD request, using the same timeout and proxy rules as the
        /// download. Any failure, including a missing Content-Length that makes long.Parse throw,
        /// gives -1. That never equals a file length, so the caller goes on to download.
        /// </summary>
        public long getFileSize(String as_url)
        {
            var request = (HttpWebRequest)WebRequest.Create(as_url);
            request.Method = "HEAD";

            if (ibTimeoutInfinito)
            {
                request.Timeout = Timeout.Infinite;
            }
            else
            {
                request.Timeout = 32000;
            }

            if (this.Proxy != null)
            {
                request.Proxy = this.Proxy;
            }

            try
            {
                using (var response = request.GetResponse())
                    return long.Parse(response.Headers.Get("Content-Length"));
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public void realizaDownload(string as_link, string as_diretorio_arquivo_salvar)
        {
            // Passing -1 as the port skips proxy setup, so any Proxy already set stays in use.
            realizaDownload(as_link, as_diretorio_arquivo_salvar, null, -1, null, null, null);
        }

        public void realizaDownload(string as_link, string as_diretorio_arquivo_salvar, string enderecoProxy, int portaProxy, string usuarioProxy, string senhaUsuarioProxy, string externalUserAgent)
        {
            int li_Porcentagem = 0, li_quanto_lido = 0, li_buffer = 0, liTentativas = 0, li_posicao_barra = 0;
            long ll_quantidade_atual = 0, ll_length = 0, ll_quanto_baixou = 0;
            string ls_diretorio_removido = "", ls_diretorio_completo, ls_arquivo_salvar = "";
            double ld_total = 0;
            FileMode aFileMode;
            byte[] buffer;

            // A proxy is built only with an address and a port of zero or more. Credentials are
            // added only when both user and password are filled.
            if (!String.IsNullOrEmpty(enderecoProxy) && portaProxy >= 0)
            {
                WebProxy proxy = new WebProxy(enderecoProxy, portaProxy);

                if (!String.IsNullOrEmpty(usuarioProxy) && !String.IsNullOrEmpty(senhaUsuarioProxy))
                {
                    proxy.Credentials = new NetworkCredential(usuarioProxy, senhaUsuarioProxy);
                }

                this.Proxy = proxy;
            }

            ls_diretorio_completo = as_diretorio_arquivo_salvar;
            // Splits the path at its last slash or backslash. For C:\dados\a.zip the folder is
            // C:\dados and the name is a.zip. For a.zip the index is -1, so the folder is the
            // current one and the name is the whole string.
            li_posicao_barra = ls_diretorio_completo.LastIndexOfAny(new char[] { '\\', '/' });
            ls_diretorio_removido = li_posicao_barra > 0 ? ls_diretorio_completo.Substring(0, li_posicao_barra) : "."; //sem pasta, o arquivo fica no diretório atual
            ls_arquivo_salvar = ls_diretorio_completo.Substring(li_posicao_barra + 1);

            #region VERIFICAÇÃO DE CONTINUAR DOWNLOAD
            // An existing file is treated as a partial download: new bytes are appended, and the
            // request asks only for what lies past its current length.
            if (File.Exists(ls_diretorio_completo))
            {
                //EXISTE, LIGA A FLAG APPEND
                aFileMode = FileMode.Append;
                ll_quantidade_atual = new FileInfo(ls_diretorio_completo).Length;

                // This size check is optional. When the remote size matches the local one, the
                // method reports BAIXADO and 100% without requesting the body.
                if (ibFazResquestTamanhoArquivo)
                {
                    //SE JÁ ESTÁ BAIXADO TODO O ARQUIVO -- RETORNA OK
                    if (ll_quantidade_atual == getFileSize(as_link))
                    {
                        Status = BAIXADO;

                        if (AtualizaDownloadStatus != null)
                        {
                            AtualizaDownloadStatus(Status);
                        }

                        AtualizaPercentual(100);
                        return;
                    }
                }
            }
            else
            {
                //NÃO EXISTE, LIGA A FLAG CREATE
                aFileMode = FileMode.Create;
                // A new file starts from zero, and both the caller's bar and Porcentagem are reset
                // so no earlier percent carries over.
                ll_quantidade_atual = 0;
                AtualizaPercentual(0);
                Porcentagem = 0;
            }
            #endregion

            FileStream lostream = null;
            HttpWebResponse lResponse = null;
            Stream lsStream = null;

            // Retries until a response stream is open, with a fresh request and file handle on
            // each pass. A WebException retries after a one-second pause, up to 10 attempts, while
            // any other exception ends the download at once.
            while (lsStream == null)
            {
                try
                {
                    #region TIMEOUT Abortar
                    // During retries an abort is honored only when ibVerificaAbortarTimeout is
                    // set. Otherwise the loop keeps trying until it succeeds or reaches 10
                    // attempts.
                    if (ibVerificaAbortarTimeout && Abortar)
                    {
                        if (lResponse != null)
                        {
                            lResponse.Close();
                        }
                        if (lostream != null)
                        {
                            lostream.Close();
                        }
                        Status = ABORTADO;
                        if (AtualizaDownloadStatus != null)
                        {
                            AtualizaDownloadStatus(Status);
                        }
                        return;
                    }
                    #endregion

                    if (liTentativas > 0)
                    {
                        Thread.Sleep(1000);
                    }

                    //request
                    var lRequest = (HttpWebRequest)WebRequest.Create(as_link);

                    // A user agent passed to the proxy overload takes precedence over the
                    // userAgent field.
                    if (!String.IsNullOrEmpty(externalUserAgent))
                    {
                        lRequest.UserAgent = externalUserAgent;
                    }
                    else if (!String.IsNullOrEmpty(userAgent))
                    {
                        lRequest.UserAgent = userAgent;
                    }

                    // AddRange(n) sends Range: bytes=n-. For a new file n is 0, and
                    // ibIgnorarAddRangeTamanhoArquivoZero drops the header in that case, so the
                    // request is a plain GET.
                    if (ll_quantidade_atual > 0 || !ibIgnorarAddRangeTamanhoArquivoZero)
                    {
                        lRequest.AddRange(ll_quantidade_atual);
                    }

                    if (ibTimeoutInfinito)
                    {
                        lRequest.Timeout = Timeout.Infinite;
                    }
                    else
                    {
                        // Timeout is in milliseconds and covers the wait for the response.
                        lRequest.Timeout = 32000;
                    }


                    lRequest.Method = metodoRequest;

                    if (this.Proxy != null)
                    {
                        lRequest.Proxy = this.Proxy;
                    }

                    // The folder is created before the file is opened. With FileMode.Create the
                    // file is truncated here, before the server answers.
                    Directory.CreateDirectory(ls_diretorio_removido); //cria o diretório
                    lostream = new FileStream(ls_diretorio_completo, aFileMode, FileAccess.Write, FileShare.ReadWrite);
                    lResponse = (HttpWebResponse)lRequest.GetResponse();
                    // This is reported as soon as the response headers arrive, before any body
                    // bytes are read.
                    Erro("DOWNLOAD_INICIADO", 3);
                    lsStream = lResponse.GetResponseStream();

                    // With 206 this is the number of remaining bytes, with 200 it is the whole
                    // file, and it is -1 when the server sends no length.
                    ll_length = lResponse.ContentLength;
                    ilTamanhoTotal = ll_length;
                }
                catch (WebException ex)
                {
                    // The file handle is closed first, since the next pass opens a new one.
                    if (lostream != null)
                    {
                        lostream.Close();
                    }

                    //O SERVIDOR RECUSA O INTERVALO (416) QUANDO O ARQUIVO LOCAL JÁ TEM TODOS OS BYTES
                    if (ex.Status == WebExceptionStatus.ProtocolError && ((HttpWebResponse)ex.Response).StatusCode == HttpStatusCode.RequestedRangeNotSatisfiable)
                    {
                        // A 416 means the local file already holds every byte the server has. The
                        // loop ends with that response and no body stream.
                        lResponse = (HttpWebResponse)ex.Response;
                        break;
                    }

                    liTentativas++;
                    Erro(@"DLL Internet->Download->Thread->realizaDownload(): Erro WebException " + liTentativas.ToString() + " tentativa : " + ex.Status.ToString() + " - " + ((int)ex.Status).ToString(), 1);
                    // The first failure also sends a user-facing warning of type 4, and the tenth
                    // ends the download as ERRO.
                    if (liTentativas == 1)
                    {
                        Erro("Ocorrendo falha ao requisitar o endereço de download da atualização. Erro:" + ex.Status.ToString(), 4);
                    }
                    if (liTentativas == 10)
                    {
                        Erro("A aplicação não conseguiu requisitar o endereço de download da atualização (10 tentativas de requisição). Erro : " + ex.Message, 2);
                        Status = ERRO;
                        if (AtualizaDownloadStatus != null)
                        {
                            AtualizaDownloadStatus(Status);
                        }
                        return;
                    }
                    if (ex.Status == WebExceptionStatus.ProtocolError)
                    {
                        // For HTTP errors such as 404 or 503, the status number and name are
                        // logged, and the request is retried like a network failure.
                        var lResp = (HttpWebResponse)ex.Response;
                        Erro(((int)lResp.StatusCode).ToString() + " - " + lResp.StatusCode.ToString(), 1);
                    }
                }
                catch (Exception ex)
                {
                    // Non-web failures, such as an invalid URL or a file that cannot be opened,
                    // are not retried.
                    Erro(@"DLL Internet->Download->Thread->realizaDownload() :" + ex.Message, 1);
                    Erro("Erro ao requisitar arquivo para download", 2);
                    Status = ERRO;
                    if (AtualizaDownloadStatus != null)
                    {
                        AtualizaDownloadStatus(Status);
                    }
                    return;

                }
            }

            #region VERIFICAÇÃO DE QUANTIDADE INTEIRA DO ARQUIVO BAIXADA
            //COM 206 O SERVIDOR ENVIA SÓ O QUE FALTA; COM 200 IGNOROU O INTERVALO E ENVIA O ARQUIVO INTEIRO
            if (lResponse.StatusCode == HttpStatusCode.RequestedRangeNotSatisfiable || (lResponse.StatusCode == HttpStatusCode.OK && ll_length == ll_quantidade_atual))
            {
                // A 416, or a 200 whose length equals the local file, means nothing is left to
                // fetch; it is reported as ERRO with an already-exists message. On a new file this
                // also catches an empty 200 body, since both lengths are 0.
                lResponse.Close();
                lostream.Close();
                Erro("O arquivo" + ls_arquivo_salvar + "já existe no diretório.", 2);
                Status = ERRO;
                if (AtualizaDownloadStatus != null)
                {
                    AtualizaDownloadStatus(Status);
                }
                return;
            }

            // A 200 answer to a Range request means the server ignored the range and sends the
            // whole file. The appended part is therefore dropped by reopening with Create and
            // counting from zero.
            if (lResponse.StatusCode == HttpStatusCode.OK && ll_quantidade_atual > 0)
            {
                //O ARQUIVO INTEIRO VEM DO INÍCIO, ENTÃO A PARTE LOCAL É SUBSTITUÍDA
                lostream.Close();
                lostream = new FileStream(ls_diretorio_completo, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                ll_quantidade_atual = 0;
            }
            #endregion

            #region VARIAVEIS
            if (Porcentagem > 0) //Verifica se tem alguma porcentagem para iniciar a mesma.
            {
                li_Porcentagem = Porcentagem;
            }

            // Reads 16 KB at a time.
            li_buffer = 1024 * 16;
            buffer = new byte[li_buffer];
            // This is the number of bytes per percent step. Resuming 40,000 local bytes with a 206
            // of 60,000 gives (60,000 + 40,000) × 0.01 = 1,000. Only bytes from this session
            // advance the count, unless Porcentagem supplied a start value.
            ld_total = (ll_length + ll_quantidade_atual) * 0.01; //calcula quantos bytes podem ser lidos antes de acrescentar 1% ao total
            #endregion

            try
            {
                // The first read happens before the start time is taken, so speed is measured from
                // after the first chunk, though that chunk still counts in QtBytesLidos.
                li_quanto_lido = lsStream.Read(buffer, 0, li_buffer);

                DtInicioDownload = DateTime.Now;               //Inicia a data de inicio do download para calcular a velocidade.
                QtBytesLidos = 0;

                if (calculaVelocidade)
                {
                    inicializaThreadVelocidade();         //Inicializa a leitura da velocidade caso utilizado
                }

                while (li_quanto_lido > 0) //Realiza a leitura no buffer caso sim ainda tenham informações no mesmo
                {
                    lostream.Write(buffer, 0, li_quanto_lido); //Escreve os dados do buffer para o arquivo

                    ll_quanto_baixou += li_quanto_lido;

                    QtBytesLidos += li_quanto_lido;          //Adiciona quanto conseguiu ler para a propriedade.

                    if (AtualizaTamanhoBaixado != null)
                    {
                        AtualizaTamanhoBaixado(li_quanto_lido);
                    }

                    // The bar advances at most one step per chunk, and the counter restarts at 0,
                    // so any excess is dropped. With 1,000 bytes per step, a 16,384-byte chunk
                    // still adds only 1%, so the bar can stay below 100 until the final call.
                    if (ll_quanto_baixou > ld_total) //se já baixou 1% do total, adiciona mais 1% na barra de progresso
                    {
                        li_Porcentagem++;
                        AtualizaPercentual(li_Porcentagem);
                        ll_quanto_baixou = 0;
                    }

                    // This check comes after the chunk is written, so the file ends on a whole
                    // chunk and a later run appends from there.
                    if (Abortar || Aguardar)
                    {
                        lResponse.Close();
                        lostream.Close();
                        Status = ABORTADO;
                        if (AtualizaDownloadStatus != null)
                        {
                            AtualizaDownloadStatus(Status);
                        }
                        return;
                    }

                    Array.Clear(buffer, 0, buffer.Length);

                    li_quanto_lido = lsStream.Read(buffer, 0, li_buffer);
                }

                // A body shorter than the declared ContentLength ends with Read returning 0, not
                // with an error, so this check turns it into a failure. The partial file stays for
                // the next resume.
                if (ll_length > 0 && QtBytesLidos < ll_length)
                {
                    throw new IOException("A conexão terminou antes de chegar todo o conteúdo informado pelo servidor.");
                }
            }
            catch (Exception ex)
            {
                // Read or write failures close both streams and report ERRO without retrying.
                Erro(@"DLL Internet->Download->Thread->realizaDownload()(Lendo arquivo) :" + ex.Message, 1);
                Erro("Falha ao realizar download do arquivo", 2);
                lResponse.Close();
                lostream.Close();
                Status = ERRO;
                if (AtualizaDownloadStatus != null)
                {
                    AtualizaDownloadStatus(Status);
                }
                return;
            }

            // On success, Status changes before AtualizaPercentual(100), which also ends the speed
            // thread's loop.
            lResponse.Close();
            lostream.Close();
            Status = BAIXADO;
            if (AtualizaDownloadStatus != null)
            {
                AtualizaDownloadStatus(Status);
            }
            AtualizaPercentual(100);
            AtualizaVelocidade(0);
        }

        private void inicializaThreadVelocidade()
        {
            Thread t = new Thread(() => { CalculaVelocidade(); });
            t.Start();
        }

        private void CalculaVelocidade()
        {
            // The loop stops on abort or pause, and once realizaDownload sets any final Status.
            while (!Abortar && !Aguardar && Status == NAO_BAIXADO)
            {
                if (QtBytesLidos > 0)
                {
                    TimeSpan ts = DateTime.Now - DtInicioDownload;
                    // Speed is in kilobytes per second over the whole session: 2,048,000 bytes
                    // after 4 s gives 2,048,000 / 1024 / 4 = 500.
                    double ld_velocidade = QtBytesLidos / 1024.0f / ts.TotalSeconds;
                    int li_velocidade = (int)ld_velocidade;

                    // A result that truncates to zero, meaning under 1 KB/s, is not reported.
                    if (li_velocidade > 0)
                    {
                        AtualizaVelocidade(li_velocidade);
                    }
                }
                Thread.Sleep(1000);
            }
        }
    }
}
