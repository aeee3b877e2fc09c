/*
 * Checks that a failed Retorno built with an exception joins its message with the outer and then
 * the inner exception message, one per line.
 */
using System;
using Uteis.Comum;
using Xunit;

namespace Testes
{
    public class RetornoTestes
    {
        [Fact]
        public void RetornoDeExcecaoDetalhaAsMensagens()
        {
            Exception loExcecao = new InvalidOperationException("externa", new ArgumentException("interna"));

            Retorno loRetorno = new Retorno(false, "Falha ao gravar.", loExcecao);

            Assert.False(loRetorno.ibSucesso);
            Assert.Equal("Falha ao gravar." + Environment.NewLine + "externa" + Environment.NewLine + "interna", loRetorno.isMensagemRetorno);
        }
    }
}
