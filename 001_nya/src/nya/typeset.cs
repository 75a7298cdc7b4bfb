/*
 * Keeps a small in-memory cache of typeset thread data and mirrors each entry to files in the tspl
 * folder under the log directory. TypesetDB maps the concatenation of category, board name and
 * topic id to a TypesetData, evicting older entries on every Add and loading or typesetting new
 * ones. TypesetData runs a two-stage pipeline: typesetTG.taggedtextProc turns the topic's raw
 * contents into restextdata plus lookup tables, then typesetTT.typeSet lays that text out into
 * TSText and the line tables used by the main text view. Refreshes go through an http2 object
 * whose delegate slots are wired to updateSE, updateMP, updateME, updateMF, clear and chkBusyFlg;
 * these re-run the pipeline incrementally, push results to wmTextViewX1 when the thread is on
 * screen, and save on a background thread. Before every run, typesetTG and typesetTT are re-bound
 * to this object's collections, and their busy flags together with updateBusyFlg are checked
 * before a run starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Threading;

namespace nya
{
    /// <summary>
    /// Each instance owns one TypesetDB through TSDB; the nested TypesetData holds the per-thread
    /// state.
    /// </summary>
    public class typeset
    {

        public TypesetDB TSDB = new TypesetDB();
        /// <summary>
        /// Written as the first line of every .dcx file by save. load drops any cache whose header
        /// differs, so changing this value invalidates all files on disk at the next load.
        /// </summary>
        public static string tsdbVer = "version:2.00";

        /// <summary>
        /// Cache keyed by Category + Board + ID joined with no separator; the same string, reduced
        /// by Path.GetFileNameWithoutExtension, is the base name of that entry's cache files.
        /// </summary>
        public class TypesetDB
        {
            public int width;

            Dictionary<string, TypesetData> typesetDB;


            public TypesetData worktsdb = new TypesetData();
            /// <summary>
            /// Eviction keeps at most this many entries before an insert, so right after Add the
            /// dictionary can hold CacheBufferLength + 1 (5) entries.
            /// </summary>
            public int CacheBufferLength = 4; // 3掲示板 プラス ワナビ１つ


            public TypesetDB()
            {
                typesetDB = new Dictionary<string, TypesetData>();
            }

		

            /// <summary>
            /// Returns the cached entry for the key, or builds one. disposeCache runs before the
            /// lookup, so even an existing entry can be evicted here and then rebuilt. A new entry
            /// is registered, then loaded from its cache files, and typeset only when load produced
            /// tagged text but no laid-out text.
            /// </summary>
            public TypesetData Add(string Category, string Board, string ID)
            {
                disposeCache();


                TypesetData tsdata = null;

			    if (typesetDB.ContainsKey(Category+Board+ID)){

                    tsdata = typesetDB[Category + Board + ID];

			    } else {


                    tsdata = new TypesetData();
                    // topi must be set before load, which builds the cache file names from
                    // topi.parent and topi.id.
                    tsdata.topi = Form1.mainForm.BBS.topicDB.get(Category, Board, "").get(Category, Board, ID);

				    typesetDB[Category+Board+ID]  = tsdata;

                    tsdata.load();

                    // A successful load leaves TSText empty, because save writes only restextdata
                    // into .dc1. This is therefore the normal path that re-lays out cached tagged
                    // text with the current font and width. On a version mismatch restextdata
                    // stays empty and this step is skipped.
                    if (tsdata.restextdata.Length > 0 && tsdata.TSText.Length == 0)
                    {
                        tsdata.typeset();
                    }




			    }

                return tsdata;
		    }

		    /// <summary>
		    /// Same flow as the string overload, but it uses the given topic object directly
		    /// instead of looking it up.
		    /// </summary>
		    public TypesetData Add(DB.TopicData topi){
                disposeCache();

                TypesetData tsdata = null;

			    if (typesetDB.ContainsKey(topi.parent.category+topi.parent.boardname+topi.id)){

                    tsdata = typesetDB[topi.parent.category + topi.parent.boardname + topi.id];

			    }else{


                    tsdata = new TypesetData();
				    tsdata.topi = topi;

                    typesetDB[topi.parent.category + topi.parent.boardname + topi.id] = tsdata;


                    tsdata.load();

                    if (tsdata.restextdata.Length > 0 && tsdata.TSText.Length == 0)
                    {
                        tsdata.typeset();
                    }
			    }

                return tsdata;
		    }

		    /// <summary>
		    /// Evicts entries in order of the string form of their date until at most
		    /// CacheBufferLength remain. While a thread is being viewed, any entry whose topic id
		    /// matches the viewed one is skipped.
		    /// </summary>
		    public void disposeCache()
		    {
                if (typesetDB.Count >= CacheBufferLength)
                {
                    ArrayList al = new ArrayList();
                    foreach (string key in typesetDB.Keys)
                    {
                        // Each sort key is the date text, '@' and the cache key. Sorting the
                        // strings orders entries by that text, and Split below recovers the key
                        // after '@'.
                        al.Add(typesetDB[key].date.ToString() + "@" + key);
                    }

                    al.Sort();

                    int i = 0;
                    int tryCount = 0;
                    // Caps the attempts: passes run with tryCount 0 through 5, and the check stops
                    // the loop at 6, which is CacheBufferLength + 2 passes.
                    int tryMax = CacheBufferLength + 1;

                    while (al.Count > i && typesetDB.Count > CacheBufferLength)
                    {
                        if (al.Count <= 0)
                        {
                            return;
                        }

                        if (tryCount > tryMax)
                        {
                            return;
                        }

                        tryCount++;

                        try
                        {
                            string[] sp = ((string)(al[i])).Split('@');

                            // With no viewed thread, candidates are removed in sorted order. i
                            // stays 0 because the list shrinks under it.
                            if (Form1.mainForm.viewTopiTSDT == null)
                            {
                                typesetDB.Remove(sp[1]);
                                al.RemoveAt(i);
                            }
                            else
                            {
                                // The viewed entry is passed over by advancing i, so the
                                // next-oldest entry is tried instead.
                                if (typesetDB[sp[1]].topi.id != Form1.mainForm.viewTopiTSDT.topi.id)
                                {
                                    typesetDB.Remove(sp[1]);
                                    al.RemoveAt(i);
                                }
                                else
                                {
                                    i++;
                                }

                            }
                        }
                        catch
                        {
                            // Any failure, such as a missing key, ends eviction for this call.
                            break;
                        }
                       
                    }

                }
            }

            /// <summary>
            /// Forwards stop to each entry. The catch sits outside the loop, so the first exception
            /// ends the walk silently.
            /// </summary>
            public void stop()
            {
                try
                {
                    foreach (string key in typesetDB.Keys)
                    {
                        TypesetData worktsdb = typesetDB[key];
                        worktsdb.stop();
                    }
                }
                catch
                {
                }
            }
            /// <summary>
            /// Deletes every file in the tspl folder and ignores per-file failures. In-memory
            /// entries are untouched, so a later save recreates their files.
            /// </summary>
            public void fileAllClear()
            {


                string saveDir = FileLib.logdir(AppStatus.logDir) + "\\tspl";

                if (!Directory.Exists(saveDir))
                {
                    return;
                }

                string[] filds = Directory.GetFiles(saveDir);
                foreach (string fild in filds)
                {

                    try
                    {

                        File.Delete(fild);

                    }
                    catch
                    {
                    }
                }
            }
            /// <summary>
            /// Removes cache files for threads that are neither in the history table nor saved as
            /// type "2" favorites. It first builds a key set from both lists, then deletes every
            /// tspl file whose base name is not in the set. All three phases measure time from the
            /// same start dt, so the 10, 15 and 20 second cutoffs are cumulative budgets, checked
            /// only once every 32 items.
            /// </summary>
            public void fileCleanup()
            {

                try
                {

                    Int32 count = 0;
                    DateTime dt = DateTime.Now;
                    TimeSpan ts;


                    string tspldir = FileLib.logdir(AppStatus.logDir) + "\\tspl";


                    if (!Directory.Exists(tspldir))
                    {
                        return;
                    }

                    string[] filds = Directory.GetFiles(tspldir,"*.*");


                    Hashtable fileFoundHL = new Hashtable();

                    count = 0;

                    // ヒストリに対する処理

                    foreach (DB.OkiniData okd in Form1.mainForm.BBS.historyDb.hisTbl)
                    {
                        if (okd.topi == null)
                        {
                            continue;
                        }

                        count++;


                        string pl_k = okd.topi.parent.category + okd.topi.parent.boardname + okd.topi.id;
                        // Reduced the same way save names its files, so these keys compare equal
                        // to Path.GetFileNameWithoutExtension of the file paths below.
                        pl_k = Path.GetFileNameWithoutExtension(pl_k);

                        fileFoundHL[pl_k] = "";

                        // (count & 31) == 0 is true at 32, 64, 96 and so on, so the clock is read
                        // once per 32 entries.
                        if ((count & 31) == 0)
                        {
                            ts = DateTime.Now - dt;
                            if (ts.TotalSeconds > 10)
                            {
                                break;
                            }
                        }
                        
                    }

                    count = 0;

                    // お気に入りスレ
                    foreach (DB.OKINIPOOL po_k in Form1.mainForm.BBS.okiniiriDb.okiniCate)
                    {


                        foreach (DB.OkiniData okd in po_k.okiniPL)
                        {
                            // Only favorites of type "2" refer to threads with cache files; other
                            // types are ignored.
                            if (okd.type != "2")
                            {
                                continue;
                            }


                            if (okd.topi == null)
                            {
                                continue;
                            }


                            count++;


                            string pl_k = okd.topi.parent.category + okd.topi.parent.boardname + okd.topi.id;
                            pl_k = Path.GetFileNameWithoutExtension(pl_k);

                            fileFoundHL[pl_k] = "";

                            if ((count & 31) == 0)
                            {
                                ts = DateTime.Now - dt;
                                if (ts.TotalSeconds > 15)
                                {
                                    break;
                                }
                            }
                        }

                       
                    }


                    count = 0;


                    foreach (string x in filds)
                    {
                        
                        try
                        {
                            // The .dcx, .dc1, .dc2 and .dc3 files of one thread share a base name,
                            // so all of them get the same keep or delete decision.
                            if (!(fileFoundHL.ContainsKey(Path.GetFileNameWithoutExtension(x)) ))
                            {
                                count++;
                                // count here counts deletions only, so the time check is paced by
                                // deleted files, not by scanned ones.
                                File.Delete(x);

                                if ((count & 31) == 0)
                                {
                                    ts = DateTime.Now - dt;
                                    if (ts.TotalSeconds > 20)
                                    {
                                        break;
                                    }
                                }

                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
            }

		    /// <summary>
		    /// Delegates to the string overload using the topic's board category, board name and
		    /// id.
		    /// </summary>
		    public void Delete(DB.TopicData topi){
                Delete(topi.parent.category, topi.parent.boardname, topi.id);
		    }
		    /// <summary>
		    /// Drops the entry from memory and deletes its cache files. A missing entry is not an
		    /// error, and file errors are swallowed.
		    /// </summary>
		    public void Delete(string Category, string Board, string ID){
                if (typesetDB.ContainsKey(Category + Board + ID))
                {
                    typesetDB.Remove(Category + Board + ID);
                }


                string topiKey = Category + Board + ID;
                // Builds the full path without extension; each cache file name is this path plus
                // its suffix.
                topiKey = FileLib.logdir(AppStatus.logDir) + "\\tspl\\" + Path.GetFileNameWithoutExtension(topiKey);

                
                
                try
                {
                    if (File.Exists(topiKey + ".dcx")) { File.Delete(topiKey + ".dcx"); }
                    if (File.Exists(topiKey + ".dc1")) { File.Delete(topiKey + ".dc1"); }
                    if (File.Exists(topiKey + ".dC2")) { File.Delete(topiKey + ".dc2"); }
                    if (File.Exists(topiKey + ".dc3")) { File.Delete(topiKey + ".dc3"); }
                }
                catch
                {
                }
		    }

		    /// <summary>
		    /// Returns null instead of throwing when the key is absent. The key must be the
		    /// concatenated form that Add builds.
		    /// </summary>
		    public TypesetData get(string key)
	        {
                TypesetData worktsdb = null;

			    if (typesetDB.ContainsKey(key)){

                    worktsdb = typesetDB[key];
			    }

                return worktsdb;
		    }
    		
		    /// <summary>
		    /// Null when the key built from the three parts is not cached.
		    /// </summary>
		    public TypesetData get(string Category, string Board, string ID)
	        {
                TypesetData worktsdb = null;
			    if (typesetDB.ContainsKey(Category+Board+ID)){

                    worktsdb = typesetDB[Category + Board + ID];
			    }

                return worktsdb;
		    }

		    /// <summary>
		    /// A null topic yields null rather than an exception.
		    /// </summary>
		    public TypesetData get(DB.TopicData topi)
	        {
                TypesetData worktsdb = null;

                if (topi != null && typesetDB.ContainsKey(topi.parent.category + topi.parent.boardname + topi.id))
                {
                    worktsdb = typesetDB[topi.parent.category + topi.parent.boardname + topi.id];
			    }

                return worktsdb;
		    }
    		
		    /// <summary>
		    /// Writes every entry synchronously on the calling thread, not through saveTH; saveData
		    /// does the same.
		    /// </summary>
		    public void save()
	        {
			    foreach (string key in typesetDB.Keys){

                    TypesetData worktsdb = typesetDB[key];

				    worktsdb.save();
			    }
		    }
    		
		    /// <summary>
		    /// Reloads every cached entry from disk and re-lays out those that come back with
		    /// tagged text but no layout, the same rule Add uses.
		    /// </summary>
		    public void load(){
			    foreach (string key in typesetDB.Keys){

                    TypesetData worktsdb = typesetDB[key];

				    worktsdb.load();

                    if (worktsdb.restextdata.Length > 0 && worktsdb.TSText.Length == 0)
                    {
                        worktsdb.typeset();
                    }
			    }
		    }
    		
    		
		    public void saveData()
	        {
			    foreach (string key in typesetDB.Keys){

                    TypesetData worktsdb = typesetDB[key];

				    worktsdb.save();
			    }
		    }
    		
		    public void loadData(){
			    foreach (string key in typesetDB.Keys){

                    TypesetData worktsdb = typesetDB[key];

                    worktsdb.load();

                    if (worktsdb.restextdata.Length > 0 && worktsdb.TSText.Length == 0)
                    {
                        worktsdb.typeset();
                    }
			    }
		    }

        	
		    /// <summary>
		    /// Starts a network refresh for each entry; each call wires up its own http2 object.
		    /// </summary>
		    public void update()
	        {
			    foreach (string key in typesetDB.Keys){

                    TypesetData worktsdb = typesetDB[key];

				    worktsdb.update();
			    }
		    }
	    }

        /// <summary>
        /// One thread's typesetting state: the tagged text and tables produced by typesetTG, the
        /// layout produced by typesetTT, the layout parameters of that run, and flags that
        /// coordinate refreshes and background saves.
        /// </summary>
        public class TypesetData
	    {
            /// <summary>
            /// Set to tsdbVer after each pipeline run. load overwrites it with the .dcx header and
            /// resets the header fields when the two differ.
            /// </summary>
            public string version = tsdbVer;

            public bool workFlg = false;

            public string Category = "";
            public string Board = "";
            public string ID = "";
            public DateTime date = DateTime.Now;

            public DB.TopicData topi;

            /// <summary>
            /// Raw contents last fed to typesetTG. orgTextSize keeps their length even after
            /// orgText is released, because the incremental path compares the next contents against
            /// it.
            /// </summary>
            public StringBuilder orgText = new StringBuilder();
            public int orgTextSize = 0;
            /// <summary>
            /// Tagged text produced by typesetTG. linetbl holds character offsets into it, which
            /// getTextR uses to cut out entries.
            /// </summary>
            public StringBuilder restextdata = new StringBuilder();
            public int maxLine;
            public List<int> linetbl = new List<int>();
            public Dictionary<string, string> idTbl = new Dictionary<string, string>();
            public Dictionary<string, string> idblkTbl = new Dictionary<string, string>();
            public Dictionary<string, string> resAnchorTbl = new Dictionary<string, string>();
            public Dictionary<int, string> AATbl = new Dictionary<int, string>();
            public Dictionary<string, string> nameTbl = new Dictionary<string, string>();
            public Dictionary<int, string> pictureTbl = new Dictionary<int, string>();
            /// <summary>
            /// Layout output of typesetTT, handed by reference to the text view and rebuilt
            /// whenever a layout parameter changes.
            /// </summary>
            public List<List<int>> TSlineTbl = new List<List<int>>();
            public List<int> TSlinePosTbl = new List<int>();
            public List<int> TSjumpTbl = new List<int>();
            public StringBuilder TSText = new StringBuilder(5000);
            /// <summary>
            /// Width, font and AA settings of the last typesetTT run. reView and updateMP compare
            /// them with typesetTT's current values and redo the layout on any difference.
            /// </summary>
            int width = 0;

            int fontsize = 0;
            string fontname = "";
            string fontstyle = "";

            public int viewInfoBak = -1;

            int AAMonoLine = 0;

            int viewPosBak = 0;

            public bool saveFlg = false;

            /// <summary>
            /// Background save thread started by saveTH. save sets it back to null when it finishes
            /// or stops early, and saveTH waits on that.
            /// </summary>
            Thread TSDTThread = null;

            /// <summary>
            /// Passed to http2 as cyottomiLine on the next update when positive, then reset to zero
            /// by update and by updateMF.
            /// </summary>
            public int cyotomiLine = 0;

            public bool posMoveFlag = false;

            /// <summary>
            /// Stays set for the whole network refresh, from update until updateMF clears it.
            /// </summary>
            public bool updatebusyFlag = false;

            /// <summary>
            /// updateMPPosKeep holds topi.pos when the refresh started. updateMPPosKeepL holds the
            /// viewer line at that moment if this thread was shown, otherwise 0; position restoring
            /// happens only when it is 0.
            /// </summary>
            public int updateMPPosKeep = 0;
            public int updateMPPosKeepL = 0;

            /// <summary>
            /// Guards reView and updateMP against re-entry, and is reported to http2 through
            /// chkBusyFlg.
            /// </summary>
            public bool updateBusyFlg = false;

            /// <summary>
            /// Set by saveTH to ask a running save to stop between files; save clears it on entry.
            /// </summary>
            public bool saveStopFlg = false;
	    	
		    /// <summary>
		    /// date is set only at construction here, so eviction order reflects creation time, not
		    /// last use.
		    /// </summary>
		    public TypesetData()
            {
                date = DateTime.Now;
            }

            ~TypesetData()
            {
            }
	    	
		    public void getdata()
            {
            }

            public void stop()
            {
            }
    		
	    	
		    /// <summary>
		    /// Deletes this thread's cache files and empties all tables; http2 reaches it through
		    /// httpProcTSDataClear. It needs topi set, because deleteCacheFile builds the file name
		    /// from it. AATbl is recreated if null before clearing.
		    /// </summary>
		    public void clear()
	        {

                deleteCacheFile();

                

			    orgTextSize = 0;
                restextdata.Length = 0;
                linetbl.Clear();
                idTbl.Clear();
                idblkTbl.Clear();
                resAnchorTbl.Clear();
                if (AATbl == null)
                {
                    AATbl = new Dictionary<int, string>();
                }
                AATbl.Clear();

                nameTbl.Clear();
                pictureTbl.Clear();
                
                TSlineTbl.Clear();
                TSlinePosTbl.Clear();
                TSjumpTbl.Clear();
                
                TSText.Length = 0;
                
                maxLine = 0;
		    }
    	

            /// <summary>
            /// Drops only the layout output and keeps the tagged text and tables, so the next
            /// typeset or reView repeats just the typesetTT stage.
            /// </summary>
            public void ttclear()
            {
                maxLine = 0;


                TSlineTbl.Clear();
                TSjumpTbl.Clear();
                TSlinePosTbl.Clear(); 
            }

            /// <summary>
            /// Full layout pass. typesetTG rebuilds the tagged text only when linetbl is empty or
            /// AATbl is null; typesetTT then always lays out everything from position 0. If either
            /// stage reports busy, the method returns and only the status label changes.
            /// </summary>
            public void typeset()
	        {

                if (typesetTT.textChkBusy || typesetTG.typeSetTGBusy)
                {
                    // システム側がBUSY状態で進めないということを表現する
                    DelGe.LBL_setTxt(Form1.mainForm.label3, "System Busy");
                    return;
                }

                workFlg = true;



                bool updateFlg = false;

                // The layout tables are cleared before the wait loop below, so giving up there
                // leaves them empty.
                TSlineTbl.Clear();
                TSlinePosTbl.Clear();
                TSjumpTbl.Clear();
                
                TSText.Length = 0;
                
                maxLine = 0;

                Cursor.Current = Cursors.WaitCursor;

                if (!typesetTG.typeSetTGBusy){

                    if (AATbl == null || linetbl.Count == 0)
                    {
                        updateFlg = true;
                        // Contents come from topi.getContentsP(), so topi must not be null on this
                        // path.
                        StringBuilder str = topi.getContentsP();

                        orgText = str;
                        orgTextSize = orgText.Length;

                        if (AATbl == null)
                        {
                            AATbl = new Dictionary<int, string>();
                        }

                        linetbl.Clear();
                        idTbl.Clear();
                        idblkTbl.Clear();
                        resAnchorTbl.Clear();
                        AATbl.Clear();
                        nameTbl.Clear();
                        pictureTbl.Clear();

                        restextdata.Length = 0;


                        // ssspos 0 makes typesetTG process the contents from the start.
                        typesetTG.ssspos = 0;

                        // typesetTG writes directly into this object's collections, which is why
                        // they are bound by reference before the call instead of being read back
                        // afterwards.
                        typesetTG.str = str;
                        typesetTG.topi = topi;
                        typesetTG.restextdata = restextdata;
                        typesetTG.linetbl = linetbl;
                        typesetTG.idTbl = idTbl;
                        typesetTG.idblkTbl = idblkTbl;
                        typesetTG.resAnchorTbl = resAnchorTbl;
                        typesetTG.AATbl = AATbl;
                        typesetTG.nameTbl = nameTbl;
                        typesetTG.pictureTbl = pictureTbl;
                        typesetTG.taggedtextProc();

                        // Both references are dropped after tagging. orgTextSize still keeps the
                        // length for later incremental checks.
                        str = null;
                        orgText = null;

                    }
                }


                int infoTm = 0;

                // Waits for typesetTT over at most 16 checks 500 ms apart, about 8 seconds; infoTm
                // reaches 16 before the method gives up. DoEvents keeps the UI pumping meanwhile.
                while (typesetTT.textChkBusy)
                {

                    if (infoTm > 15)
                    {
                        Cursor.Current = Cursors.Default;
                        DelGe.LBL_setTxt(Form1.mainForm.label3, "System Busy (01)");
                        return;
                    }
                    

                    infoTm++;

                    Thread.Sleep(500);
                    Application.DoEvents();
                }

                typesetTT.textTSstartPos = 0; // 最初から最後まで処理する
                // typesetTT reads restextdata and the tables, and writes TSText and the three TS
                // tables in place.
                typesetTT.text = restextdata
                ;
                typesetTT.idTbl = idTbl;
                typesetTT.idblkTbl = idblkTbl;
                typesetTT.resAnchorTbl = resAnchorTbl;
                typesetTT.AATbl = AATbl;
                typesetTT.nameTbl = nameTbl;
                typesetTT.pictureTbl = pictureTbl;
                typesetTT.TSlineTbl = TSlineTbl;
                typesetTT.TSlinePosTbl = TSlinePosTbl;
                typesetTT.TSjumpTbl = TSjumpTbl;
                typesetTT.newText = TSText;
                typesetTT.typeSet();

                // These parameters let reView and updateMP detect a width, font or view-info
                // change later. AAMonoLine is recorded only in those two methods, not here.
                width = typesetTT.width;
                fontname = typesetTT.TextFont.Name;
                viewInfoBak = typesetTT.viewInfo;
                fontsize = (int)typesetTT.TextFont.Size;
                fontstyle = "" + typesetTT.TextFont.Style;

                if (topi != null)
                {
                    Form1.mainForm.wmTextViewX1.InfoPrintString = "【" + topi.parent.boardname + "】" + topi.title + " (" + topi.get + ")";
                }

                maxLine = typesetTT.MaxLine;

			

                version = tsdbVer;


                // saveTH returns at once unless saveFlg is already true. typeset does not set that
                // flag, so this saves only after another path has marked unsaved changes.
                if (updateFlg)
                {
                    saveTH();
                }

                
                workFlg = false;
                Cursor.Current = Cursors.Default;

        	}
		    /// <summary>
		    /// Re-reads the topic contents and updates tagged text and layout with as little work
		    /// as the state allows. If the new contents are at least as long as the tagged source
		    /// and both are non-empty, only the appended tail is tagged and laid out; shorter or
		    /// empty contents force a full rebuild. The layout is also rebuilt when typesetTT's
		    /// width, font, view info or AA mode has changed. Results go to the text view when this
		    /// thread is the one shown, then are saved in the background if anything changed.
		    /// </summary>
		    public void reView()
	        {




                bool typeFlg = false;


                // Both stages must be idle; otherwise the method does nothing at all.
                if (!typesetTT.textChkBusy && !typesetTG.typeSetTGBusy)
                {


			        if (! updateBusyFlg){

                        StringBuilder str = topi.getContentsP();

                        if (str.Length == 0)
                        {

                            // Empty contents leave the existing state as it is.
                            return;
                        }

                        Cursor.Current = Cursors.WaitCursor;

                        workFlg = true;

                        updateBusyFlg = true;


                        typesetTG.ssspos = 0;
                        typesetTT.textTSstartPos = 0;



                        // A recorded size without offsets means the tagged text cannot be
                        // extended; zeroing the size sends control into the full-rebuild branch.
                        if (orgTextSize > 0 && linetbl.Count == 0)
                        {
                            orgTextSize = 0;
                        }



                        // Example: orgTextSize 1000 and new contents of 1500 characters take the
                        // incremental branch, so only the 500 new characters are tagged. New
                        // contents of 800 characters take the else branch and rebuild everything.
                        if (str.Length >= orgTextSize)
                        {
                            if (str.Length == 0 || orgTextSize == 0)
                            {
                                typeFlg = true;
                                saveFlg = true;
                                orgTextSize = 0;
                                restextdata.Length = 0;
                                linetbl.Clear();
                                idTbl.Clear();
                                idblkTbl.Clear();
                                resAnchorTbl.Clear();
                                if (AATbl == null)
                                {
                                    AATbl = new Dictionary<int, string>();
                                }
                                AATbl.Clear();

                                nameTbl.Clear();
                                pictureTbl.Clear();
                                TSlineTbl.Clear();
                                TSlinePosTbl.Clear();
                                TSjumpTbl.Clear();
                                TSText.Length = 0;
                                maxLine = 0;
                            }
                            else
                            {

                                // 超高速更新処理
                                typesetTT.textTSstartPos = restextdata.Length;

                                // Both start positions come from the old state. restextdata.Length
                                // is read before typesetTG appends to it, so typesetTT begins
                                // exactly at the newly tagged text.
                                typesetTG.ssspos = orgTextSize;
                                
                            }


                        }
                        else
                        {
                            typeFlg = true;
                            saveFlg = true;
                            orgTextSize = 0;
                            restextdata.Length = 0;
                            linetbl.Clear();
                            idTbl.Clear();
                            idblkTbl.Clear();
                            resAnchorTbl.Clear();
                            if (AATbl == null)
                            {
                                AATbl = new Dictionary<int, string>();
                            }
                            AATbl.Clear();

                            nameTbl.Clear();
                            pictureTbl.Clear();
                            TSlineTbl.Clear();
                            TSlinePosTbl.Clear();
                            TSjumpTbl.Clear();
                            TSText.Length = 0;
                            maxLine = 0;
                        }



                        // Tagging runs for a full rebuild or when the length differs. On the
                        // incremental path with equal, non-zero lengths it is skipped entirely.
                        if (typeFlg || typesetTG.ssspos == 0 || str.Length != orgTextSize || AATbl == null)
                        {
                            typeFlg = true;
                            saveFlg = true;
                            // orgTextSize is updated before tagging, so the next refresh resumes
                            // from this length.
                            orgText = str;
                            orgTextSize = orgText.Length;

                            if (AATbl == null)
                            {
                                AATbl = new Dictionary<int, string>();
                            }
                                                              

                            typesetTG.str = str;
                            typesetTG.topi = topi;
                            typesetTG.restextdata = restextdata;
                            typesetTG.linetbl = linetbl;
                            typesetTG.idTbl = idTbl;
                            typesetTG.idblkTbl = idblkTbl;
                            typesetTG.resAnchorTbl = resAnchorTbl;
                            typesetTG.AATbl = AATbl;
                            typesetTG.nameTbl = nameTbl;
                            typesetTG.pictureTbl = pictureTbl;

                            typesetTG.taggedtextProc();
                        }


                        // Empty layout tables, or any change in a layout parameter since the last
                        // run, force typesetTT to run again over a cleared layout.
                        if (TSlineTbl.Count == 0 || TSjumpTbl.Count == 0 ||
                            typesetTT.viewInfo != this.viewInfoBak ||
                            typesetTT.width != width ||
                            typesetTT.TextFont.Name != fontname ||
                            typesetTT.AAMonoLine != AAMonoLine ||
                            typesetTT.TextFont.Size != fontsize ||
                            ("" + typesetTT.TextFont.Style) != fontstyle
                        )
                        {
                            typeFlg = true;
                            saveFlg = true;

                            TSlineTbl.Clear();
                            TSlinePosTbl.Clear();
                            TSjumpTbl.Clear();
                            TSText.Length = 0;
                        }

                        if (typeFlg)
                        {
                            typesetTT.text = restextdata;
                            typesetTT.idTbl = idTbl;
                            typesetTT.idblkTbl = idblkTbl;
                            typesetTT.resAnchorTbl = resAnchorTbl;
                            typesetTT.AATbl = AATbl;
                            typesetTT.nameTbl = nameTbl;
                            typesetTT.pictureTbl = pictureTbl;
                            typesetTT.TSlineTbl = TSlineTbl;
                            typesetTT.TSlinePosTbl = TSlinePosTbl;
                            typesetTT.TSjumpTbl = TSjumpTbl;
                            typesetTT.newText = TSText;
                            typesetTT.typeSet();

                            AAMonoLine = typesetTT.AAMonoLine;
                            viewInfoBak = typesetTT.viewInfo;
                            width = typesetTT.width;
                            fontname = typesetTT.TextFont.Name;
                            fontsize = (int)typesetTT.TextFont.Size;
                            fontstyle = "" + typesetTT.TextFont.Style;
                        }

                        // Takes the count of laid-out lines, unlike typeset, which uses
                        // typesetTT.MaxLine.
                        maxLine = TSlineTbl.Count;

                        Form1.mainForm.wmTextViewX1.InfoPrintString = "【" + topi.parent.boardname + "】" + topi.title + " (" + topi.get + ")";


                        workFlg = false;

                        version = tsdbVer;
                        
                    }else{
                        // Reached only while updateBusyFlg is held by another refresh in progress.
                        Form1.mainForm.wmTextViewX1.InfoPrintString ="System Busy (02)";

                        Cursor.Current = Cursors.Default;
                        return;

                    }

                    // The view is updated only when the shown thread matches on category, board
                    // name and id.
                    if (Form1.mainForm.viewTopiTSDT != null &&
                        Form1.mainForm.viewTopiTSDT.topi.parent.category == topi.parent.category &&
                        Form1.mainForm.viewTopiTSDT.topi.parent.boardname == topi.parent.boardname &&
                        Form1.mainForm.viewTopiTSDT.topi.id == topi.id)
                    {

                        // dataUpdateingFlg is raised while the view's table references are
                        // replaced, and lowered before reDraw.
                        Form1.mainForm.wmTextViewX1.dataUpdateingFlg = true;
                        Form1.mainForm.wmTextViewX1.resAnchorTbl = resAnchorTbl;
                        Form1.mainForm.wmTextViewX1.idTbl = idTbl;
                        Form1.mainForm.wmTextViewX1.idblkTbl = idblkTbl;
                        Form1.mainForm.wmTextViewX1.newText = TSText;
                        Form1.mainForm.wmTextViewX1.lineTbl = TSlineTbl;
                        Form1.mainForm.wmTextViewX1.linePosTbl = TSlinePosTbl;
                        Form1.mainForm.wmTextViewX1.nameTbl = nameTbl;
                        Form1.mainForm.wmTextViewX1.pictureTbl = pictureTbl;
                        Form1.mainForm.wmTextViewX1.jumpTbl = TSjumpTbl;
                        Form1.mainForm.wmTextViewX1.MaxLine = maxLine;
                        Form1.mainForm.wmTextViewX1.setMaxLine(maxLine);
                        Form1.mainForm.wmTextViewX1.AATbl = AATbl;



                        Form1.mainForm.wmTextViewX1.readPosBak = Form1.mainForm.viewTopiTSDT.topi.readpos;
                        Form1.mainForm.wmTextViewX1.readPos = Form1.mainForm.viewTopiTSDT.topi.readpos;


                        Form1.mainForm.wmTextViewX1.dataUpdateingFlg = false;


                        Form1.mainForm.wmTextViewX1.reDraw();


                        // topi.pos 0 leaves the view position alone.
                        if (topi.pos > 0)
                        {
                            Form1.mainForm.wmTextViewX1.ViewBlockNo = topi.pos;
                        }                    

                        Form1.mainForm.updateTP2X();
                        Form1.mainForm.wmListViewX2.viewUpdate();


                       
                    }


                    // saveTH writes only when saveFlg is set, and every rebuild branch above sets
                    // it.
                    if (typeFlg)
                    {
                        
                        saveTH();
                    }


                    // メモリ開放
                    orgText = null;
                    typesetTG.str = null;


                    Cursor.Current = Cursors.Default;
                    // Cleared last, so updateMP and other reView calls stay locked out until the
                    // view and the save have been handled.
                    updateBusyFlg = false;
                }
            }

            /// <summary>
            /// Refresh without the patrol progress display.
            /// </summary>
            public void update()
            {
                this.update(false);
            }

            /// <summary>
            /// Starts a network refresh of the topic. It wires updateSE, updateMP, updateME,
            /// updateMF, clear and chkBusyFlg into http2's delegate slots. workFlg and
            /// updatebusyFlag stay set until updateMF clears them.
            /// </summary>
            public void update(bool infoViewFlag)
            {
                http2 httpProc = new http2();

                if (infoViewFlag && Form1.mainForm.jyunkaiInfoProcWIDtbl[1] != 0)
                {
                    Form1.mainForm.jyunkaiInfoPanel_on();
                }

                workFlg = true;
                updatebusyFlag = true;
                posMoveFlag = false;

                httpProc.httpProcFin = new http2.httpProcFinDG(this.updateMF);
                httpProc.httpProc = new http2.httpProcDG(this.updateMP);
                httpProc.httpProcEnd = new http2.httpProcEndDG(this.updateME);
                httpProc.httpProcTSDataClear = new http2.httpProcEndDG(this.clear);
                httpProc.httpProcStart = new http2.httpProcEndDG(this.updateSE);
                httpProc.httpProcTSF = new http2.httpProcChkDG(this.chkBusyFlg);

                if (infoViewFlag)
                {
                    // Progress text goes to the main form only when infoViewFlag is true;
                    // otherwise the slot is explicitly null.
                    httpProc.httpPrintST = new http2.httpPrintSTDG(Form1.mainForm.sureUpdatePrintST);
                }
                else
                {
                    httpProc.httpPrintST = null;
                }



                httpProc.singleMode = true;


                // A positive cyotomiLine is handed to http2 once and then reset, so it applies
                // only to this refresh.
                if (cyotomiLine > 0)
                {
                    httpProc.cyottomiLine = cyotomiLine;
                }
                cyotomiLine = 0;


                updateMPPosKeepL = 0;

                // Records the viewer line only when this thread is on screen. Elsewhere the 0 lets
                // updateMP and updateME restore the position from topi.pos.
                if (Form1.mainForm.viewTopiTSDT != null &&
                    Form1.mainForm.viewTopiTSDT.topi.parent.category == topi.parent.category &&
                    Form1.mainForm.viewTopiTSDT.topi.parent.boardname == topi.parent.boardname &&
                    Form1.mainForm.viewTopiTSDT.topi.id == topi.id)
                {
                    updateMPPosKeepL = Form1.mainForm.wmTextViewX1.ViewLine;
                }



                topi.getWebData = httpProc;
                // Saved so updateMP and updateME can tell whether the view still sits at the
                // pre-refresh position before moving it.
                updateMPPosKeep = topi.pos;
                topi.getContents();
                
            }
            /// <summary>
            /// Lets http2 ask whether a retypeset by reView or updateMP is running.
            /// </summary>
            public bool chkBusyFlg()
            {
                return updateBusyFlg;
            }
            
            /// <summary>
            /// Receives fetched contents and repeats reView's incremental logic, with extra guards.
            /// It ignores calls during program shutdown, when another topic is displayed, while a
            /// retypeset is running, or when the contents are empty.
            /// </summary>
            public void updateMP(StringBuilder str)
            {
                if (Form1.mainForm.programEndFlg)
                {
                    return;
                }

                // Compares viewTopi by id only, while the view refresh below compares viewTopiTSDT
                // on category, board and id.
                if (Form1.mainForm.viewTopi == null || Form1.mainForm.viewTopi.id != topi.id)
                {
                    return;
                }

			    if (updateBusyFlg)
                {
                    return;
                }

                if (str.Length == 0)
                {
                    return;
                }


                updateBusyFlg = true;
                typesetTG.ssspos = 0;
                typesetTT.textTSstartPos = 0;


                bool updateFlg = false;


                if (orgTextSize > 0 && linetbl.Count == 0)
                {
                    orgTextSize = 0;
                }



                if (str.Length >= orgTextSize)
                {
                    if (str.Length == 0 || orgTextSize == 0)
                    {
                        updateFlg = true;
                        saveFlg = true;
                        orgTextSize = 0;
                        restextdata.Length = 0;
                        linetbl.Clear();
                        idTbl.Clear();
                        idblkTbl.Clear();
                        resAnchorTbl.Clear();
                        if (AATbl == null)
                        {
                            AATbl = new Dictionary<int, string>();
                        }
                        AATbl.Clear();

                        nameTbl.Clear();
                        pictureTbl.Clear();
                        TSlineTbl.Clear();
                        TSlinePosTbl.Clear();
                        TSjumpTbl.Clear();
                        TSText.Length = 0;
                        maxLine = 0;
                    }
                    else
                    {

                        // As in reView, restextdata.Length is read before tagging appends to it,
                        // so layout starts at the new text.
                        typesetTT.textTSstartPos = restextdata.Length;

                        typesetTG.ssspos = orgTextSize;
                    }


                }
                else
                {
                    updateFlg = true;
                    saveFlg = true;
                    orgTextSize = 0;
                    restextdata.Length = 0;
                    linetbl.Clear();
                    idTbl.Clear();
                    idblkTbl.Clear();
                    resAnchorTbl.Clear();
                    if (AATbl == null)
                    {
                        AATbl = new Dictionary<int, string>();
                    }
                    AATbl.Clear();

                    nameTbl.Clear();
                    pictureTbl.Clear();
                    TSlineTbl.Clear();
                    TSlinePosTbl.Clear();
                    TSjumpTbl.Clear();
                    TSText.Length = 0;
                    maxLine = 0;
                }




                if (updateFlg || typesetTG.ssspos == 0 || str.Length != orgTextSize || AATbl == null)
                {
                    updateFlg = true;
                    saveFlg = true;
                    orgText = str;
                    orgTextSize = orgText.Length;

                    if (AATbl == null)
                    {
                        AATbl = new Dictionary<int, string>();
                    }

                    typesetTG.str = str;
                    typesetTG.topi = topi;
                    typesetTG.restextdata = restextdata;
                    typesetTG.linetbl = linetbl;
                    typesetTG.idTbl = idTbl;
                    typesetTG.idblkTbl = idblkTbl;
                    typesetTG.resAnchorTbl = resAnchorTbl;
                    typesetTG.AATbl = AATbl;
                    typesetTG.nameTbl = nameTbl;
                    typesetTG.pictureTbl = pictureTbl;
                    typesetTG.taggedtextProc();

                }


                if (TSlineTbl.Count == 0 || TSjumpTbl.Count == 0 ||
                    typesetTT.viewInfo != this.viewInfoBak ||
                    typesetTT.width != width ||
                    typesetTT.TextFont.Name != fontname ||
                    typesetTT.AAMonoLine != AAMonoLine ||
                    typesetTT.TextFont.Size != fontsize ||
                    ("" + typesetTT.TextFont.Style) != fontstyle
                )
                {
                    updateFlg = true;
                    saveFlg = true;

                    TSlineTbl.Clear();
                    TSlinePosTbl.Clear();
                    TSjumpTbl.Clear();
                    TSText.Length = 0;
                }

                if (updateFlg)
                {
                    typesetTT.text = restextdata;
                    typesetTT.idTbl = idTbl;
                    typesetTT.idblkTbl = idblkTbl;
                    typesetTT.resAnchorTbl = resAnchorTbl;
                    typesetTT.AATbl = AATbl;
                    typesetTT.nameTbl = nameTbl;
                    typesetTT.pictureTbl = pictureTbl;
                    typesetTT.TSlineTbl = TSlineTbl;
                    typesetTT.TSlinePosTbl = TSlinePosTbl;
                    typesetTT.TSjumpTbl = TSjumpTbl;
                    typesetTT.newText = TSText;
                    typesetTT.typeSet();

                    AAMonoLine = typesetTT.AAMonoLine;
                    viewInfoBak = typesetTT.viewInfo;
                    width = typesetTT.width;
                    fontname = typesetTT.TextFont.Name;
                    fontsize = (int)typesetTT.TextFont.Size;
                    fontstyle = "" + typesetTT.TextFont.Style;
                }


                maxLine = TSlineTbl.Count;


                Form1.mainForm.wmTextViewX1.InfoPrintString = "【" + topi.parent.boardname + "】" + topi.title + " (" + topi.get + ")";



                // Unlike reView, the view is touched only when no stacked text viewer is open.
                if (Form1.mainForm.textViewerStack.Count == 0 &&
                    Form1.mainForm.viewTopiTSDT != null &&
                    Form1.mainForm.viewTopiTSDT.topi.parent.category == topi.parent.category &&
                    Form1.mainForm.viewTopiTSDT.topi.parent.boardname == topi.parent.boardname &&
                    Form1.mainForm.viewTopiTSDT.topi.id == topi.id)
			    {

                    Form1.mainForm.wmTextViewX1.dataUpdateingFlg = true;
                    Form1.mainForm.wmTextViewX1.resAnchorTbl = resAnchorTbl;
                    Form1.mainForm.wmTextViewX1.idTbl = idTbl;
                    Form1.mainForm.wmTextViewX1.idblkTbl = idblkTbl;
                    Form1.mainForm.wmTextViewX1.nameTbl = nameTbl;
                    Form1.mainForm.wmTextViewX1.pictureTbl = pictureTbl;
                    Form1.mainForm.wmTextViewX1.newText = TSText;
                    Form1.mainForm.wmTextViewX1.lineTbl = TSlineTbl;
                    Form1.mainForm.wmTextViewX1.linePosTbl = TSlinePosTbl;
                    Form1.mainForm.wmTextViewX1.jumpTbl = TSjumpTbl;
                    Form1.mainForm.wmTextViewX1.MaxLine = maxLine;
                    Form1.mainForm.wmTextViewX1.setMaxLine(maxLine);
                    Form1.mainForm.wmTextViewX1.AATbl = AATbl;



                    Form1.mainForm.wmTextViewX1.readPosBak = Form1.mainForm.viewTopiTSDT.topi.readpos;
                    Form1.mainForm.wmTextViewX1.readPos = Form1.mainForm.viewTopiTSDT.topi.readpos;


                    Form1.mainForm.wmTextViewX1.dataUpdateingFlg = false;


                    Form1.mainForm.wmTextViewX1.reDraw();

                    if (updateMPPosKeepL == 0 && topi.pos > 0)
                    {
                        if (updateMPPosKeep == Form1.mainForm.wmTextViewX1.getViewPos())
                        {
                            Form1.mainForm.wmTextViewX1.ViewBlockNo = topi.pos;
                        }
                    }                    

                    

                }



                //メモリ解放

                orgText = null;
                typesetTG.str = null;
                str = null;


                // Released at the end so chkBusyFlg reports false again.
                updateBusyFlg = false;
         	}
		    
            /// <summary>
            /// Redraws the shown thread and jumps to topi.pos under the same conditions as
            /// updateMP, but without the pre-refresh position check.
            /// </summary>
            public void updateSE()
            {
                if (!Form1.mainForm.programEndFlg && Form1.mainForm.textViewerStack.Count == 0 &&
                    Form1.mainForm.viewTopiTSDT != null &&
                    Form1.mainForm.viewTopiTSDT.topi.parent.category == topi.parent.category &&
                    Form1.mainForm.viewTopiTSDT.topi.parent.boardname == topi.parent.boardname &&
                    Form1.mainForm.viewTopiTSDT.topi.id == topi.id)
                {
                    Form1.mainForm.wmTextViewX1.reDraw();

                    if (updateMPPosKeepL == 0 && topi.pos > 0)
                    {
                        Form1.mainForm.wmTextViewX1.ViewBlockNo = topi.pos;
                    }  
                    
                }
            }
		    /// <summary>
		    /// Saves, refreshes the topic lists, and if this thread is shown, redraws and restores
		    /// the position once the view is idle.
		    /// </summary>
		    public void updateME(){

                saveTH();


			    if (!Form1.mainForm.programEndFlg){


                    Form1.mainForm.DUpdateTP1.Invoke();
                    Form1.mainForm.updateTP2X();
                    Form1.mainForm.wmListViewX2.viewUpdate();




                    if (Form1.mainForm.textViewerStack.Count == 0 &&
                       Form1.mainForm.viewTopiTSDT != null &&
                       Form1.mainForm.viewTopiTSDT.topi.parent.category == topi.parent.category &&
                       Form1.mainForm.viewTopiTSDT.topi.parent.boardname == topi.parent.boardname &&
                       Form1.mainForm.viewTopiTSDT.topi.id == topi.id)
			        {

                        int tryCount;

                        tryCount = 15;

                        // Polls up to 15 times 500 ms apart, about 7.5 seconds, for vtextworkFlg
                        // to clear; setting tryCount to 0 ends the loop after the redraw. If the
                        // view stays busy throughout, no redraw happens.
                        while (tryCount > 0)
                        {
                            tryCount--;

                            if (! Form1.mainForm.wmTextViewX1.vtextworkFlg)
                            {
                                Form1.mainForm.wmTextViewX1.reDraw();
                                tryCount = 0;
                            }
                            else
                            {
                                Thread.Sleep(500);
                                Application.DoEvents();
                            }
                        }
                        

                        if (updateMPPosKeepL == 0 && topi.pos > 0)
                        {

                            // topi.pos=0はスレ一覧 

                            if (updateMPPosKeep == Form1.mainForm.wmTextViewX1.getViewPos())
                            {
                                // Same bounded wait before moving the view to topi.pos.
                                tryCount = 15;

                                while (tryCount > 0)
                                {
                                    tryCount--;

                                    if (!Form1.mainForm.wmTextViewX1.vtextworkFlg)
                                    {
                                        Form1.mainForm.wmTextViewX1.ViewBlockNo = topi.pos;
                                        tryCount = 0;
                                    }
                                    else
                                    {
                                        Thread.Sleep(500);
                                        Application.DoEvents();
                                    }
                                    
                                }
                            }
                        }

                    }

                    
                    int tabNo = Form1.mainForm.tabSelectIndex;

                    // On tab index 3, label3 shows the viewed thread's title.
                    if (tabNo == 3)
                    {
                        if (Form1.mainForm.viewTopiTSDT != null && Form1.mainForm.viewTopiTSDT.topi != null)
                        {
                            DelGe.LBL_setTxt(Form1.mainForm.label3, Form1.mainForm.viewTopiTSDT.topi.title);
                        }
                    }


				}

            }

            /// <summary>
            /// Final callback of a refresh. It always resets cyotomiLine, getWebData, workFlg,
            /// updatebusyFlag and the form's updateMode, even during program shutdown.
            /// </summary>
            public void updateMF(int idx)
            {
                if (!Form1.mainForm.programEndFlg)
                {





                    if (AppStatus.cutConnection)
                    {
                        // Simplifies to: not in local-only mode, or local is non-zero. Example:
                        // with cutConnectionLocalModeOnly true and local 0, the connection is
                        // kept.
                        if (!AppStatus.cutConnectionLocalModeOnly || (AppStatus.cutConnectionLocalModeOnly && AppStatus.local != 0))
                        {
                            Form1.mainForm.CutConnection();
                        }
                    }



                    // Without an auto-reload timer, the indicator turns gold, the info line is
                    // updated and the board is saved via saveM before the indicator goes back to
                    // blue. With a timer it simply turns blue.
                    if (Form1.mainForm.autoReloadTimer == null)
                    {
                        DelGe.setPanelColor(Form1.mainForm.panel3, Color.Gold);
                        Form1.mainForm.connectFlg = 1;
                        Form1.mainForm.printIndicator();
                        if (Form1.mainForm.viewTopiTSDT != null && topi != null &&
                           Form1.mainForm.viewTopiTSDT.topi.parent.category == topi.parent.category &&
                           Form1.mainForm.viewTopiTSDT.topi.parent.boardname == topi.parent.boardname &&
                           Form1.mainForm.viewTopiTSDT.topi.id == topi.id)
                        {
                            Form1.mainForm.wmTextViewX1.InfoPrintString = "【" + topi.parent.boardname + "】" + topi.title + " (" + topi.get + ")";
                        }
                        if (topi != null)
                        {
                            topi.parent.saveM();
                        }

                    }

                    DelGe.setPanelColor(Form1.mainForm.panel3, Color.DodgerBlue);
                    Form1.mainForm.connectFlg = 0;
                    Form1.mainForm.printIndicator();



                    Form1.mainForm.jyunkaiInfoPanel_off();
                    Form1.mainForm.updateTP2X();
                    Form1.mainForm.wmListViewX2.viewUpdate();
                }

                cyotomiLine = 0;
                topi.getWebData = null;
                workFlg = false;
                updatebusyFlag = false;
                Form1.mainForm.updateMode = false;
            }

		    /// <summary>
		    /// Toggles whether response resNo is marked in AATbl and saves synchronously on the
		    /// calling thread, not through saveTH. The layout is not redone here.
		    /// </summary>
		    public void aaMarkerOnOff(int resNo){

                if (AATbl.ContainsKey(resNo))
                {
                    AATbl.Remove(resNo);
                }
                else
                {
                    AATbl[resNo] = "a";
                }

                this.save(); 


		    }

		    /// <summary>
		    /// Starts save on a new thread when saveFlg is set, first waiting for any previous save
		    /// thread. The first two waits raise saveStopFlg so a running save can quit between
		    /// files, and after 25 waits the old thread is aborted. Waits 1 and 2 sleep twice (1.4
		    /// s each) and waits 3 to 25 sleep once (0.7 s each), so the abort comes after about
		    /// 18.9 seconds.
		    /// </summary>
		    public void saveTH(){

                if (!saveFlg)
                {
                    return;
                }
                
           
                int cwait;


                cwait = 0;
			    while(  TSDTThread != null ){
				    cwait++;
				    if (cwait < 3){
					    saveStopFlg = true;
					    Thread.Sleep(700);
					    Application.DoEvents();
				    } 
				    if (cwait > 25) {
                        TSDTThread.Abort();
					    Thread.Sleep(700);
					    Application.DoEvents();
                        TSDTThread = null;
				    }else{
					    Thread.Sleep(700);
					    Application.DoEvents();
				    }
			    }




                TSDTThread = new Thread(new ThreadStart(this.save));
                TSDTThread.Start();
		    }

        	
		    /// <summary>
		    /// Deletes every tspl file named with this topic's key and any extension. Errors, such
		    /// as a missing folder, are swallowed.
		    /// </summary>
		    public void deleteCacheFile()
	        {

                string topiKey = topi.parent.category + topi.parent.boardname + topi.id;
                topiKey = Path.GetFileNameWithoutExtension(topiKey);

                try
                {
                    string[] fileList = Directory.GetFiles(FileLib.logdir(AppStatus.logDir) + "\\tspl", topiKey + ".*");


                    foreach (string fileName in fileList)
                    {
                        File.Delete(fileName);
                    }
                }
                catch
                {
                }
		    }


		    /// <summary>
		    /// Writes four cache files in order: the .dcx header, .dc1 tagged text, .dc2 binary
		    /// tables and .dc3 string tables. saveFlg is cleared first, so changes made during the
		    /// write mark the data unsaved again. Between files it checks saveStopFlg and quits,
		    /// leaving the later files as they were on disk.
		    /// </summary>
		    public void save()
	        {

                saveStopFlg = false;

                saveFlg = false;


                BinaryWriter binWriter = null;
			    StreamWriter stWriter = null;

                if (topi == null)
                {
                    return;
                }

                string topiKey = topi.parent.category + topi.parent.boardname + topi.id;
                topiKey = Path.GetFileNameWithoutExtension(topiKey);

                try {


                    // .dcx line order: version header, width, orgTextSize, maxLine, fontsize,
                    // fontname, fontstyle, AAMonoLine; load reads them in the same order.
                    stWriter = FileLib.createFile(FileLib.logdir(AppStatus.logDir) + "\\tspl", topiKey + ".dcx");


				    if (stWriter != null) {

						stWriter.WriteLine(tsdbVer);
						stWriter.WriteLine(width.ToString());
						stWriter.WriteLine(orgTextSize.ToString());
						stWriter.WriteLine(maxLine.ToString());
                        stWriter.WriteLine(fontsize.ToString());
                        stWriter.WriteLine(fontname);
                        stWriter.WriteLine(fontstyle);
                        stWriter.WriteLine(AAMonoLine.ToString());

				    }


                } catch {
                }  finally {
                    if (stWriter != null) {
                        stWriter.Close();
                    }
                    stWriter = null;
                }


                if (saveStopFlg)
                {
                    TSDTThread = null;
                    return;
                }


                try {
				    // Written with createFileU and read back with openFileU. The second line is
				    // always "0" and only restextdata follows, so load puts nothing into TSText
				    // from this file.
				    stWriter = FileLib.createFileU(FileLib.logdir(AppStatus.logDir) + "\\tspl", topiKey + ".dc1");

				    if (stWriter != null) {
						stWriter.WriteLine(restextdata.Length.ToString());
						stWriter.WriteLine("0");
                        stWriter.Write(restextdata.ToString());
				    }

                } catch {
                }  finally {
                    if (stWriter != null) {
                        stWriter.Close();
                    }
                    stWriter = null;
                }

                if (saveStopFlg)
                {
                    TSDTThread = null;
                    return;
                }


                try {

				    binWriter = FileLib.createBFile(FileLib.logdir(AppStatus.logDir) + "\\tspl", topiKey + ".dc2"); 

                    // i stays 0 and supplies the zero counts and the trailer below.
                    int i = 0;

                    // .dc2 layout, all 32-bit ints: the linetbl count and values, a zero count
                    // that load reads as TSlinePosTbl, a zero count read as TSjumpTbl, the AATbl
                    // key count and keys, and a final 0 that load reads as one empty TSlineTbl
                    // line list.
                    if (binWriter != null) {
					    binWriter.Write(linetbl.Count);
					    foreach (int n in linetbl) {
						    binWriter.Write((int)n);
					    }
    					
					    binWriter.Write((int)i);
    					
					    binWriter.Write((int)i);
    					
					    // Only the keys of AATbl are stored; load restores each one with an empty
					    // string value.
					    binWriter.Write((int)AATbl.Keys.Count);
					    foreach (int n in AATbl.Keys) {
						    binWriter.Write((int)n);
					    }


					    binWriter.Write((int)i);
    					
				    }

                } catch {
                }  finally {
                    if (binWriter != null) {
                        binWriter.Close();
                    }
                    binWriter = null;
                }

                if (saveStopFlg)
                {
                    TSDTThread = null;
                    return;
                }





                try
                {


                    // .dc3 holds five lines, one per table, each written as key|value| repeated.
                    // The fifth line carries pictureTbl's int keys in text form.
                    StringBuilder sb = new StringBuilder();


                    foreach (string k in idTbl.Keys)
                    {
                        sb.Append(k + "|" + idTbl[k].ToString() + "|");
                    }

                    sb.Append("\n");


                    foreach (string k in idblkTbl.Keys)
                    {
                        sb.Append(k + "|" + idblkTbl[k].ToString() + "|");
                    }

                    sb.Append("\n");

                    foreach (string k in resAnchorTbl.Keys)
                    {
                        sb.Append(k + "|" + resAnchorTbl[k].ToString() + "|");
                    }

                    sb.Append("\n");

                    foreach (string k in nameTbl.Keys)
                    {
                        sb.Append(k + "|" + nameTbl[k].ToString() + "|");
                    }

                    sb.Append("\n");

                    foreach (int k in pictureTbl.Keys)
                    {
                        sb.Append(k.ToString() + "|" + pictureTbl[k].ToString() + "|");
                    }

                    sb.Append("\n");



                    stWriter = FileLib.createFile(FileLib.logdir(AppStatus.logDir) + "\\tspl", topiKey + ".dc3");

                    if (stWriter != null)
                    {
                        stWriter.Write(sb);
                    }
                }
                catch
                {
                }
                finally
                {
                    if (stWriter != null)
                    {
                        stWriter.Close();
                    }
                    stWriter = null;
                }

                // Reached only after all four files are written; the early stops clear TSDTThread
                // themselves.
                TSDTThread = null;
          }
        
		    /// <summary>
		    /// Restores state from the tspl files when the .dcx header exists and carries the
		    /// current tsdbVer; otherwise the header fields are reset and nothing else is read.
		    /// Each file and most fields are read inside their own try blocks, so a damaged file
		    /// leaves its targets empty or partly filled instead of throwing.
		    /// </summary>
		    public void load()
	        {


                // 初期化

                BinaryReader binReader = null;
			    StreamReader stReader = null;


                string topiKey = topi.parent.category + topi.parent.boardname + topi.id;
                topiKey = Path.GetFileNameWithoutExtension(topiKey);



			    if (File.Exists(FileLib.logdir(AppStatus.logDir)+"\\tspl\\"+topiKey+".dcx")){
                    try {
					    stReader = FileLib.openFile(FileLib.logdir(AppStatus.logDir) + "\\tspl", topiKey + ".dcx");

					    if (stReader != null){


               
                            try
                            {
                                string strLine = stReader.ReadLine();
                                // A first line starting with "version:" marks the current header
                                // layout. Anything else is read as an older layout whose first
                                // line is the width, and the empty version then fails the check
                                // below.
                                if (strLine.IndexOf("version:") == 0)
                                {

                                    version = strLine;
            					    width = Convert.ToInt32(stReader.ReadLine());
                                    #pragma warning disable 168
                                    try
                                    {
                                        Int32 reverCount = Convert.ToInt32(version.Substring(8));
                                    }
                                    catch
                                    {
                                    }
                                    #pragma warning restore 168

                                }
                                else
                                {
                                    version = "";
                                    width = Convert.ToInt32(strLine);
                                }

                            }
                            catch
                            {
                            }




                            try
                            {
					            orgTextSize = Convert.ToInt32(stReader.ReadLine());
                            }
                            catch
                            {
                            }

                            try
                            {
    					        maxLine = Convert.ToInt32(stReader.ReadLine());
                            }
                            catch
                            {
                            }

                            try
                            {
        					    fontsize = Convert.ToInt32(stReader.ReadLine());
                            }
                            catch
                            {
                            }

                            // ReadLine returns null at end of file. A null name or style then
                            // differs from typesetTT's values and forces a new layout in reView
                            // and updateMP.
                            fontname = stReader.ReadLine();
                            fontstyle = stReader.ReadLine();


                            try
                            {

                                // A Peek result of -1 means end of stream, so a header without an
                                // AAMonoLine line reads as 0.
                                if (stReader.Peek() != -1)
                                {
                                    AAMonoLine = Convert.ToInt32(stReader.ReadLine());
                                }
                                else
                                {
                                    AAMonoLine = 0;
                                }
                            }
                            catch
                            {
                            }

                        }

                    } catch {
                    } finally {
                        if (stReader != null) {
                            stReader.Close();
                        }
                        stReader = null;
                    }



                    // On a mismatch restextdata is left untouched, so a fresh entry from Add stays
                    // empty and is not typeset there.
                    if (version != tsdbVer)
                    {
    				    width = 0;
        			    orgTextSize = 0;
    					maxLine = 0;
                        fontsize = 0;
                        fontname = "";
                        fontstyle = "";
                        return;

                    }




                    
                    try {
					    stReader = FileLib.openFileU(
                        FileLib.logdir(AppStatus.logDir) + "\\tspl", topiKey + ".dc1");
    				
					    if (stReader != null){
        					
						    StringBuilder TMPSB = new StringBuilder();
        					
						    // The first line is the tagged-text length and the second is skipped
						    // over. ReadToEnd returns the rest, whose first trdl characters become
						    // restextdata and whose remainder becomes TSText. Example: a header of
						    // 1200 with a 1200-character body gives 1200 characters of restextdata
						    // and an empty TSText.
						    int trdl = Convert.ToInt32(stReader.ReadLine());
						    int TSTL = Convert.ToInt32(stReader.ReadLine());
        					
						    TMPSB.Append(stReader.ReadToEnd());
						    if (restextdata == null){
							    restextdata = new StringBuilder();
						    } else {
							    restextdata.Length = 0;
						    }
						
						    TSText.Length = 0;

							restextdata.Append(TMPSB.ToString().Substring(0,trdl));
							TSText.Append(TMPSB.ToString().Substring(trdl));
                        
					    }
                    } catch {
                    }  finally {
                        if (stReader != null) {
                            stReader.Close();
                        }
                        stReader = null;

                    }






                    try {

                        int aacount;
					    int binCount = 0;
					    int bpos = 0;

					    binReader =  FileLib.openBFile(FileLib.logdir(AppStatus.logDir) + "\\tspl", topiKey + ".dc2");
        						
					    // The tables are cleared only when a reader was returned, so without a
					    // .dc2 they keep whatever was in memory.
					    if (binReader != null){
						    linetbl.Clear();
						    TSlinePosTbl.Clear();
						    TSjumpTbl.Clear();
						    AATbl.Clear();
						    TSlineTbl.Clear();
						
    						
						    // The whole file is read into memory and decoded with BitConverter,
						    // advancing bpos by 4 bytes per int. A count that runs past the buffer
						    // throws, and the catch leaves the tables partly filled.
						    byte[] rbuf = new byte[binReader.BaseStream.Length];
        					
						    binReader.Read(rbuf,0,(int)binReader.BaseStream.Length);
        					
						    binCount = BitConverter.ToInt32(rbuf,bpos);
						    bpos  += 4;
						    if (binCount > 0){
							    for (int i = 0;i < binCount;i++){
								    linetbl.Add(BitConverter.ToInt32(rbuf,bpos));
								    bpos  += 4;
							    }
						    }
						    binCount = BitConverter.ToInt32(rbuf,bpos);
						    bpos  += 4;
						    if (binCount > 0){
							    for (int i = 0;i < binCount;i++){
								    TSlinePosTbl.Add(BitConverter.ToInt32(rbuf,bpos));
								    bpos  += 4;
							    }
						    }
        						
						    binCount = BitConverter.ToInt32(rbuf,bpos);
						    bpos  += 4;
						    if (binCount > 0){
							    for (int i = 0;i < binCount;i++){
								    TSjumpTbl.Add(BitConverter.ToInt32(rbuf,bpos));
								    bpos  += 4;
							    }
						    }
        						
						    aacount = BitConverter.ToInt32(rbuf,bpos);
						    bpos += 4;
						    for (int ttel = 0; ttel < aacount; ttel++){
							    int ace = BitConverter.ToInt32(rbuf,bpos);
							    AATbl[ace] = "";
							    bpos += 4;
						    }

						    int count;
						    // Any bytes left after the AA keys are read as line lists, each a
						    // count followed by that many ints and appended to TSlineTbl. A file
						    // written by save leaves a single 0 here, which gives one empty list.
						    while (bpos < rbuf.Length) {
							    count = BitConverter.ToInt32(rbuf,bpos);
							    List<int> lines = new List<int>(count);
							    bpos  += 4;
							    for (int i = 0;i < count;i++){
								    lines.Add(BitConverter.ToInt32(rbuf,bpos));
								    bpos  += 4;
							    }
							    TSlineTbl.Add(lines);
						    }

					    }

                    } catch {
                    }  finally {
                        if (binReader != null) {
                            binReader.Close();
                        }
                        binReader = null;

                    }


                    try
                    {

					    stReader = FileLib.openFile(FileLib.logdir(AppStatus.logDir) + "\\tspl", topiKey + ".dc3");


					    if (stReader != null){


                            idTbl.Clear();
                            idblkTbl.Clear();
                            resAnchorTbl.Clear();
                            nameTbl.Clear();
                            pictureTbl.Clear();


                            String[] spl;

                            spl = stReader.ReadLine().Split('|');
                            // The trailing '|' leaves an empty last element, so pairs stop before
                            // Length - 1. Example: "a|1|b|2|" splits into five parts and yields
                            // a→1 and b→2; an empty line gives one part and no pairs.
                            for (int i = 0; i < spl.Length - 1; i += 2)
                            {
                                idTbl[spl[i]] = spl[i + 1];
                            }


                            spl = stReader.ReadLine().Split('|');
                            for (int i = 0; i < spl.Length - 1; i += 2)
                            {
                                idblkTbl[spl[i]] = spl[i + 1];
                            }

                            spl = stReader.ReadLine().Split('|');
                            for (int i = 0; i < spl.Length - 1; i += 2)
                            {
                                resAnchorTbl[spl[i]] = spl[i + 1];
                            }

                            spl = stReader.ReadLine().Split('|');
                            for (int i = 0; i < spl.Length - 1; i += 2)
                            {
                                nameTbl[spl[i]] = spl[i + 1];
                            }

                            // pictureTbl keys are parsed as ints. The inner try means a bad or
                            // missing fifth line still leaves the other four tables loaded.
                            try
                            {
                                spl = stReader.ReadLine().Split('|');
                                for (int i = 0; i < spl.Length - 1; i += 2)
                                {

                                    pictureTbl[Convert.ToInt32(spl[i])] = spl[i + 1];
                                }
                            }
                            catch
                            {
                            }

					    }


                    }
                    catch
                    {
                    }
                    finally
                    {
                        if (stReader != null)
                        {
                            stReader.Close();
                        }
                        stReader = null;
                    }



                }
        	


              
		    }
    		
		    /// <summary>
		    /// Returns entry s1's slice of restextdata, from linetbl[s1 - 1] up to linetbl[s1]. s1
		    /// must be 1 to linetbl.Count - 1; otherwise the result is an empty string. Example:
		    /// linetbl [0, 120, 300] with s1 2 gives 180 characters starting at offset 120.
		    /// </summary>
		    public string getTextR(int s1){
    		
			    string ret = "";
			    if (restextdata.Length > 0 && s1 > 0 && s1 < this.linetbl.Count){
                    ret = restextdata.ToString(this.linetbl[s1 - 1], this.linetbl[s1] - this.linetbl[s1 - 1]);
			    }
        		
			    return ret;

		    }
		    /// <summary>
		    /// Returns the span from the start of entry s1 to the end of entry s2, both in the
		    /// range 1 to linetbl.Count - 1. With linetbl [0, 120, 300], s1 1 and s2 2 give
		    /// characters 0 to 299. If s2 is below s1 the length is negative, which
		    /// StringBuilder.ToString rejects with an exception.
		    /// </summary>
		    public string getTextR(int s1,int s2){

                string ret = "";
                if (restextdata.Length > 0 && s1 > 0 && s1 < this.linetbl.Count && s2 > 0 && s2 < this.linetbl.Count)
                {
                    ret = restextdata.ToString(this.linetbl[s1 - 1], this.linetbl[s2] - this.linetbl[s1 - 1]);
                }
       		
			    return ret;

		    }


	    }

    }
}
