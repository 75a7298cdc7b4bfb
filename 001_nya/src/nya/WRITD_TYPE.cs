namespace nya
{
	/// <summary>
	/// 書き込みの種類 (Form1.writeType): 1 = スレ立て (板), 2 = レス投稿 (スレ)。
	/// </summary>
	public enum WRITD_TYPE : short
	{
		BOARD = 1,
		TOPI = 2
	}
}
