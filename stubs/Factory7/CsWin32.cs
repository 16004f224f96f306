// Stand-in for the Factory7 library (the maker's helper library, not to be had):
// replaces Factory7.Win32.CsWin32, its wrappers of the Win32 profile (INI file), beep,
// key state and thread execution state functions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Factory7.Win32
{
	/// <summary>
	/// Win32 API のラッパー
	/// </summary>
	public static class CsWin32
	{
		private static ExecutionState m_exstate = ExecutionState.kContinuous;

		private static readonly Encoding m_encoding = new UTF8Encoding(false);

		public static int CsGetProfile(string section, string key, int default_value, string file)
		{
			string val = _ReadProfile(section, key, file);
			int n;
			if (val == null || !int.TryParse(val, out n)) {
				return default_value;
			}
			return n;
		}

		public static string CsGetProfile(string section, string key, string default_value, string file)
		{
			string val = _ReadProfile(section, key, file);
			return (val == null ? default_value : val);
		}

		public static bool CsGetProfile(string section, string key, bool default_value, string file)
		{
			string val = _ReadProfile(section, key, file);
			if (val == null) {
				return default_value;
			}
			int n;
			if (int.TryParse(val, out n)) {
				return n != 0;
			}
			bool b;
			if (bool.TryParse(val, out b)) {
				return b;
			}
			return default_value;
		}

		public static void CsWriteProfile(string section, string key, int value, string file)
		{
			_WriteProfile(section, key, value.ToString(), file);
		}

		public static void CsWriteProfile(string section, string key, string value, string file)
		{
			_WriteProfile(section, key, value, file);
		}

		public static void CsWriteProfile(string section, string key, bool value, string file)
		{
			_WriteProfile(section, key, (value ? "1" : "0"), file);
		}

		/// <summary>
		/// スピーカーの代わりに、サウンド名を標準エラーに書く
		/// </summary>
		public static void CsBeep(MbSounds sound)
		{
			switch (sound) {
			case MbSounds.MB_ICONEXCLAMATION:
				Console.Error.WriteLine("MB_ICONEXCLAMATION");
				break;
			case MbSounds.MB_ICONINFORMATION:
				Console.Error.WriteLine("MB_ICONINFORMATION");
				break;
			default:
				Console.Error.WriteLine("MB_OK");
				break;
			}
		}

		/// <summary>
		/// キーが押されているか。Mono では修飾キーだけが分かる
		/// </summary>
		public static bool CsGetAsyncKeyState(Keys key)
		{
			Keys mod;
			switch (key) {
			case Keys.ShiftKey:
				mod = Keys.Shift;
				break;
			case Keys.ControlKey:
				mod = Keys.Control;
				break;
			case Keys.Menu:
				mod = Keys.Alt;
				break;
			default:
				return false;
			}
			return (Control.ModifierKeys & mod) != 0;
		}

		/// <summary>
		/// スクリーンセーバー・ディスプレイのスリープはホストのものなので、状態を覚えるだけ
		/// </summary>
		public static ExecutionState CsSetThreadExecutionState(ExecutionState state)
		{
			ExecutionState prev = m_exstate;
			m_exstate = state;
			return prev;
		}

		private static string[] _ReadLines(string file)
		{
			try {
				return File.ReadAllLines(file, m_encoding);
			} catch (IOException) {
				return null;
			} catch (UnauthorizedAccessException) {
				return null;
			}
		}

		private static bool _IsSection(string line, out string name)
		{
			string t = line.Trim();
			if (t.StartsWith("[")) {
				int end = t.IndexOf(']');
				name = (end < 0 ? t.Substring(1) : t.Substring(1, end - 1)).Trim();
				return true;
			}
			name = null;
			return false;
		}

		private static bool _IsKey(string line, out string name, out string value)
		{
			int eq = line.IndexOf('=');
			if (eq < 0 || line.TrimStart().StartsWith(";")) {
				name = null;
				value = null;
				return false;
			}
			name = line.Substring(0, eq).Trim();
			value = line.Substring(eq + 1).Trim();
			return true;
		}

		private static bool _Same(string a, string b)
		{
			return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
		}

		private static string _ReadProfile(string section, string key, string file)
		{
			string[] lines = _ReadLines(file);
			if (lines == null) {
				return null;
			}
			bool insec = false;
			foreach (string line in lines) {
				string name, value;
				if (_IsSection(line, out name)) {
					insec = _Same(name, section);
				}
				else if (insec && _IsKey(line, out name, out value) && _Same(name, key)) {
					return value;
				}
			}
			return null;
		}

		private static void _WriteProfile(string section, string key, string value, string file)
		{
			string[] read = _ReadLines(file);
			List<string> lines = new List<string>(read == null ? new string[0] : read);
			int secline = -1;
			int lastline = -1;
			int keyline = -1;
			for (int i = 0; i < lines.Count; i++) {
				string name, val;
				if (_IsSection(lines[i], out name)) {
					if (secline >= 0) {
						break;
					}
					if (_Same(name, section)) {
						secline = i;
						lastline = i;
					}
				}
				else if (secline >= 0) {
					if (lines[i].Trim().Length > 0) {
						lastline = i;
					}
					if (_IsKey(lines[i], out name, out val) && _Same(name, key)) {
						keyline = i;
						break;
					}
				}
			}
			if (keyline >= 0) {
				string name, val;
				_IsKey(lines[keyline], out name, out val);
				lines[keyline] = name + "=" + value;
			}
			else if (secline >= 0) {
				lines.Insert(lastline + 1, key + "=" + value);
			}
			else {
				lines.Add("[" + section + "]");
				lines.Add(key + "=" + value);
			}
			StringBuilder sb = new StringBuilder();
			foreach (string line in lines) {
				sb.Append(line).Append("\r\n");
			}
			// 別のウィンドウが同時に読み書きしても、古いか新しいプロファイルを丸ごと見るように、
			// プロセスごとの一時ファイルに書いてから一度に置き換える
			string temp = file + "." + System.Diagnostics.Process.GetCurrentProcess().Id;
			try {
				File.WriteAllText(temp, sb.ToString(), m_encoding);
				if (File.Exists(file)) {
					File.Replace(temp, file, null);
				}
				else {
					File.Move(temp, file);
				}
			} catch (IOException) {
			} catch (UnauthorizedAccessException) {
			}
		}
	}
}
