/*
 * Virtual-key codes for Caps Lock, Kana, Insert, Num Lock and Scroll Lock, kept as plain int
 * constants.
 */
namespace nya
{
	/// <summary>
	/// 仮想キーコード (Form1.KeyStatePanelStyle が使う)
	/// </summary>
	public static class Win32
	{
		public const int VK_CAPITAL = 0x14;
		public const int VK_KANA = 0x15;
		public const int VK_INSERT = 0x2D;
		public const int VK_NUMLOCK = 0x90;
		public const int VK_SCROLL = 0x91;
	}
}
