/*
 * Tests ControlSID and ControleServico on Linux. The SID must start with S-1- and end with the
 * real uid that /proc/self/status shows for this process. A service exists when
 * HKLM\SYSTEM\CurrentControlSet\Services holds a key of its name. Starting or stopping it sets
 * that key's Status value, so each service test creates its key before acting.
 */
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Uteis.Comum;
using Xunit;

namespace Testes
{
    /// <summary>
    /// ControlSID and ControleServico, over the stand-ins for advapi32 and ServiceController in stubs/.
    /// </summary>
    public class ContaEServicoTestes
    {
        private const string CAMINHO_SERVICOS = @"SYSTEM\CurrentControlSet\Services\";

        [Fact]
        public void GetSidDaContaAtual()
        {
            // The Uid line holds the real, effective, saved and filesystem ids, separated by tabs.
            // Index 1 is the real uid.
            string lsUid = File.ReadAllLines("/proc/self/status").First(l => l.StartsWith("Uid:")).Split('\t')[1];

            string lsSid = ControlSID.GetSid();

            Assert.StartsWith("S-1-", lsSid);
            Assert.EndsWith("-" + lsUid, lsSid);
        }

        [Fact]
        public void IniciaEParaServicoInstalado()
        {
            Registry.LocalMachine.CreateSubKey(CAMINHO_SERVICOS + "TesteServico").Dispose();
            // The lower-case name is matched against the key TesteServico, so the test expects the
            // lookup to ignore case.
            ControleServico loControle = new ControleServico("testeservico");

            Assert.True(loControle.inicializarControleServico().ibSucesso);
            Assert.True(loControle.iniciarServico().ibSucesso);
            Assert.True(loControle.isServicoIniciado());
            Assert.True(loControle.pararServico().ibSucesso);
            Assert.True(loControle.isServicoParado());
            Assert.False(loControle.isServicoIniciado());
        }

        [Fact]
        public void ServicoInexistenteFalha()
        {
            // No key exists for this name, so the check fails with the message "Serviço não
            // instalado.".
            Retorno loRetorno = new ControleServico("ServicoQueNaoExiste").verificaServicoInstalado();

            Assert.False(loRetorno.ibSucesso);
            Assert.Equal("Serviço não instalado.", loRetorno.isMensagemRetorno);
        }

        [Fact]
        public void IniciarServicoRemovidoTrazOCodigoWin32()
        {
            Registry.LocalMachine.CreateSubKey(CAMINHO_SERVICOS + "TesteRemovido").Dispose();
            ControleServico loControle = new ControleServico("TesteRemovido");
            Assert.True(loControle.inicializarControleServico().ibSucesso);
            // The key is removed after initialisation succeeded, so iniciarServico finds no
            // service. The test expects Win32 code 1060, "service does not exist", in
            // iiCodigoAdicional.
            Registry.LocalMachine.DeleteSubKeyTree(CAMINHO_SERVICOS + "TesteRemovido");

            Retorno loRetorno = loControle.iniciarServico();

            Assert.False(loRetorno.ibSucesso);
            Assert.Equal(1060, loRetorno.iiCodigoAdicional);
        }
    }
}
