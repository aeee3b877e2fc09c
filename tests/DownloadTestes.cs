/*
 * Tests Download against a local HTTP server that serves 200 KiB of seeded random bytes and
 * records each request's Range header. Baixar starts a download with a Windows-style path and
 * polls for up to 30 s. It stops when the status leaves NAO_BAIXADO, or when the status is BAIXADO
 * and the percentage has reached 100. The cases cover a new file, resuming a partial file with and
 * without range support, an already complete file, a body cut halfway, a connection reset before
 * the body, a 404, and reading the size with getFileSize.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Internet;
using Xunit;

namespace Testes
{
    public class DownloadTestes : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own directory, and Dispose deletes it along with everything
        /// downloaded into it.
        /// </summary>
        private readonly string isDiretorio = Path.Combine(Path.GetTempPath(), "baixados-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// 200 × 1024 = 204800 bytes, so half of the content is 102400 bytes.
        /// </summary>
        private readonly byte[] iabConteudo = new byte[200 * 1024];
        private readonly ServidorHttp iServidor;
        /// <summary>
        /// Set on every request, and null when the request has no Range or uses ?semIntervalo, so
        /// it holds the range the last request carried.
        /// </summary>
        private string isRange;
        private readonly List<string> iListaMensagens = new List<string>();

        public DownloadTestes()
        {
            // A fixed seed gives the same content on every run.
            new Random(3).NextBytes(iabConteudo);
            // Serves iabConteudo at /arquivo.bin, honouring "Range: bytes=N-" (416 past the end); anything else
            // is 404. "?semIntervalo" ignores the range, as a server without range support; "?cortado" closes
            // the connection after half of the content.
            iServidor = new ServidorHttp(c =>
            {
                if (c.Request.Url.AbsolutePath != "/arquivo.bin")
                {
                    c.Response.StatusCode = 404;
                    return;
                }
                isRange = c.Request.Url.Query == "?semIntervalo" ? null : c.Request.Headers["Range"];
                // Only the bytes=N- form is parsed: Substring(6) drops "bytes=" and TrimEnd drops
                // the dash. For example, "bytes=102400-" gives 102400.
                int liInicio = isRange == null ? 0 : int.Parse(isRange.Substring(6).TrimEnd('-'));
                // A start at or past 204800 gets 416, as happens with a range such as
                // bytes=204800- that asks for bytes after the end of the content.
                if (liInicio >= iabConteudo.Length)
                {
                    c.Response.StatusCode = 416;
                    return;
                }
                if (isRange != null)
                    c.Response.StatusCode = 206;
                // Content-Length is the remaining byte count even for ?cortado, so the client gets
                // fewer bytes than announced. HEAD requests get this header and no body.
                c.Response.ContentLength64 = iabConteudo.Length - liInicio;
                if (c.Request.Url.Query == "?cortado")
                {
                    c.Response.OutputStream.Write(iabConteudo, liInicio, (iabConteudo.Length - liInicio) / 2);
                    // Abort drops the connection after half of the remaining bytes instead of
                    // ending the response normally.
                    c.Response.Abort();
                }
                else if (c.Request.HttpMethod != "HEAD")
                    c.Response.OutputStream.Write(iabConteudo, liInicio, iabConteudo.Length - liInicio);
            });
        }

        public void Dispose()
        {
            iServidor.Dispose();
            if (Directory.Exists(isDiretorio))
                Directory.Delete(isDiretorio, true);
        }

        /// <summary>Starts the download as a caller does, with a Windows path, and waits for it to end.</summary>
        private Download Baixar(string asUrl, string asArquivo, out int aiPercentual)
        {
            int liPercentual = -1;
            Download loDownload = new Download();
            // The path is joined with a backslash, as a Windows caller would write it. The message
            // list is locked because the download's callback adds to it while the test reads it.
            loDownload.IniciaDownload(asUrl, isDiretorio + "\\" + asArquivo, p => liPercentual = p, v => { }, (m, t) => { lock (iListaMensagens) iListaMensagens.Add(m); });
            // 300 × 100 ms caps the wait at 30 s. The percentage starts at -1, so a download that
            // never reports progress cannot pass as 100.
            for (int i = 0; i < 300 && (loDownload.Status == Download.NAO_BAIXADO || liPercentual < 100 && loDownload.Status == Download.BAIXADO); i++)
                Thread.Sleep(100);
            aiPercentual = liPercentual;
            return loDownload;
        }

        [Fact]
        public void DownloadSalvaOArquivo()
        {
            Download loDownload = Baixar(iServidor.isEndereco + "arquivo.bin", "novo.bin", out int liPercentual);

            Assert.Equal(Download.BAIXADO, loDownload.Status);
            Assert.Equal(100, liPercentual);
            Assert.Equal(iabConteudo, File.ReadAllBytes(Path.Combine(isDiretorio, "novo.bin")));
            // Also checks that SSL 3 is not among ServicePointManager's enabled protocols after a
            // download.
            Assert.False(ServicePointManager.SecurityProtocol.HasFlag(SecurityProtocolType.Ssl3));
        }

        [Fact]
        public void DownloadRetomaArquivoParcial()
        {
            // Half of the file, so that what is left has the size of the local part.
            Directory.CreateDirectory(isDiretorio);
            // 102400 bytes are written locally, so the resume must ask for bytes=102400-, and the
            // 102400 bytes still to come equal the local part's size.
            File.WriteAllBytes(Path.Combine(isDiretorio, "parcial.bin"), iabConteudo.Take(iabConteudo.Length / 2).ToArray());
            // 70000 bytes is not half of the content. When the server ignores the range, all
            // 204800 bytes must replace these 70000 instead of being appended after them.
            File.WriteAllBytes(Path.Combine(isDiretorio, "sem-intervalo.bin"), iabConteudo.Take(70000).ToArray());

            Download loDownload = Baixar(iServidor.isEndereco + "arquivo.bin", "parcial.bin", out int liPercentual);

            Assert.Equal(Download.BAIXADO, loDownload.Status);
            Assert.Equal("bytes=102400-", isRange);
            Assert.Equal(iabConteudo, File.ReadAllBytes(Path.Combine(isDiretorio, "parcial.bin")));

            // A server that ignores the range sends the whole file, which takes the local part's place.
            loDownload = Baixar(iServidor.isEndereco + "arquivo.bin?semIntervalo", "sem-intervalo.bin", out liPercentual);

            Assert.Equal(Download.BAIXADO, loDownload.Status);
            Assert.Equal(iabConteudo, File.ReadAllBytes(Path.Combine(isDiretorio, "sem-intervalo.bin")));
        }

        [Fact]
        public void DownloadDeArquivoCompletoInformaQueJaExiste()
        {
            Directory.CreateDirectory(isDiretorio);
            File.WriteAllBytes(Path.Combine(isDiretorio, "completo.bin"), iabConteudo);

            // The complete content already exists, so the test expects ERRO, a message containing
            // "já existe" and the file left as it was.
            Download loDownload = Baixar(iServidor.isEndereco + "arquivo.bin", "completo.bin", out int liPercentual);

            Assert.Equal(Download.ERRO, loDownload.Status);
            Assert.Contains(iListaMensagens, m => m.Contains("já existe"));
            Assert.Equal(iabConteudo, File.ReadAllBytes(Path.Combine(isDiretorio, "completo.bin")));
        }

        [Fact]
        public void ConexaoInterrompidaTerminaEmErro()
        {
            // Closed after half of the content: not a whole file.
            Download loDownload = Baixar(iServidor.isEndereco + "arquivo.bin?cortado", "cortado.bin", out int liPercentual);

            Assert.Equal(Download.ERRO, loDownload.Status);

            // Reset after the headers, before any content: the first read fails.
            TcpListener loServidor = new TcpListener(IPAddress.Loopback, 0);
            loServidor.Start();
            new Thread(() =>
            {
                using (Socket loSocket = loServidor.AcceptSocket())
                {
                    loSocket.Receive(new byte[4096]);
                    loSocket.Send(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 1000\r\n\r\n"));
                    Thread.Sleep(300);
                    loSocket.LingerState = new LingerOption(true, 0);
                }
            }) { IsBackground = true }.Start();

            loDownload = Baixar("http://127.0.0.1:" + ((IPEndPoint)loServidor.LocalEndpoint).Port + "/arquivo.bin", "interrompido.bin", out liPercentual);
            // The server is stopped only after Baixar returns, so the one accepted connection is
            // served first.
            loServidor.Stop();

            Assert.Equal(Download.ERRO, loDownload.Status);
        }

        [Fact]
        public void DownloadDeEnderecoInexistenteTerminaEmErro()
        {
            Download loDownload = Baixar(iServidor.isEndereco + "nao-existe.bin", "erro.bin", out int liPercentual);

            Assert.Equal(Download.ERRO, loDownload.Status);
        }

        [Fact]
        public void GetFileSizeLeOTamanho()
        {
            Download loDownload = new Download();

            Assert.Equal(iabConteudo.Length, loDownload.getFileSize(iServidor.isEndereco + "arquivo.bin"));
            // The port comes from PortaLivre, where the test expects nothing to answer, so the
            // size read fails and -1 is expected.
            Assert.Equal(-1, loDownload.getFileSize("http://127.0.0.1:" + ServidorHttp.PortaLivre() + "/arquivo.bin"));
        }
    }
}
