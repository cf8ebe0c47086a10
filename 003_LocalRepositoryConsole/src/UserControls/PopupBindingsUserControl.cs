using System.Windows.Forms;
using LocalRepositoryConsole.UserControls;
using Microsoft.ManagementConsole;

//--------------------------------------------------------------------------------
// This user control shows the bindings list inside a resizable popup
//--------------------------------------------------------------------------------
namespace LocalRepositoryConsole.UserControls
{
    public partial class PopupBindingsUserControl : UserControl, IFormViewControl
    {

        public PopupBindingsUserControl()
        {
            InitializeComponent();
            this.DoubleBuffered = true;
            // The whole control is repainted on every resize, so the popup border and content
            // redraw while dragging.
            this.ResizeRedraw = true;

        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // Resize messages the hosting popup handles are consumed here and never reach the base
            // handler. Outside a popup every message goes to the base handler.
            PopupControl.Popup popup = this.Parent as PopupControl.Popup;
            if (popup != null && popup.ProcessResizing(ref m) == true)
            {
                return;
            }
            base.WndProc(ref m);
        }


        // for userControl interface
        #region userControl Interface IFormViewControl
        public void Initialize(Microsoft.ManagementConsole.FormView view)
        {
            bindingsUserControl1.Initialize(view);
            // Bindings are loaded as soon as the view is set, so the inner control must be
            // initialized first.
            this.bindingsUserControl1.LoadBindings();
        }
        
        #endregion

        #region UserControl methods
        
        // Subscribe to parent form event
        public void SubscribeBindingDoubleSelect(SelectEventHandler handler)
        {
            // The handler is attached to the inner bindings control, which raises the event on a
            // double selection.
            this.bindingsUserControl1.RaiseEventBindingDoubleSelect += handler;
        }

        #endregion

    }
}
