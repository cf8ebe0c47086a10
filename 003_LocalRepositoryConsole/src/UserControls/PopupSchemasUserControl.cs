using System.Windows.Forms;
using Microsoft.ManagementConsole;

//--------------------------------------------------------------------------------
// This user control shows the schemas list inside a resizable popup
//--------------------------------------------------------------------------------
namespace LocalRepositoryConsole.UserControls
{
    public partial class PopupSchemasUserControl : UserControl, IFormViewControl
    {

        public PopupSchemasUserControl()
        {
            InitializeComponent();
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // Resize messages the hosting popup handles are consumed here. The bottom padding is
            // the only part of this control not covered by the schemas list, so it holds the grip.
            PopupControl.Popup popup = this.Parent as PopupControl.Popup;
            if (popup != null && popup.ProcessResizing(ref m))
            {
                return;
            }
            base.WndProc(ref m);
        }

        #region userControl Interface IFormViewControl
        public void Initialize(Microsoft.ManagementConsole.FormView view)
        {
            schemasUserControl1.Initialize(view);
            this.schemasUserControl1.LoadSchemas();
        }

        #endregion

        #region UserControl methods

        // Subscribe to parent form event
        public void SubscribeSchemaDoubleSelect(SelectEventHandler handler)
        {
            this.schemasUserControl1.RaiseEventSchemaDoubleSelect += handler;
        }

        #endregion

    }
}
