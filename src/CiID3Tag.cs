/*
 * Reads the 128-byte tag block at the end of an MP3 file into an ID3Tag, decoding its text with
 * code page 932. For an empty name, an unopenable or too-short file, or a block without the tag
 * marker, the tag is returned as reset, with empty strings and genre 0.
 */
using System;
using System.IO;
using System.Text;

namespace Priverix
{
	public struct ID3Tag
	{
		public string SongName;
		public string ArtistName;
		public string AlbumName;
		public string DateText;
		public string Comment;
		public byte Genre;

		public void Reset()
		{
			SongName = "";
			ArtistName = "";
			AlbumName = "";
			DateText = "";
			Comment = "";
			Genre = 0;
		}

		/// <summary>
		/// Joins the names as artist／album－song, or as artist／song when the album is empty; for
		/// artist A, album B and song C the result is A／B－C.
		/// </summary>
		public string Artist_and_Song_Name()
		{
			StringBuilder stb = new StringBuilder();
			stb.Append(ArtistName);
			stb.Append("／");
			if (AlbumName != "") {
				stb.Append(AlbumName);
				stb.Append("－");
			}
			stb.Append(SongName);
			return stb.ToString();
		}
	}

	public class CiID3Tag
	{
		public static ID3Tag GetID3Tag(string mp3fnm)
		{
			ID3Tag tag;
			tag = new ID3Tag();
			tag.Reset();
			if (mp3fnm == null || mp3fnm == "") {
				return tag;
			}

			FileStream fs;
			BinaryReader br;
			try {
				fs = new FileStream(mp3fnm, FileMode.Open, FileAccess.Read);
			} catch {
				return tag;
			}
			br = new BinaryReader(fs);
			try {
				br.BaseStream.Seek(-128, SeekOrigin.End);
				byte[] ID3TAGByte = br.ReadBytes(128);
				if (ID3TAGByte[0] != 0x54 || ID3TAGByte[1] != 0x41 || ID3TAGByte[2] != 0x47) { return tag; }
				string[] splbuf;
				// Fields sit at fixed offsets: title 3, artist 33 and album 63, each 30 bytes;
				// year 93 for 4 bytes; comment 97 for 30 bytes; genre at 127. Each text is cut at
				// its first NUL and trimmed.
				splbuf = Encoding.GetEncoding(932).GetString(ID3TAGByte, 3, 30).Split(new char[] { '\0' }); tag.SongName = splbuf[0].Trim();
				splbuf = Encoding.GetEncoding(932).GetString(ID3TAGByte, 33, 30).Split(new char[] { '\0' }); tag.ArtistName = splbuf[0].Trim();
				splbuf = Encoding.GetEncoding(932).GetString(ID3TAGByte, 63, 30).Split(new char[] { '\0' }); tag.AlbumName = splbuf[0].Trim();
				splbuf = Encoding.GetEncoding(932).GetString(ID3TAGByte, 93, 4).Split(new char[] { '\0' }); tag.DateText = splbuf[0].Trim();
				splbuf = Encoding.GetEncoding(932).GetString(ID3TAGByte, 97, 30).Split(new char[] { '\0' }); tag.Comment = splbuf[0].Trim();
				tag.Genre = ID3TAGByte[127];
			} catch  {
				return tag;
			} finally {
				br.Close();
				fs.Close();
			}
			return tag;
		}
	}
}
