/*
 * Builds small media and catalogue files on disk for the tests, each method returning the path it
 * wrote. Image draws with System.Drawing, and Catalogue runs the program's own CiData writer. The
 * binary builders assemble bytes in memory: Bytes returns what a filler wrote to a fresh
 * BinaryWriter, and Chunk prefixes such an array with a four-letter id and its length. Nested RIFF
 * chunks are therefore built inside out, with each size known before it is written.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;

namespace Priverix.Tests
{
	/// <summary>
	/// Test files: images, sound, video and catalogues made on the spot.
	/// </summary>
	static class Make
	{
		public static string Image(string dir, string name, int width, int height)
		{
			string path = Path.Combine(dir, name);
			using (Bitmap bmp = new Bitmap(width, height)) {
				using (Graphics g = Graphics.FromImage(bmp)) {
					g.Clear(Color.SteelBlue);
					g.FillEllipse(Brushes.Orange, 0, 0, width / 2, height / 2);
				}
				// JPEG is the fallback for any extension not listed, and ToLower lets .PNG or .Png
				// still select PNG.
				ImageFormat format = ImageFormat.Jpeg;
				switch (Path.GetExtension(name).ToLower()) {
					case ".png": format = ImageFormat.Png; break;
					case ".bmp": format = ImageFormat.Bmp; break;
					case ".gif": format = ImageFormat.Gif; break;
				}
				bmp.Save(path, format);
			}
			return path;
		}

		public static string[] Images(string dir, int count)
		{
			string[] names = new string[count];
			for (int i = 0; i < count; i++) {
				// Width 40 + i gives each file its own size, so img00.png is 40x30 and img02.png
				// is 42x30. The array holds full paths, as Image returns them.
				names[i] = Image(dir, string.Format("img{0:00}.png", i), 40 + i, 30);
			}
			return names;
		}

		/// <summary>A catalogue file naming the given files, written by the program's own CiData.</summary>
		public static string Catalogue(string path, params string[] files)
		{
			CiData data = new CiData();
			foreach (string f in files) {
				data.AddCiItem(new CiItem(f));
			}
			// WriteCMN reports failure as a nonzero int, which Assert0 turns into an exception so
			// a failed catalogue write stops the test at once.
			Assert0(data.WriteCMN(path));
			return path;
		}

		/// <summary>PCM 8 kHz, 8 bit, mono: 8 bytes a millisecond.</summary>
		public static string Wav(string dir, string name, int msec)
		{
			string path = Path.Combine(dir, name);
			// At 8 bytes a millisecond, 500 ms gives 4000 data bytes. Each byte is 0x80, the
			// middle value of unsigned 8-bit samples, so the sound is silent.
			int n = 8 * msec;
			File.WriteAllBytes(path, Bytes(w => {
				Chunk(w, "RIFF", Bytes(x => {
					x.Write(Encoding.ASCII.GetBytes("WAVE"));
					Chunk(x, "fmt ", Bytes(y => { y.Write((short)1); y.Write((short)1); y.Write(8000); y.Write(8000); y.Write((short)1); y.Write((short)8); }));
					Chunk(x, "data", Enumerable.Repeat((byte)0x80, n).ToArray());
				}));
			}));
			return path;
		}

		/// <summary>MPEG-1 layer III frames at 128 kbps, 44.1 kHz (26 ms each), silent, with an ID3v1 tag.</summary>
		public static string Mp3(string dir, string name, int frames, string artist, string song)
		{
			string path = Path.Combine(dir, name);
			byte[] tag = new byte[128];
			Encoding.ASCII.GetBytes("TAG").CopyTo(tag, 0);
			// The song goes in at offset 3 and the artist at offset 33, the ID3v1 title and artist
			// slots of 30 bytes each. The zeroed array leaves every other field empty.
			Encoding.GetEncoding(932).GetBytes(song).CopyTo(tag, 3);
			Encoding.GetEncoding(932).GetBytes(artist).CopyTo(tag, 33);
			// Each frame is 417 bytes: its 4 header bytes and 413 zeros. The 128-byte tag follows
			// the last frame, at the end of the file where ID3v1 puts it.
			File.WriteAllBytes(path, Bytes(w => {
				for (int i = 0; i < frames; i++) {
					w.Write(new byte[] { 0xFF, 0xFB, 0x90, 0x00 });
					w.Write(new byte[413]);
				}
				w.Write(tag);
			}));
			return path;
		}

		/// <summary>A standard MIDI file of one note whose track is named in code page 932: 96 ticks a quarter, 48 ticks at 120 BPM, then 48 at 60 BPM (0.75 s).</summary>
		public static string Midi(string dir, string name, string track)
		{
			byte[] title = Encoding.GetEncoding(932).GetBytes(track);
			// The title's length and later the whole track's length are each written as a single
			// byte, so only short names make a valid file; a 2-byte title gives a 25-byte track.
			List<byte> trk = new List<byte> { 0x00, 0xFF, 0x03, (byte)title.Length };
			trk.AddRange(title);
			trk.AddRange(new byte[] { 0x00, 0x90, 0x3C, 0x40, 0x30, 0xFF, 0x51, 0x03, 0x0F, 0x42, 0x40, 0x30, 0x80, 0x3C, 0x40, 0x00, 0xFF, 0x2F, 0x00 });
			List<byte> smf = new List<byte>();
			smf.AddRange(Encoding.ASCII.GetBytes("MThd"));
			smf.AddRange(new byte[] { 0, 0, 0, 6, 0, 0, 0, 1, 0, 96 });
			smf.AddRange(Encoding.ASCII.GetBytes("MTrk"));
			smf.AddRange(new byte[] { 0, 0, 0, (byte)trk.Count });
			smf.AddRange(trk);
			string path = Path.Combine(dir, name);
			File.WriteAllBytes(path, smf.ToArray());
			return path;
		}

		/// <summary>An AVI header only: one MJPG stream, 10 frames a second, no frame data.</summary>
		public static string Avi(string dir, string name, int frames, int width, int height)
		{
			string path = Path.Combine(dir, name);
			byte[] avih = Bytes(w => { w.Write(100000); w.Write(new byte[12]); w.Write(frames); w.Write(0); w.Write(1); w.Write(0); w.Write(width); w.Write(height); w.Write(new byte[16]); });
			byte[] strh = Bytes(w => { w.Write(Encoding.ASCII.GetBytes("vidsMJPG")); w.Write(new byte[12]); w.Write(1); w.Write(10); w.Write(0); w.Write(frames); w.Write(new byte[20]); });
			byte[] strf = Bytes(w => { w.Write(40); w.Write(width); w.Write(height); w.Write((short)1); w.Write((short)24); w.Write(Encoding.ASCII.GetBytes("MJPG")); w.Write(new byte[20]); });
			File.WriteAllBytes(path, Bytes(w => Chunk(w, "RIFF", Bytes(x => {
				x.Write(Encoding.ASCII.GetBytes("AVI "));
				Chunk(x, "LIST", Bytes(y => {
					y.Write(Encoding.ASCII.GetBytes("hdrl"));
					Chunk(y, "avih", avih);
					Chunk(y, "LIST", Bytes(z => { z.Write(Encoding.ASCII.GetBytes("strl")); Chunk(z, "strh", strh); Chunk(z, "strf", strf); }));
				}));
				Chunk(x, "LIST", Encoding.ASCII.GetBytes("movi"));
			}))));
			return path;
		}

		/// <summary>
		/// Writes a RIFF-style chunk: four ASCII id bytes, the data length as a little-endian
		/// 32-bit int, then the data itself.
		/// </summary>
		static void Chunk(BinaryWriter w, string id, byte[] data)
		{
			w.Write(Encoding.ASCII.GetBytes(id));
			w.Write(data.Length);
			w.Write(data);
		}

		static byte[] Bytes(Action<BinaryWriter> fill)
		{
			MemoryStream ms = new MemoryStream();
			BinaryWriter w = new BinaryWriter(ms);
			fill(w);
			w.Flush();
			return ms.ToArray();
		}

		static void Assert0(int result)
		{
			if (result != 0) {
				throw new InvalidOperationException("WriteCMN failed");
			}
		}
	}
}
