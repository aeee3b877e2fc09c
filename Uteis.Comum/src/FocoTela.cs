using System.Windows.Forms;

namespace Uteis.Comum
{
    /// <summary>
    /// Classe que armazena as informações para a recuperação do foco da tela, em cenários de erro e ou validação.
    /// </summary>
    public class FocoTela
    {
        /// <summary>
        /// Tab de referência. Caso seja informado, faz a alteração do tab que armazena o controle a ser focado.
        /// </summary>
        public TabControl iTabControl { get; set; }

        /// <summary>
        /// Armazena a tab com o foco.
        /// </summary>
        public TabPage iTabPageFoco { get; set; }

        /// <summary>
        /// Armazena o objeto com o foco.
        /// </summary>
        public Control iObjetoFoco { get; set; }

        /// <summary>
        /// The tab is not changed, so a control on a page that is not selected will not receive
        /// focus.
        /// </summary>
        public FocoTela(Control aObjetoFoco)
        {
            this.iObjetoFoco = aObjetoFoco;
        }

        /// <summary>
        /// Only switches the page. No control is focused.
        /// </summary>
        public FocoTela(TabControl aTabControl, TabPage aTabPageFoco)
        {
            this.iTabControl = aTabControl;
            this.iTabPageFoco = aTabPageFoco;
        }

        public FocoTela(TabControl aTabControl, TabPage aTabPageFoco, Control aObjetoFoco)
        {
            this.iTabControl = aTabControl;
            this.iTabPageFoco = aTabPageFoco;
            this.iObjetoFoco = aObjetoFoco;
        }

        /// <summary>
        /// Efetua a recuperação do foco.
        /// </summary>
        public void Focus()
        {
            // The page is selected first because Control.Focus does nothing for a control that is
            // not visible.
            if (this.iTabControl != null && this.iTabPageFoco != null)
            {
                this.iTabControl.SelectedTab = this.iTabPageFoco;
            }


            if (this.iObjetoFoco != null)
            {
                this.iObjetoFoco.Focus();
            }
        }
    }
}
