using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Internet;
using Xunit;

namespace Testes
{
    public class DownloadTestes : IDisposable
    {
        private readonly string isDiretorio = Path.Combine(Path.GetTempPath(), "baixados-" + Guid.NewGuid().ToString("N"));
        private readonly byte[] iabConteudo = new byte[200 * 1024];
        private readonly ServidorHttp iServidor;
        private string isRange;

        public DownloadTestes()
        {
            new Random(3).NextBytes(iabConteudo);
            // Serves iabConteudo at /arquivo.bin, honouring "Range: bytes=N-"; anything else is 404.
            iServidor = new ServidorHttp(c =>
            {
                if (c.Request.Url.AbsolutePath != "/arquivo.bin")
                {
                    c.Response.StatusCode = 404;
                    return;
                }
                isRange = c.Request.Headers["Range"];
                int liInicio = isRange == null ? 0 : int.Parse(isRange.Substring(6).TrimEnd('-'));
                if (isRange != null)
                    c.Response.StatusCode = 206;
                c.Response.ContentLength64 = iabConteudo.Length - liInicio;
                if (c.Request.HttpMethod != "HEAD")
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
            loDownload.IniciaDownload(asUrl, isDiretorio + "\\" + asArquivo, p => liPercentual = p, v => { }, (m, t) => { });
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
        }

        [Fact]
        public void DownloadRetomaArquivoParcial()
        {
            Directory.CreateDirectory(isDiretorio);
            File.WriteAllBytes(Path.Combine(isDiretorio, "parcial.bin"), iabConteudo.Take(70000).ToArray());

            Download loDownload = Baixar(iServidor.isEndereco + "arquivo.bin", "parcial.bin", out int liPercentual);

            Assert.Equal(Download.BAIXADO, loDownload.Status);
            Assert.Equal("bytes=70000-", isRange);
            Assert.Equal(iabConteudo, File.ReadAllBytes(Path.Combine(isDiretorio, "parcial.bin")));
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
            Assert.Equal(-1, loDownload.getFileSize("http://127.0.0.1:" + ServidorHttp.PortaLivre() + "/arquivo.bin"));
        }
    }
}
