using System;
using System.Text;

namespace Uteis.Comum
{
    /// <summary>
    /// Rotinas utilitárias comuns.
    /// </summary>
    public static class Utils
    {
        #region <Métodos>

        /// <summary>
        /// Compara dois textos sem diferenciar maiúsculas e minúsculas.
        /// </summary>
        /// <returns>0 quando os textos são iguais, como String.Compare.</returns>
        public static int compararString(String asTexto1, String asTexto2)
        {
            return String.Compare(asTexto1, asTexto2, true);
        }

        /// <summary>
        /// Monta a mensagem detalhada da exceção: a mensagem informada, a mensagem da exceção e a de cada exceção interna, uma por linha.
        /// </summary>
        /// <param name="aException">Exceção a detalhar.</param>
        /// <param name="asMensagem">Mensagem inicial. Quando vazia, recebe a mensagem da exceção.</param>
        /// <param name="asMensagemDetalhada">Recebe a mensagem detalhada.</param>
        /// <param name="abIncluirPilha">Indica se a pilha de chamadas da exceção é incluída ao final.</param>
        public static void detalharMensagemFormal(Exception aException, ref String asMensagem, ref String asMensagemDetalhada, bool abIncluirPilha)
        {
            if (String.IsNullOrEmpty(asMensagem))
            {
                asMensagem = aException.Message;
            }

            StringBuilder lsbMensagem = new StringBuilder(asMensagem);

            for (Exception loExcecao = aException; loExcecao != null; loExcecao = loExcecao.InnerException)
            {
                lsbMensagem.AppendLine().Append(loExcecao.Message);
            }

            if (abIncluirPilha)
            {
                lsbMensagem.AppendLine().Append(aException.StackTrace);
            }

            asMensagemDetalhada = lsbMensagem.ToString();
        }

        #endregion
    }
}
