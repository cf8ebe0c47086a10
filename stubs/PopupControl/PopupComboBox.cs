// Stand-in of PopupControl.PopupComboBox for this project; not the original library.
// A ComboBox whose drop-down shows DropDownControl in a Popup instead of the item list.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PopupControl
{
    public class PopupComboBox : ComboBox
    {
        private Control dropDownControl;
        private Popup popup;
        private string lastText = string.Empty;

        public Control DropDownControl
        {
            get { return dropDownControl; }
            set
            {
                if (popup != null)
                {
                    popup.Items.Clear();
                    popup.Dispose();
                    popup = null;
                }
                dropDownControl = value;
                if (value != null)
                    popup = new Popup(value);
            }
        }

        private void ShowDropDown()
        {
            if (popup != null)
                popup.Show(this, new Point(0, Height));
        }

        public void HideDropDown()
        {
            if (popup != null)
                popup.Close();
        }

        // The popup and the control it shows go with the combo box.
        protected override void Dispose(bool disposing)
        {
            if (disposing && popup != null)
                popup.Dispose();
            base.Dispose(disposing);
        }

        // The selection's text is announced by TextChanged, as the callers expect (Mono's ComboBox leaves it out).
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (Text != lastText)
                OnTextChanged(EventArgs.Empty);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            lastText = Text;
            base.OnTextChanged(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (popup == null)
            {
                base.OnMouseDown(e);
                return;
            }
            if (popup.Visible)
                HideDropDown();
            else
                ShowDropDown();
        }
    }
}
