/*
 * Opens text and binary readers and writers under the application's default log directory. A path
 * with an empty directory root is moved under AppStatus.programDirDefLog, and an empty directory
 * becomes that default. Text is read and written as Shift_JIS or UTF-8, depending on the method.
 * All exceptions are swallowed, so callers get null on failure. Callers must check for null and
 * must dispose what they receive.
 */
namespace nya
{

	using System;

	//===========================================================
	// FileLib
	//-----------------------------------------------------------
	// ファイル読み書き用
	//===========================================================
	internal static class FileLib
	{
		//-------------------------------------------------------
		// ファイルからの読み込みストリーム生成
		//-------------------------------------------------------
		public static string logdir(string dir)
		{
			// Any exception from path inspection, such as a malformed path, falls back to the
			// default log directory.
			try {
				if (dir == "") {
					dir = AppStatus.programDirDefLog;
				}
				// ルートが無い場合
				if (System.IO.Directory.GetDirectoryRoot(dir) == "") {
					// Leading backslashes are stripped before joining so the result has one
					// separator. For example, "\\sub" becomes programDirDefLog + "\\sub".
					dir = dir.TrimStart('\\');
					dir = AppStatus.programDirDefLog + "\\" + dir;
				}
			} catch {
				dir = AppStatus.programDirDefLog;
			}
			return dir;
		}
		public static System.IO.StreamReader openFile(string dir, string filename)
		{
			System.IO.StreamReader sr = null;
			string fullname = "";

			try
			{
				// An empty filename means dir already holds the full path. In that case it is used
				// exactly as given, with no default-directory substitution.
				if (filename != "")
				{
					try
					{
						if (dir == "")
						{
							dir = AppStatus.programDirDefLog;
						}
						// ルートが無い場合
						if (System.IO.Directory.GetDirectoryRoot(dir) == "")
						{
							dir = dir.TrimStart('\\');
							dir = AppStatus.programDirDefLog + "\\" + dir;
						}
					}
					catch
					{
						dir = AppStatus.programDirDefLog;
					}
					// Trailing backslashes are trimmed so the join below never produces a doubled
					// separator.
					dir = dir.TrimEnd('\\');
					fullname = dir + "\\" + filename;
				}
				else
				{
					fullname = dir;
				}
				// A missing file gives null rather than an exception, and so does any error inside
				// the outer try.
				if (System.IO.File.Exists(fullname))
				{
					// ログは端末の既定と同じ Shift_JIS で読む（Mono の既定は UTF-8）
					sr = new System.IO.StreamReader(fullname, System.Text.Encoding.GetEncoding("Shift_JIS"));
				}
			}
			catch
			{
				// nothing
				;
			}
			return sr;
		}
		public static System.IO.StreamReader openFileU(string dir, string filename)
		{
			System.IO.StreamReader sr = null;
			string fullname = "";

			try
			{
				if (filename != "")
				{
					try
					{
						if (dir == "")
						{
							dir = AppStatus.programDirDefLog;
						}
						// ルートが無い場合
						if (System.IO.Directory.GetDirectoryRoot(dir) == "")
						{
							dir = dir.TrimStart('\\');
							dir = AppStatus.programDirDefLog + "\\" + dir;
						}
					}
					catch
					{
						dir = AppStatus.programDirDefLog;
					}
					dir = dir.TrimEnd('\\');
					fullname = dir + "\\" + filename;
				}
				else
				{
					fullname = dir;
				}
				if (System.IO.File.Exists(fullname))
				{
					// Same as openFile except that the file is decoded as UTF-8.
					sr = new System.IO.StreamReader(fullname, System.Text.Encoding.UTF8);
				}
			}
			catch
			{
				// nothing
				;
			}
			return sr;
		}


