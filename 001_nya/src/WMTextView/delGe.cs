/*
 * Gives worker threads access to properties and methods of WinForms controls (PictureBox, Panel,
 * UserControl, VScrollBar, TextBox and WMTextViewX) without touching them from the wrong thread.
 * Each operation has a private delegate type, a static cached delegate instance, a public wrapper
 * and a private target method. The wrapper checks InvokeRequired. If it is true, the wrapper
 * marshals the target onto the control's owning thread with Control.Invoke, which blocks until it
 * finishes, and casts the boxed result back. Otherwise the wrapper does the same work inline.
 */
using System.Windows.Forms;
using System.Drawing;

namespace WMTextView
{
	// Delegateハンドラーコール処理をルーチン化
	internal static class delGe
	{

		#region "PBox delegate"

		private delegate void PBoxUpDateDG(PictureBox pb);
		/// <summary>
		/// The delegate is built once in the static initializer and reused, so no delegate is
		/// allocated on each call.
		/// </summary>
		private static PBoxUpDateDG PBoxUpDateD = new PBoxUpDateDG(PBoxUpDateM);
		/// <summary>
		/// Update repaints any already-invalidated region right away; it does not invalidate
		/// anything itself.
		/// </summary>
		public static void PBox_PBoxUpDate(PictureBox pb)
		{
			if ( pb.InvokeRequired )
			{
				pb.Invoke(PBoxUpDateD,new object[]{pb});
			}
			else
			{
				pb.Update();
			}
		}
		private static void PBoxUpDateM(PictureBox pb)
		{
			pb.Update();
		}


		private delegate Point getPBoxLocationDG(PictureBox pb);
		private static getPBoxLocationDG getPBoxLocationD
			= new getPBoxLocationDG(getPBoxLocationM);
		public static Point PBox_getPBoxLocation(PictureBox pb)
		{
			if ( pb.InvokeRequired )
			{
				// Invoke returns object, so the Point comes back boxed and this cast unboxes it.
				return (Point)pb.Invoke(getPBoxLocationD,
					new object[]{pb});
			}
			else
			{
				return pb.Location;
			}
		}
		private static Point getPBoxLocationM(PictureBox pb)
		{
			return pb.Location;
		}


		private delegate void setPBoxLocationDG(PictureBox pb,Point pos);
		private static setPBoxLocationDG setPBoxLocationD
			= new setPBoxLocationDG(setPBoxLocationM);
		public static void PBox_setLocation(PictureBox pb, Point pos)
		{
			if ( pb.InvokeRequired )
			{
				pb.Invoke(setPBoxLocationD,
					new object[]{pb,pos});
			}
			else
			{
				pb.Location = pos;
			}
		}
		private static void setPBoxLocationM(PictureBox pb, Point pos)
		{
			pb.Location = pos;
		}


		/// <summary>
		/// This one delegate type serves both the width and the height getters; each one gets its
		/// own cached instance.
		/// </summary>
		private delegate int getPBoxHWDG(PictureBox pb);
		private static getPBoxHWDG getPBoxHeightD
			= new getPBoxHWDG(getPBoxHeightM);
		public static int PBox_getPBoxWidth(PictureBox pb)
		{
			if ( pb.InvokeRequired )
			{
				// The call goes through getPBoxWidthD, which is declared further down. The static
				// initializer assigns it before any call can reach this line, so the field order
				// does not matter.
				return (int)pb.Invoke(getPBoxWidthD,
					new object[]{pb});
			}
			else
			{
				return pb.Width;
			}
		}
		private static int getPBoxWidthM(PictureBox pb)
		{
			return pb.Width;
		}


		private static getPBoxHWDG getPBoxWidthD
			= new getPBoxHWDG(getPBoxWidthM);
		public static int PBox_getPBoxHeight(PictureBox pb)
		{
			if ( pb.InvokeRequired )
			{
				return (int)pb.Invoke(getPBoxHeightD,
					new object[]{pb});
			}
			else
			{
				return pb.Height;
			}
		}
		private static int getPBoxHeightM(PictureBox pb)
		{
			return pb.Height;
		}


		private delegate void setPBoxImageDG(PictureBox pb,Image img);
		private static setPBoxImageDG setPBoxImageD
			= new setPBoxImageDG(setPBoxImageM);
		public static void PBox_setPBoxImage(PictureBox pb, Image img)
		{
			if ( pb.InvokeRequired )
			{
				pb.Invoke(setPBoxImageD,
					new object[]{pb,img});
			}
			else
			{
				pb.Image = img;
			}

		}
		private static void setPBoxImageM(PictureBox pb, Image img)
		{
			pb.Image = img;
		}

		#endregion

		#region "Panel delegate"

		/// <summary>
		/// Panel and UserControl height reads follow the same pattern as the PictureBox getters,
		/// with a delegate typed to each control class.
		/// </summary>
		private delegate int getPanelHWDG(Panel pb);
		private static getPanelHWDG getPanelHeightD
			= new getPanelHWDG(getPanelHeightM);
		public static int Panel_getPanelHeight(Panel pb)
		{
			if ( pb.InvokeRequired )
			{
				return (int)pb.Invoke(getPanelHeightD,
					new object[]{pb});
			}
			else
			{
				return pb.Height;
			}
		}
		private static int getPanelHeightM(Panel pb)
		{
			return pb.Height;
		}

		#endregion

