/*
 * Hooks an existing native window by its handle and reroutes its mouse-move and mouse-wheel
 * messages to the MouseWheel event instead of the window's own handling. Every other message goes
 * on to the base handler unchanged.
 */
using System;
using Microsoft.WindowsCE.Forms;
using System.Windows.Forms;

namespace WMTextView
{
    public class NWW : OpenNETCF.Windows.Forms.NativeWindow
    {
        public delegate void MouseWheelEVH(object sender, MouseEventArgs e);
        public delegate void MouseWheelEVH2(object sender, int[] e);

        private const int WM_MOUSEWHEEL = 0x020A;
        private const int WM_MOUSEMOVE = 0x0200;
        private const int WM_MBUTTONDBLCLK = 521;			// 0x0209;
        private const int WM_LBUTTONDOWN = 513;			// 0x0201;
        private const int WM_LBUTTONUP = 514;				// 0x0202;
        private const int WM_LBUTTONDBLCLK = 515;			// 0x0203;
        private const int WM_RBUTTONDOWN = 516;			// 0x0204;
        private const int WM_RBUTTONUP = 517;				// 0x0205;
        private const int WM_RBUTTONDBLCLK = 518;			// 0x0206;

        public event MouseWheelEVH MouseWheel;

        private IntPtr handle;

        public NWW(IntPtr handle)
        {
            this.handle = handle;
            // From this call on, the window's messages pass through WndProc below.
            AssignHandle(handle);
        }

        protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message m)
        {
            int X;
            int Y;
            switch (m.Msg)
            {
                case WM_MOUSEMOVE:
                    // WParam and LParam are handed over raw as X and Y, not split into
                    // coordinates, and WParam is also reused as the wheel delta.
                    X = (int)m.WParam;
                    Y = (int)m.LParam;

                    if (MouseWheel != null)
                    {
                        MouseWheel(this, new MouseEventArgs(MouseButtons.None, 0, X, Y, X));
                    }

                    // Returning here keeps both handled messages from reaching base.WndProc, even
                    // when no handler is attached.
                    return;

                case WM_MOUSEWHEEL:
                    X = (int)m.WParam;
                    Y = (int)m.LParam;
                    if (MouseWheel != null)
                    {
                        MouseWheel(this, new MouseEventArgs(MouseButtons.None, 0, X, Y, X));
                    }
                    return;
            }
            base.WndProc(ref m);
        }



    }

}
