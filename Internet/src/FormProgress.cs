/*
 * Shows progress as a percentage of a total given at construction and lets the user cancel.
 * Callers add or set a position, the bar is recalculated, and the return value tells them whether
 * a cancel was confirmed. getPausar is true while the confirmation dialog is open.
 */
using System;
using System.Windows.Forms;

namespace Internet
{
    public partial class FormProgress : Form
    {
        double quantidadePosicoes;
        double posicaoAtual;
        Boolean cancelar;
        Boolean pausar;


        public FormProgress(double quantidadePosicoes)
        {
            InitializeComponent();
            this.quantidadePosicoes = quantidadePosicoes;
            cancelar = false;
        }

        public Boolean adicionarPosicao(double posicao)
        {
            posicaoAtual = posicaoAtual + posicao;
            return atualizaPosicaoAtual();
        }

        public Boolean setPosicao(double posicao)
        {
            posicaoAtual = posicao;
            return atualizaPosicaoAtual();
        }

        public Boolean getPausar()
        {
            return pausar;
        }

        private Boolean atualizaPosicaoAtual()
        {
            int progressoAtual;

            if (quantidadePosicoes > 0)
            {
                // The percent is position over total times 100, rounded by Convert.ToInt16: 2,500
                // of 10,000 gives 25. A total of zero shows 0, and results past 100 are held at
                // 100.
                progressoAtual = Convert.ToInt16((posicaoAtual / quantidadePosicoes) * 100);
            }
            else
            {
                progressoAtual = 0;
            }

            if (progressoAtual > 100)
                progressoAtual = 100;
            progressBar1.Value = progressoAtual;

            return cancelar;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // MessageBox.Show keeps pumping messages while it is open, so progress updates can
            // arrive meanwhile, and pausar lets the caller skip them. Once a cancel is confirmed,
            // cancelar stays true and the button stays disabled.
            pausar = true;
            if (MessageBox.Show("Confirma o cancelamento do envio?", "Atenção", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                cancelar = true;
                button1.Enabled = false;
            }
            pausar = false;
        }
    }
}
