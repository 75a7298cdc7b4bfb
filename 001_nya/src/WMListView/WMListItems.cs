/*
 * Keeps a list of WMListItem rows, builds rows from raw object[] records, moves regex title
 * matches to the front and sorts the list by column number. Each parsing add reads fixed record
 * positions and chooses an icon number (imageNo) from which fields are empty or equal. Sort first
 * writes a numeric key (noN, resN, aquN or powerN) into every row and then sorts with a comparer
 * that reads that same key. Those keys are scratch state, overwritten on each sort. The parsing
 * adds swallow every exception, so a bad record ends the batch silently and leaves the rows added
 * before it in place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace WMListView
{
    public class WMListItems
    {
        /// <summary>
        /// Ascending by noN: the sign of x.noN minus y.noN drives ArrayList.Sort, so keys 3 and 7
        /// give -4 and x comes first.
        /// </summary>
        public class NumComparer1U : IComparer
        {
            public int Compare(Object x, Object y)
            {
                return ((WMListItem)x).noN -
                    ((WMListItem)y).noN;
            }
        }

        /// <summary>
        /// Descending twin of NumComparer1U: the operands are swapped, so keys 3 and 7 give 4 and
        /// the larger key comes first.
        /// </summary>
        public class NumComparer1D : IComparer
        {
            public int Compare(Object x, Object y)
            {
                return ((WMListItem)y).noN -
                    ((WMListItem)x).noN;
            }
        }

        public class NumComparer2U : IComparer
        {
            public int Compare(Object x, Object y)
            {
                return ((WMListItem)x).resN -
                    ((WMListItem)y).resN;
            }
        }

        public class NumComparer2D : IComparer
        {
            public int Compare(Object x, Object y)
            {
                return ((WMListItem)y).resN -
                    ((WMListItem)x).resN;
            }
        }

        public class NumComparer3U : IComparer
        {
            public int Compare(Object x, Object y)
            {
                return ((WMListItem)x).aquN -
                    ((WMListItem)y).aquN;
            }
        }

        public class NumComparer3D : IComparer
        {
            public int Compare(Object x, Object y)
            {
                return ((WMListItem)y).aquN -
                    ((WMListItem)x).aquN;
            }
        }

        /// <summary>
        /// powerN is a double, so CompareTo is used here instead of subtraction.
        /// </summary>
        public class NumComparer4U : IComparer
        {
            public int Compare(Object x, Object y)
            {
                return ((WMListItem)x).powerN.CompareTo(
                    ((WMListItem)y).powerN);
            }
        }

        public class NumComparer4D : IComparer
        {
            public int Compare(Object x, Object y)
            {
                return ((WMListItem)y).powerN.CompareTo(
                    ((WMListItem)x).powerN);
            }
        }

        /// <summary>
        /// Orders rows by their icon number, ascending.
        /// </summary>
        public class NumComparer5U : IComparer
        {
            public int Compare(Object x, Object y)
            {
                return ((WMListItem)x).imageNo -
                    ((WMListItem)y).imageNo;
            }
        }

        public class NumComparer5D : IComparer
        {
            public int Compare(Object x, Object y)
            {
                return ((WMListItem)y).imageNo -
                    ((WMListItem)x).imageNo;
            }
        }

        public class NumComparer6D : IComparer
        {
            public int Compare(Object x, Object y)
            {
                return ((WMListItem)y).noN -
                    ((WMListItem)x).noN;
            }
        }

        /// <summary>
        /// The shared backing list: Items hands out this same object, so callers see and can change
        /// the order that Sort and search produce.
        /// </summary>
        public ArrayList listitemPool = new ArrayList();
        /// <summary>
        /// Comparers are created once per collection and reused by every Sort call.
        /// </summary>
        NumComparer1U cmp11 = new NumComparer1U();
        NumComparer1D cmp12 = new NumComparer1D();
        NumComparer2U cmp21 = new NumComparer2U();
        NumComparer2D cmp22 = new NumComparer2D();
        NumComparer3U cmp31 = new NumComparer3U();
        NumComparer3D cmp32 = new NumComparer3D();
        NumComparer4U cmp41 = new NumComparer4U();
        NumComparer4D cmp42 = new NumComparer4D();
        NumComparer5U cmp51 = new NumComparer5U();
        NumComparer5D cmp52 = new NumComparer5D();

	    //--コンストラクタ--//
	    public WMListItems()
	    {
	    }

	    public void clear()
	    {
		    listitemPool.Clear();
	    }

        public int Count
        {
            get { 
                return listitemPool.Count;
            }
        }

        public ArrayList Items
        {
            get
            {
                return listitemPool;
            }
        }

        /// <summary>
        /// Returns null when index is at or past Count. A negative index still throws from
        /// ArrayList.
        /// </summary>
        // Item(int) の名前が既にあるので、インデクサーは別名で出す
        [System.Runtime.CompilerServices.IndexerName("ListItem")]
        public WMListItem this[int index]
        {
            // Unlike Item(int), this indexes the ArrayList directly, so an index at or past Count
            // throws instead of returning null.
            get { return (WMListItem)listitemPool[index]; }
        }

        /// <summary>
        /// Returns null at or past Count; a negative index still reaches the ArrayList and throws.
        /// </summary>
        public WMListItem Item(int index)
        {
            if (listitemPool.Count > index)
            {
                return (WMListItem)listitemPool[index];
            }
            else
            {
                return null;
            }
        }

	    /// <summary>
	    /// The new blank row is already in the list when returned, so the caller fills in its
	    /// fields afterwards on the same object.
	    /// </summary>
	    public WMListItem add()
	    {
		    WMListItem _wmlvi = new WMListItem();

		    listitemPool.Add(_wmlvi);
		
		    return _wmlvi;
	    }

	    public void add(WMListItem wmlvi)
	    {
		    listitemPool.Add(wmlvi);
	    }

	    /// <summary>
	    /// Elements are appended as they are, nulls included; a null array throws inside the try
	    /// and adds nothing.
	    /// </summary>
	    public void add(WMListItem[] wmlvis)
	    {
		    try
		    {
            foreach (WMListItem item in wmlvis)
            {
                listitemPool.Add(item);
            }
         }
        catch
        {
        }
	    }

	    /// <summary>
	    /// Record layout read here: [0] no, [1] Title, [2] res, [3] aqu, [4] compared with res, [5]
	    /// flag, [6] subtracted from res, [7] power, [8] pos, [9] tag. A non-string element fails
	    /// its cast, and the record is dropped.
	    /// </summary>
	    public void add(object[] wmlvidara)
	    {
		    try
		    {
			    WMListItem wmlvi = new WMListItem();
			    wmlvi.no = (String)wmlvidara[0];
			    wmlvi.Title = (String)wmlvidara[1];
			    wmlvi.res = (String)wmlvidara[2];
			    wmlvi.aqu = (string)wmlvidara[3];
			    wmlvi.pos = (string)wmlvidara[8];
			    wmlvi.power = (string)wmlvidara[7];
			    wmlvi.tag = wmlvidara[9];
			
			    // The increase is res minus [6], and it is kept only when [6] is non-empty and the
			    // result is positive; e.g. "120" and "100" give resup "20", otherwise resup stays
			    // "".
			    int i_ResUp = 0;
			    if((string)wmlvidara[2] != "")
			    {
				    i_ResUp = Convert.ToInt32((string)wmlvidara[2]);
			    }
			
			    if((string)wmlvidara[6] != "" )
			    {
				    i_ResUp -= Convert.ToInt32((string)wmlvidara[6]);
			    }
			    else
			    {
				    i_ResUp = 0;
			    }
			
			    if(i_ResUp > 0)
			    {
				    wmlvi.resup = i_ResUp.ToString();
			    }
			

			    // Icon choice: empty no gives 5, [5] == "1" gives 2, empty aqu gives 3, and
			    // otherwise res unequal to [4] gives 6 and equal gives 1. E.g. no "3", [5] "0",
			    // aqu "50", res "120", [4] "100" gives 6.
			    if((string)wmlvidara[0] != "")
			    {
				    if((string)wmlvidara[5] != "1")
				    {
					    if((string)wmlvidara[3] != "")
					    {
						    // This compares strings, not numbers, so "0120" and "120" count as
						    // different.
						    if((string)wmlvidara[2] != (string)wmlvidara[4])
						    {
							    wmlvi.imageNo = 6; //新着
						    }
						    else
						    {
							    wmlvi.imageNo = 1; //既読
						    }
					    }
					    else
					    {
						    wmlvi.imageNo = 3;
					    }
				    }
				    else
				    {
					    wmlvi.imageNo = 2;
				    }
			    }
			    else
			    {
				    wmlvi.imageNo = 5;
			    }
			    listitemPool.Add(wmlvi);
		    }
		    catch
		    {
		    }
	    }

        /// <summary>
        /// Elements are not checked here; anything other than a WMListItem will make later casts in
        /// search, Sort or the indexer fail.
        /// </summary>
        public void addWMLVI(ArrayList wmlvis)
        {
            listitemPool.AddRange(wmlvis);
        }

	    /// <summary>
	    /// One try wraps the whole loop, so the first failing record stops the rest while earlier
	    /// records stay added.
	    /// </summary>
	    public void add(ArrayList wmlvis)
	    {
		    try
		    {
                foreach (object[] wmlvidara in wmlvis)
			    {
                    WMListItem wmlvi = new WMListItem();
				    wmlvi.no = (String)wmlvidara[0];
				    wmlvi.Title = (String)wmlvidara[1];
				    wmlvi.res = (String)wmlvidara[2];
				    wmlvi.aqu = (string)wmlvidara[3];
				    wmlvi.pos = (string)wmlvidara[8];
				    wmlvi.power = (string)wmlvidara[7];
				    wmlvi.tag = wmlvidara[9];
				
				    int i_ResUp = 0;
				    if((string)wmlvidara[2] != "")
				    {
					    i_ResUp = Convert.ToInt32((string)wmlvidara[2]);
				    }
				
				    if((string)wmlvidara[6] != "" )
				    {
					    i_ResUp -= Convert.ToInt32((string)wmlvidara[6]);
				    }
				    else
				    {
					    i_ResUp = 0;
				    }
				
				    if(i_ResUp > 0)
				    {
					    wmlvi.resup = i_ResUp.ToString();
				    }
				

                    // Two cases are checked before the usual chain: a null tag gives 10, and [5]
                    // == "B" gives 9.
                    if (wmlvi.tag == null)
                    {
                        wmlvi.imageNo = 10;
                    }
                    else if ((string)wmlvidara[5] == "B")
                    {
                        wmlvi.imageNo = 9;
                    }
				    else if((string)wmlvidara[0] != "")
				    {
					    if((string)wmlvidara[5] != "1")
					    {
						    if((string)wmlvidara[3] != "")
						    {
							    if((string)wmlvidara[2] != (string)wmlvidara[4])
							    {
								    wmlvi.imageNo = 6; //新着
							    }
							    else
							    {
								    wmlvi.imageNo = 1; //既読
							    }
						    }
						    else
						    {
							    wmlvi.imageNo = 3;
						    }
					    }
					    else
					    {
						    wmlvi.imageNo = 2;
					    }
				    }
				    else
				    {
					    wmlvi.imageNo = 5;
				    }
                    listitemPool.Add(wmlvi);
			    }
		    }
		    catch
		    {
		    }
	    }

        // 履歴・お気に入り・ReplyListfm用
	    public void add2(object[] wmlvidara)
	    {
		    try
		    {
			    // This layout differs from add: res comes from [8], pos from [2], and power starts
			    // as a copy of no.
			    WMListItem wmlvi = new WMListItem();
			    wmlvi.no = (String)wmlvidara[0];
			    wmlvi.Title = (String)wmlvidara[1];
			    wmlvi.res = (String)wmlvidara[8];
			    wmlvi.aqu = (string)wmlvidara[3];
			    wmlvi.pos = (string)wmlvidara[2];
			    wmlvi.power = (string)wmlvidara[0]; //temp
			    wmlvi.tag = wmlvidara[9];
			    wmlvi.resup = "";
			
			    // Here the increase is [2] minus [4], gated on [6] being non-empty, and it goes
			    // into power rather than resup. E.g. [2] "150" and [4] "130" give power "20";
			    // otherwise power keeps the copy of no.
			    int i_ResUp = 0;
			    if((string)wmlvidara[2] != "")
			    {
				    i_ResUp = Convert.ToInt32((string)wmlvidara[2]);
			    }
			
			    if((string)wmlvidara[6] != "" )
			    {
				    i_ResUp -= Convert.ToInt32((string)wmlvidara[4]);
			    }
			    else
			    {
				    i_ResUp = 0;
			    }
			
			    if(i_ResUp > 0)
			    {
				    wmlvi.power = i_ResUp.ToString();
			    }


                // A non-empty [7] takes precedence over every other icon case.
                if ((string)wmlvidara[7] != "") //削除フラグ
                {
                    wmlvi.imageNo = 11; //dat落ち
                }
                else
			    if((string)wmlvidara[0] != "")
			    {
				    if((string)wmlvidara[5] != "1")
				    {
					    if((string)wmlvidara[3] != "")
					    {
						    if((string)wmlvidara[2] != (string)wmlvidara[4])
						    {
							    wmlvi.imageNo = 6; //新着
						    }
						    else
						    {
							    wmlvi.imageNo = 1; //既読
						    }
					    }
					    else
					    {
						    wmlvi.imageNo = 3;
					    }
				    }
				    else
				    {
					    wmlvi.imageNo = 2;
				    }
			    }
			    else
			    {
				    wmlvi.imageNo = 5;
			    }
			    listitemPool.Add(wmlvi);
		    }
		    catch
		    {
		    }
	    }

	    /// <summary>
	    /// This list version computes no increase, so power keeps the copy of no and resup keeps
	    /// its default "". A null tag gives icon 10, but only after the [7] check.
	    /// </summary>
	    public void add2(ArrayList wmlvis)
	    {
		    try
		    {
                foreach (object[] wmlvidara in wmlvis)
			    {
				    WMListItem wmlvi = new WMListItem();
				    wmlvi.no = (String)wmlvidara[0];
				    wmlvi.Title = (String)wmlvidara[1];
				    wmlvi.res = (String)wmlvidara[8];
				    wmlvi.aqu = (string)wmlvidara[3];
				    wmlvi.pos = (string)wmlvidara[2];
				    wmlvi.power = (string)wmlvidara[0]; //temp
				    wmlvi.tag = wmlvidara[9];
				
                    if ((string)wmlvidara[7] != "") //削除フラグ
                    {
                        wmlvi.imageNo = 11; //dat落ち
                        listitemPool.Add(wmlvi);
                    }
                    else
                    {
                        if (wmlvi.tag == null)
                        {
                            wmlvi.imageNo = 10;
                        }
                        else if ((string)wmlvidara[0] != "")
                        {
					        if((string)wmlvidara[5] != "1")
					        {
						        if((string)wmlvidara[3] != "")
						        {
							        if((string)wmlvidara[2] != (string)wmlvidara[4])
							        {
								        wmlvi.imageNo = 6; //新着
							        }
							        else
							        {
								        wmlvi.imageNo = 1; //既読
							        }
						        }
						        else
						        {
							        wmlvi.imageNo = 3;
						        }
					        }
					        else
					        {
						        wmlvi.imageNo = 2;
					        }
				        }
				        else
				        {
					        wmlvi.imageNo = 5;
				        }
				        listitemPool.Add(wmlvi);
                    }
			    }
			
		    }
		    catch
		    {
		    }
	    }


	    /// <summary>
	    /// searchText is used as a regex pattern, so special characters act as regex syntax. An
	    /// invalid pattern or a null Title throws in the first loop and is caught before the list
	    /// is cleared, so the order stays unchanged.
	    /// </summary>
	    public void search(String searchText)
	    {
		    if(searchText == ""){return;}
		
		    ArrayList[] alWMLVI = new ArrayList[2];
		    alWMLVI[0] = new ArrayList();
		    alWMLVI[1] = new ArrayList();
		
		    try
		    {
			    foreach(WMListItem row in listitemPool)
			    {
				    Match match = Regex.Match(row.Title, searchText, RegexOptions.IgnoreCase);
                    if (match.Success)
				    {
					    alWMLVI[0].Add(row);
				    }
				    else
				    {
					    alWMLVI[1].Add(row);
				    }
			    }

			    // The list is cleared only after both partitions are built. Matches come first
			    // with color 1 and the rest follow with color 0, each group in its previous
			    // relative order.
			    listitemPool.Clear();
			    foreach (WMListItem row in alWMLVI[0])
			    {
				    row.color = 1;
				    listitemPool.Add(row);
			    }
			    foreach (WMListItem row in alWMLVI[1])
			    {
				    row.color = 0;
				    listitemPool.Add(row);
			    }
		    }
		    catch
		    {
		    }
	    }

	    /// <summary>
	    /// flag picks the ascending or descending branch, and columnNo picks the key. Column 1 and
	    /// unlisted values do nothing. Conversion failures are not caught (except descending case
	    /// 6); they throw out of Sort with keys half rewritten and the order unchanged.
	    /// </summary>
	    public void Sort(int columnNo, bool flag)
	    {
		    int nBonus = 0;
		
		    if(flag)  //ソートUp
		    {
			    switch(columnNo)
			    {
				    case 0:
					    foreach (WMListItem row in listitemPool)
					    {
						    // An empty no gets 999999, so ascending puts unnumbered rows last.
						    if(row.no == ""){row.noN = 999999;}
						    else{ row.noN = Convert.ToInt32(row.no); }
					    }
					    listitemPool.Sort(cmp11);
					    break;
				    case 2:
					    foreach (WMListItem row in listitemPool)
					    {
						    // Numbered rows get 1000 added, so a numbered row with res 5 (key
						    // 1005) sorts after an unnumbered row with res 200. An empty res gives
						    // 0 whatever the no.
						    if(row.no == ""){nBonus = 0;}
						    else{ nBonus = 1000; }
						    if(row.res == ""){row.resN = 0;}
						    else{ row.resN = Convert.ToInt32(row.res) + nBonus; }
					    }
					    listitemPool.Sort(cmp21);
					    break;
				    case 3:
					    foreach (WMListItem row in listitemPool)
					    {
						    if(row.no == ""){nBonus = 0;}
						    else{ nBonus = 1000; }
						    if(row.aqu == ""){row.aquN = 0;}
						    else{ row.aquN = Convert.ToInt32(row.aqu) + nBonus; }
					    }
					    listitemPool.Sort(cmp31);
					    break;
				    case 4:
					    foreach (WMListItem row in listitemPool)
					    {
						    // The key is no times 10000 plus aqu, so rows order by no and then by
						    // aqu; e.g. no "3" and aqu "25" give 30025. An empty no uses base
						    // 99990000, and an empty aqu adds 100000000 to the base.
						    if(row.no == ""){nBonus = 99990000;}
						    else{ nBonus = Convert.ToInt32(row.no)*10000; }
						    if(row.aqu == ""){row.aquN = nBonus+100000000;}
						    else{ row.aquN = Convert.ToInt32(row.aqu) + nBonus; }
					    }
					    listitemPool.Sort(cmp31);
					    break;
				    case 5:
					    foreach (WMListItem row in listitemPool)
					    {
						    // Icons 0 and 5 get 100000000 added, so they follow all others. An
						    // empty power counts as 100000000.
						    nBonus = row.imageNo;
						    if(nBonus == 0 || nBonus == 5){nBonus = 100000000;}
						    else{ nBonus = 0; }
						    if(row.power == ""){row.powerN = 100000000 + nBonus;}
						    else{ row.powerN = Convert.ToDouble(row.power)+nBonus; }
					    }
					    listitemPool.Sort(cmp41);
					    break;
				    case 6:
					    foreach (WMListItem row in listitemPool)
					    {
						    // An empty no counts as 0 and is ordered with cmp12, descending.
						    if(row.no == ""){row.noN = 0;}
						    else{ row.noN = Convert.ToInt32(row.no); }
					    }
					    listitemPool.Sort(cmp12);
					    break;
				    case 7:
					    foreach (WMListItem row in listitemPool)
					    {
						    // Icons map to groups: 2/7 to 0, 1/6 to 1, 3 to 2, 4/9 to 3, 0/5 to 4;
						    // any other number stays as it is. The key is (g*2+1)*10000 when
						    // imageNo > 4, else (g+1)*2*10000, plus 10000 minus no. E.g. icon 6
						    // with no "12" gives 39988 and icon 1 with no "12" gives 49988, so 6
						    // sorts before 1.
						    nBonus = row.imageNo;
						    if(nBonus == 3){nBonus = 2;}
						    else if(nBonus == 0 || nBonus == 5){nBonus = 4;}
						    else if(nBonus == 1 || nBonus == 6){nBonus = 1;}
						    else if(nBonus == 2 || nBonus == 7){nBonus = 0;}
						    else if (nBonus == 4 || nBonus == 9) { nBonus = 3; }
						
						    if(row.no != "")
						    {
							    if(row.imageNo > 4)
							    {row.noN = ((nBonus * 2) + 1) * 10000 + (10000 - Convert.ToInt32(row.no));}
							    else
							    {row.noN = ((nBonus + 1) * 2)* 10000 + (10000 - Convert.ToInt32(row.no));}
						    }
						    else
						    {
							    if(row.imageNo > 4)
							    {row.noN = ((nBonus * 2) + 1) * 10000 + 10000;}
							    else
							    {row.noN = ((nBonus + 1) * 2)* 10000 + 10000;}
						    }
					    }
					    listitemPool.Sort(cmp11);
					    break;
				    case 8:
					    foreach (WMListItem row in listitemPool)
					    {
						    // Orders by the increase, largest first, with an empty resup counting
						    // as 0.
						    if(row.resup == ""){row.noN = 0;}
						    else{ row.noN = Convert.ToInt32(row.resup); }
					    }
					    listitemPool.Sort(cmp12);
					    break;
				    case 9:
					    foreach (WMListItem row in listitemPool)
					    {
						    // Bands by icon: 1/6 give 90000, 3 gives 30000, 4/9 give 20000, 2/7
						    // give 10000, 0/5 give 0; other icon numbers act as their own bonus.
						    // The increase is added, so icon 6 with resup "20" gives 90020, and
						    // descending order puts that band first.
						    nBonus = row.imageNo;
						
						    if(nBonus == 3){nBonus = 30000;}
						    else if(nBonus == 0||nBonus == 5){nBonus = 0;}
						    else if(nBonus == 1||nBonus == 6){nBonus = 90000;}
						    else if(nBonus == 2||nBonus == 7){nBonus = 10000;}
						    else if(nBonus == 4 ||nBonus == 9){nBonus = 20000;}
						
						    if(row.resup == ""){row.noN = nBonus;}
						    else{ row.noN = Convert.ToInt32(row.resup) + nBonus; }
					    }
					    listitemPool.Sort(cmp12);
					    break;
			    }
		    }
		    else
		    {
			    switch(columnNo)
			    {
				    case 0:
					    foreach (WMListItem row in listitemPool)
					    {
						    if(row.no == ""){row.noN = 999999;}
						    else{ row.noN = Convert.ToInt32(row.no); }
					    }
					    listitemPool.Sort(cmp12);
					    break;
				    case 2:
					    foreach (WMListItem row in listitemPool)
					    {
						    if(row.no == ""){nBonus = 0;}
						    else{ nBonus = 1000; }
						    if(row.res == ""){row.resN = 0;}
						    else{ row.resN = Convert.ToInt32(row.res) + nBonus; }
					    }
					    listitemPool.Sort(cmp22);
					    break;
				    case 3:
					    foreach (WMListItem row in listitemPool)
					    {
						    if(row.no == ""){nBonus = 0;}
						    else{ nBonus = 1000; }
						    if(row.aqu == ""){row.aquN = 0;}
						    else{ row.aquN = Convert.ToInt32(row.aqu) + nBonus; }
					    }
					    listitemPool.Sort(cmp32);
					    break;
				    case 4:
					    foreach (WMListItem row in listitemPool)
					    {
						    // The key is aqu plus (10000 minus no) times 1000, so no "3" and aqu
						    // "25" give 9997025, and descending order puts lower no first. An
						    // empty aqu uses the bonus alone, without the times 1000.
						    if(row.no == ""){nBonus = 0;}
						    else{ nBonus = 10000 - Convert.ToInt32(row.no); }
						    if(row.aqu == ""){row.aquN = nBonus;}
						    else{ row.aquN = Convert.ToInt32(row.aqu) + nBonus * 1000; }
					    }
					    listitemPool.Sort(cmp32);
					    break;
				    case 5:
					    foreach (WMListItem row in listitemPool)
					    {
						    // Icons other than 0 and 5 get 9900000 added, so descending order puts
						    // them first.
						    nBonus = row.imageNo;
						    if(nBonus == 0 || nBonus == 5){nBonus = 0;}
						    else{ nBonus = 9900000; }
						    if(row.power == ""){row.powerN = 0 + nBonus;}
						    else{ row.powerN = Convert.ToDouble(row.power)+nBonus; }
					    }
					    listitemPool.Sort(cmp42);
					    break;
				    case 6:
					    foreach (WMListItem row in listitemPool)
					    {
						    // Unlike the other conversions, a non-numeric no is caught per row and
						    // counts as 0.
						    try
						    {
							    if(row.no == ""){row.noN = 0;}
							    else{ row.noN = Convert.ToInt32(row.no); }
						    }
						    catch
						    {
							    row.noN = 0;
						    }
					    }
					    listitemPool.Sort(cmp12);
					    break;
				    case 7:
					    foreach (WMListItem row in listitemPool)
					    {
						    nBonus = row.imageNo;
						    if(nBonus == 3){nBonus = 2;}
						    else if(nBonus == 0 || nBonus == 5){nBonus = 4;}
						    else if(nBonus == 1 || nBonus == 6){nBonus = 1;}
						    else if(nBonus == 2 || nBonus == 7){nBonus = 0;}
						    else if (nBonus == 4 || nBonus == 9) { nBonus = 3; }
						
						    // The same bands as ascending case 7, but no is added rather than
						    // subtracted, so within a band a lower no comes first; an empty no
						    // adds nothing.
						    if(row.no != "")
						    {
							    if(row.imageNo > 4)
							    {row.noN = ((nBonus * 2) + 1) * 10000 + Convert.ToInt32(row.no);}
							    else
							    {row.noN = ((nBonus + 1) * 2)* 10000 + Convert.ToInt32(row.no);}
						    }
						    else
						    {
							    if(row.imageNo > 4)
							    {row.noN = ((nBonus * 2) + 1) * 10000;}
							    else
							    {row.noN = ((nBonus + 1) * 2)* 10000;}
						    }
					    }
					    listitemPool.Sort(cmp11);
					    break;
				    case 8:
					    foreach (WMListItem row in listitemPool)
					    {
						    if(row.resup == ""){row.noN = 0;}
						    else{ row.noN = Convert.ToInt32(row.resup); }
					    }
					    listitemPool.Sort(cmp12);
					    break;
				    case 9:
					    foreach (WMListItem row in listitemPool)
					    {
						    nBonus = row.imageNo;
						
						    if(nBonus == 3){nBonus = 30000;}
						    else if(nBonus == 0||nBonus == 5){nBonus = 0;}
						    else if(nBonus == 1||nBonus == 6){nBonus = 90000;}
						    else if(nBonus == 2||nBonus == 7){nBonus = 10000;}
						    else if(nBonus == 4 ||nBonus == 9){nBonus = 20000;}
						
						    if(row.resup == ""){row.noN = nBonus;}
						    else{ row.noN = Convert.ToInt32(row.resup) + nBonus; }
					    }
					    listitemPool.Sort(cmp12);
					    break;
			    }
		    }
	    }
    }

    /// <summary>
    /// String fields default to "", so the != "" tests in WMListItems need no null checks. imageNo
    /// is -1 until an add sets it, and color is set by search.
    /// </summary>
    public class WMListItem
    {
	    public int imageNo = -1;
        public int imageNoBK = 10;
        public int color = 0;

	    public string no = "";
	    public string Title = "";
	    public string res = "";
	    public string aqu = "";
	    public string pos = "";
	    public string jyunkaiFlg = "";
	    public string resup = "";
	    public string power = "";

        public object tag = null;

	    /// <summary>
	    /// Sort keys, written by WMListItems.Sort just before each sort; 999999 is only their
	    /// starting value.
	    /// </summary>
	    public int noN = 999999;
	    public int resN = 999999;
	    public int aquN = 999999;
	    public double powerN = 999999;
    }
}
