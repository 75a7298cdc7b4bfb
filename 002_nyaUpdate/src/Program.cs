using System;
using System.Windows.Forms;

namespace nyaUpdate
{
	/// <summary>
	/// アプリケーションのメイン エントリ ポイントを含むクラスです。
	/// </summary>
	static class Program
	{
		/// <summary>
		/// Command-line arguments go unchanged to Form1, which needs four.
		/// </summary>
		[MTAThread]
		static void Main(string[] cmdArgs)
		{
			Application.Run(new Form1(cmdArgs));
		}
	}
}
