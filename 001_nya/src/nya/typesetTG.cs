using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace nya
{
    /// <summary>
    /// タグ付けパス。dat (1行1レス: name&lt;&gt;mail&lt;&gt;date ID:xxx&lt;&gt;body&lt;&gt;title) を
    /// ssspos から読み、typesetTT.typeSet が組むタグ付きテキストを restextdata に追記し、各テーブルを作る。
    /// 1レスの書式 (制御文字は typesetTT のブロック記号):
    ///   \x1f                                   レス開始 (ジャンプ表・AATbl の番号 = レス番号)
    ///   \x04番号\0 \x05名前\0 \x07[メール]\0 \x02日付\0 \x03ID:xxx\0 BE等\n   ヘッダ行
    ///   本文 (改行 \n、アンカー \x06&gt;&gt;n\x01、URL \x08url\x01 : \x01 で本文色に戻る)\n
    ///   \n                                     レス間の空行
    /// NG (あぼーん) のレス: viewedAbon なら "\x1f\x04番号\0 あぼーん\n\n"、透明なら "\x1f" のみ。
    /// linetbl[0] は先頭、linetbl[n] はレス n の終わりの位置。
    /// </summary>
    public static class typesetTG
    {
        public const char TG_RES = '\x1f';
        public const char TG_END = '\0';
        public const char TG_BODY = '\x01';
        public const char TG_DATE = '\x02';
        public const char TG_ID = '\x03';
        public const char TG_NUM = '\x04';
        public const char TG_NAME = '\x05';
        public const char TG_ANCHOR = '\x06';
        public const char TG_MAIL = '\x07';
        public const char TG_LINK = '\x08';
        public const string abonText = "あぼーん";

        public static StringBuilder str = null;
        public static DB.TopicData topi = null;
        public static StringBuilder restextdata = null;
        public static List<int> linetbl = null;
        public static Dictionary<string, string> idTbl = null;      // ID → レス番号 "1,5,9"
        public static Dictionary<string, string> idblkTbl = null;   // レス番号 → ID
        public static Dictionary<string, string> resAnchorTbl = null; // レス番号 → そのレスを参照するレス番号 "3,7"
        public static Dictionary<int, string> AATbl = null;         // AA のレス番号 → ""
        public static Dictionary<string, string> nameTbl = null;    // 名前 → レス番号 "1,2"
        public static Dictionary<int, string> pictureTbl = null;    // レス番号 → 画像URL ('\x01' 区切り)
        public static int ssspos = 0;
        public static bool viewedAbon = true;   // true: あぼーんを表示、false: 透明あぼーん
        public static bool typeSetTGBusy = false;

        // アンカー (>>1 >>1-3 >>1,5) と URL (http/https/ttp/tp)
        static Regex linkRx = new Regex(
            @"(?<a>(?:>>|＞＞)[0-9０-９]+(?:[-－ｰ][0-9０-９]+)?(?:[,、][0-9０-９]+(?:[-－ｰ][0-9０-９]+)?)*)" +
            @"|(?<u>h?t?tps?://[-_.!~*'()a-zA-Z0-9;/?:@&=+$,%#]+)");
        static Regex picRx = new Regex(@"\.(jpe?g|png|gif|bmp)$", RegexOptions.IgnoreCase);
        const string aaChars = "´｀∀Ддω⊂⊃∩∪ヽﾉ丿＿￣／＼｜┃━┏┓┗┛┳┻╋∧ﾟ゜";

        /// <summary>変換するタグと文字参照の表</summary>
        public static class tagTbl
        {
            public static Dictionary<string, string> refTbl = null;  // 文字参照名 → 文字
            public static Dictionary<string, string> tags = null;    // タグ名 → 置換 ("\n" は改行、他は削除)

            public static void init()
            {
                refTbl = new Dictionary<string, string>();
                string[] r = { "gt", ">", "lt", "<", "amp", "&", "quot", "\"", "nbsp", " ", "apos", "'",
                    "copy", "©", "reg", "®", "times", "×", "divide", "÷", "yen", "¥", "hellip", "…",
                    "hearts", "♥", "larr", "←", "rarr", "→", "uarr", "↑", "darr", "↓", "middot", "・" };
                for (int i = 0; i < r.Length; i += 2) refTbl[r[i]] = r[i + 1];
                tags = new Dictionary<string, string>();
                string[] t = { "br", "\n", "hr", "\n", "p", "\n", "div", "\n", "li", "\n" };
                for (int i = 0; i < t.Length; i += 2) tags[t[i]] = t[i + 1];
            }

            /// <summary>&amp;xxx; の中身を文字に。知らないものは null</summary>
            public static string decode(string ent)
            {
                string v;
                if (refTbl.TryGetValue(ent, out v)) return v;
                if (ent.Length < 2 || ent[0] != '#') return null;
                int code;
                try
                {
                    if (ent[1] == 'x' || ent[1] == 'X') code = Convert.ToInt32(ent.Substring(2), 16);
                    else code = Convert.ToInt32(ent.Substring(1));
                }
                catch
                {
                    return null;
                }
                if (code < 0x20) return " ";
                if (code > 0x10ffff || (code >= 0xd800 && code <= 0xdfff)) return null;
                return char.ConvertFromUtf32(code);
            }
        }

        public static void taggedtextProc()
        {
            if (str == null || restextdata == null || linetbl == null) return;
            typeSetTGBusy = true;
            try
            {
                if (tagTbl.refTbl == null) tagTbl.init();
                if (AATbl == null) AATbl = new Dictionary<int, string>();
                if (linetbl.Count == 0) linetbl.Add(restextdata.Length);
                if (ssspos < 0) ssspos = 0;
                if (ssspos > str.Length) ssspos = str.Length;

                string text = str.ToString(ssspos, str.Length - ssspos);
                int p = 0;
                while (p < text.Length)
                {
                    int e = text.IndexOf('\n', p);
                    if (e < 0) e = text.Length;
                    string line = text.Substring(p, e - p).TrimEnd('\r');
                    p = e + 1;
                    if (line.Length > 0) addRes(line);
                }
                ssspos = str.Length;
            }
            catch
            {
            }
            finally
            {
                typeSetTGBusy = false;
            }
        }

        static string field(string[] f, int i)
        {
            return i < f.Length ? f[i] : "";
        }

        static void addList(Dictionary<string, string> tbl, string key, int n)
        {
            string v;
            if (tbl.TryGetValue(key, out v) && v != "") tbl[key] = v + "," + n;
            else tbl[key] = n.ToString();
        }

        static void addRes(string line)
        {
            int n = linetbl.Count;
            string[] f = line.Split(new string[] { "<>" }, StringSplitOptions.None);
            string name = toText(field(f, 0), false).Trim();
            string mail = toText(field(f, 1), false).Trim();
            string date = toText(field(f, 2), false).Trim();
            string body = toText(field(f, 3), true);

            // 日付欄を 日付 / ID / 残り(BE等) に分ける
            string id = "", rest = "", be = "";
            int bp = date.IndexOf("BE:");
            if (bp >= 0)
            {
                int bq = date.IndexOf(' ', bp);
                be = date.Substring(bp + 3, (bq < 0 ? date.Length : bq) - bp - 3);
            }
            int ip = date.IndexOf("ID:");
            if (ip >= 0)
            {
                int ie = date.IndexOf(' ', ip);
                if (ie < 0) ie = date.Length;
                id = date.Substring(ip + 3, ie - ip - 3);
                rest = date.Substring(ie).Trim();
                date = date.Substring(0, ip).Trim();
            }
            if (id != "" && !id.StartsWith("?"))
            {
                addList(idTbl, id, n);
                idblkTbl[n.ToString()] = id;
            }

            MatchCollection mc = linkRx.Matches(body);
            if (isNG(n, name, id, be, body, mc))
            {
                if (viewedAbon) restextdata.Append(abonRes(n));
                else restextdata.Append(TG_RES);
                linetbl.Add(restextdata.Length);
                return;
            }

            if (name != "") addList(nameTbl, name.Replace('|', '｜'), n);   // '|' は .dc3 の区切り

            // ヘッダ行
            StringBuilder sb = restextdata;
            sb.Append(TG_RES).Append(TG_NUM).Append(n).Append(TG_END);
            sb.Append(' ').Append(TG_NAME).Append(name).Append(TG_END);
            if (mail != "") sb.Append(' ').Append(TG_MAIL).Append('[').Append(mail).Append(']').Append(TG_END);
            if (date != "") sb.Append(' ').Append(TG_DATE).Append(date).Append(TG_END);
            if (id != "") sb.Append(' ').Append(TG_ID).Append("ID:").Append(id).Append(TG_END);
            if (rest != "") sb.Append(' ').Append(rest);
            sb.Append('\n');

            // 本文
            List<string> pics = new List<string>();
            List<int> refs = new List<int>();
            int pos = 0;
            foreach (Match m in mc)
            {
                sb.Append(body, pos, m.Index - pos);
                pos = m.Index + m.Length;
                if (m.Groups["a"].Success)
                {
                    string spec = half(m.Value.Substring(2));
                    sb.Append(TG_ANCHOR).Append(">>").Append(spec).Append(TG_BODY);
                    foreach (int t in targets(spec))
                    {
                        if (t != n && !refs.Contains(t))
                        {
                            refs.Add(t);
                            addList(resAnchorTbl, t.ToString(), n);
                        }
                    }
                }
                else
                {
                    sb.Append(TG_LINK).Append(m.Value).Append(TG_BODY);
                    string url = m.Value;
                    int sp = url.IndexOf("://");
                    url = (url.Substring(0, sp).EndsWith("s") ? "https" : "http") + url.Substring(sp);
                    string path = url.Split('?', '#')[0];
                    if (picRx.IsMatch(path) && !pics.Contains(url)) pics.Add(url);
                }
            }
            sb.Append(body, pos, body.Length - pos);
            sb.Append("\n\n");

            if (pics.Count > 0) pictureTbl[n] = string.Join("\x01", pics.ToArray());
            if (isAA(body)) AATbl[n] = "";
            linetbl.Add(restextdata.Length);
        }

        static string abonRes(int n)
        {
            return TG_RES.ToString() + TG_NUM + n + TG_END + " " + abonText + "\n\n";
        }

        /// <summary>既に組んだレス t があぼーんか (連鎖あぼーん用)</summary>
        static bool isAbon(int t)
        {
            if (t < 1 || t >= linetbl.Count) return false;
            string s = restextdata.ToString(linetbl[t - 1], linetbl[t] - linetbl[t - 1]);
            return s == TG_RES.ToString() || s == abonRes(t);
        }

        static bool isNG(int n, string name, string id, string be, string body, MatchCollection mc)
        {
            if (anyMatch(AppStatus.NGid, s => id != "" && (id == s || "ID:" + id == s))) return true;
            if (anyMatch(AppStatus.NGname, s => name.IndexOf(s) >= 0)) return true;
            if (anyMatch(AppStatus.NGword, s => body.IndexOf(s) >= 0)) return true;
            if (anyMatch(AppStatus.NGbe, s => be != "" && (be == s || be.StartsWith(s + "-")))) return true;
            if (AppStatus.NGChain)
            {
                foreach (Match m in mc)
                {
                    if (!m.Groups["a"].Success) continue;
                    foreach (int t in targets(half(m.Value.Substring(2))))
                    {
                        if (t < n && isAbon(t)) return true;
                    }
                }
            }
            return false;
        }

        delegate bool ngMatch(string s);

        static bool anyMatch(List<string> list, ngMatch match)
        {
            if (list == null) return false;
            foreach (string s in list)
            {
                if (!string.IsNullOrEmpty(s) && match(s)) return true;
            }
            return false;
        }

        /// <summary>全角数字・記号を半角に ("１－３、５" → "1-3,5")</summary>
        static string half(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            foreach (char c in s)
            {
                if (c >= '０' && c <= '９') sb.Append((char)(c - '０' + '0'));
                else if (c == '－' || c == 'ｰ') sb.Append('-');
                else if (c == '、') sb.Append(',');
                else sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>"1-3,5" → 1,2,3,5 (範囲は100件まで)</summary>
        static List<int> targets(string spec)
        {
            List<int> ret = new List<int>();
            foreach (string part in spec.Split(','))
            {
                string[] r = part.Split('-');
                int a, b;
                if (!int.TryParse(r[0], out a)) continue;
                if (r.Length < 2 || !int.TryParse(r[1], out b)) b = a;
                if (b < a) { int w = a; a = b; b = w; }
                if (b - a > 100) b = a + 100;
                for (int i = Math.Max(a, 1); i <= b && i <= 100000; i++) ret.Add(i);
            }
            return ret;
        }

        /// <summary>HTML をテキストに。タグは tagTbl で改行か削除、文字参照は文字に、制御文字は空白に</summary>
        static string toText(string html, bool multiline)
        {
            StringBuilder sb = new StringBuilder(html.Length);
            for (int i = 0; i < html.Length; i++)
            {
                char c = html[i];
                if (c == '<')
                {
                    int j = html.IndexOf('>', i);
                    if (j > i)
                    {
                        string tag = html.Substring(i + 1, j - i - 1).Trim().ToLower();
                        int k = tag.IndexOfAny(new char[] { ' ', '/', '\t' }, 1);
                        string tname = k > 0 ? tag.Substring(0, k) : tag;
                        string v;
                        if (tname != "" && tname[0] != '/' && tagTbl.tags.TryGetValue(tname, out v))
                        {
                            if (v == "\n" && multiline)
                            {
                                // dat の " <br> " は前後の空白ごと改行にする
                                if (sb.Length > 0 && sb[sb.Length - 1] == ' ') sb.Length--;
                                sb.Append('\n');
                                if (j + 1 < html.Length && html[j + 1] == ' ') j++;
                            }
                            else sb.Append(v == "\n" ? " " : v);
                        }
                        i = j;
                        continue;
                    }
                }
                else if (c == '&')
                {
                    int j = html.IndexOf(';', i);
                    if (j > i + 1 && j - i <= 10)
                    {
                        string d = tagTbl.decode(html.Substring(i + 1, j - i - 1));
                        if (d != null)
                        {
                            sb.Append(d);
                            i = j;
                            continue;
                        }
                    }
                }
                sb.Append(c < ' ' ? ' ' : c);
            }
            if (multiline)
            {
                if (sb.Length > 0 && sb[0] == ' ') sb.Remove(0, 1);
                if (sb.Length > 0 && sb[sb.Length - 1] == ' ') sb.Length--;
            }
            return sb.ToString();
        }

        /// <summary>AA らしい行 (全角空白の連続か AA 記号3つ以上) が3行以上あれば AA</summary>
        static bool isAA(string body)
        {
            int lines = 0;
            foreach (string l in body.Split('\n'))
            {
                int cnt = 0;
                foreach (char c in l)
                {
                    if (aaChars.IndexOf(c) >= 0) cnt++;
                }
                if (cnt >= 3 || l.IndexOf("　　") >= 0 || l.IndexOf(" 　 ") >= 0) lines++;
            }
            return lines >= 3;
        }
    }
}
