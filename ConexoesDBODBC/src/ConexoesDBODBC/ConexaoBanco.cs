/*
 * Defines the shared contract for database connections: state and reconnection-mode codes, the
 * flags a subclass reads and writes while connecting, the connection data, and a callback that
 * receives each state change. Subclasses supply connecting, disconnecting, and the query, update
 * and command methods.
 */
using System;
using System.Data;

namespace ConexoesDBODBC
{
    public abstract class ConexaoBanco
    {
        /// <summary>
        /// State codes passed to alterouEstadoConexao. The SQLite subclass sends 1 after each
        /// successful open, 3 when an open fails, 4 after a later retry succeeds, and 2 on
        /// disconnect.
        /// </summary>
        public const int ESTADO_CONEXAO_CONECTADO = 1;
        public const int ESTADO_CONEXAO_DESCONECTADO = 2;
        public const int ESTADO_CONEXAO_PERDIDA = 3;
        public const int ESTADO_CONEXAO_RECUPERADA = 4;

        /// <summary>
        /// Because 0 is the int default, a new instance is in infinite-retry mode until
        /// iiModoReconexaoAutomatica is set.
        /// </summary>
        public const int MODO_RECONEXAO_AUTOMATICA_TENTATIVAS_INFINITAS = 0;
        public const int MODO_RECONEXAO_AUTOMATICA_TENTATIVAS_FINITAS = 1;

        private bool _ibAbortarReconexao;
        private bool _ibConectada;
        private bool _ibReconexaoAutomatica;
        private int _iiModoReconexaoAutomatica;
        private int _iiQuantidadeMaximaTentativasReconexao;
        private DadosConexao _iDadosConexao;

        public Action<int> alterouEstadoConexao;

        public bool ibAbortarReconexao { get => _ibAbortarReconexao; set => _ibAbortarReconexao = value; }
        public bool ibConectada { get => _ibConectada; set => _ibConectada = value; }
        public bool ibReconexaoAutomatica { get => _ibReconexaoAutomatica; set => _ibReconexaoAutomatica = value; }
        public int iiModoReconexaoAutomatica { get => _iiModoReconexaoAutomatica; set => _iiModoReconexaoAutomatica = value; }
        public int iiQuantidadeMaximaTentativasReconexao { get => _iiQuantidadeMaximaTentativasReconexao; set => _iiQuantidadeMaximaTentativasReconexao = value; }
        public DadosConexao iDadosConexao { get => _iDadosConexao; set => _iDadosConexao = value; }

        public abstract void conectar();
        public abstract void desconectar();
        public abstract void updateDataTable(DataTable adtDados, string asSql);
        public abstract bool executaSQL(string as_sql);
        public abstract DataTable getDadosSelect(string asSql, string asnome);
    }
}
