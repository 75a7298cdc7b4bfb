/*
 * Subclasses an existing native window so that its messages pass through WndProc first. Wheel
 * messages are turned into a MouseWheel event, and a left double-click raises MouseDoubleClick.
 * All other messages go unchanged to the base handler.
 */
using System;
using OpenNETCF.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace WMListView
{
	// Native Window Wrapper の略だよ
	public class NWW : OpenNETCF.Windows.Forms.NativeWindow
	{
		const int WM_MOUSEWHEEL = 0x20A;
		public delegate void MouseWheelEVH(object sender, System.Windows.Forms.MouseEventArgs e);
		public delegate void MouseWheelEVH2(object sender, int[] e);
	
		const int WM_MOUSEMOVE = 0x200;
		const int WM_MBUTTONDBLCLK = 0x209;
	
		const int WM_LBUTTONDOWN = 0x201;
		const int WM_LBUTTONUP = 0x202;
		const int WM_LBUTTONDBLCLK = 0x203;
	
		const int WM_RBUTTONDOWN = 0x204;
		const int WM_RBUTTONUP = 0x205;
		const int WM_RBUTTONDBLCLK = 0x206;

		/// <summary>
		/// Backing delegate for MouseWheel; the synchronized add and remove lock the instance, so
		/// concurrent subscriptions don't overwrite each other.
		/// </summary>
		MouseWheelEVH mouseWheelHandler;
		public event MouseWheelEVH MouseWheel
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {mouseWheelHandler+=value;}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove{mouseWheelHandler-= value;}
		}
		public event EventHandler MouseDoubleClick;
		IntPtr handle;
		public NWW(System.IntPtr handle)
		{
			this.handle = handle;
			// From here on the window's messages are routed through WndProc below.
			this.AssignHandle(handle);
		}
		protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message m)
		{
			// WndProc で受け取ったメッセージはフィルタリングは必要
			int x,y;
			switch (m.Msg)
			{
				case WM_MOUSEMOVE:
					base.WndProc (ref m);
					break;

				// With subscribers the message is consumed and never reaches the base handler;
				// with none, default wheel handling runs.
				case WM_MOUSEWHEEL:
					x = (int)m.WParam;
					y = (int)m.LParam;
					if (this.mouseWheelHandler != null)
					{
						// The whole wParam is passed as both X and Delta, and the whole lParam as
						// Y.
						this.mouseWheelHandler(this, new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.None,0,x,y,x));
					}
					else
					{
						base.WndProc (ref m);
					}
					break;
				case WM_LBUTTONDBLCLK:
					// Subscribers run first, then the message still reaches the base handler.
					if (this.MouseDoubleClick != null)
					{
						this.MouseDoubleClick(this, EventArgs.Empty);
					}
					base.WndProc (ref m);
					break;
				default:
					base.WndProc (ref m);
					break;
				}
		}
	}
}
