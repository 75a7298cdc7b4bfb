/*
 * Windows CE interop declarations, the favourites screen logic and the main form's shared fields.
 * The favourites screen uses two lists. wmListViewX5 shows board entries from the "板" pool, and
 * wmListViewX2 shows the entries of the selected favourites category. viewOkiniList rebuilds both
 * lists, while viewOkiniBD and viewOkiniTP each rebuild one. The key handlers move focus between
 * these lists, the board list wmListViewX1 and wmListViewX4 through selectTab. While
 * okiniChgOrdModeFlg is set, selecting an item moves or deletes favourites instead of opening
 * them, and leaving the list ends the mode and saves the database. selectOkiPL and selectOkiniCate
 * are set by the view builders and read by the item-select handler.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;
using Microsoft.WindowsCE.Forms;
using OpenNETCF.Drawing.Imaging;
using ICSharpCode.SharpZipLib.Zip;
using static nya.typeset;
using static nya.http;

namespace nya {
    public partial class Form1 : Form {
        /// <summary>
        /// GetLastError returns this Win32 code after CreateMutex when a mutex with the given name
        /// was already open, even though a valid handle is still returned.
        /// </summary>
        public const int ERROR_ALREADY_EXISTS = 183;

        /// <summary>
        /// Bound by the DLL's exported C++ symbol rather than a plain name, so the EntryPoint
        /// string must match the export exactly; a mismatch surfaces when the method is first
        /// called, not when the form loads.
        /// </summary>
        [DllImport("shphonelib.dll", EntryPoint="?GetWsimStateInfo@CshphoneClientlib@@SAHXZ")]
        static public extern int GetWsimStateInfo();

        /// <summary>
        /// In the returned short, the high bit is set while the key is physically down at the
        /// moment of the call, independent of the message queue.
        /// </summary>
        [DllImport("coredll.dll", EntryPoint = "GetAsyncKeyState")]
        static extern short GetAsyncKeyState(Keys vKey);

        /// <summary>
        /// Injects a synthetic key event into the system input stream; bVk takes a virtual-key code
        /// such as the VK_ constants below and dwFlags combines KEYEVENTF_ values.
        /// </summary>
        [DllImport("coredll.dll", EntryPoint = "keybd_event")]
        public static extern uint keybd_event(
        byte bVk,
        byte bScan,
        uint dwFlags,
        UIntPtr dwExtraInfo
        );

        // Win32Native

        private const byte KEYEVENTF_KEYDOWN = 0x0001;
        private const byte KEYEVENTF_SILENT = 0x0002;
        private const byte KEYEVENTF_KEYUP = 0x0004;

        /// <summary>
        /// Virtual-key codes passed as bVk; on Windows Mobile, F1 and F2 are delivered by the two
        /// soft keys.
        /// </summary>
        private const byte VK_F1 = 0x70;
        private const byte VK_F2 = 0x71;
        private const byte VK_F24 = 0x87;
        /// <summary>
        /// A WM_SYSCOMMAND with SC_KEYMENU in wParam is the system request to open a window menu by
        /// keyboard.
        /// </summary>
        private const int WM_SYSCOMMAND = 0x0112;
        private const int SC_KEYMENU = 0xF100;

        /// <summary>
        /// PeekMessage returns immediately whether or not a message is waiting, while GetMessage
        /// blocks until one arrives; either one paired with DispatchMessage lets code pump the
        /// queue by hand.
        /// </summary>
        [DllImport("coredll.dll", EntryPoint = "PeekMessage", SetLastError = true)]
        private static extern bool PeekMessage(ref MSG lpMsg, int hwnd, int wMsgFilterMin, int wMsgFilterMax, PeekMsgOption wRemoveMsg);
        [DllImport("coredll.dll", EntryPoint = "GetMessage", SetLastError = true)]
        private static extern bool GetMessage(ref MSG lpMsg, IntPtr hWnd, int wMsgFilterMin, int wMsgFilterMax);
        [DllImport("coredll.dll", EntryPoint = "DispatchMessage", SetLastError = true)]
        private static extern int DispatchMessage(ref MSG lpMsg);

        /// <summary>
        /// Sends a COPYDATASTRUCT by reference; SendMessage is synchronous, so the marshalled
        /// struct only has to stay valid until the receiving window returns.
        /// </summary>
        [DllImport("coredll.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessageCds(IntPtr h, uint m, IntPtr wp, ref COPYDATASTRUCT cds);

        /// <summary>
        /// Unlike SendMessage, this queues the message and returns at once, with a nonzero result
        /// on success; the target handles it later on its own thread.
        /// </summary>
        [DllImport("coredll.dll", EntryPoint = "PostMessage", SetLastError = true)]
        private static extern int PostMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        /// <summary>
        /// Two bindings of the same PlaySound export. This one passes a file or sound name as a
        /// string.
        /// </summary>
        [DllImport("CoreDll.DLL", EntryPoint = "PlaySound", SetLastError = true)]
        private static extern int WCE_PlaySound(string szSound, IntPtr hMod, int flags);
        /// <summary>
        /// Passes a byte buffer instead, which PlaySound reads as an in-memory WAV image only when
        /// the memory flag is set in flags.
        /// </summary>
        [DllImport("CoreDll.DLL", EntryPoint = "PlaySound", SetLastError = true)]
        private static extern int WCE_PlaySoundBytes(byte[] szSound, IntPtr hMod, int flags);

        /// <summary>
        /// Flags for SipShowIM: SIPF_ON shows the input panel and SIPF_OFF hides it.
        /// </summary>
        private const int SIPF_OFF = 0;
        private const int SIPF_ON = 1;
        private const int SIPF_DOCKED = 2;
        private const int SIPF_LOCKED = 4;

        /// <summary>
        /// Input method class IDs in string form; SipSetCurrentIM takes a Guid, so each must be
        /// converted first, and a malformed string would throw at that conversion.
        /// </summary>
        private const string SIP_SLSID_KANA = "1d07e4b2-dfac-11d1-a2e5-0000f8757270";
        private const string SIP_SLSID_ROMA = "bde4f120-5fcb-11d3-bf7d-00c04f395b9e";
        private const string SIP_SLSID_TEGAKIKENSAKU = "bb6e8371-06df-11d2-8c6a-0060977b4593";
        private const string SIP_SLSID_TEGAKI = "0cbea010-f68e-11d1-8c63-0060977b4593";
        /// <summary>
        /// Bit flags OR-ed together for the fdwConversion argument of ImmSetConversionStatus.
        /// NATIVE and JAPANESE share 0x0001, and LANGUAGE (0x0003) equals NATIVE|KATAKANA, so it
        /// acts as a mask over both bits.
        /// </summary>
        private const int IMECMODE_ALPHANUMERIC = 0x0000;
        private const int IMECMODE_NATIVE = 0x0001;
        private const int IMECMODE_JAPANESE = 0x0001;
        private const int IMECMODE_KATAKANA = 0x0002;
        private const int IMECMODE_LANGUAGE = 0x0003;
        private const int IMECMODE_FULLSHAPE = 0x0008;
        private const int IMECMODE_ROMAN = 0x0010;
        private const int IMECMODE_CHARCODE = 0x0020;
        private const int IMECMODE_HANJACONVERT = 0x0040;
        private const int IMECMODE_SOFTKBD = 0x0080;
        private const int IMECMODE_NOCONVERSION = 0x0100;
        private const int IMECMODE_EUDC = 0x0200;
        private const int IMECMODE_SYMBOL = 0x0400;
        private const int IMECMODE_FIXED = 0x0800;

        [DllImport("coredll.dll", EntryPoint = "SipSetCurrentIM")]
        private static extern bool SipSetCurrentIM(Guid cLSID);
        /// <summary>
        /// A context obtained here must be handed back with ImmReleaseContext for the same hWnd
        /// after ImmSetConversionStatus has been applied.
        /// </summary>
        [DllImport("coredll.dll", EntryPoint = "ImmGetContext")]
        private static extern IntPtr ImmGetContext(IntPtr hWnd);
        [DllImport("coredll.dll", EntryPoint = "ImmReleaseContext")]
        private static extern bool ImmReleaseContext(IntPtr hWnd, IntPtr hIMC);
        [DllImport("coredll.dll", EntryPoint = "ImmSetConversionStatus")]
        private static extern bool ImmSetConversionStatus(IntPtr hIMC, int fdwConversion, int fdwSentence);
        [DllImport("coredll.dll", EntryPoint = "SipShowIM")]
        private static extern bool SipShowIM(int flg);

        /// <summary>
        /// Decimal virtual-key codes for the lock and toggle keys, e.g. VK_CAPITAL 20 is 0x14 and
        /// VK_NUMLOCK 144 is 0x90.
        /// </summary>
        private const int VK_CAPITAL = 20;
        private const int VK_KANA = 21;
        private const int VK_INSERT = 45;
        private const int VK_NUMLOCK = 144;
        private const int VK_SCROLL = 145;

        /// <summary>
        /// Creating a named mutex returns a handle both when the mutex is new and when it already
        /// exists; only a following GetLastError equal to ERROR_ALREADY_EXISTS tells the two cases
        /// apart.
        /// </summary>
        [DllImport("coredll.dll", EntryPoint = "CreateMutex")]
        public static extern IntPtr CreateMutex(IntPtr lpsa, bool fInitialOwner, String lpszMutexName);
        /// <summary>
        /// ReleaseMutex succeeds only on the thread that owns the mutex, and CloseHandle is still
        /// needed afterwards to free the handle itself.
        /// </summary>
        [DllImport("coredll.dll", EntryPoint = "ReleaseMutex")]
        public static extern int ReleaseMutex(IntPtr hMutex);
        [DllImport("coredll.dll", EntryPoint = "CloseHandle")]
        public static extern int CloseHandle(IntPtr hObject);

        [DllImport("coredll.dll", EntryPoint = "GetLastError")]
        public static extern int GetLastError();

        // For Multi Window!
        [DllImport("coredll.dll", EntryPoint = "FindWindow")]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        /// <summary>
        /// uCmd selects the relation (owner, next sibling and so on) of the window to return from
        /// hWnd; the result is IntPtr.Zero when none exists.
        /// </summary>
        [DllImport("coredll.dll",EntryPoint="GetWindow")]
        private static extern IntPtr GetWindow(IntPtr hWnd, uint uCmd);

        /// <summary>
        /// Static reference to the form, so other classes can reach it without being handed an
        /// instance.
        /// </summary>
        public static Form1 mainForm;
        public bool programEndFlg = false;
        public Form2 SettingForm;
        /// <summary>
        /// While true, okiBDKeyDowmItemSel edits favourites instead of opening them;
        /// okiniChgOrdModeNo picks the edit, 1 for move and 3 for delete.
        /// </summary>
        bool okiniChgOrdModeFlg = false;
        int okiniChgOrdModeNo = -1;
        /// <summary>
        /// The category pool last shown in wmListViewX2; when it is null, okiBDKeyDowmItemSel
        /// returns before doing anything.
        /// </summary>
        DB.OKINIPOOL selectOkiPL = null;

        public bool midokuokiniFlg = false;
        public int jyunkaiGet = 0;
        public int jyunkaiErr = 0;
        public http2 httpJyunkai = null;
        public int httpJyunkaiItemCnt = 0;
        public bool jyunkaiQueueWork = false;

        //カテゴリ＆お気に入り移動用
        DB.OKINIPOOL selOkiniCatePLMW = null;
        DB.OKINIPOOL okiCateMovCate = null;
        int okiCateMovNo = 0;

        //まずタブ機能
        private Panel[] tabPanels;
        public int tabSelectIndexBak = -1; //閲覧中履歴挾み込み用
        /// <summary>
        /// -1 means no tab has been selected yet.
        /// </summary>
        public int tabSelectIndex = -1;
        /// <summary>
        /// Set to 1 whenever focus is moved directly between the two favourites lists without a tab
        /// change.
        /// </summary>
        public int tabSelectOkiniList = 0;
        int tabindexBak = -1;
        int tabindexBakW = -1;
        bool softMenuW00 = false;
        MenuItem softMenuW01;
        MenuItem softMenuW02;
        System.Windows.Forms.Timer setMenuItemTM;
        int tabIdx;
        int form1KeyShiftFlg = 0;
        int form1KeyDelFlg = 0;

        bool topiselWorkFlg = false;

        /// <summary>
        /// Windows Forms timer, so its Tick runs on the UI thread and can touch controls directly.
        /// </summary>
        System.Windows.Forms.Timer chgBoardCateTimer;

        /// <summary>
        /// Holds the CreateMutex handle; a named mutex stays in existence as long as any handle to
        /// it remains open.
        /// </summary>
        public IntPtr hMut;

        /// <summary>
        /// Rebuilds both favourites lists. wmListViewX5 is filled with the type "1" entries of the
        /// "板" pool. The category pool for wmListViewX2 is then chosen: with useOkiniCate, an empty
        /// selectOkiniCate falls back to okiniCate[1], otherwise the named pool is used; without
        /// categories, the fixed "おきにいり" pool is used. Afterwards each list's 1-based cursor is
        /// clamped into range before redrawing.
        /// </summary>
        public void viewOkiniList()
        {
            wmListViewX5.clear();
            wmListViewX2.clear();
            int n = 0;
            // Only entries whose type is "1" become rows here, so other entries stored in this
            // pool never appear in wmListViewX5.
            DB.OKINIPOOL d = BBS.okiniiriDb.get("板");
            if (d != null) {
                foreach(DB.OkiniData o in d.okiniPL) {
                    if (o.type == "1") {
                        n++;
                        WMListView.WMListItem item = wmListViewX5.Data.add();
                        item.no = "";
                        item.Title = o.board;
                        item.res = "";
                        item.aqu = "";
                        item.pos = "";
                        item.power = "";
                        item.tag = o;
                        if (o == null) {
                            //ageru
                            item.imageNo = 10;
                        } else {
                            item.imageNo = 5;
                        }
                    }
                }
                wmListViewX5.setDatalength();
            }

            DB.OKINIPOOL catePL =null;
            if (AppStatus.useOkiniCate) {
                if (selectOkiniCate == "") {
                    // At least two entries are required because index 1 is the one read.
                    if (BBS.okiniiriDb.okiniCate.Count > 1) {
                        catePL = (DB.OKINIPOOL)BBS.okiniiriDb.okiniCate[1]; //0ベースじゃないから間違えないように!
                    }
                } else {
                    catePL = BBS.okiniiriDb.get(selectOkiniCate);
                }
            } else {
                catePL = BBS.okiniiriDb.get("おきにいり");
            }
            // Assigned even when null, which leaves item selection disabled until a category
            // exists.
            selectOkiPL = catePL;
            if (catePL == null) {
                // With no category pool this returns before setDatalength, updateTP2 or any
                // redraw, so neither list is refreshed on this path.
                selectOkiniCate = "";
                return;
            } else {
                selectOkiniCate = catePL.name;
            }
            n = 0;
            foreach (DB.OkiniData o in catePL.okiniPL) {
                if (o.type == "1") {
                    // Each row is ten values: no, title, res, get, pos, status, resBk, jyunkaiFlg,
                    // readpos and the tag object. Board-type entries get status "2" and carry the
                    // OkiniData itself as tag.
                    wmListViewX2.Data.add2(new object[]{"",o.title,"","","","2","","","",o});
                } else {
                    // Live data is preferred: the board is looked up by category, board and url,
                    // then the topic by filename. If either lookup fails, the snapshot cached in
                    // o.topi is used, and an entry with neither gets an otherwise blank row with
                    // status "9" and a null tag.
                    DB.Topics bode = BBS.topicDB.get(o.category, o.board, o.url);
                    if (bode != null) {
                        DB.TopicData topi = bode.get(o.category, o.board, o.filename);
                        if (topi != null) {
                            wmListViewX2.Data.add2(new object[]{topi.no, topi.title, topi.res, topi.get, topi.pos.ToString(), topi.st.ToString(), topi.resBk, o.jyunkaiFlg, topi.readpos.ToString(),topi});
                        } else {
                            if (o.topi != null) {
                                // The cached snapshot keeps its own status only when it is 4; any
                                // other cached status is shown as "9".
                                if (o.topi.st == 4 || o.topi.st == 4) {
                                    wmListViewX2.Data.add2(new object[]{o.topi.no, o.topi.title, o.topi.res, o.topi.get, o.topi.pos.ToString(), o.topi.st.ToString(), o.topi.resBk, o.jyunkaiFlg, o.topi.readpos.ToString(), o.topi});
                                } else {
                                    wmListViewX2.Data.add2(new object[] { o.topi.no, o.topi.title, o.topi.res, o.topi.get, o.topi.pos.ToString(), "9", o.topi.resBk, o.jyunkaiFlg, o.topi.readpos.ToString(), o.topi });
                                }
                            } else {
                                wmListViewX2.Data.add2(new object[] { "", o.title, "", "", "", "9", "", "", "", null });
                            }
                        }
                    } else {
                        wmListViewX2.Data.add2(new object[] { "", o.title, "", "", "", "9", "", "", "", null });
                    }
                }
            }
            wmListViewX2.setDatalength();
            updateTP2();
            // setCursorPos is 1-based, so an empty selection moves to row 1 and an index past the
            // end is pulled back. For example, with 3 rows and selectIndex 5, the cursor becomes
            // 3.
            if (wmListViewX2.Data.Count > 0) {
                if (wmListViewX2.selectIndex < 0) {
                    wmListViewX2.setCursorPos(1);
                }
                if (wmListViewX2.selectIndex > wmListViewX2.Data.Count) {
                    wmListViewX2.setCursorPos(wmListViewX2.Data.Count);
                }
                wmListViewX2.viewUpdate();
            } else {
                wmListViewX2.view();
            }
            // The board list is clamped the same way, so a cursor left from a longer earlier list
            // cannot point past the rebuilt data.
            if (wmListViewX5.Data.Count > 0) {
                if (wmListViewX5.selectIndex < 0) {
                    wmListViewX5.setCursorPos(1);
                }
                if (wmListViewX5.selectIndex > wmListViewX5.Data.Count) {
                    wmListViewX5.setCursorPos(wmListViewX5.Data.Count);
                }
                wmListViewX5.viewUpdate();
            } else {
                wmListViewX5.view();
            }
        }
        /// <summary>
        /// Rebuilds only the board favourites list from the type "1" entries of the "板" pool, with
        /// the same row layout and status "2" as viewOkiniList. If that pool is missing, the list
        /// is cleared but not redrawn.
        /// </summary>
        private void viewOkiniBD() {
            wmListViewX5.clear();
            Color cl1 = Color.FromArgb(AppStatus.OkiniColorB);
            Color cl2 = Color.FromArgb(AppStatus.OkiniColorB2);
            int n = 0;
            DB.OKINIPOOL d = BBS.okiniiriDb.get("板");
            if (d != null) {
                foreach(DB.OkiniData o in d.okiniPL) {
                    if (o.type == "1") {
                        n++;
                        wmListViewX5.Data.add2(new object[]{"",o.title,"","","","2","","","",o});
                    }
                }
                wmListViewX5.setDatalength();
                wmListViewX5.viewUpdate();
            }
        }
        /// <summary>
        /// Rebuilds only wmListViewX2. Unlike viewOkiniList, it ignores useOkiniCate and always
        /// resolves the pool from okiniCate, using index 1 when no category name is selected. When
        /// no pool can be found, it clears selectOkiPL and selectOkiniCate and redraws an empty
        /// list.
        /// </summary>
        private void viewOkiniTP() { //お気に入り画面のTP表示
            wmListViewX2.clear();
            DB.OKINIPOOL catePL = null;
            if (selectOkiniCate == "") {
                if (BBS.okiniiriDb.okiniCate.Count > 1) {
                    catePL = (DB.OKINIPOOL)BBS.okiniiriDb.okiniCate[1]; //0ベースじゃないから間違えないように!
                    selectOkiniCate = catePL.name;
                } else {
                    selectOkiPL = null;
                    selectOkiniCate = "";
                    wmListViewX2.setDatalength();
                    wmListViewX2.viewUpdate();
                    return;
                }
            } else {
                catePL = BBS.okiniiriDb.get(selectOkiniCate);
            }
            if (catePL == null) {
                selectOkiPL = null;
                selectOkiniCate = "";
                updateTP2();
                wmListViewX2.setDatalength();
                wmListViewX2.viewUpdate();
                return;
            }

            Color cl1 =Color.FromArgb(AppStatus.OkiniColorB);
            Color cl2 =Color.FromArgb(AppStatus.OkiniColorB2);

            selectOkiPL = catePL;
            foreach(DB.OkiniData o in catePL.okiniPL) {
                if (o.type == "1") {

                    wmListViewX2.Data.add2(new object[]{"",o.title,"","","","2","","","" ,o});

                } else {
                    DB.Topics bode = BBS.topicDB.get(o.category, o.board, o.url);
                    if (bode != null) {
                        DB.TopicData topi = bode.get(o.category, o.board, o.filename);
                        if (topi != null) {
                            wmListViewX2.Data.add2(new object[]{topi.no, topi.title, topi.res, topi.get, topi.pos.ToString(), topi.st.ToString(), topi.resBk, o.jyunkaiFlg, topi.readpos.ToString(),topi});
                        } else {
                            if (o.topi != null) {
                                if (o.topi.st == 4 || o.topi.st == 4) {
                                    wmListViewX2.Data.add2(new object[]{o.topi.no, o.topi.title, o.topi.res, o.topi.get, o.topi.pos.ToString(), o.topi.st.ToString(), o.topi.resBk, o.jyunkaiFlg, o.topi.readpos.ToString(), o.topi});
                                } else {
                                    wmListViewX2.Data.add2(new object[] { o.topi.no, o.topi.title, o.topi.res, o.topi.get, o.topi.pos.ToString(), "9", o.topi.resBk, o.jyunkaiFlg, o.topi.readpos.ToString(), o.topi });
                                }
                            } else {
                                wmListViewX2.Data.add2(new object[] { "", o.title, "", "", "", "9", "", "", "", null });
                            }
                        }
                    } else {
                        wmListViewX2.Data.add2(new object[] { "", o.title, "", "", "", "9", "", "", "", null });
                    }
                }
            }
            // Only the upper bound is enforced here. For example, with 2 rows and selectIndex 4,
            // the cursor moves to 2, and a negative selectIndex is left as it is.
            if (wmListViewX2.Data.Count < wmListViewX2.selectIndex) {
                wmListViewX2.setCursorPos(wmListViewX2.Data.Count);
            }
            wmListViewX2.setDatalength();
            updateTP2();
            wmListViewX2.viewUpdate();
        }
        /// <summary>
        /// Left key on the board favourites list. It does nothing while form1KeyDelFlg is 1. In
        /// edit mode, the key only ends the mode and saves the favourites database; otherwise focus
        /// goes to tab 0 and wmListViewX4.
        /// </summary>
        private void okiBDKeyDowmLeft(KeyEventArgs e) {
            e.Handled = true;
            if(form1KeyDelFlg == 1){
                return;
            }
            if (okiniChgOrdModeFlg) {
                label3.Text = "お気に入り編集終了";
                okiniChgOrdModeFlg = false;
                wmListViewX5.editMode = false;
                BBS.okiniiriDb.save();
                return;
            }
            selectTab(0, false);
            wmListViewX4.Focus();
        }
        /// <summary>
        /// Right key on the board favourites list, with the same form1KeyDelFlg and edit-mode exit
        /// as the Left handler. Focus moves within the tab to the category list when it has rows,
        /// and only otherwise to the board list on tab 2.
        /// </summary>
        private void okiBDKeyDowmRight(KeyEventArgs e) {
            e.Handled = true;
            if(form1KeyDelFlg == 1){
                return;
            }
            if (okiniChgOrdModeFlg) {
                label3.Text = "お気に入り編集終了";
                okiniChgOrdModeFlg = false;
                wmListViewX5.editMode = false;
                BBS.okiniiriDb.save();
                return;
            }
            if (wmListViewX2.Data.Count > 0) {
                tabSelectOkiniList = 1;
                wmListViewX2.Focus();
                return;
            }
            selectTab(2, false);
            wmListViewX1.Focus();
        }
        /// <summary>
        /// Handles selection in the board favourites list. e may be null for calls not driven by a
        /// key, and selIndex is 0-based. In edit mode it moves or deletes entries of the "板" pool.
        /// Otherwise it saves the current view position and opens the selected board in
        /// wmListViewX1 on tab 2, or, for a TopicData tag, acts on the tag of the list's current
        /// row.
        /// </summary>
        private void okiBDKeyDowmItemSel(KeyEventArgs e, object tag, int selIndex,int mode) {
            if (e != null) {
                e.Handled = true;
            }
            if(form1KeyDelFlg == 1){
                return;
            }
            if (selectOkiPL == null) {
                return;
            }
            // Selecting here always leaves the res-view tab selection mode.
            resViewTabSelMode = false;
            if (okiniChgOrdModeFlg == true) {
                switch (okiniChgOrdModeNo) {
                    case 1:
                        // A move takes two selections. The first records the source index in
                        // okiniChgOrdModeSelN, and the second moves that entry by the difference;
                        // either way, okiniChgOrdModeSelN is reset to -1 afterwards.
                        if (okiniChgOrdModeSelN >= 0) {
                            int rw1 = selIndex;
                            // The offset is the target minus the source. Selecting 2 then 5 gives
                            // mw1 = 3, so moveBD(2, 3) runs and the label reads "2 → 5"; selecting
                            // the same index twice only clears the pending source.
                            int mw1 = selIndex - okiniChgOrdModeSelN;
                            if (mw1 != 0) {
                                DB.OKINIPOOL pl = BBS.okiniiriDb.get("板");
                                if (pl != null) {
                                    pl.moveBD(okiniChgOrdModeSelN, mw1);
                                    viewOkiniBD();
                                    // selIndex is 0-based while setCursorPos is 1-based, so the
                                    // cursor lands on the moved entry's new row.
                                    wmListViewX5.setCursorPos(selIndex+1);
                                    wmListViewX5.viewUpdate();
                                }
                            }
                            label3.Text = "移動：" + okiniChgOrdModeSelN.ToString() + " → " + rw1.ToString();
                            okiniChgOrdModeSelN = -1;
                        } else {
                            okiniChgOrdModeSelN = selIndex;
                            if (tag is DB.TopicData) {
                                label3.Text = "移動選択：" + ((DB.TopicData)tag).title;
                            } else if (tag is DB.OkiniData) {
                                label3.Text = "移動選択：" + ((DB.OkiniData)tag).title;
                            }
                        }
                        wmListViewX5.Focus();
                        break;
                    case 3: //削除
                        {
                            int selN = selIndex;
                            if (selN < 0) {
                                return;
                            }
                            DB.OKINIPOOL pl = BBS.okiniiriDb.get("板");
                            // Deleting needs a 0-based index below the pool's entry count;
                            // out-of-range selections do nothing.
                            if (pl != null && selN >= 0 && selN < pl.okiniPL.Count) {
                                pl.delete(selN);
                                okiniChgOrdModeSelN = -1;
                                viewOkiniBD();
                                wmListViewX5.setDatalength();
                                // The flags are set again after the refresh so the list stays in
                                // delete mode for further deletions.
                                okiniChgOrdModeFlg = true;
                                okiniChgOrdModeNo = 3;
                                label3.Text = "お気に入り削除モード";
                                wmListViewX5.Focus();
                            }
                        }
                        break;
                }
            } else {
                midokuokiniFlg = false;
                if (textViewerStack.Count > 0) {
                    textViewerRFF(false);
                }
                // The current view position is saved before viewBoard is replaced below.
                saveViewPos(true);
                if (tag == null) {
                    return;
                }
                if (tag is DB.OkiniData) {
                    if (((DB.OkiniData)tag).type == "1") { //掲示板モード
                        DB.OkiniData o = (DB.OkiniData)tag;
                        wmListViewX1.clear();
                        if (o != null) {
                            // If the favourite's board is not in topicDB yet, it is added; the
                            // stored url is then overwritten with the favourite's url, so
                            // bode.update fetches from the address saved in favourites.
                            DB.Topics bode = BBS.topicDB.get(o.category, o.title, o.url);
                            if (bode == null) {
                                bode = BBS.topicDB.add("", o.url, o.category, o.title);
                            }
                            if (bode.url != o.url) {
                                bode.url = o.url;
                            }
                            wmListViewX1.setCursorPos(1);
                            viewBoard = bode;
                            bode.update();
                        } else {
                            viewBoard = null;
                            label3.Text = "";
                        }
                        // keyClearFlg is set before focus moves to the board list.
                        wmListViewX1.keyClearFlg = true;
                        selectTab(2, false);
                        wmListViewX1.setCursorPos(1);
                        wmListViewX1.Focus();
                        return;
                    }
                } else if (tag is DB.TopicData) {
                    if ( wmListViewX5.Data.Count > 0 && wmListViewX5.selectIndex >= 0) {
                        if (e != null) {
                            e.Handled = true;
                        }
                        // The list's selectIndex is 1-based, hence the -1 when reading the current
                        // row's tag.
                        if (wmListViewX5.Data.Item(wmListViewX5.selectIndex - 1).tag is DB.OKINIPOOL) {
                            DB.OKINIPOOL o = (DB.OKINIPOOL)wmListViewX5.Data.Item(wmListViewX5.selectIndex - 1).tag;
                            if (o != null) {
                                // A category row makes that pool the current one and shows its
                                // entries in wmListViewX2 from row 1.
                                selectOkiPL = o;
                                selectOkiniCate = o.name;
                                wmListViewX2.setCursorPos(1);
                                viewOkiniTP();
                                wmListViewX2.keyClearFlg = true;
                                wmListViewX2.Focus();
                            }
                        } else if (wmListViewX5.Data.Item(wmListViewX5.selectIndex - 1).tag is DB.OkiniData) {
                            wmListViewX1.keyClearFlg = true;
                            selectTab(2, false);
                            wmListViewX1.Focus();
                            DB.OkiniData o = (DB.OkiniData)wmListViewX5.Data.Item(wmListViewX5.selectIndex - 1).tag;
                            if (o != null) {
                                DB.Topics bode = BBS.topicDB.get(o.category, o.title, o.url);
                                if (bode == null) {
                                    bode = BBS.topicDB.add("", o.url, o.category, o.title);
                                }
                                if (bode.url != o.url) {
                                    bode.url = o.url;
                                }
                                wmListViewX1.clear();
                                viewBoard = bode;
                                wmListViewX1.setCursorPos(1);
                                // The opened board is recorded in historyDb before its contents
                                // are updated.
                                BBS.historyDb.add(bode);
                                bode.update();
                            }
                            label3.Text = "";
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Menu handler that enters move mode with no source chosen yet. The mode ends, and the
        /// favourites are saved, through the Left or Right key handlers.
        /// </summary>
        private void okiniChgOrdMode(object sender, System.EventArgs e) {
            label3.Text = "お気に入り順序編集モード";
            okiniChgOrdModeFlg = true;
            wmListViewX2.editMode = true;
            okiniChgOrdModeNo = 1;
            okiniChgOrdModeSelN = -1;
        }
        /// <summary>
        /// Left key on the category list. In edit mode it only ends the mode and saves; otherwise
        /// focus moves to the board favourites list when that list has rows, and falls back to tab
        /// 0 and wmListViewX4 only when it is empty.
        /// </summary>
        private void okiKeyDowmLeft(KeyEventArgs e) {
            e.Handled = true;
            if (form1KeyDelFlg == 1) {
                return;
            }
            if (okiniChgOrdModeFlg) {
                label3.Text = "お気に入り編集終了";
                okiniChgOrdModeFlg = false;
                wmListViewX2.editMode = false;
                BBS.okiniiriDb.save();
                return;
            }
            if (wmListViewX5.Data.Count > 0) {
                tabSelectOkiniList = 1;
                wmListViewX5.Focus();
                return;
            }
            selectTab(0, false);
            wmListViewX4.Focus();
        }
        /// <summary>
        /// Right key on the category list: it ends edit mode and saves, or else moves to the board
        /// list on tab 2.
        /// </summary>
        private void okiKeyDowmRight(KeyEventArgs e) {
            e.Handled = true;
            if (form1KeyDelFlg == 1){
                return;
            }
            if (okiniChgOrdModeFlg) {
                label3.Text = "お気に入り編集終了";
                okiniChgOrdModeFlg = false;
                wmListViewX2.editMode = false;
                BBS.okiniiriDb.save();
                return;
            }
            selectTab(2, false);
            wmListViewX1.Focus();
        }

        #region コードジェネレータは、Windows フォーム デザイナ サポートに必要です。

        Thread LV4Thread;

        /// <summary>
        /// The board shown in wmListViewX1; item selection assigns it just before calling its
        /// update.
        /// </summary>
        public DB.Topics viewBoard = null;
        public DB.TopicData viewTopi = null;
        public TypesetData viewTopiTSDT = null;

        public Button[] tabButtons;

        private System.ComponentModel.IContainer components;

        private MainMenu mainMenu1;
        public WMTextView.WMTextViewX wmTextViewX1;
        public WMListView.WMListViewX wmListViewX1;
        public WMListView.WMListViewX wmListViewX2;
        private WMListView.WMListViewX wmListViewX3;
        private WMListView.WMListViewX wmListViewX4;
        private WMListView.WMListViewX wmListViewX5;
        private Panel panel1;
        private Panel panel2;
        private ContextMenu contextMenu2;
        private MenuItem menuItem1;
        private MenuItem menuItem3;
        private MenuItem menuItem4;
        private MenuItem menuItem5;
        private MenuItem menuItem9;
        private MenuItem menuItem11;
        private MenuItem menuItem10;
        private ContextMenu contextMenu1;
        private TextBox textBox4;
        public Label label3;
        public ProgressBar progressBar2;
        public ImageList imageList1;
        public ImageList imageList3;
        public PictureBox pictureBox6;
        private Panel panel9;
        private Button tabBtn5;
        private Button tabBtn4;
        private Button tabBtn3;
        private Button tabBtn2;
        private Button tabBtn1;
        private Panel tabPanel1;
        private Panel tabPanel5;
        private Panel tabPanel4;
        private Panel panel6;
        private Panel tabPanel3;
        private Panel tabPanel2;
        private Splitter splitter1;
        private Panel panel10;
        private TextBox textBox1;
        private Label label4;
        public TextBox textBox6;
        private TextBox textBox3;
        private Label label2;
        private Label label1;
        private TextBox textBox2;
        public Panel panel3;
        private Panel panel4;
        private TrackBar trackBar1;
        private Label label5;
        private TextBox textBox8;
        public Panel panel5;
        private PictureBox pictureBox7;
        public CheckBox checkBox2;
        public CheckBox checkBox1;
        private PictureBox pictureBox8;
        public TextBox textBox7;
        public PictureBox pictureBox1;
        public PictureBox pictureBox3;
        public PictureBox pictureBox2;
        public PictureBox pictureBox4;
        public PictureBox pictureBox5;
        public ImageList imageList2;
        private PictureBox pictureBox9;
        private Panel panel7;
        private ListBox listBox1;

        #endregion




        #region System.EventHandler J2

        public updateTPDG DUpdateTP1;
        public updateTPDG DUpdateTP2;
        public updateTPDG DViewOkiniList;
        #endregion

        private bool nyaUpdateFlag;

        private bool viewImageMode = false;
        public bool updateMode = false;


        public System.Threading.Thread formInitThread;
        System.Threading.Thread ResViewRecoveryThread;

        bool writeAppLogFlg = false;
        bool viewImageZV = false;
        int imgsize_ox = 0;
        int imgsize_oy = 0;
        int imgsize_vx = 0;
        int imgsize_vy = 0;
        int imgsize_vxZ = 0;
        int imgsize_vyZ = 0;
        int imgVpos_x=0;
        int imgVpos_y=0;

        private Bitmap Picture;
        private Bitmap PictureRs;
        private Bitmap PictureBMP;
        private FileStream imageViewZVfs;
        /// <summary>
        /// ZipInputStream reads entries only forward, so reaching an earlier entry means reading
        /// again from the start of the underlying stream.
        /// </summary>
        private ZipInputStream imageViewZVzs;
        private int imageViewZVpos = 0;
        bool viewImageWorkFlag = false;
        private Graphics viewImageGrph;
        private int imgVmousePos_x=0;
        private int imgVmousePos_y=0;

        private int F1Wak=0;
        private bool F1RSFlg=false;
        private int MFwidthBak = 0;
        private int MFheightBak = 0;
        private int tateyokoBak = 0;
        private int tateyokoBakW = 0;
        private bool quickResWinOpn = false;
        int autoReloadTime = 0;
        /// <summary>
        /// Windows Forms timer: its Tick runs on the UI thread, unlike the System.Threading timer
        /// below.
        /// </summary>
        public System.Windows.Forms.Timer autoReloadTimer;
        bool liveViewFlg = false;
        int noUpdateCnt = 0;
        bool AutoReloadFlg = false;
        public DB.TopicData liveNsure = null;

        private PictureBox[] iconPicBoxs;

        public int connectFlg = -1;

        Bitmap jyunkaiInfoWallpaper = null;
        SolidBrush jyunkaiInfoBrush = null;
        Bitmap jyunkaiInfoBmp = null;
        int jyunkaiInfoEventCode = -1;
        int jyunkaiInfoWorkerTp = 0;
        int jyunkaiInfoW = 0;
        int jyunkaiInfoH = 0;
        bool jyunkaiInfoPrintWorkFlag=false;
        bool jyunkaiInfoPrintWorkFlag1 = false;
        /// <summary>
        /// A System.Threading.Timer invokes its callback on a thread-pool thread, so the callback
        /// must marshal any control access back to the UI thread.
        /// </summary>
        public System.Threading.Timer jyunkaiInfoPanelOFFtimer;
        public System.Threading.TimerCallback jyunkaiInfoPanelOFFCB;

        int panel6wb=0;

        bool autoScrollSpeedAcceleratorPanel = false;
        /// <summary>
        /// Starting value for the auto-scroll speed.
        /// </summary>
        double autoScrollSpeedWork = 4;

        //スレッド間受渡用
        int writeType=0;
        DB.TopicData writeTopi = null;
        DB.Topics writeBode = null;
        bool resViewTabSelMode = false;
        bool resViewTabEditMode = false;
        int resViewTabCursorIdxBak=0;
        public Thread setHisPanelThread;
        
        public int HisTabHeight=0;
        public bool HisTabSetStopFlg = false;
    }
}
