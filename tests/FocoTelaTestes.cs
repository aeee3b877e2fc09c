/*
 * Runs on the shared UI thread and shows a form whose first tab is selected. It then checks that
 * FocoTela, given the tab control, the second page and a field on it, selects that page and leaves
 * the field focused.
 */
using System.Windows.Forms;
using Uteis.Comum;
using Xunit;

namespace Testes
{
    public class FocoTelaTestes
    {
        [Fact]
        public void FocusSelecionaAbaEFocaControle() => ThreadTela.Executar(() =>
        {
            using (Form loForm = new Form())
            {
                TabControl loTabControl = new TabControl { Dock = DockStyle.Fill };
                TabPage loPagina1 = new TabPage("Dados");
                TabPage loPagina2 = new TabPage("Endereço");
                TextBox loCampo = new TextBox();
                loPagina1.Controls.Add(new TextBox());
                loPagina2.Controls.Add(loCampo);
                loTabControl.TabPages.AddRange(new[] { loPagina1, loPagina2 });
                loForm.Controls.Add(loTabControl);
                loForm.Show();
                // The first page is still selected here, so the switch to the second page is what
                // the assertions check.
                Application.DoEvents();

                new FocoTela(loTabControl, loPagina2, loCampo).Focus();
                Application.DoEvents();

                Assert.Same(loPagina2, loTabControl.SelectedTab);
                Assert.True(loCampo.Focused);
            }
        });
    }
}
