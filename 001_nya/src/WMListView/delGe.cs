/*
 * Lets code on any thread read and change Windows Forms controls (picture boxes, panels, labels,
 * scroll bars, text boxes, user controls and WMListViewX) by running each access on the thread
 * that owns the control. Most public methods check InvokeRequired. When it is true, they pass a
 * cached static delegate and their arguments to Control.Invoke, which blocks the caller until the
 * owning thread has run the matching private method. Invoke returns the result boxed as object,
 * and the caller casts it back. When InvokeRequired is false, the same property access runs
 * directly. The only shared state is the delegate fields, created once during static
 * initialization.
 */
using System.Windows.Forms;
using System.Drawing;

namespace WMListView
{
    /// <summary>
    /// Static holder for the marshalling helpers; each private delegate type exists only to bind
    /// one or two private worker methods.
    /// </summary>
    static class delGe
    {
        /// <summary>
        /// Delegate shape for reading a PictureBox location; getPBoxLocationD below is its only
        /// instance.
        /// </summary>
        private delegate Point getPBoxLocationDG(PictureBox pb);
        private static getPBoxLocationDG getPBoxLocationD = new getPBoxLocationDG(getPBoxLocationM);
        /// <summary>
        /// Unlike the other getters here, this one calls Invoke without checking InvokeRequired, so
        /// a call from the owning thread also goes through Invoke; the returned object is unboxed
        /// to Point.
        /// </summary>
        public static Point PBox_getPBoxLocation(PictureBox pb)
        {
            return (Point)pb.Invoke(getPBoxLocationD, new object[] { pb });
        }
        private static Point getPBoxLocationM(PictureBox pb)
        {
            return pb.Location;
        }

        private delegate void setPBoxLocationDG(PictureBox pb, Point pos);
        private static setPBoxLocationDG setPBoxLocationD = new setPBoxLocationDG(setPBoxLocationM);
        /// <summary>
        /// The direct branch and setPBoxLocationM make the same assignment, so both paths leave the
        /// control in the same state.
        /// </summary>
        public static void PBox_setLocation(PictureBox pb, Point pos)
        {
            if (pb.InvokeRequired)
                pb.Invoke(setPBoxLocationD, new object[] { pb, pos });
            else
                pb.Location = pos;

        }
        private static void setPBoxLocationM(PictureBox pb, Point pos)
        {
            pb.Location = pos;
        }

        /// <summary>
        /// One delegate type serves both the height and the width reader, since both take a
        /// PictureBox and return an int; the two cached instances differ only in the bound method.
        /// </summary>
        private delegate int getPBoxHWDG(PictureBox pb);
        private static getPBoxHWDG getPBoxHeightD = new getPBoxHWDG(getPBoxHeightM);
        private static getPBoxHWDG getPBoxWidthD = new getPBoxHWDG(getPBoxWidthM);
        /// <summary>
        /// Through Invoke the width comes back boxed as object, and the cast unboxes it to int.
        /// </summary>
        public static int PBox_getPBoxWidth(PictureBox pb)
        {
            if (pb.InvokeRequired)
                return (int)pb.Invoke(getPBoxWidthD, new object[] { pb });
            else
                return pb.Width;
        }
        private static int getPBoxWidthM(PictureBox pb)
        {
            return pb.Width;
        }
        public static int PBox_getPBoxHeight(PictureBox pb)
        {
            if (pb.InvokeRequired)
                return (int)pb.Invoke(getPBoxHeightD, new object[] { pb });
            else
                return pb.Height;
        }
        private static int getPBoxHeightM(PictureBox pb)
        {
            return pb.Height;
        }

        private delegate void setPBoxImageDG(PictureBox pb, Image img);
        private static setPBoxImageDG setPBoxImageD = new setPBoxImageDG(setPBoxImageM);
        public static void PBox_setPBoxImage(PictureBox pb, Image img)
        {
            if (pb.InvokeRequired)
                pb.Invoke(setPBoxImageD, new object[] { pb, img });
            else
                pb.Image = img;
        }
        private static void setPBoxImageM(PictureBox pb, Image img)
        {
            pb.Image = img;
        }

