/*
 * Finds a name text in the first track of a Standard MIDI File. The whole file is read into
 * memory, then the first track chunk is walked event by event, with the helpers advancing a shared
 * position through big-endian lengths and variable-length quantities. If the file can't be read,
 * or parsing fails or runs past the buffer, the result is "".
 */
using System;
using System.IO;
using System.Text;

namespace Priverix
{
	public class CiSMFTag
	{
		/// <summary>
		/// Standard MIDI File の最初のトラックにあるシーケンス名/トラック名(メタイベント 0x03)を取得する
		/// </summary>
		/// <returns>名前。無い場合や読めない場合は ""</returns>
		public static string GetSMFTag(string smffnm)
		{
			byte[] buff;
			try {
				buff = File.ReadAllBytes(smffnm);
			} catch {
				return "";
			}
			try {
				// ヘッダチャンク "MThd" の後に最初のトラックチャンク "MTrk" が続く
				if (Encoding.ASCII.GetString(buff, 0, 4) != "MThd") {
					return "";
				}
				// With the usual header length bytes 00 00 00 06, the first track starts at 8 + 6
				// = 14.
				int pos = 8 + _ReadBE32(buff, 4);
				if (Encoding.ASCII.GetString(buff, pos, 4) != "MTrk") {
					return "";
				}
				int end = pos + 8 + _ReadBE32(buff, pos + 4);
				pos += 8;
				int status = 0;
				while (pos < end) {
					_ReadVarLen(buff, ref pos);		// デルタタイム
					// A byte without its high bit set is data under running status, so the
					// previous status byte is reused and pos is not advanced.
					if ((buff[pos] & 0x80) != 0) {
						status = buff[pos++];
					}
					if (status == 0xFF) {
						int type = buff[pos++];
						int len = _ReadVarLen(buff, ref pos);
						if (type == 0x03) {
							return _SplitNul(Encoding.GetEncoding(932).GetString(buff, pos, len));
						}
						if (type == 0x2F) {
							break;		// トラック終端
						}
						pos += len;
					} else if (status == 0xF0 || status == 0xF7) {
						int len = _ReadVarLen(buff, ref pos);
						pos += len;
					} else if ((status & 0xF0) == 0xC0 || (status & 0xF0) == 0xD0) {
						pos += 1;
					} else {
						pos += 2;
					}
				}
			} catch {
			}
			return "";
		}

		private static int _ReadBE32(byte[] buff, int pos)
		{
			return (buff[pos] << 24) | (buff[pos + 1] << 16) | (buff[pos + 2] << 8) | buff[pos + 3];
		}

		private static int _ReadVarLen(byte[] buff, ref int pos)
		{
			int value = 0;
			byte b;
			do {
				b = buff[pos++];
				// Each byte adds seven bits. For example, bytes 0x81 0x00 give 1 and then (1 << 7)
				// | 0 = 128.
				value = (value << 7) | (b & 0x7F);
			} while ((b & 0x80) != 0);
			return value;
		}

		private static string _SplitNul(string s)
		{
			return s.Split(new char[] { '\0' })[0];
		}
	}
}
