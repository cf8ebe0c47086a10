// Stand-in of PopupControl.Popup for this project; not the original library.
// A drop-down that hosts one control; the control forwards its messages to ProcessResizing so that dragging its
// bottom-right corner resizes the drop-down.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PopupControl
{
    public class Popup : ToolStripDropDown
    {
        private const int WM_MOUSEMOVE = 0x0200;
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_LBUTTONUP = 0x0202;
        private const int GripSize = 16;
        private readonly Control content;
        private readonly ToolStripControlHost host;
        private Point resizeStart;
        private Size sizeAtStart;
        private bool resizing;

        public Popup(Control content)
        {
            this.content = content;
            host = new ToolStripControlHost(content) { AutoSize = false, Margin = Padding.Empty, Padding = Padding.Empty, Size = content.Size };
            Padding = Padding.Empty;
            AutoSize = true;
            Items.Add(host);
        }

        /// <summary>
        /// Handles the content's mouse messages of a resize by its bottom-right corner; true when the message was used.
        /// </summary>
        public bool ProcessResizing(ref Message m)
        {
            var point = new Point(m.LParam.ToInt32() & 0xFFFF, (short)(m.LParam.ToInt32() >> 16));
            switch (m.Msg)
            {
                case WM_LBUTTONDOWN:
                    if (!InGrip(point))
                        return false;
                    resizing = true;
                    resizeStart = content.PointToScreen(point);
                    sizeAtStart = content.Size;
                    content.Capture = true;
                    return true;
                case WM_MOUSEMOVE:
                    if (!resizing)
                    {
                        content.Cursor = InGrip(point) ? Cursors.SizeNWSE : Cursors.Default;
                        return false;
                    }
                    var screen = content.PointToScreen(point);
                    host.Size = content.Size = new Size(
                        Math.Max(GripSize * 2, sizeAtStart.Width + screen.X - resizeStart.X),
                        Math.Max(GripSize * 2, sizeAtStart.Height + screen.Y - resizeStart.Y));
                    return true;
                case WM_LBUTTONUP:
                    if (!resizing)
                        return false;
                    resizing = false;
                    content.Capture = false;
                    return true;
            }
            return false;
        }

        private bool InGrip(Point point)
        {
            return point.X >= content.ClientSize.Width - GripSize && point.Y >= content.ClientSize.Height - GripSize;
        }
    }
}
