/*
 * Runs a multipart POST upload of one file on a BackgroundWorker thread while a progress window,
 * created and shown in the constructor, follows it. The worker passes itself to
 * requisicao.ExecutaUploadMultiPart and stores the returned RequisicaoResposta in resposta.
 * Progress reports are added to the window, and a confirmed cancel there becomes CancelAsync.
 */
using System.IO;
using System.Windows.Forms;
using System;
using System.ComponentModel;

namespace Internet
{
    public class BackgroundWorkerProgressUpload : BackgroundWorker
    {
        public RequisicaoResposta resposta { get; set; }
        public bool pausar { get; set; }

        private int iiVelocidadeUpload;
        private String isArquivo;
        private Requisicao requisicao;
        private FormProgress formProgress;
        private String isHeaderConteudo;

        public BackgroundWorkerProgressUpload(Requisicao requisicao, String asArquivo, int aiVelocidadeUpload, String asHeaderConteudo = "")
        {
            WorkerSupportsCancellation = true;
            WorkerReportsProgress = true;
            this.requisicao = requisicao;
            this.isArquivo = asArquivo;
            this.iiVelocidadeUpload = aiVelocidadeUpload;
            this.isHeaderConteudo = asHeaderConteudo;
            // The window's total is the file's length in bytes, and reported values are summed
            // against it. A missing file makes FileInfo.Length throw here, before any work is
            // queued.
            formProgress = new FormProgress(new FileInfo(isArquivo).Length);
            formProgress.Show();

            DoWork += new System.ComponentModel.DoWorkEventHandler(BackgroundWorkerProgressUpload_DoWork);
            ProgressChanged += new ProgressChangedEventHandler(BackgroundWorkerProgressUpload_ProgressChanged);
        }

        private void BackgroundWorkerProgressUpload_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            resposta = requisicao.ExecutaUploadMultiPart(isArquivo, iiVelocidadeUpload, true, this, isHeaderConteudo, "", "us-ascii", "POST");
        }

        private void BackgroundWorkerProgressUpload_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // This handler runs on the thread that created the worker. While the cancel
            // confirmation is open, getPausar is true and the reported amount is skipped, not kept
            // for later. UserState is converted to double, so it must hold a number.
            Boolean abCancel = false;
            pausar = formProgress.getPausar();
            if (!pausar)
            {
                abCancel = formProgress.adicionarPosicao(Convert.ToDouble(e.UserState));
            }

            if (abCancel)
            {
                // CancelAsync only raises CancellationPending, so the upload stops only where that
                // flag is checked.
                CancelAsync();
            }
        }

        public FormProgress getFormProgress()
        {
            return formProgress;
        }
    }
}
