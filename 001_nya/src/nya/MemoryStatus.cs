namespace nya
{
	/// <summary>
	/// メモリ状況 (Form1.memoryST)。今のところどのメンバーも読まれていない。
	/// </summary>
	public class MemoryStatus
	{
	}
}
