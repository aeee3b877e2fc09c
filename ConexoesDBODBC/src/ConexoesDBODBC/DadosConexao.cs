/*
 * Holds connection settings as plain, unvalidated strings. The SQLite connection fills only
 * isLocalBanco and builds its connection string from it.
 */
using System.Data.Odbc;

namespace ConexoesDBODBC
{
    public class DadosConexao
    {
        private string _isConexao;
        private string _isUsuario;
        private string _isSenha;
        private string _isIdentificadorConexao;
        private string _isLocalBanco;

        public string isConexao { get => _isConexao; set => _isConexao = value; }
        public string isUsuario { get => _isUsuario; set => _isUsuario = value; }
        public string isSenha { get => _isSenha; set => _isSenha = value; }
        public string isIdentificadorConexao { get => _isIdentificadorConexao; set => _isIdentificadorConexao = value; }
        public string isLocalBanco { get => _isLocalBanco; set => _isLocalBanco = value; }
    }
}
