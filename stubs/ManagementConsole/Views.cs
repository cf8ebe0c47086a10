// Stand-in of MMC 3.0 (Microsoft.ManagementConsole) for this project; not the original library.
using System;
using System.Windows.Forms;

namespace Microsoft.ManagementConsole
{
    public abstract class View
    {
        public ScopeNode ScopeNode { get; internal set; }

        public SnapIn SnapIn
        {
            get { return this.ScopeNode.SnapIn; }
        }

        /// <summary>Called once the view and its control are set up.</summary>
        protected virtual void OnInitialize(AsyncStatus status) { }

        internal void DoInitialize(AsyncStatus status) { this.OnInitialize(status); }
    }

    /// <summary>A view whose result pane is a WinForms control (FormViewDescription.ControlType).</summary>
    public class FormView : View
    {
        public Control Control { get; internal set; }
    }

    public class FormViewDescription
    {
        public string DisplayName { get; set; }
        public Type ViewType { get; set; }
        public Type ControlType { get; set; }
    }

    /// <summary>Implemented by the control of a FormView; Initialize is called before the view's OnInitialize.</summary>
    public interface IFormViewControl
    {
        void Initialize(FormView view);
    }
}
