/*
 * Allows only one running copy. A named mutex is created already owned, and a second launch finds
 * it existing and exits at once. The first copy releases and closes the mutex after its main form
 * closes.
 */
using System;
using System.Windows.Forms;

namespace nya
{
	/// <summary>
	/// アプリケーションのメイン エントリ ポイントを含むクラスです。
	/// </summary>
	static class Program
	{
		[MTAThread]
		static void Main()
		{
			// 二重起動防止：名前付きミューテックスが既にあれば、もう一つ起動しているので何もせず終わる
			IntPtr hMut = Form1.CreateMutex(IntPtr.Zero, true, "nya");
			if (Form1.GetLastError() == Form1.ERROR_ALREADY_EXISTS)
			{
				Form1.CloseHandle(hMut);
				return;
			}
			Form1 form1 = new Form1();
			form1.hMut = hMut;
			Application.Run(form1);
			Form1.ReleaseMutex(hMut);
			Form1.CloseHandle(hMut);
		}
	}
}
