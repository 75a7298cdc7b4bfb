/*
 * Moves reads and writes of Windows Forms controls from worker threads onto the thread that owns
 * each control. Each operation is a pair of methods. A public wrapper calls Control.Invoke with a
 * cached static delegate, and a private method does the real property access on the UI thread.
 * Invoke blocks the caller until that method returns and hands back its result as object, which
 * the wrapper casts. The delegate fields are static, built once at type initialization and shared
 * by every caller; a few label wrappers test InvokeRequired and run inline when already on the UI
 * thread, and the public formCloseFlg lets some wrappers skip marshalling altogether.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.Drawing;

namespace nya
{
    /// <summary>
    /// 別スレッド用デリゲードクラス メソッド
    /// </summary>
    class DelGe
    {

        /// <summary>
        /// Shared by all threads. When true, LV_getItemTag returns null, and the four ProgressBar
        /// wrappers and LBL_setTxt return without calling Invoke. Every other wrapper ignores it
        /// and still marshals, so setting it does not stop all UI calls.
        /// </summary>
        public static bool formCloseFlg = false;

        #region ListView系

        #region ListView 追加・変更・削除

        #region Listview追加
        // SubItemの中身を引数にListViewItemのインスタンスが必要
        public static ListViewItem LV_addtem(ListView lv, ListViewItem item)
        {
            // Blocks until the UI thread has added the row; the cast matches addlistitemM's return
            // type. Items.Add returns the item it inserted, which is the instance passed in, so
            // the caller can keep using that reference to refer to the new row.
            return (ListViewItem)lv.Invoke(addlistitemD, lv, item);
        }
        // Listview追加（一行追加版）
        private static ListViewItem addlistitemM(ListView lv, ListViewItem item)
        {
            // Runs on the UI thread only, reached through addlistitemD; calling it from a worker
            // directly would touch the control off its owning thread.
            return lv.Items.Add(item);
        }
        #endregion

        #region ListView変更

        // Listview変更（１行のみ）
        public static void LV_setitem(ListView lv, int idx, ListViewItem item)
        {
            // idx must be an existing row index; otherwise the indexer throws on the UI thread,
            // and Invoke carries that exception back to this caller.
            lv.Invoke(setlistitemD, lv, idx, item);

        }
        private static void setlistitemM(ListView lv, int idx, ListViewItem item)
        {
            // Replaces the whole row, its subitems and Tag included, with the new item instead of
            // editing the old row in place.
            lv.Items[idx] = item;
        }

        #endregion

        #region ListView選択

        public static void LV_selitem(ListView lv, int idx)
        {
            // Marshals the selection; unlike LV_setitem, a bad index is tolerated on the UI side,
            // as the check below shows.
            lv.Invoke(sellistitemD, lv, idx);
        }
        private static void sellistitemM(ListView lv, int idx)
        {
            // Indexes at or past the end are ignored instead of throwing. For example, with 4
            // rows, idx 4 does nothing and idx 3 selects the last row. For any non-negative idx
            // the second test already implies the first.
            if (lv.Items.Count > 0 && lv.Items.Count > idx)
            {
                // Only sets this row's Selected flag; other rows already selected are not cleared
                // by this code.
                lv.Items[idx].Selected = true;
                // Scrolls the list so the row just selected is on screen.
                lv.EnsureVisible(idx);
            }
        }

        #endregion

        #region ListView 取得

        public static string LV_getitemTxt(ListView lv, int idx, int col)
        {
            // Returns one cell's text. In ListView SubItems, col 0 is the item's own text and
            // higher numbers are the later columns; a row or column outside range makes the
            // indexer throw, and that exception comes back through Invoke.
            return (string)lv.Invoke(getlistitemTxtD, lv, idx, col);
        }
        private static string getlistitemTxtM(ListView lv, int idx, int col)
        {
            if (lv.Items[idx].SubItems[col].Text == null)
            {
                //windwos CE4のOutOfMemory対策
                return "";
            }
            else
            {
                return lv.Items[idx].SubItems[col].Text;
            }
        }

        #endregion

        #region ListView 変更
        public static void LV_setitemTxt(ListView lv, int idx, int col, string str)
        {
            // Writes one cell; col must already exist in that row's SubItems, because the indexer
            // does not add columns.
            lv.Invoke(setlistitemTxtD, lv, idx, col, str);
        }
        private static void setlistitemTxtM(ListView lv, int idx, int col, string str)
        {
            lv.Items[idx].SubItems[col].Text = str;
        }

        #endregion

        #region ListView 削除
        public static void LV_itemDel(ListView lv, int idx)
        {
            // Removing a row shifts every later row down by one. For example, deleting idx 2 from
            // 5 rows makes the old row 3 become row 2, so callers deleting several rows by index
            // should go from the highest index down.
            lv.Invoke(dellistitemD, lv, idx);
        }
        private static void dellistitemM(ListView lv, int idx)
        {
            lv.Items.RemoveAt(idx);
        }

        #endregion

        #region ListView Tag取得

        public static object LV_getItemTag(ListView lv, int idx)
        {
            // Returns null without marshalling once formCloseFlg is set. A null result can
            // therefore mean no tag, a bad index or a closing form, and callers cannot tell these
            // apart.
            if (formCloseFlg) return null;
            else return lv.Invoke(getlistTagD, lv, idx);
        }
        private static object getlistTagM(ListView lv, int idx)
        {
            object ret = null;
            // Any failure here, such as idx out of range, is swallowed and leaves ret null, so
            // this lookup does not throw on the UI thread for a bad index, unlike the other
            // indexed wrappers.
            try
            {
                if (lv.Items[idx].Tag != null)
                {
                    ret = lv.Items[idx].Tag;
                }
            }
            catch { }
            return ret;
        }

        #endregion

        #region ListView Tag変更
        public static void LV_setItemTag(ListView lv, int idx, object obj)
        {
            // Tag accepts any object. LV_delItem later matches rows by Tag.ToString(), so the tags
            // stored here decide which rows that method removes.
            lv.Invoke(setlistTagD, lv, idx, obj);
        }
        private static void setlistTagM(ListView lv, int idx, object obj)
        {
            lv.Items[idx].Tag = obj;
        }

        #endregion

        #region ListView Clear

        public static void LV_itemClear(ListView lv)
        {
            // Removes every row on the UI thread; indexes and tags held by a worker from before
            // this call no longer refer to anything.
            lv.Invoke(clearlistD, lv);
        }
        private static void clearlistM(ListView lv)
        {
            lv.Items.Clear();
        }

        #region ListView デリゲード定義
        /// <summary>
        /// Each delegate type fixes the parameter list that Invoke passes on. The arguments given
        /// to Invoke must match it in count and type, or the call fails at run time.
        /// </summary>
        private delegate ListViewItem addLVItemDG(ListView lv, string item);           //ListView/追加
        private delegate ListViewItem addlistitemDG(ListView lv, ListViewItem item);
        private delegate void addlistitemsDG(ListView lv, ListViewItem[] items);

        private delegate void setlistitemDG(ListView lv, int idx, ListViewItem item); //ListView/設定

        private delegate void sellistitemDG(ListView lv, int idx);                          //ListView/選択

        private delegate string getlistitemTxtDG(ListView lv, int idx, int col);            //ListView/取得

        private delegate void setlistitemTxtDG(ListView lv, int idx, int col, string str); //ListView/変更

        private delegate void dellistitemDG(ListView lv, int idx);      //ListView/削除

        private delegate object getlistTagDG(ListView lv, int idx);             //ListView/タグ取得
        private delegate void setlistitemTagDG(ListView lv, int idx, object obj);   //ListView/タグ変更
        private delegate void clearlistDG(ListView lv);  //ListViewClear
        #endregion

        #region ListView デリゲード メソッド生成
        /// <summary>
        /// Built once when the class is initialized. Type initialization finishes before any static
        /// method runs, so the wrappers above can use these fields even though they are declared
        /// after them.
        /// </summary>
        private static addlistitemDG addlistitemD = new addlistitemDG(addlistitemM);
        private static setlistitemDG setlistitemD = new setlistitemDG(setlistitemM);
        private static sellistitemDG sellistitemD = new sellistitemDG(sellistitemM);
        private static getlistitemTxtDG getlistitemTxtD = new getlistitemTxtDG(getlistitemTxtM);
        private static setlistitemTxtDG setlistitemTxtD = new setlistitemTxtDG(setlistitemTxtM);
        private static dellistitemDG dellistitemD = new dellistitemDG(dellistitemM);
        private static getlistTagDG getlistTagD = new getlistTagDG(getlistTagM);
        private static setlistitemTagDG setlistTagD = new setlistitemTagDG(setlistTagM);
        private static clearlistDG clearlistD = new clearlistDG(clearlistM);
        #endregion

        #endregion

        #region ListView LVBG

        private delegate void setLVItemColorDG(ListView lv, ListViewItem lvi, Color color);
        private static setLVItemColorDG setLVIColorD = new setLVItemColorDG(setLVIColorM);
        public static void LV_setBGcolor(ListView lv, ListViewItem lvi, Color color)
        {
            // lv only chooses the thread; the color is applied to lvi itself, so lvi should be a
            // row owned by lv's thread.
            lv.Invoke(setLVIColorD, lv, lvi, color);
        }
        private static void setLVIColorM(ListView lv, ListViewItem lvi, Color color)
        {
            lvi.BackColor = color;
        }

        #endregion

        #region ListView 全体操作系

        #region ListView BeginUpdate
        /// <summary>
        /// One delegate shape for actions that take only a ListView; BeginUpdate, EndUpdate and
        /// Update all reuse it.
        /// </summary>
        private delegate void clrLVDG (ListView lv);    //ListView/基本

        private static clrLVDG LVBeginUpdateD = new clrLVDG(LVBeginUpdateM);

        public static void LV_beginUpdate(ListView lv)
        {
            // Suspends redrawing of the list until LV_endUpdate. Pair each call with LV_endUpdate,
            // usually around a batch of LV_addtem calls, so the list repaints once at the end
            // instead of after every row.
            lv.Invoke(LVBeginUpdateD, lv);
        }
        private static void LVBeginUpdateM(ListView lv)
        {
            lv.BeginUpdate();
        }
        #endregion

        #region ListView EndUpdate

        private static clrLVDG LVEndUpdateD = new clrLVDG(LVEndUpdateM);

        public static void LV_endUpdate(ListView lv)
        {
            // Ends the suspension started by LV_beginUpdate and lets the list repaint.
            lv.Invoke(LVEndUpdateD, lv);
        }
        private static void LVEndUpdateM(ListView lv)
        {
            lv.EndUpdate();
        }
        #endregion

        #region ListView  count
        private delegate int countLVDG (ListView lv); //ListView/大きな処理

        private static countLVDG LVcountD = new countLVDG(LVcountM);

        public static int LV_itemCount(ListView lv)
        {
            // The count is read in its own Invoke. Other code on the UI thread can add or remove
            // rows between this call and a later indexed call, because each wrapper crosses the
            // thread boundary on its own.
            return (int)lv.Invoke(LVcountD, lv);
        }
        private static int LVcountM(ListView lv)
        {
            return lv.Items.Count;
        }

        #endregion

        #region ListView getSleItem

        public static int[] LV_getSleItem(ListView lv)
        {
            // Returns a copied array instead of the live SelectedIndices collection, so the worker
            // can read the result without touching the control again.
            return (int[])lv.Invoke(LVgetLVSItmD, lv);
        }

        private delegate int[] getLVSItmDG (ListView lv);
        private static getLVSItmDG LVgetLVSItmD = new getLVSItmDG(LVgetSleItemM);
        private static int[] LVgetSleItemM (ListView lv)
        {
            // Sized from SelectedIndices.Count, so when nothing is selected the result is an empty
            // array, not null.
            int[] ret = new int[lv.SelectedIndices.Count];
            int cnt = 0;
            // Copies indices in the order the collection yields them. For example, with rows 2 and
            // 5 selected the result is a two-element array holding 2 and 5.
            foreach (int idx in lv.SelectedIndices)
            {
                ret[cnt] = idx;
                cnt++;
            }
            return ret;
        }
        #endregion

        #region delete

        private delegate void delLVSItmDG (ListView lv, string[] tags);        //ListView/削除処理
        private delegate void sortLVSItmDG(ListView lv, string[] tags);  //ソート処理

        private static delLVSItmDG delLVSItmD = new delLVSItmDG(delLVSItmM);

        /// <summary>
        /// 【メイン】ListViewの指定されたタグを持つアイテムを削除
        /// </summary>
        /// <param name="lv">対象のListView</param>
        /// <param name="tags">削除する項目のタグ</param>
        public static void LV_delItem(ListView lv, string [] tags)
        {
            // Runs the whole match-and-remove pass as a single UI-thread call, so no other UI
            // message runs between matching and removing.
            lv.Invoke(delLVSItmD,lv,tags);
        }

        /// <summary>
        /// 【実体】ListViewの指定されたタグを持つアイテムを削除
        /// </summary>
        /// <param name="lv">対象のListView</param>
        /// <param name="tags">削除する項目のタグ</param>
        private static void delLVSItmM(ListView lv, string [] tags)
        {
            // The Hashtable is used as a set of tag strings. Only ContainsKey is consulted and the
            // stored value is never read, so duplicate entries in tags collapse into one key.
            System.Collections.Hashtable db_list = new System.Collections.Hashtable();
            for (int i = 0; i < tags.Length; i++)
            {
                // Empty strings are not added, so an empty entry in tags never matches a row whose
                // Tag converts to an empty string.
                if (tags[i] != "") db_list[tags[i]] = "0";
            }

            foreach (ListViewItem item in lv.Items)
            {
                // Matching uses Tag.ToString(). For example, a row tagged with the number 42
                // matches the string "42" in tags.
                if (db_list.ContainsKey(item.Tag.ToString()))
                {
                    lv.Items.Remove(item);
                }
            }
        }

        #endregion

        #region ListView Focus
        /// <summary>
        /// Reuses the clearlistDG delegate type because its shape is the same single ListView
        /// parameter.
        /// </summary>
        private static clearlistDG LVFocus2D = new clearlistDG(LVFocus2M);
        public static void LVFocus2(ListView lv)
        {
            lv.Invoke(LVFocus2D, lv);
        }
        private static void LVFocus2M(ListView lv)
        {
            // Focus comes first. Then, if the list has rows and nothing is selected, row 0 is
            // selected and scrolled into view so keyboard navigation starts at the top. An
            // existing selection is left unchanged.
            lv.Focus();
            if (lv.Items.Count > 0 && lv.SelectedIndices.Count < 1)
            {
                lv.Items[0].Selected = true;
                lv.EnsureVisible(0);
            }
        }

        #endregion

        #region ListView Update
        private static clrLVDG LVUpdateD = new clrLVDG(LVUpdateM);

        public static void LV_Update(ListView lv)
        {
            // Control.Update repaints the area that is already invalidated right away, instead of
            // waiting for the paint message in the queue.
            lv.Invoke(LVUpdateD, lv);
        }
        private static void LVUpdateM(ListView lv)
        {
            lv.Update();
        }
        #endregion
        #endregion

        #endregion

        #endregion

        #region ProgressBar系

        #region PB Max値指定
        public static void setPBmax(ProgressBar pb, int num)
        {
            // Skipped once formCloseFlg is set, so a worker still reporting progress while the
            // form closes does not marshal onto it.
            if (formCloseFlg == false)
            {
                pb.Invoke(setPBmaxDG, pb, num);
            }
        }
        private static void setProgressBarMax(ProgressBar pb, int num)
        {
            pb.Maximum = num;
        }
        #endregion
        #region PB Min値指定
        public static void setPBmin(ProgressBar pb, int num)
        {
            if (formCloseFlg == false)
            {
                pb.Invoke(setPBminDG, pb, num);
            }
        }
        private static void setProgressBarMin(ProgressBar pb, int num)
        {
            pb.Minimum = num;
        }
        #endregion
        #region PB 現在値指定
        public static void setPBval(ProgressBar pb, int num)
        {
            if (formCloseFlg == false)
            {
                pb.Invoke(setPBvalDG, pb, num);
            }
        }
        private static void setProgressBarVal(ProgressBar pb, int num)
        {
            // Values above Maximum are clamped before assignment. For example, with Maximum 100, a
            // call with 150 sets Value to 100.
            if (pb.Maximum < num) num = pb.Maximum;
            pb.Value = num;
        }
        #endregion
        #region PB +1進める
        public static void incPBval(ProgressBar pb)
        {
            if (formCloseFlg == false)
            {
                pb.Invoke(incPBvalDG, pb);
            }
        }
        private static void incProgressBarVal(ProgressBar pb)
        {
            // Stops at Maximum. For example, at Value 99 with Maximum 100 the first call gives 100
            // and every later call leaves it at 100.
            if (pb.Value < pb.Maximum) pb.Value += 1;
        }
        #endregion
        #region デリゲード メソッド定義
        /// <summary>
        /// One delegate shape serves the Maximum, Minimum and Value setters; incPBVALDelegate takes
        /// no number because the step is fixed at one.
        /// </summary>
        private delegate void setPBNUMDelegate(ProgressBar pb, int num);
        private delegate void incPBVALDelegate(ProgressBar pb);
        #endregion

        #region デリゲード メソッド生成
        private static setPBNUMDelegate setPBmaxDG = new setPBNUMDelegate(setProgressBarMax);   //Max値の指定
        private static setPBNUMDelegate setPBminDG = new setPBNUMDelegate(setProgressBarMin);   //Min値の指定
        private static setPBNUMDelegate setPBvalDG = new setPBNUMDelegate(setProgressBarVal);   //現在値の指定
        private static incPBVALDelegate incPBvalDG = new incPBVALDelegate(incProgressBarVal);   //+1進める
        #endregion

        #endregion

        #region Form系

        #region form利用系

        #region form close
        public static void FORM_close(Form form)
        {
            // Close runs on the UI thread while this caller waits in Invoke.
            form.Invoke(closeFormD, form);
        }
        private static void closeFormM(Form form)
        {
            form.Close();
        }
        #endregion

        #region form setDialogResult
        public static void FORM_setDialogResult(Form form, DialogResult dialogResult)
        {
            // For a form shown with ShowDialog, setting any value other than None closes the
            // dialog, and ShowDialog then returns that value.
            form.Invoke(FORMsetDialogResultD, form,dialogResult);
        }
        private static void FORMsetDialogResultM(Form form,DialogResult dialogResult)
        {
            form.DialogResult = dialogResult;
        }

        #endregion

        #region form visible
        public static void FORM_visible(Form form, bool visi)
        {
            // Shows or hides the form on its own thread without closing it.
            form.Invoke(visibleFormD, form, visi);
        }
        private static void visibleFormM(Form form, bool visi)
        {
            form.Visible = visi;
        }

        #endregion

        #region form title
        public static void FORM_setTxt(Form form, string msg)
        {
            // Sets the form's title-bar text.
            form.Invoke(setFORMMessageD, form, msg);
        }
        private static void setFORMMessageM(Form form, string msg)
        {
            form.Text = msg;
        }
        #endregion

        #region form Activate

        public static void FORM_Activate(Form form)
        {
            form.Invoke(FORMActivateD, form);
        }

        private static void FORMActivateM(Form form)
        {
            // Activate brings the form to the front and gives it focus, run on the form's own
            // thread.
            form.Activate();
        }

        #endregion

        #region form TopMost

        public static void FORM_TopMost(Form form, bool flg)
        {
            form.Invoke(FORMtopmostD, form, flg);
        }

        private static void FORMtopmostM(Form form, bool flg)
        {
            // While true, the form stays above windows that are not top-most.
            form.TopMost = flg;
        }
        #endregion

        // form Delegateで使用するメソッド
        private delegate void closeFormDelegate(Form form);                  //Form/閉じる
        /// <summary>
        /// Delegate shapes for the form wrappers; each matches exactly one private method below.
        /// </summary>
        private delegate void visibleFormDelegate(Form form, bool visi);      //Form/表示

        private delegate void setMSGBDelegate(Form form, string msg);        //Form/表題
        private delegate void FORMActivateDG(Form form);                      //Form/アクティブ化

        private delegate void FORMtopmostDG(Form form, bool flg);

        /// <summary>
        /// Label-typed delegate declared among the form delegates; LBL_setTxt uses it through
        /// setLBLMSGDG.
        /// </summary>
        private delegate void setMSGLDelegate(Label form, string msg);       //Form/ラベルテキスト

        private delegate void FORMsetDialogResultDG(Form form,DialogResult dialogResult);
        #endregion

        #region delegate
        //formの処理
        private static closeFormDelegate closeFormD = new closeFormDelegate(closeFormM);
        /// <summary>
        /// Form delegate instances, created once at type initialization like all the other delegate
        /// fields.
        /// </summary>
        private static visibleFormDelegate visibleFormD = new visibleFormDelegate(visibleFormM);
        private static setMSGBDelegate setFORMMessageD = new setMSGBDelegate(setFORMMessageM);
        private static FORMActivateDG FORMActivateD = new FORMActivateDG(FORMActivateM);
        private static FORMtopmostDG FORMtopmostD = new FORMtopmostDG(FORMtopmostM);

        private static FORMsetDialogResultDG FORMsetDialogResultD = new FORMsetDialogResultDG(FORMsetDialogResultM);


        #endregion

        #endregion

        #region MenuItem系
        #region MenuItemクリア
        private delegate void MIclearDG(MenuItem ct);
        private static MIclearDG MIClearD = new MIclearDG(MIClearM);
        /// <summary>
        /// MenuItemのクリア
        /// </summary>
        public static void MIClear(MenuItem ct)
        {
            ct.MenuItems.Clear();
        }
        private static void MIClearM(MenuItem ct)
        {
            ct.MenuItems.Clear();
        }
        #endregion

        #region MenuItem追加
        private delegate void MIaddDG(MenuItem ct, MenuItem mi);
        private static MIaddDG MIaddD = new MIaddDG(MIaddM);
        public static void MIadd(MenuItem ct, MenuItem mi)
        {
            ct.MenuItems.Add(mi);
        }
        private static void MIaddM(MenuItem ct, MenuItem mi)
        {
            ct.MenuItems.Add(mi);
        }
        #endregion
        #endregion

        #region RadioButton系
        #region RBValue取得
        private delegate bool getRBValDelegate(RadioButton rb);                              //Radioボタン/値取得
        private static getRBValDelegate getRBValD = new getRBValDelegate(getRBValM);
        public static bool RB_getChkVal(RadioButton rb)
        {
            // The Checked value is read on the UI thread and boxed; the cast unboxes it back to
            // bool.
            return (bool)rb.Invoke(getRBValD, rb);
        }
        private static bool getRBValM(RadioButton rb)
        {
            return rb.Checked;
        }
        #endregion

        #region RBValue設定
        private delegate void setRBValDelegate(RadioButton rb, bool val);                   //Radioボタン/値設定
        private static setRBValDelegate setRBValD = new setRBValDelegate(setRBValM);

        public static void RB_setChkVal(RadioButton rb, bool val)
        {
            // When the value changes, CheckedChanged handlers run on the UI thread before Invoke
            // returns; with AutoCheck, checking one radio button clears the others in the same
            // container.
            rb.Invoke(setRBValD, rb, val);
        }
        private static void setRBValM(RadioButton rb, bool val)
        {
            rb.Checked = val;
        }
        #endregion
        #endregion

        #region checkBox系

        #region Chk取得
        private delegate bool getChkValDelegate(CheckBox cb);                            //CHKボタン/値取得

        private static getChkValDelegate getChkValD = new getChkValDelegate(getChkValM);
        public static bool CHKBX_getChkVal(CheckBox cb)
        {
            // Reads Checked on the checkbox's own thread and unboxes the result.
            return (bool)cb.Invoke(getChkValD, cb);
        }
        private static bool getChkValM(CheckBox cb)
        {
            return cb.Checked;
        }
        #endregion

        #region Chk設定
        private delegate void setChkValDelegate(CheckBox cb, bool val);                //CHKボタン/値設定

        private static setChkValDelegate setChkValD = new setChkValDelegate(setChkValM);

        public static void CHKBX_setChkVal(CheckBox cb, bool val)
        {
            // When the value changes, CheckedChanged handlers run on the UI thread before this
            // call returns to the worker.
            cb.Invoke(setChkValD, cb, val);
        }
        private static void setChkValM(CheckBox cb, bool val)
        {
            cb.Checked = val;
        }
        #endregion
        #endregion

        #region ComboBox系

        #region CBIdx取得
        private delegate int getCBSelIdxDelegate(ComboBox cb);                                //Combboボタン/選択取得
        private static getCBSelIdxDelegate getCBSelIdxD = new getCBSelIdxDelegate(getCBSelIdxM);
        public static int CB_getSelIdx(ComboBox cb)
        {
            // SelectedIndex is -1 when no entry is selected, so callers must check for it before
            // using the value as an index.
            return (int)cb.Invoke(getCBSelIdxD, cb);
        }
        private static int getCBSelIdxM(ComboBox cb)
        {
            return cb.SelectedIndex;
        }
        #endregion

        #region CBTxt取得
        private delegate string getCBTetDelegate(ComboBox cb);                    //Combbo/項目取得
        private static getCBTetDelegate getCBTetD = new getCBTetDelegate(getCBTetM);
        public static string CB_getTxt(ComboBox cb)
        {
            // Returns the box's current Text, which for an editable combo can be typed text that
            // matches no entry.
            return (string)cb.Invoke(getCBTetD, cb);
        }
        private static string getCBTetM(ComboBox cb)
        {
            return cb.Text;
        }
        #endregion

        #region CB Txt設定
        private delegate void setCBTetDelegate(ComboBox cb, string str);              //Combbo/項目変更
        private static setCBTetDelegate setCBTetD = new setCBTetDelegate(setCBTetM);
        public static void CB_setTxt(ComboBox cb, string str)
        {
            cb.Invoke(setCBTetD, cb, str);
        }
        private static void setCBTetM(ComboBox cb, string str)
        {
        }
        #endregion

        #region CBio クリア
        private delegate void CBItemClrDG(ComboBox cb);                 //Combbo/項目削除
        private static CBItemClrDG CBItemClrD = new CBItemClrDG(getCBItemClrM);
        public static void CB_ItemClr(ComboBox cb)
        {
            // Removes every entry; indices read earlier through CB_getSelIdx no longer apply.
            cb.Invoke(CBItemClrD, cb);
        }
        private static void getCBItemClrM(ComboBox cb)
        {
            cb.Items.Clear();
        }
        #endregion

        #region CB アイテム追加
        private delegate void CBsetItemDG(ComboBox cb, string str);       //Combbo/項目追加
        private static CBsetItemDG CBsetItemD = new CBsetItemDG(setCBItemM);
        public static void CB_setItem(ComboBox cb, string str)
        {
            // Adds the string as a new entry; Items.Add does not check for an existing equal
            // entry, so repeated calls give duplicates.
            cb.Invoke(CBsetItemD, cb, str);
        }
        private static void setCBItemM(ComboBox cb, string str)
        {
            cb.Items.Add(str);
        }
        #endregion
        #endregion

        #region TextBox系
        #region TBTxt更新
        private delegate void setTBTxtDelegate(TextBox tb, string str);                   //Textボタン/値設定

        private static setTBTxtDelegate setTBMSGDG = new setTBTxtDelegate(setTBMessageM);
        public static void TB_setTxt(TextBox tb, string msg)
        {
            // Replaces the whole text; TextChanged handlers run on the UI thread before Invoke
            // returns.
            tb.Invoke(setTBMSGDG, tb, msg);
        }
        private static void setTBMessageM(TextBox tb, string msg)
        {
            tb.Text = msg;
        }
        #endregion

        #region TBTxt取得
        private delegate string getTBTxtDelegate(TextBox tb);                    //Textボタン/値取得
        private static getTBTxtDelegate getTBTxtD = new getTBTxtDelegate(getTBTxtM);
        public static string TB_getTxt(TextBox tb)
        {
            // Returns the text as it is at the moment of the call on the UI thread.
            return (string)tb.Invoke(getTBTxtD, tb);
        }
        private static string getTBTxtM(TextBox tb)
        {
            return tb.Text;
        }
        #endregion

        #region TB フォーカス
        private delegate void TB_focusDG(TextBox tb);
        private static TB_focusDG TB_focusD = new TB_focusDG(TB_focusM);
        public static void TB_focus(TextBox tb)
        {
            // Focus only takes effect when the text box is visible and enabled.
            tb.Invoke(TB_focusD, tb);
        }
        private static void TB_focusM(TextBox tb)
        {
            tb.Focus();
        }
        #endregion

        #region TB フォーカス有無
        private delegate bool TB_isFocusDG(TextBox tb);
        private static TB_isFocusDG TB_isFocusD = new TB_isFocusDG(TB_isFocusM);
        public static bool TB_isFocus(TextBox tb)
        {
            // Focused is read at the moment of the call; focus can move before the caller acts on
            // the answer.
            return (bool)tb.Invoke(TB_isFocusD, tb);
        }
        private static bool TB_isFocusM(TextBox tb)
        {
            return tb.Focused;
        }
        #endregion
        #region TBVisible
        private delegate void TB_setVisDG(TextBox tb, bool val);                   //Textボタン/値設定
        private static TB_setVisDG TB_setVisD = new TB_setVisDG(setTBVisM);
        public static void TB_setVis(TextBox tb, bool t)
        {
            // Shows or hides the text box on its own thread.
            tb.Invoke(TB_setVisD, tb, t);
        }
        private static void setTBVisM(TextBox tb, bool t)
        {
            tb.Visible = t;
        }
        #endregion
        #region TextBox位置サイズ設定
        private delegate void TB_setTPosDG(TextBox tb, Panel p, int h, int t);
        private static TB_setTPosDG TB_setTPosD = new TB_setTPosDG(TB_setTPosM);
        public static void TB_setTPos(TextBox tb, Panel p, int h, int t)
        {
            // h is the new height and t is an extra margin measured up from the panel's bottom
            // edge.
            tb.Invoke(TB_setTPosD, tb, p, h, t);
        }
        private static void TB_setTPosM(TextBox tb, Panel p, int h, int t)
        {
            // Clears the text first, so the box appears empty once it is made visible below.
            tb.Text = "";
            // Keeps X and sets the top to p.Bottom - (t + h + 5). For example, with p.Bottom 300,
            // t 20 and h 30, the top is 245 and the box's bottom edge is 275, which is t + 5 above
            // the panel's bottom.
            tb.Location = new Point(tb.Location.X, p.Bottom - (t + h + 5));
            tb.Height = h;
            tb.Visible = true;
        }
        #endregion
        #endregion

        #region Button系

        #region BTNフォーカス
        private delegate void BTN_focusDG(Button btn);
        private static BTN_focusDG BTN_focusD = new BTN_focusDG(BTN_focusM);
        public static void BTN_focus(Button btn)
        {
            // Moves focus to the button on its own thread.
            btn.Invoke(BTN_focusD, btn);
        }
        private static void BTN_focusM(Button btn)
        {
            btn.Focus();
        }
        #endregion
        #region BTNTxt設定
        private delegate void setBTNTxtDelegate(Button btn, string str);              //BTNボタン/項目変更
        private static setBTNTxtDelegate setBTNTxtD = new setBTNTxtDelegate(setBTNTxtM);

        public static void BTN_setTxt(Button btn, string str)
        {
            // Sets the button's caption text.
            btn.Invoke(setBTNTxtD, btn, str);
        }
        private static void setBTNTxtM(Button btn, string str)
        {
            btn.Text = str;
        }
        #endregion

        #region BTN色設定
        private delegate void setBTNColorDelegate(Button tb, Color BTNcolor);                    //BTNボタン/色設定

        private static setBTNColorDelegate setBTNColorD = new setBTNColorDelegate(setBTNColorM);
        public static void BTN_setColor(Button btn, Color BTNcolor)
        {
            // Sets the button's background color on its own thread.
            btn.Invoke(setBTNColorD, btn, BTNcolor);
        }
        private static void setBTNColorM(Button btn, Color BTNcolor)
        {
            btn.BackColor = BTNcolor;
        }

        #endregion

        #endregion

        #region ラベル系
        #region LB Txt更新

        private static setMSGLDelegate setLBLMSGDG = new setMSGLDelegate(setLBLMessageM);

        public static void LBL_setTxt(Label lbl, string msg)
        {
            // Returns early once formCloseFlg is set, so late status messages from workers are
            // dropped instead of marshalled.
            if (formCloseFlg) return;
            lbl.Invoke(setLBLMSGDG, lbl, msg);
        }
        private static void setLBLMessageM(Label lbl, string msg)
        {
            lbl.Text = msg;
        }
        #endregion
        #region LB 色変更
        /// <summary>
        /// These fields use delegate types declared later in the Label region; declaration order
        /// does not matter for static initializers.
        /// </summary>
        private static setLBLColor1DG setLBLColor1D = new setLBLColor1DG(setLBLColor1M);
        private static setLBLColor2DG setLBLColor2D = new setLBLColor2DG(setLBLColor2M);

        // LBL色処理１
        public static void LBL_setColor(Label lbl, Color backColor)
        {
            // One-color overload: only BackColor changes and ForeColor keeps its current value.
            lbl.Invoke(setLBLColor1D, lbl, backColor);
        }
        // LBL色処理１の実体
        private static void setLBLColor1M(Label lbl, Color backColor)
        {
            lbl.BackColor = backColor;
        }

        // LBL色処理２
        public static void LBL_setColor(Label lbl, Color backColor, Color foreColor)
        {
            // Two-color overload: it picks setLBLColor2D, whose delegate type carries both colors,
            // and sets back and fore color in one UI-thread call.
            lbl.Invoke(setLBLColor2D, lbl, backColor, foreColor);
        }
        // LBL色処理２の実体
        private static void setLBLColor2M(Label lbl, Color backColor, Color foreColor)
        {
            lbl.BackColor = backColor;
            lbl.ForeColor = foreColor;
        }
        #endregion
        #endregion

        #region TabControl系
        #region インデックス取得
        private delegate int TABgetIdxDG(TabControl rb);
        private static TABgetIdxDG TABgetIdxD = new TABgetIdxDG(TABgetIdxM);
        public static int TABgetIdx(TabControl tabcon)
        {
            // SelectedIndex is -1 when no tab is selected, for example when the control has no
            // tabs.
            return (int)tabcon.Invoke(TABgetIdxD, tabcon);
        }
        private static int TABgetIdxM(TabControl tabcon)
        {
            return tabcon.SelectedIndex;
        }
        #endregion
        #endregion

        #region Panel系
        #region 横幅取得
        /// <summary>
        /// One delegate shape serves both the width and height getters.
        /// </summary>
        private delegate int getPanelWHDG(Panel panel);
        private static getPanelWHDG getPanelWidthD = new getPanelWHDG(getPanelWidthM);
        public static int getPanelWidth(Panel panel)
        {
            // Reads Width on the panel's thread; the cast unboxes the returned int.
            return (int)panel.Invoke(getPanelWidthD, panel);
        }
        private static int getPanelWidthM(Panel panel)
        {
            return panel.Width;
        }
        #endregion
        #region パネルの色設定
        private delegate void setPanelColorDG(Panel panel, Color col);
        private static setPanelColorDG setPanelColorD = new setPanelColorDG(setPanelColorM);
        public static void setPanelColor(Panel panel, Color col)
        {
            // Sets the panel's background color.
            panel.Invoke(setPanelColorD, panel, col);
        }
        private static void setPanelColorM(Panel panel, Color col)
        {
            panel.BackColor = col;
        }
        #endregion
        #region 高さ取得
        private static getPanelWHDG getPanelHeightD = new getPanelWHDG(getPanelHeightM);
        public static int getPanelHeight(Panel panel)
        {
            // Reads the current Height, which setPanelPos also uses for its placement.
            return (int)panel.Invoke(getPanelHeightD, panel);
        }
        private static int getPanelHeightM(Panel panel)
        {
            return panel.Height;
        }
        #endregion
        #region 高さ設定
        /// <summary>
        /// Shared by setPanelHeight and setPanelPos. For setPanelPos the int is the bottom
        /// reference line, not a height.
        /// </summary>
        private delegate void setPanelWHDG(Panel panel, int len);
        private static setPanelWHDG setPanelHeightD = new setPanelWHDG(setPanelHeightM);
        public static void setPanelHeight(Panel panel, int len)
        {
            panel.Invoke(setPanelHeightD, panel, len);
        }
        private static void setPanelHeightM(Panel panel, int len)
        {
            panel.Height = len;
        }
        #endregion
        #region 位置を設定
        private static setPanelWHDG setPanelPosD = new setPanelWHDG(setPanelPosM);
        public static void setPanelPos(Panel panel, int h)
        {
            panel.Invoke(setPanelPosD, panel, h);
        }
        private static void setPanelPosM(Panel panel, int h)
        {
            // X is fixed at 6 and Y = h - (Height + 8). For example, with h 400 and panel height
            // 100, Y is 292, so the panel's bottom edge sits at 392, eight pixels above h.
            panel.Location = new Point(6, h - (panel.Height + 8));
        }
        #endregion
        #region 表示/非表示を設定
        private delegate void setPanelVisDG(Panel panel, bool s);
        private static setPanelVisDG setPanelVisD = new setPanelVisDG(setPanelVisM);
        public static void setPanelVis(Panel panel, bool s)
        {
            // Shows or hides the panel and, with it, any child controls.
            panel.Invoke(setPanelVisD, panel, s);
        }
        private static void setPanelVisM(Panel panel, bool s)
        {
            panel.Visible = s;
        }
        #endregion
        #endregion

        #region Label系
        #region ラベル色変更
        /// <summary>
        /// Delegate shapes for the label color methods earlier in the class; setLBLColor1D and
        /// setLBLColor2D are built from them.
        /// </summary>
        private delegate void setLBLColor1DG(Label form, Color backColor);
        private delegate void setLBLColor2DG(Label form, Color backColor, Color foreColor);
        private delegate void setLBLPRMDelegate(Label lbl, Font font, string msg);
        #endregion
        #region ラベルサイズとフォント設定
        private delegate void setLabelSizeFontDG(Label label, Font font, Size size);
        private static setLabelSizeFontDG setLabelSizeFontD = new setLabelSizeFontDG(setLabelSizeFontM);
        public static void setLabelSizeFont(Label label, Font font, Size size)
        {
            // Marshals always, even from the UI thread, unlike the label wrappers further down
            // that test InvokeRequired.
            label.Invoke(setLabelSizeFontD, label, font, size);
        }
        private static void setLabelSizeFontM(Label label, Font font, Size size)
        {
            // Each property is assigned only when it differs, so an unchanged size or font is not
            // set again. Font.Equals compares the font's properties, not the instance.
            if (!size.Equals(label.Size)) { label.Size = size; }
            if (!font.Equals(label.Font)) { label.Font = font; }
        }
        #endregion
        #region ラベルの背景色と文字色を設定
        private delegate void setLabelColorBFDG(Label label, Color colorB, Color colorF);
        private static setLabelColorBFDG setLabelColorBFD = new setLabelColorBFDG(setLabelColorBFM);
        public static void setLabelColorBF(Label label, Color colorB, Color colorF)
        {
            // Applies back and fore color in one UI-thread call.
            label.Invoke(setLabelColorBFD, label, colorB, colorF);
        }
        private static void setLabelColorBFM(Label label, Color colorB, Color colorF)
        {
            // Compares before assigning, so an unchanged color is not set again; each color is
            // checked on its own.
            if (!colorB.Equals(label.BackColor))
            {
                label.BackColor = colorB;
            }
            if (!colorF.Equals(label.ForeColor))
            {
                label.ForeColor = colorF;
            }
        }
        #endregion
        #region ラベルの背景色を設定
        private delegate void setLabelColorDG(Label label, Color color);
        private static setLabelColorDG setLabelColorBD = new setLabelColorDG(setLabelColorBM);
        public static void setLabelColorB(Label label, Color color)
        {
            // On the UI thread the color is applied inline without Invoke. From another thread the
            // same comparison runs in setLabelColorBM, so both paths follow the same rule.
            if (label.InvokeRequired)
            {
                label.Invoke(setLabelColorBD, label, color);
                return;
            }
            if (!color.Equals(label.BackColor))
            {
                label.BackColor = color;
            }
        }
        private static void setLabelColorBM(Label label, Color color)
        {
            if (!color.Equals(label.BackColor))
            {
                label.BackColor = color;
            }
        }
        #endregion

        #region ラベルの文字色を設定
        private static setLabelColorDG setLabelColorFD = new setLabelColorDG(setLabelColorFM);
        public static void setLabelColorF(Label label, Color color)
        {
            // Same inline-or-marshal split as setLabelColorB, acting on ForeColor instead.
            if (label.InvokeRequired)
            {
                label.Invoke(setLabelColorFD, label, color);
                return;
            }
            if (!color.Equals(label.ForeColor))
            {
                label.ForeColor = color;
            }
        }
        private static void setLabelColorFM(Label label, Color color)
        {
            if (!color.Equals(label.ForeColor))
            {
                label.ForeColor = color;
            }
        }
        #endregion

        #region ラベル含有キリ
        private delegate void setLabelDisposeDG(Label label);
        private static setLabelDisposeDG LBLDisposeD = new setLabelDisposeDG(LBLDisposeM);
        public static void LBLDispose(Label label)
        {
            // Disposal also runs on the label's own thread. Disposing a control removes it from
            // its parent's Controls and frees its handle, so no wrapper may be called on this
            // label afterwards.
            if (label.InvokeRequired)
            {
                label.Invoke(LBLDisposeD, label);
                return;
            }
            label.Dispose();
        }
        private static void LBLDisposeM(Label label)
        {
            label.Dispose();
        }
        #endregion

        #region ラベルパラメータ
        private delegate void setLabelPrmDG(Label label, Point location, Size size, Font font, Color color, string str);
        private static setLabelPrmDG setLabelPrmD = new setLabelPrmDG(setLabelPrmM);
        public static void setLabelPrm(Label label, Point location, Size size, Font font, Color color, string str)
        {
            // Inline on the UI thread, otherwise marshalled to setLabelPrmM, which repeats the
            // same steps.
            if (label.InvokeRequired)
            {
                label.Invoke(setLabelPrmD, label, location, size, font, color, str);
                return;
            }
            // Location, size, font and back color are each assigned only when they differ from the
            // current value.
            if (!location.Equals(label.Location))
            {
                label.Location = location;
            }
            if (!size.Equals(label.Size))
            {
                label.Size = size;
            }
            if (!font.Equals(label.Font))
            {
                label.Font = font;
            }
            if (!color.Equals(label.BackColor))
            {
                label.BackColor = color;
            }
            // Text is assigned on every call, even when it is unchanged; ForeColor is not touched
            // by this method.
            label.Text = str;
        }
        /// <summary>
        /// UI-thread copy of setLabelPrm's inline steps; a change to one should be made to both.
        /// </summary>
        private static void setLabelPrmM(Label label, Point location, Size size, Font font, Color color, string str)
        {
            if (!location.Equals(label.Location))
            {
                label.Location = location;
            }
            if (!size.Equals(label.Size))
            {
                label.Size = size;
            }
            if (!font.Equals(label.Font))
            {
                label.Font = font;
            }
            if (!color.Equals(label.BackColor))
            {
                label.BackColor = color;
            }
            label.Text = str;
        }
        #endregion

        #region ラベル位置
        private delegate void setLabelLocationDG(Label label, Point location);
        private static setLabelLocationDG setLabelLocationD = new setLabelLocationDG(setLabelLocationM);
        public static void setLabelLocation(Label label, Point location)
        {
            // Moves the label, going inline or marshalled as the caller's thread requires; an
            // equal location is not reassigned.
            if (label.InvokeRequired)
            {
                label.Invoke(setLabelLocationD, label, location);
                return;
            }
            if (!location.Equals(label.Location))
            {
                label.Location = location;
            }
        }
        private static void setLabelLocationM(Label label,Point location)
        {
            if (!location.Equals(label.Location))
            {
                label.Location = location;
            }
        }
        #endregion

        #region ラベル表示
        private delegate void LBLVisibleDG(Label label,bool b);
        private static LBLVisibleDG LBLVisibleD = new LBLVisibleDG(LBLVisibleM);
        public static void LBLVisible(Label label,bool b)
        {
            // Shows or hides the label, inline on the UI thread and marshalled from any other
            // thread.
            if (label.InvokeRequired)
            {
                label.Invoke(LBLVisibleD, label,b);
                return;
            }
            label.Visible = b;
        }
        private static void LBLVisibleM(Label label,bool b)
        {
            label.Visible = b;
        }
        #endregion
        #endregion

        #region PictureBox系
        #region 画像設定
        private delegate void setPBoxImageDG(PictureBox pb, Image img);            //PictureBox/表示

        private static setPBoxImageDG setPBoxImageD = new setPBoxImageDG(setPBoxImageM);
        public static void PBox_setPBoxImage(PictureBox pb, Image img)
        {
            // The image reference is handed to the control and is not copied here.
            pb.Invoke(setPBoxImageD, pb, img);
        }

        private static void setPBoxImageM(PictureBox pb, Image img)
        {
            pb.Image = img;
            // Update repaints at once, so the new image shows even if the UI thread is busy before
            // it next handles paint messages.
            pb.Update();
        }
        #endregion

        #region PicBoxVisibleFill
        private delegate void PBox_setPBoxVisDG(PictureBox pb, bool f);
        private static PBox_setPBoxVisDG PBox_setPBoxVisND = new PBox_setPBoxVisDG(PBox_setPBoxVisNM);
        public static void PBox_setPBoxVisN(PictureBox pb, bool f)
        {
            // Changes visibility only and leaves Dock as it is, unlike PBox_setPBoxVis.
            pb.Invoke(PBox_setPBoxVisND, pb, f);
        }
        private static void PBox_setPBoxVisNM(PictureBox pb, bool f)
        {
            pb.Visible = f;
        }
        #endregion
        #region PicBoxVisibleFill
        private static PBox_setPBoxVisDG PBox_setPBoxVisD = new PBox_setPBoxVisDG(PBox_setPBoxVisM);
        public static void PBox_setPBoxVis(PictureBox pb, bool f)
        {
            // Docks before setting visibility, on every call, so even a call that hides the
            // picture box leaves it docked Fill.
            pb.Invoke(PBox_setPBoxVisD, pb, f);
        }
        private static void PBox_setPBoxVisM(PictureBox pb, bool f)
        {
            // Dock Fill makes the picture box take the space of its parent that other docked
            // controls leave free.
            pb.Dock = DockStyle.Fill;
            pb.Visible = f;
        }
        #endregion
        #endregion

        #region WMTextView系
        #region textフォーカス
        private delegate void wmTextViewFocusDG(WMTextView.WMTextViewX wmtv);
        private static wmTextViewFocusDG wmTextViewFocusD = new wmTextViewFocusDG(wmTextViewFocusM);
        public static void wmTextViewFocus(WMTextView.WMTextViewX wmtv)
        {
            // Runs Focus on the thread that owns wmtv, through the same Invoke pattern as the
            // standard controls.
            wmtv.Invoke(wmTextViewFocusD, wmtv);
        }
        private static void wmTextViewFocusM(WMTextView.WMTextViewX wmtv)
        {
            wmtv.Focus();
        }
        #endregion
        #endregion

        #region WMListView系
        #region listフォーカス
        private delegate void wmListViewFocusDG(WMListView.WMListViewX wmlv);
        private static wmListViewFocusDG wmListViewFocusD=new wmListViewFocusDG(wmListViewFocusM);
        public static void wmListViewFocus(WMListView.WMListViewX wmlv)
        {
            // Runs Focus on the thread that owns wmlv, through the same Invoke pattern as the
            // standard controls.
            wmlv.Invoke(wmListViewFocusD, wmlv);
        }
        private static void wmListViewFocusM(WMListView.WMListViewX wmlv)
        {
            wmlv.Focus();
        }
        #endregion
        #endregion

    }
}
