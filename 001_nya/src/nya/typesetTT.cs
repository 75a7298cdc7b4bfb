/*
 * Lays out the control-coded text in text into pixel-width lines and measures where a tap falls
 * inside a laid-out line. typeSet walks text one character at a time, copies the displayable
 * characters into newText and splits them into lines no wider than width. It records each line in
 * TSlineTbl as flat groups of four ints (x offset, block type, start index in newText, character
 * count), line start indices in TSlinePosTbl, and the line index reached at each code-31 marker in
 * TSjumpTbl. getXchar reads TSlinePosTbl and newText afterwards to turn an x pixel position into a
 * character offset within one line. All state is static and shared, and both methods measure
 * through a Graphics made on bmp.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.WindowsCE.Forms;

namespace nya
{
    public static class typesetTT
    {
        /// <summary>
        /// Starts at size 109 so that the first typeSet call sees a font change and fills the width
        /// tables.
        /// </summary>
        private static Font textFontBak = new Font("ＭＳ Ｐゴシック", 109, FontStyle.Regular);
        private static Font textFont = new Font("ＭＳ Ｐゴシック", 8, FontStyle.Bold);
        /// <summary>
        /// Used only when measuring tag-mode segments at a block end.
        /// </summary>
        public static Font textFontS = new Font("ＭＳ Ｐゴシック", 8, FontStyle.Bold);
        /// <summary>
        /// Only serves as a surface for MeasureString; setting it to null through Bmp makes typeSet
        /// and getXchar return at once.
        /// </summary>
        private static Bitmap bmp = new Bitmap(800, 24);

        /// <summary>
        /// Cache of measured widths for characters outside the fixed tables, cleared whenever the
        /// font changes.
        /// </summary>
        private static Dictionary< char, int> textWidthTbl = new Dictionary<char, int>();
        /// <summary>
        /// Index is the code minus 12288, covering 12288..12543; the entries above 255 are never
        /// filled.
        /// </summary>
        public static int[] kanaWidthTbl = new int[300];
        public static int[] alphWidthTbl = new int[128];
        public static int[] alphWidthTbl2 = new int[256];

        public static string st = "";
        /// <summary>
        /// Source text: characters of 32 and up are displayed, lower codes open or close blocks,
        /// break lines or mark jump entries.
        /// </summary>
        public static StringBuilder text = null;

        public static Dictionary<string, string> idTbl = null;
        public static Dictionary<string, string> idblkTbl = null;
        public static Dictionary<string, string> resAnchorTbl = null;
        public static Dictionary<int, string> AATbl = null;
        public static Dictionary<string, string> nameTbl = null;
        public static Dictionary<int, string> pictureTbl = null;
        /// <summary>
        /// Index in text where typeSet starts reading; typeSet sets it to 0 only when it starts
        /// from an empty line table.
        /// </summary>
        public static int textTSstartPos = 0;

        /// <summary>
        /// Bit flags read by typeSet: 1 shows type-5 blocks, 2 type 8, 4 type 2, 8 type 7, 32 type
        /// 3, and 16 affects empty lines; 0xff shows everything.
        /// </summary>
        public static int viewInfo = 0;
        /// <summary>
        /// When set, each code-31 marker switches on tag mode: wrapping is suppressed and segment
        /// widths are measured in textFontS.
        /// </summary>
        public static bool viewFLsmallFlg = false;

        /// <summary>
        /// One entry per output line, each a flat list of four-int segments: x offset in pixels,
        /// block type, start index in newText, character count.
        /// </summary>
        public static List<List<int >> TSlineTbl = null;
        /// <summary>
        /// Start index in newText of each line, ending with an entry equal to newText.Length.
        /// </summary>
        public static List<int> TSlinePosTbl = null;
        /// <summary>
        /// For each code-31 marker, the TSlineTbl count at that point, which is the index of the
        /// next line.
        /// </summary>
        public static List<int> TSjumpTbl = null;
        public static StringBuilder newText = null;
        /// <summary>
        /// When nonzero, entries whose jump number is a key of AATbl are laid out without width
        /// wrapping.
        /// </summary>
        public static int AAMonoLine = 0;
        /// <summary>
        /// When set, a block of type 2 arms brFlg, so the next overflow ends the line without
        /// splitting the current segment.
        /// </summary>
        public static bool rdLinebreak = false;
        public static bool typeSetTTBusy = false;

        private static int maxLine = 0;
        public static int width = 0;
        public static bool textChkBusy = false;

        /// <summary>
        /// Resets the layout output but neither text nor textTSstartPos; the tables start as null
        /// and must be assigned before this or typeSet runs.
        /// </summary>
        public static void clear()
        {
            newText.Length = 0;
            maxLine = 0;
            TSlineTbl.Clear();
            TSjumpTbl.Clear();
            TSlinePosTbl.Clear();
        }

        /// <summary>
        /// Reuses the StringBuilder, so text must already be assigned.
        /// </summary>
        public static void setText(string str)
        {
            text.Length = 0;
            text.Append(str);
        }

        public static void AddText(string str)
        {
            text.Append(str);
        }

        public static Font TextFont
        {
            get { return textFont; }
            set { textFont = value; }
        }

        public static int Width
        {
            get { return width; }
            set { width = value; }
        }

        public static int MaxLine
        {
            get{ return maxLine;}
        }

        public static Bitmap Bmp
        {
            set{bmp = value;}
        }
        /// <summary>
        /// Lays out text into the shared tables; the whole run is guarded by textChkBusy, and any
        /// exception ends the pass with whatever it has built so far.
        /// </summary>
        public static void typeSet()
        {
            if (bmp == null)
                return;

            // Prevents a second pass from starting while one is still running.
            if( textChkBusy) return;

            Graphics g = null;
            SolidBrush drawBrush = null;
            textChkBusy = true;

            int newPos = 0;
            int sWidth = 0;
            int nWidth = 0;
            int rWidth = 0;
            int lineStartPos = 0;
            int lineFullWidth = 0;
            int lineBlockType = 1;
            int lineBlockCount = 0;
            char ch = ' ';
            bool blockStartFlg = false;
            bool skipDisplayFlg = false;
            // Read before the try, so a null TSjumpTbl throws out of the method.
            int jumpTblCount = TSjumpTbl.Count;
            bool brFlg = false;
            int viewFLsmallFlg2 = 0;
            bool tags = false;
            bool viewWsw = true;
            bool viewHRGsw = true;
            bool viewLk = true;
            bool viewFLsw = true;
            bool viewSosw = true;
            bool viewIMGsw = true;
            if ((viewInfo & 1) == 0)
                viewWsw = false;
            if ((viewInfo & 2) == 0)
                viewLk = false;
            if ((viewInfo & 4) == 0)
                viewFLsw = false;
            if ((viewInfo & 8) == 0)
                viewSosw = false;
            if ((viewInfo & 16) == 0)
                viewIMGsw = false;
            if ((viewInfo & 32) == 0)
                viewHRGsw = false;

            try
            {
                List<int> ltmp = new List<int>();
                g = Graphics.FromImage(bmp);
                drawBrush = new SolidBrush(Color.Black);
                Size size = new Size(0, 0);
                // Width of one ideographic character, used for every code from 12544 up to 0xfa7f.
                nWidth = (int)g.MeasureString("漢", textFont).Width;

                // With a regular-weight font, every character in a type-5 block gets one extra
                // pixel; ten such characters add 10 px.
                if (textFont.Style == FontStyle.Regular) viewFLsmallFlg2 = 1;

                //フォント変更時に各文字のピクセル幅計算をしなおす。
                if (!textFontBak.Equals(textFont) == true)
                {
                    // Refills the kana and ASCII width tables for the new font.
                    textWidthTbl.Clear();
                    textFontBak = (Font)textFont.Clone();

                    //漢字以外の1バイト文字は文字コード値=>テーブルに格納し。大体、漢字以外はこれで対応できる。
                    for (int i = 12288; i <= (12288 + 255); i++)
                        kanaWidthTbl[i - 12288] = (int)g.MeasureString(Convert.ToChar(i).ToString(), textFont).Width;

                    // Only codes 32..127 get entries; lower codes never reach the width lookup.
                    for (int i = 32; i <= 127; i++)
                        alphWidthTbl[i] = (int)g.MeasureString(Convert.ToChar(i).ToString(), textFont).Width;
                }

                Stack<int> blockTypeStack = new Stack<int>();

                // An empty line-position table means a fresh layout; otherwise output is appended
                // after what newText already holds.
                if( TSlinePosTbl.Count == 0)
                {
                    TSlineTbl.Clear();
                    TSjumpTbl.Clear();
                    TSlinePosTbl.Clear();
                    jumpTblCount = 0;
                    TSlinePosTbl.Add(0);   // 改行位置情報のみ初期値として書き込む
                    textTSstartPos = 0;
                }
                else
                {
                    // Drops the trailing end entry left by the last pass so the new lines continue
                    // the table.
                    newPos = newText.Length;
                    if( TSlinePosTbl.Count > 0) TSlinePosTbl.RemoveAt( TSlinePosTbl.Count-1);
                }

                for (int ii = textTSstartPos; ii < text.Length; ii++)
                {
                    lineBlockCount = text[ii];
                    ch = text[ii];

                    // Printable character: it is measured and may force a wrap unless it falls in
                    // a skipped block.
                    if (lineBlockCount >= 32)
                    {
                        if (skipDisplayFlg == false)
                        {
                            newText.Append(ch);

                            if (lineBlockCount >= 12288)
                            {
                                // Example: U+3042 gives 0x3042 & 255 = 0x42, the same as 0x3042
                                // minus 12288, so the mask indexes the kana table.
                                if (lineBlockCount <= 12543) rWidth = kanaWidthTbl[lineBlockCount & 255];   // かな＆記号
                                else if (lineBlockCount < 0xfa80) rWidth = nWidth;
                                else
                                {   // 既出文字=>ピクセル幅をテーブルから取得。新規文字なら、ピクセル幅を取得。
                                    if (textWidthTbl.ContainsKey(ch)) rWidth = textWidthTbl[ch];
                                    else
                                    {
                                        rWidth = (int)g.MeasureString(ch.ToString(), textFont).Width;
                                        textWidthTbl[ch] = rWidth;
                                    }
                                }
                            }
                            else
                            {
                                // The mask leaves zero only for codes below 128, which use the
                                // ASCII table.
                                if ((lineBlockCount & 0xFFFFFFFF80L) == 0) rWidth = alphWidthTbl[lineBlockCount]; // 英数字記号
                                else
                                {
                                    if (textWidthTbl.ContainsKey(ch)) rWidth = textWidthTbl[ch];
                                    else
                                    {
                                        rWidth = (int)g.MeasureString(ch.ToString(), textFont).Width;
                                        textWidthTbl[ch] = rWidth;
                                    }
                                }
                            }

                            lineFullWidth += rWidth;
                            lineStartPos++;
                            if (lineBlockType == 5)
                                lineFullWidth += viewFLsmallFlg2;

                            if ((blockStartFlg == false) && (tags == false))
                            {
                                // Wrapping is checked only outside AA entries and tag mode; the
                                // character that overflows is already in newText.
                                if (width <= lineFullWidth)
                                {   // javaのStringTokenizerをエミュレート＆byteでは無く、文字幅で検証。
                                    // With brFlg armed, the finished segments become a line and
                                    // the current segment stays open, shifted left by its x
                                    // offset.
                                    if (brFlg)
                                    {
                                        TSlineTbl.Add(new List<int>(ltmp));
                                        ltmp = new List<int>();
                                        TSlinePosTbl.Add(newPos);
                                        lineFullWidth -= sWidth;
                                        brFlg = false;
                                        sWidth = 0;
                                    }
                                    else
                                    {
                                        // Closes the segment before the overflowing character,
                                        // which then starts the new line at newText.Length-1 with
                                        // its own width.
                                        ltmp.Add(sWidth);
                                        ltmp.Add(lineBlockType);
                                        ltmp.Add(newPos);
                                        ltmp.Add(lineStartPos - 1);
                                        TSlineTbl.Add(new List<int>(ltmp));
                                        ltmp = new List<int>();
                                        brFlg = false;
                                        sWidth = 0;
                                        newPos = newText.Length-1;
                                        TSlinePosTbl.Add(newPos);
                                        lineStartPos = 1;
                                        lineFullWidth = rWidth;
                                    }
                                }
                            }
                        }
                    }
                    else if (lineBlockCount < 26)
                    {
                        // Line break: ends the current line, writes '\r' to newText, and resets
                        // every per-line counter and mode.
                        if ((ch == '\n') || (ch == '\r'))
                        {
                            // With flag 16 clear, an empty line only adds '\r' and no segment, so
                            // no TSlineTbl entry is made unless earlier segments are pending.
                            if ((viewIMGsw == false) && (lineStartPos == 0))
                            {
                                newText.Append('\r');
                            }
                            else
                            {
                                ltmp.Add(sWidth);
                                ltmp.Add(lineBlockType);
                                ltmp.Add(newPos);
                                ltmp.Add(lineStartPos);
                                newText.Append('\r');
                            }
                            if (ltmp.Count > 0)
                            {
                                TSlineTbl.Add(new List<int>(ltmp));
                                ltmp = new List<int>();
                                newPos = newText.Length;
                                TSlinePosTbl.Add(newPos);
                            }
                            else
                                newPos = newText.Length;

                            tags = false;
                            skipDisplayFlg = false;
                            brFlg = false;
                            sWidth = 0;
                            lineStartPos = 0;
                            lineFullWidth = 0;
                        }
                        else if (lineBlockCount == 0)
                        {
                            // Code 0 ends a block: a non-empty segment is closed, and in tag mode
                            // its width is remeasured in the small font.
                            if (lineStartPos > 0)
                            {
                                ltmp.Add(sWidth);
                                ltmp.Add(lineBlockType);
                                ltmp.Add(newPos);
                                ltmp.Add(lineStartPos);
                                if (tags)
                                    lineFullWidth = sWidth + (int)g.MeasureString(newText.ToString(newPos, lineStartPos), textFontS).Width;
                            }

                            // The next segment starts at the x position where this one ended.
                            sWidth = lineFullWidth;
                            newPos = newText.Length;
                            lineStartPos = 0;
                            // Here lineBlockType is still the type being closed, before the pop
                            // below.
                            if( lineBlockType != 0 || (viewInfo & 0x0002f) != 0)
                                skipDisplayFlg = false;

                            // Restores the type that was active when the block opened; on an
                            // unmatched close the type stays as it is.
                            if (blockTypeStack.Count > 0)
                            {
                                lineBlockType = blockTypeStack.Pop();
                            }
                        }
                        else if (lineBlockCount < 26)
                        {
                            // Codes 1..25 other than line breaks close the pending segment before
                            // a new block begins.
                            if(lineStartPos > 0)
                            {
                                ltmp.Add(sWidth);
                                ltmp.Add(lineBlockType);
                                ltmp.Add(newPos);
                                ltmp.Add(lineStartPos);
                                if (tags)
                                    lineFullWidth = sWidth + (int)g.MeasureString(newText.ToString(newPos, lineStartPos),textFontS).Width;
                                sWidth = lineFullWidth;
                                newPos = newText.Length;
                                lineStartPos = 0;
                            }
                            // Code 9 does not open a block, so nothing is pushed and the type is
                            // unchanged.
                            if (lineBlockCount != 9)
                            {	// HRはblock外
                                blockTypeStack.Push(lineBlockType);
                                lineBlockType = lineBlockCount;
                                if ((viewInfo != 0xff))
                                {	// WGの場合
                                    // Each hidden type matches a cleared viewInfo bit; characters
                                    // in a hidden block are neither stored nor measured.
                                    if ((!viewWsw && (lineBlockType == 5)) || (!viewHRGsw && (lineBlockType == 3))
                                        ||(!viewLk && (lineBlockType == 8))  || (!viewFLsw && (lineBlockType == 2)) ||(!viewSosw && (lineBlockType == 7)))
                                        skipDisplayFlg = true;	// skip
                                    else
                                        skipDisplayFlg = false;
                                }
                                else	// mode OFF
                                    skipDisplayFlg = false;

                                if (rdLinebreak ==true && lineBlockCount == 2)
                                    brFlg = true;	// javaのStringTokenizerをエミュレートした結果
                                // Type 17 keeps its control character in newText, without a width.
                                if (lineBlockType == 17)
                                    newText.Append(ch);
                            }
                        }
                    }
                    else if (lineBlockCount == 31)
                    {
                        // Marks where a new entry starts in the line table; jumpTblCount is
                        // one-based after the increment and is the key looked up in AATbl.
                        TSjumpTbl.Add(TSlineTbl.Count);
                        jumpTblCount++;
                        skipDisplayFlg = false;
                        blockStartFlg = false;

                        if ((AAMonoLine != 0) && (AATbl.ContainsKey(jumpTblCount)))
                        {
                            blockStartFlg = true;
                        }

                        if ((viewFLsmallFlg == true))
                        {	// 文字タグのsmallだけ、簡易対応
                            tags = true;
                        }
                    }
                    else if (lineBlockCount >= 28)
                    {
                        // Codes 28..30 are copied to newText without adding width; 26 and 27 are
                        // dropped.
                        skipDisplayFlg = false;
                        newText.Append(ch);
                    }
                }

                // Flushes a final line that had no closing line break.
                if (lineStartPos > 0)
                {
                    // Shrinks the count so the last segment does not reach past the end of
                    // newText.
                    if (newPos + lineStartPos - 1 > newText.Length)
                    {   // 文字化け対策
                        lineStartPos = newText.Length - newPos + 1;
                    }
                    ltmp.Add(sWidth);
                    ltmp.Add(lineBlockType);
                    ltmp.Add(newPos);
                    ltmp.Add(lineStartPos);
                    TSlineTbl.Add(new List<int>(ltmp));
                    TSlinePosTbl.Add(newText.Length);
                }

                // End entry, so the last line's end can be read as TSlinePosTbl[line + 1].
                TSlinePosTbl.Add(newText.Length);

                maxLine = TSlineTbl.Count;	// tableの行数を取得

            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            finally
            {
                if( drawBrush != null) drawBrush.Dispose();
                if( g != null) g.Dispose();
            }

            // Reset outside finally, so it is reached after normal completion and after a caught
            // exception.
            textChkBusy = false;
        }

        /// <summary>
        /// Returns the index within the line of the character whose span holds xpos, by summing
        /// widths from the line start.
        /// </summary>
        public static int getXchar(int line,int xpos)
        {
            if (bmp == null) return 0;
            // A line equal to TSlinePosTbl.Count still passes here, and the index error it then
            // hits is caught and yields 0.
            if (line > TSlinePosTbl.Count) return 0;

            int nChar = 0;
            Graphics g = null;
            SolidBrush drawBrush = null;

            try
            {
                g = Graphics.FromImage(bmp);
                drawBrush = new SolidBrush(Color.Black);
                Size size = new Size(0, 0);

                int nWidth;
                int nTotalWidth;
                int tpos;
                
                SizeF s = g.MeasureString("漢",textFont);
                nWidth = (int)s.Width;
                nTotalWidth = 0;

                tpos = TSlinePosTbl[line];
                // For the last line the end falls back to newText.Length.
                int lineEnd = (line + 1 < TSlinePosTbl.Count) ? TSlinePosTbl[line + 1] : newText.Length;
                while ((nTotalWidth < xpos) && (tpos < lineEnd) && (tpos < newText.Length))
                {
                    // Widths here are looked up by the characters in newText, at the same
                    // positions the line table uses.
                    if ((newText[tpos] >= 0x3200) && (newText[tpos] < 0xfa80))
                    {
                        nTotalWidth += nWidth;
                    }
                    else if ((newText[tpos] >= 12288) && (newText[tpos] <= 12543))
                    {
                        nTotalWidth += kanaWidthTbl[newText[tpos] - 12288];
                    }
                    else if ((newText[tpos] >= 32) && (newText[tpos] <= 126))
                    {
                        nTotalWidth += alphWidthTbl[newText[tpos]];
                    }
                    else	// それ以外の英数記号
                        nTotalWidth += (int)g.MeasureString(newText[tpos].ToString(), textFont).Width;
                    tpos++;
                    nChar++;
                }
                // Example: xpos 10 with widths 6 and 6 stops after two characters with a total of
                // 12, giving index 1; an xpos of 0 or less gives -1.
                nChar--;
            }
            catch
            {
                // Any failure, such as an out-of-range line, returns 0.
                nChar = 0;
            }
            finally
            {
                if (drawBrush != null) drawBrush.Dispose();
                if (g != null) g.Dispose();
            }

            return nChar;
        }

    }

}
