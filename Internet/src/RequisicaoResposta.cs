/*
 * Holds the outcome of an HTTP request: a numeric status code, the body text, a message and,
 * optionally, the response headers copied into a dictionary. Constructors take the status either
 * as HttpStatusCode or as a plain int, and the header-taking ones convert a WebHeaderCollection
 * through NvcToDictionary.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;

namespace Internet
{
    public class RequisicaoResposta
    {
        public int StatusCode { get; set; }
        public string Conteudo { get; set; }
        public string Mensagem { get; set; }
        /// <summary>
        /// Stays null when built by a constructor without headers; the header constructors always
        /// set it, to an empty dictionary if given null.
        /// </summary>
        public Dictionary<string, object> Headers { get; private set; }

        public RequisicaoResposta()
        {
        }

        public RequisicaoResposta(HttpStatusCode StatusCode, string Conteudo, string Mensagem)
        {
            // The enum becomes its numeric value, so HttpStatusCode.NotFound is stored as 404.
            this.StatusCode = Convert.ToInt16(StatusCode);
            this.Conteudo = Conteudo;
            this.Mensagem = Mensagem;
        }

        public RequisicaoResposta(int StatusCode, string Conteudo, string Mensagem)
        {
            this.StatusCode = StatusCode;
            this.Conteudo = Conteudo;
            this.Mensagem = Mensagem;
        }

        public RequisicaoResposta(HttpStatusCode StatusCode, string Conteudo, string Mensagem, WebHeaderCollection Headers)
        {
            this.StatusCode = Convert.ToInt16(StatusCode);
            this.Conteudo = Conteudo;
            this.Mensagem = Mensagem;
            this.Headers = NvcToDictionary(Headers);
        }

        public RequisicaoResposta(int StatusCode, string Conteudo, string Mensagem, WebHeaderCollection Headers)
        {
            this.StatusCode = StatusCode;
            this.Conteudo = Conteudo;
            this.Mensagem = Mensagem;
            this.Headers = NvcToDictionary(Headers);
        }

        /// <summary>
        /// WebHeaderCollection is a NameValueCollection, so headers pass here directly; each key
        /// maps to the indexer's value, which joins several values for one key with commas.
        /// </summary>
        private Dictionary<string, object> NvcToDictionary(NameValueCollection aNameValueCollection)
        {
            Dictionary<string, object> vReturn = new Dictionary<string, object>();
            // A null collection yields an empty dictionary rather than null.
            if (aNameValueCollection != null)
            {
                foreach (string k in aNameValueCollection.Keys)
                {
                    vReturn.Add(k, aNameValueCollection[k]);
                }
            }
            return vReturn;
        }
    }
}
