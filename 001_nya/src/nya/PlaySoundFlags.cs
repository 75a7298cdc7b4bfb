namespace nya
{
	/// <summary>
	/// PlaySound のフラグ。int の flags 引数にそのまま OR して渡す。
	/// </summary>
	public static class PlaySoundFlags
	{
		public const int SND_ASYNC = 0x0001;		// 非同期再生
		public const int SND_FILENAME = 0x20000;	// szSound はファイル名
	}
}