        private delegate void PBoxUpDateDG(PictureBox pb);
        private static PBoxUpDateDG PBoxUpDateD = new PBoxUpDateDG(PBoxUpDateM);
        /// <summary>
        /// Calls Control.Update, which paints any invalidated area at once instead of waiting for
        /// the message loop; through Invoke this happens on the owning thread before the caller
        /// resumes.
        /// </summary>
        public static void PBox_PBoxUpDate(PictureBox pb)
        {
            if (pb.InvokeRequired)
                pb.Invoke(PBoxUpDateD, new object[] { pb });
            else
                pb.Update();
        }
        private static void PBoxUpDateM(PictureBox pb)
        {
            pb.Update();
        }

        /// <summary>
        /// The parameter is named pb here too, but this delegate and its helper take a Panel and
        /// read only its height.
        /// </summary>
        private delegate int getPanelHWDG(Panel pb);
        private static getPanelHWDG getPanelHeightD = new getPanelHWDG(getPanelHeightM);
        public static int Panel_getPanelHeight(Panel pb)
        {
            if (pb.InvokeRequired)
                return (int)pb.Invoke(getPanelHeightD, new object[] { pb });
            else
                return pb.Height;
        }
        private static int getPanelHeightM(Panel pb)
        {
            return pb.Height;
        }


        /// <summary>
        /// One delegate type binds two workers: SetVVScrollBarM writes Value and SetMVVScrollBarM
        /// writes Maximum.
        /// </summary>
        private delegate void SetVVScrollBarDG(VScrollBar vsb, int val);
        private static SetVVScrollBarDG SetVVScrollBarD = new SetVVScrollBarDG(SetVVScrollBarM);
        private static SetVVScrollBarDG SetMVVScrollBarD = new SetVVScrollBarDG(SetMVVScrollBarM);
        /// <summary>
        /// Writes Value only when it is strictly below Maximum; with Maximum 100, val 99 is applied
        /// and val 100 leaves the bar unchanged. SetVVScrollBarM repeats the same check, so both
        /// paths behave alike.
        /// </summary>
        public static void SetVVScrollBar(VScrollBar pb, int val)
        {
            if (pb.InvokeRequired)
                pb.Invoke(SetVVScrollBarD, new object[] { pb, val });
            else
                if (pb.Maximum > val)
                    pb.Value = val;
        }
        private static void SetVVScrollBarM(VScrollBar pb, int val)
        {
            if (pb.Maximum > val)
                pb.Value = val;
        }
        /// <summary>
        /// Writes Maximum only for a positive val; with val 0 or less the old Maximum stays.
        /// Calling this before SetVVScrollBar lets a larger Value pass that method's Maximum check.
        /// </summary>
        public static void SetMVVScrollBar(VScrollBar pb, int val)
        {
            if (pb.InvokeRequired)
                pb.Invoke(SetMVVScrollBarD, new object[] { pb, val });
            else
                if (val > 0)
                    pb.Maximum = val;

        }
        private static void SetMVVScrollBarM(VScrollBar pb,int val)
        {
            if(val > 0)
                pb.Maximum = val;
        }


        private delegate int getUCHWDG(UserControl pb);
        private static getUCHWDG getUCHeightD = new getUCHWDG(getUCHeightM);
        /// <summary>
        /// Reads the height of any UserControl on its owning thread.
        /// </summary>
        public static int UC_getUCHeight(UserControl pb)
        {
            if (pb.InvokeRequired)
                return (int)pb.Invoke(getUCHeightD, new object[] { pb });
            else
                return pb.Height;
        }
        private static int getUCHeightM(UserControl pb)
        {
            return pb.Height;
        }

