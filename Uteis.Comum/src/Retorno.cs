using System;

using ConexoesDBODBC;

namespace Uteis.Comum
{
    /// <summary>
    /// Classe que armazena os dados da execução de uma parte do código com resultado para validação pelo processo executor.
    /// </summary>
    public class Retorno
    {
        /// <summary>
        /// Informa se a execução foi realizada com sucesso.
        /// </summary>
        public bool ibSucesso { get; set; }

        /// <summary>
        /// Armazena a mensagem de retorno da execução.
        /// </summary>
        public String isMensagemRetorno { get; set; }

        /// <summary>
        /// Armazena o código de retorno caso seja necessário fazer alguma verificação pelo processo que recebe esse retorno.
        /// </summary>
        public int iiCodigoAdicional { get; set; }

        /// <summary>
        /// Informa se a operação foi abortada.
        /// </summary>
        public bool ibOperacaoAbortada { get; set; }

        /// <summary>
        /// Informa o foco da tela a ser recuperado.
        /// </summary>
        public FocoTela iFocoTela { get; set; }                

        /// <summary>
        /// Defaults to failure, with no message and a code of 0.
        /// </summary>
        public Retorno()
        {
            this.ibSucesso = false;
        }

        public Retorno(bool abSucesso)
        {
            this.ibSucesso = abSucesso;
        }

        public Retorno(bool abSucesso, String asMensagem)
        {
            this.ibSucesso = abSucesso;
            this.isMensagemRetorno = asMensagem;
        }

        /// <summary>
        /// The stored message is built by Utils.detalharMensagemFormal from asMensagem and the
        /// exception. asMensagem is not stored as given.
        /// </summary>
        public Retorno(bool abSucesso, String asMensagem, Exception aException)
        {
            String lsMensagem = "";

            this.ibSucesso = abSucesso;

            Utils.detalharMensagemFormal(aException, ref asMensagem, ref lsMensagem, false);

            this.isMensagemRetorno = lsMensagem;
        }

        /// <summary>
        /// Used for validation results that carry the control to focus again.
        /// </summary>
        public Retorno(bool abSucesso, String asMensagem, FocoTela aFocoTela)
        {
            this.ibSucesso = abSucesso;
            this.isMensagemRetorno = asMensagem;
            this.iFocoTela = aFocoTela;
        }
    }
}