		//-------------------------------------------------------
		// ファイル書き込みストリーム生成
		//-------------------------------------------------------
		public static System.IO.StreamWriter createFile(string dir, string filename)
		{
			System.IO.StreamWriter sw = null;

			try {
				// With a filename given, dir is resolved against the default log directory the
				// same way openFile does it.
				if (filename != "") {
					// ファイル名が指定されている場合
					try {
						if (dir == "") {
							dir = AppStatus.programDirDefLog;
						}
						// ルートが無い場合
						if (System.IO.Directory.GetDirectoryRoot(dir) == "") {
							dir = dir.TrimStart('\\');
							dir = AppStatus.programDirDefLog + "\\" + dir;
						}
					} catch {
						dir = AppStatus.programDirDefLog;
					}
				} else {
					// ファイル名が指定されていない場合、
					// 　フルパスを分解して処理
					filename = System.IO.Path.GetFileName(dir);
					// An empty filename makes dir a full file path, which is split into its
					// directory and name here.
					dir = System.IO.Path.GetDirectoryName(dir);
				}
				dir = dir.TrimEnd('\\');

				// CF.NET:ディレクトリが存在しない時は失敗、リトライしてみる
				bool f = true;
				int rc = 0;
				string drive = System.IO.Directory.GetDirectoryRoot(dir);
				// Since f starts true, this loop runs at most five passes, each waiting 700 ms
				// while the drive root is missing. That adds up to about 3.5 s. DoEvents keeps the
				// UI responsive during the waits.
				while (!f || rc < 5) {
					rc++;
					if (!System.IO.Directory.Exists(drive)) {
						System.Windows.Forms.Application.DoEvents();
						System.Threading.Thread.Sleep(700);
						System.Windows.Forms.Application.DoEvents();
					} else {
						f = true;
						break;
					}
				}
				// Missing folders are created so the writer can be opened inside them.
				if (!System.IO.Directory.Exists(dir)) {
					System.IO.Directory.CreateDirectory(dir);
				}
				string fullname = dir + "\\" + filename;
				// The append argument is false, so any existing file is overwritten. Output is
				// written as Shift_JIS.
				sw = new System.IO.StreamWriter(fullname, false, System.Text.Encoding.GetEncoding("Shift_JIS"));
			}
			catch
			{
				// nothing
				;
			}
			return sw;
		}
		public static System.IO.StreamWriter createFileU(string dir, string filename)
		{
			System.IO.StreamWriter sw = null;

			try {
				if (filename != "") {
					// ファイル名が指定されている場合
					try {
						if (dir == "") {
							dir = AppStatus.programDirDefLog;
						}

						// ルートが無い場合
						if (System.IO.Directory.GetDirectoryRoot(dir) == "") {
							dir = dir.TrimStart('\\');
							dir = AppStatus.programDirDefLog + "\\" + dir;
						}
					} catch {
						dir = AppStatus.programDirDefLog;
					}
				} else {
					// ファイル名が指定されていない場合、
					// 　フルパスを分解して処理
					filename = System.IO.Path.GetFileName(dir);
					dir = System.IO.Path.GetDirectoryName(dir);
				}
				dir = dir.TrimEnd('\\');

				// CF.NET:ディレクトリが存在しない時は失敗、リトライしてみる
				int rc = 0;
				while (rc < 5)
				{
					rc++;
					// Unlike createFile, this method recomputes the drive root on every pass.
					string drive = System.IO.Directory.GetDirectoryRoot(dir);
					if (!System.IO.Directory.Exists(drive))
					{
						System.Windows.Forms.Application.DoEvents();
						System.Threading.Thread.Sleep(700);
						System.Windows.Forms.Application.DoEvents();
					}
					else
					{
						break;
					}
				}
				if (!System.IO.Directory.Exists(dir)) {
					System.IO.Directory.CreateDirectory(dir);
				}
				string fullname = dir + "\\" + filename;
				// Same as createFile except that the output is written as UTF-8.
				sw = new System.IO.StreamWriter(fullname, false, System.Text.Encoding.UTF8);
			}
			catch
			{
				// nothing
				;
			}
			return sw;
		}


		//-------------------------------------------------------
		public static System.IO.BinaryReader openBFile(string dir, string filename)
		{
			System.IO.BinaryReader sr = null;
			string fullname = "";

			try
			{
				if (filename != "")
				{
					// ファイル名が指定されている場合
					try
					{
						if (dir == "")
						{
							dir = AppStatus.programDirDefLog;
						}
						// ルートが無い場合
						if (System.IO.Directory.GetDirectoryRoot(dir) == "")
						{
							dir = dir.TrimStart('\\');
							dir = AppStatus.programDirDefLog + "\\" + dir;
						}
					}
					catch
					{
						dir = AppStatus.programDirDefLog;
					}
				}
				else
				{
					// ファイル名が指定されていない場合、
					// 　フルパスを分解して処理
					filename = System.IO.Path.GetFileName(dir);
					dir = System.IO.Path.GetDirectoryName(dir);
				}
				dir = dir.TrimEnd('\\');
				fullname = dir + "\\" + filename;
				if (System.IO.File.Exists(fullname))
				{
					// OpenOrCreate never creates a file here, because the existence check runs
					// first. FileShare.None locks the file against other opens until the reader is
					// disposed.
					sr = new System.IO.BinaryReader(System.IO.File.Open(fullname, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Read, System.IO.FileShare.None));
				}
			}
			catch
			{
				// nothing
				;
			}
			return sr;
		}
		public static System.IO.BinaryWriter createBFile(string dir, string filename)
		{
			System.IO.BinaryWriter sw = null;

			try {
				if (filename != "") {
					// ファイル名が指定されている場合
					try {
						if (dir == "") {
							dir = AppStatus.programDirDefLog;
						}
						// ルートが無い場合
						if (System.IO.Directory.GetDirectoryRoot(dir) == "") {
							dir = dir.TrimStart('\\');
							dir = AppStatus.programDirDefLog + "\\" + dir;
						}
					} catch {
						dir = AppStatus.programDirDefLog;
					}
				} else {
					// ファイル名が指定されていない場合、
					// 　フルパスを分解して処理
					filename = System.IO.Path.GetFileName(dir);
					dir = System.IO.Path.GetDirectoryName(dir);
				}
				dir = dir.TrimEnd('\\');

				// CF.NET:ディレクトリが存在しない時は失敗、リトライしてみる
				bool f = true;
				int rc = 0;
				string drive = System.IO.Directory.GetDirectoryRoot(dir);
				while (!f || rc < 5) {
					rc++;
					if (!System.IO.Directory.Exists(drive)) {
						System.Windows.Forms.Application.DoEvents();
						System.Threading.Thread.Sleep(700);
						System.Windows.Forms.Application.DoEvents();
					} else {
						f = true;
						break;
					}
				}
				if (!System.IO.Directory.Exists(dir)) {
					System.IO.Directory.CreateDirectory(dir);
				}
				string fullname = dir + "\\" + filename;
				// FileMode.Create truncates an existing file. FileShare.None keeps the file
				// exclusive while the writer is open.
				sw = new System.IO.BinaryWriter(System.IO.File.Open(fullname, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite, System.IO.FileShare.None));
			}
			catch
			{
				// nothing
				;
			}
			return sw;
		}
	}
}