        private delegate bool getUCFocusDG(UserControl pb);
        private static getUCFocusDG getUCFocusD = new getUCFocusDG(getUCFocusM);
        /// <summary>
        /// Returns Focused, which is true only when the control itself holds input focus.
        /// </summary>
        public static bool UC_getUCFocus(UserControl pb)
        {
            if (pb.InvokeRequired)
                return (bool)pb.Invoke(getUCFocusD, new object[] { pb });
            else
                return pb.Focused;
        }
        private static bool getUCFocusM(UserControl pb)
        {
            return pb.Focused;
        }


        private delegate Point getLabelLocationDG(Label pb);
        private static getLabelLocationDG getLabelLocationD = new getLabelLocationDG(getLabelLocationM);
        /// <summary>
        /// Same result as the picture box location reader, but this one checks InvokeRequired first
        /// and reads Location directly on the owning thread.
        /// </summary>
        public static Point Label_getLabelLocation(Label pb)
        {
            if (pb.InvokeRequired)
                return (Point)pb.Invoke(getLabelLocationD, new object[] { pb });
            else
                return pb.Location;
        }
        private static Point getLabelLocationM(Label pb)
        {
            return pb.Location;
        }

        private delegate void setLabelLocationDG(Label pb, Point pos);
        private static setLabelLocationDG setLabelLocationD = new setLabelLocationDG(setLabelLocationM);
        /// <summary>
        /// Moves the label on the owning thread; setLabelLocationM performs the identical
        /// assignment for the Invoke path.
        /// </summary>
        public static void Label_setLabelLocation(Label pb, Point pos)
        {
            if (pb.InvokeRequired)
                pb.Invoke(setLabelLocationD, new object[] { pb, pos });
            else
                pb.Location = pos;

        }
        private static void setLabelLocationM(Label pb, Point pos)
        {
            pb.Location = pos;
        }

        /// <summary>
        /// As with picture boxes, the label height and width readers share one delegate type.
        /// </summary>
        private delegate int getLabelHWDG(Label pb);
        private static getLabelHWDG getLabelHeightD = new getLabelHWDG(getLabelHeightM);
        private static getLabelHWDG getLabelWidthD = new getLabelHWDG(getLabelWidthM);
        public static int Label_getLabelWidth(Label pb)
        {
            if (pb.InvokeRequired)
                return (int)pb.Invoke(getLabelWidthD, new object[] { pb });
            else
                return pb.Width;
        }
        private static int getLabelWidthM(Label pb)
        {
            return pb.Width;
        }
        public static int Label_getLabelHeight(Label pb)
        {
            if (pb.InvokeRequired)
                return (int)pb.Invoke(getLabelHeightD, new object[] { pb });
            else
                return pb.Height;
        }
        private static int getLabelHeightM(Label pb)
        {
            return pb.Height;
        }


        /// <summary>
        /// Setter delegates for label size; the two instances bind the width and the height worker
        /// respectively.
        /// </summary>
        private delegate void setLabelHWDG(Label pb, int d);
        private static setLabelHWDG setLabelHeightD = new setLabelHWDG(setLabelHeightM);
        private static setLabelHWDG setLabelWidthD = new setLabelHWDG(setLabelWidthM);
        /// <summary>
        /// Assigning Width keeps the label's Left position and changes only its extent;
        /// Label_setLabelHeight below works the same way on Height.
        /// </summary>
        public static void Label_setLabelWidth(Label pb, int d)
        {
            if (pb.InvokeRequired)
                pb.Invoke(setLabelWidthD, new object[] { pb, d });
            else
                pb.Width = d;
        }
        private static void setLabelWidthM(Label pb, int d)
        {
            pb.Width = d;
        }
        public static void Label_setLabelHeight(Label pb, int d)
        {
            if (pb.InvokeRequired)
                pb.Invoke(setLabelHeightD, new object[] { pb, d });
            else
                pb.Height = d;
        }
        private static void setLabelHeightM(Label pb, int d)
        {
            pb.Height = d;
        }

