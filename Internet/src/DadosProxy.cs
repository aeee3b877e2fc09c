/*
 * Holds process-wide proxy settings in static properties and builds a WebProxy from them. With
 * ibUtilizaProxy false it returns an empty WebProxy with no address, not null.
 */
using System.Net;

namespace Internet
{
    public static class DadosProxy
    {
        public static int iiPorta { get; set; }
        public static string isEndereco { get; set; }
        public static string isUsuario { get; set; }
        public static string isSenha { get; set; }
        public static bool ibUtilizaProxy { get; set; }

        public static WebProxy getWebProxy()
        {
            WebProxy proxy = new WebProxy();

            if (ibUtilizaProxy)
            {
                proxy = new WebProxy(isEndereco, iiPorta);
                proxy.Credentials = new NetworkCredential(isUsuario, isSenha);
            }

            return proxy;
        }
    }
}
