// Stand-in for the OpenNETCF Smart Device Framework / Compact Framework device library, which no
// registry serves: OpenNETCF.Windows.Forms.NativeWindow and the Compact Framework's
// Microsoft.WindowsCE.Forms (Message, InputMode, InputModeEditor). Only the members nya calls;
// the work is handed on to desktop Windows Forms.
using System.Windows.Forms;

namespace OpenNETCF.Windows.Forms
{
    // Subclasses a window: every message of the assigned handle (but a move meant for a child)
    // passes through the Compact Framework style WndProc below, and base.WndProc hands it on to
    // the window's own handling.
    // Mono shows a ListView's items in a child window of its own (ListView.ItemControl), where the
    // device's ListView is one window: a double click there is handed on to this WndProc too.
    public class NativeWindow : System.Windows.Forms.NativeWindow, IMessageFilter
    {
        bool handedOn;

        public new void AssignHandle(System.IntPtr handle)
        {
            base.AssignHandle(handle);
            Application.AddMessageFilter(this);
            Control.FromHandle(handle).Disposed += delegate { Application.RemoveMessageFilter(this); };
        }

        public bool PreFilterMessage(ref System.Windows.Forms.Message m)
        {
            Control c = m.Msg == 0x203 ? Control.FromHandle(m.HWnd) : null;
            if (c != null && c.GetType().Name == "ItemControl" && c.Parent.Handle == Handle)
            {
                int x = (short)(long)m.LParam + c.Left, y = (short)((long)m.LParam >> 16) + c.Top;
                Microsoft.WindowsCE.Forms.Message ce = Microsoft.WindowsCE.Forms.Message.Create(Handle, m.Msg, m.WParam, (System.IntPtr)((y << 16) | (x & 0xffff)));
                // the child has handled it already: the copy goes no further than WndProc
                handedOn = true;
                WndProc(ref ce);
                handedOn = false;
            }
            return false;
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // Mono sends a window a WM_MOUSEMOVE as the pointer enters it, even on its way into a
            // child; Windows sends the move to the child under the pointer alone.
            if (m.Msg == 0x200 && Control.FromHandle(m.HWnd).GetChildAtPoint(new System.Drawing.Point((short)(long)m.LParam, (short)((long)m.LParam >> 16)), GetChildAtPointSkip.Invisible) != null)
            {
                DefWndProc(ref m);
                return;
            }
            Microsoft.WindowsCE.Forms.Message ce = Microsoft.WindowsCE.Forms.Message.Create(m.HWnd, m.Msg, m.WParam, m.LParam);
            ce.Result = m.Result;
            WndProc(ref ce);
            m.Result = ce.Result;
        }

        protected virtual void WndProc(ref Microsoft.WindowsCE.Forms.Message m)
        {
            if (handedOn) return;
            System.Windows.Forms.Message w = System.Windows.Forms.Message.Create(m.HWnd, m.Msg, m.WParam, m.LParam);
            w.Result = m.Result;
            DefWndProc(ref w);
            m.Result = w.Result;
        }
    }
}

namespace Microsoft.WindowsCE.Forms
{
    public struct Message
    {
        public System.IntPtr HWnd { get; set; }
        public int Msg { get; set; }
        public System.IntPtr WParam { get; set; }
        public System.IntPtr LParam { get; set; }
        public System.IntPtr Result { get; set; }

        public static Message Create(System.IntPtr hWnd, int msg, System.IntPtr wparam, System.IntPtr lparam)
        {
            Message m = new Message();
            m.HWnd = hWnd; m.Msg = msg; m.WParam = wparam; m.LParam = lparam;
            return m;
        }
    }

    public enum InputMode { Default, Numeric }

    public static class InputModeEditor
    {
        // The device's input mode of a box becomes the desktop IME mode: numeric input wants
        // half-width alphanumerics, Default leaves the IME alone.
        public static void SetInputMode(Control control, InputMode mode)
        {
            control.ImeMode = mode == InputMode.Numeric ? ImeMode.Alpha : ImeMode.NoControl;
        }
    }
}