        private delegate void WMLVDataClearDG(WMListViewX rb);
        private static WMLVDataClearDG WMLVDataClearD = new WMLVDataClearDG(WMLVDataClearM);
        /// <summary>
        /// Clears the listitemPool collection reached through the control's Data property on the
        /// control's own thread, so the clear runs in order with other work on that thread.
        /// </summary>
        public static void WMLVDataClear(WMListViewX rb)
        {
            if (rb.InvokeRequired)
                rb.Invoke(WMLVDataClearD, new object[] { rb });
            else
                rb.Data.listitemPool.Clear();
        }
        private static void WMLVDataClearM(WMListViewX rb)
        {
            rb.Data.listitemPool.Clear();            
        }

        private delegate void setTBTxtDelegate(TextBox tb, string str);
        private static setTBTxtDelegate setTBMSGDG = new setTBTxtDelegate(setTBMessageM);
        /// <summary>
        /// Replaces the text box's whole Text on the owning thread; TB_getTxt below reads it back
        /// the same way.
        /// </summary>
        public static void TB_setTxt(TextBox tb, string msg)
        {
            if (tb.InvokeRequired)
                tb.Invoke(setTBMSGDG, new object[] { tb, msg });
            else
                tb.Text = msg;
        }
        private static void setTBMessageM(TextBox tb, string msg)
        {
            tb.Text = msg;
        }
        private delegate string getTBTxtDelegate(TextBox tb);
        private static getTBTxtDelegate getTBTxtD = new getTBTxtDelegate(getTBTxtM);
        public static string TB_getTxt(TextBox tb)
        {
            if (tb.InvokeRequired)
                return (string)tb.Invoke(getTBTxtD, new object[] { tb });
            else
                return tb.Text;
        }
        private static string getTBTxtM(TextBox tb)
        {
            return tb.Text;
        }
        /// <summary>
        /// The visibility delegates are used crosswise: TB_setVis passes setTBVisDG, which is
        /// declared further down. This works because the field is static and initialized before any
        /// method can run.
        /// </summary>
        private delegate bool getTBVisDelegate(TextBox tb);
        private static getTBVisDelegate getTBVisDG = new getTBVisDelegate(getTBVisM);
        public static void TB_setVis(TextBox tb, bool f)
        {
            if (tb.InvokeRequired)
                tb.Invoke(setTBVisDG, new object[] { tb, f });
            else
                tb.Visible = f;
        }
        private static void setTBVisM(TextBox tb, bool f)
        {
            tb.Visible = f;
        }
        private delegate void setTBVisDelegate(TextBox tb, bool f);
        private static setTBVisDelegate setTBVisDG = new setTBVisDelegate(setTBVisM);
        /// <summary>
        /// Visible also reflects the parent chain, so this can return false after TB_setVis(tb,
        /// true) if a parent is hidden.
        /// </summary>
        public static bool TB_getVis(TextBox tb)
        {
            if (tb.InvokeRequired)
                return (bool)tb.Invoke(getTBVisDG, new object[] { tb });
            else
                return tb.Visible;
        }
        private static bool getTBVisM(TextBox tb)
        {
            return tb.Visible;
        }
        private delegate void WMListViewXVisDG(WMListViewX wmlvX);
        private static WMListViewXVisDG WMListViewXVisD = new WMListViewXVisDG(WMListViewXVisM);
        /// <summary>
        /// Calls Focus on the WMListViewX and does not change its Visible property; the bool that
        /// Focus returns is discarded on both paths.
        /// </summary>
        public static void WMListViewXVis(WMListViewX wmlvX)
        {
            if (wmlvX.InvokeRequired)
                wmlvX.Invoke(WMListViewXVisD, new object[] { wmlvX });
            else
                wmlvX.Focus();
        }
        private static void WMListViewXVisM(WMListViewX wmlvX)
        {
            wmlvX.Focus();
        }

    }
}