		#region "UserControl delegate"

		private delegate int getUCHWDG(UserControl pb);
		private static getUCHWDG getUCHeightD
			= new getUCHWDG(getUCHeightM);
		public static int UC_getUCHeight(UserControl pb)
		{
			if ( pb.InvokeRequired )
			{
				return (int)pb.Invoke(getUCHeightD,
					new object[]{pb});
			}
			else
			{
				return pb.Height;
			}
		}
		private static int getUCHeightM(UserControl pb)
		{
			return pb.Height;
		}

		#endregion
		#region "VScrollbar delegate"

		private delegate void SetVVScrollBarDG(VScrollBar vsb,int val);
		private static SetVVScrollBarDG SetVVScrollBarD
			= new SetVVScrollBarDG(SetVVScrollBarM);
		/// <summary>
		/// Value is written only when val is strictly below Maximum. With Maximum 100, a val of 99
		/// is applied, while 100 or more is ignored and leaves the thumb where it was. The
		/// marshalled path applies the same check.
		/// </summary>
		public static void SetVVScrollBar(VScrollBar pb,int val)
		{
			if ( pb.InvokeRequired )
			{
				pb.Invoke(SetVVScrollBarD,
					new object[]{pb,val});
			}
			else
			{
				if ( pb.Maximum > val )
				{
					pb.Value = val;
				}
			}
		}
		private static void SetVVScrollBarM(VScrollBar pb,int val)
		{
			if ( pb.Maximum > val )
			{
				pb.Value = val;
			}
		}
		private static SetVVScrollBarDG SetMVVScrollBarD
			= new SetVVScrollBarDG(SetMVVScrollBarM);
		/// <summary>
		/// Sets the scrollbar's Maximum only for positive values, so zero or a negative val leaves
		/// the existing range unchanged.
		/// </summary>
		public static void SetMVVScrollBar(VScrollBar pb,int val)
		{
			if ( pb.InvokeRequired )
			{
				pb.Invoke(SetMVVScrollBarD,
					new object[]{pb,val});
			}
			else
			{
				if ( val > 0 )
				{
					pb.Maximum = val;
				}
			}
		}
		private static void SetMVVScrollBarM(VScrollBar pb,int val)
		{
			if ( val > 0 )
			{
				pb.Maximum = val;
			}
		}

		#endregion

		#region "TextBox delegate"

		private delegate void setTBTxtDelegate(TextBox tb,string str);
		private delegate string getTBTxtDelegate(TextBox tb);
		private delegate bool getTBVisDelegate(TextBox tb);
		private delegate void setTBVisDelegate(TextBox tb,bool f);
		private static setTBTxtDelegate setTBMSGDG = new
			setTBTxtDelegate(setTBMessageM);
		private static getTBTxtDelegate getTBTxtD = new
			getTBTxtDelegate(getTBTxtM);
		private static getTBVisDelegate getTBVisDG = new
			getTBVisDelegate(getTBVisM);
		private static setTBVisDelegate setTBVisDG = new
			setTBVisDelegate(setTBVisM);
		public static void TB_setTxt(TextBox tb,string msg)
		{
			if ( tb.InvokeRequired )
			{
				tb.Invoke(setTBMSGDG,
					new object[]{tb,msg});
			}
			else
			{
				tb.Text = msg;
			}
		}
		private static void setTBMessageM(TextBox tb,string msg)
		{
			tb.Text = msg;
		}
		public static string TB_getTxt(TextBox tb)
		{
			if ( tb.InvokeRequired )
			{
				return (string)tb.Invoke(getTBTxtD,
					new object[]{tb});
			}
			else
			{
				return tb.Text;
			}
		}
		private static string getTBTxtM(TextBox tb)
		{
			return tb.Text;
		}

		/// <summary>
		/// Unlike the other wrappers, this one does not check InvokeRequired and always goes
		/// through Invoke. On the owning thread, Invoke runs the delegate directly.
		/// </summary>
		public static void TB_setVis(TextBox tb,bool f)
		{
			tb.Invoke(setTBVisDG,
				new object[]{tb,f});
		}
		private static void setTBVisM(TextBox tb,bool f)
		{
			tb.Visible = f;
		}

		public static bool TB_getVis(TextBox tb)
		{
			if ( tb.InvokeRequired )
			{
				return (bool)tb.Invoke(getTBVisDG,
					new object[]{tb});
			}
			else
			{
				return tb.Visible;
			}
		}
		private static bool getTBVisM(TextBox tb)
		{
			return tb.Visible;
		}


		#endregion

		#region "Wmlview delegate"
		private delegate void WMTextViewXVisDG(WMTextViewX wmtvX);
		private static WMTextViewXVisDG WMTextViewXVisD
			= new WMTextViewXVisDG(WMTextViewXVisM);
		/// <summary>
		/// Despite the Vis name, the work done on the control's thread is a Focus call, and
		/// visibility is not changed.
		/// </summary>
		public static void WMTextViewXVis(WMTextViewX wmtvX)
		{
			if ( wmtvX.InvokeRequired )
			{
				wmtvX.Invoke(WMTextViewXVisD,
					new object[]{wmtvX});
			}
			else
			{
				wmtvX.Focus();
			}
		}
		private static void WMTextViewXVisM(WMTextViewX wmtvX)
		{
			wmtvX.Focus();
		}
		#endregion

	}
}
