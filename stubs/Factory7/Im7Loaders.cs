// Stand-in for the Factory7 library (the maker's helper library, not to be had):
// replaces Factory7.Imaging.Im7Targa (TGA through the NuGet package Pfim), Im7HsiRaw
// (HSI raw) and Im7Q0 (Q0 has no served package or spec, so it is not supported here).
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Factory7.Imaging
{
	/// <summary>
	/// TGA の読み込み
	/// </summary>
	public static class Im7Targa
	{
		private const int kHeaderSize = 18;

		public static Bitmap Load(string file, out string errmsg)
		{
			try {
				// Pfim 0.9.1 mis-decodes some RLE images (top-left origin, 16 bpp runs), so RLE is
				// unpacked here and Pfim gets the uncompressed image.
				byte[] data = File.ReadAllBytes(file);
				if (data.Length >= kHeaderSize && data[2] >= 9 && data[2] <= 11) {
					data = _UnpackRle(data);
				}
				using (Pfim.IImage img = Pfim.Pfim.FromStream(new MemoryStream(data))) {
					Bitmap bmp = _ToBitmap(img);
					errmsg = "";
					return bmp;
				}
			} catch (Exception exp) {
				errmsg = exp.Message;
				return null;
			}
		}

		private static byte[] _UnpackRle(byte[] data)
		{
			int width = data[12] | (data[13] << 8);
			int height = data[14] | (data[15] << 8);
			int pixbytes = (data[16] + 7) / 8;
			int src = kHeaderSize + data[0];
			if (data[1] != 0) {
				src += (data[5] | (data[6] << 8)) * ((data[7] + 7) / 8);
			}
			byte[] dst = new byte[src + width * height * pixbytes];
			Array.Copy(data, dst, src);
			dst[2] -= 8;
			int pos = src;
			while (pos < dst.Length) {
				bool run = (data[src] & 0x80) != 0;
				int count = (data[src] & 0x7F) + 1;
				src++;
				for (int i = 0; i < count && pos < dst.Length; i++) {
					Array.Copy(data, src, dst, pos, pixbytes);
					pos += pixbytes;
					if (!run) {
						src += pixbytes;
					}
				}
				if (run) {
					src += pixbytes;
				}
			}
			return dst;
		}

		private static Bitmap _ToBitmap(Pfim.IImage img)
		{
			// Pfim 0.9.1 keeps the index stride in Stride after applying a colour map; the data
			// always holds Height equal rows, top down.
			int stride = img.DataLen / img.Height;
			PixelFormat pf;
			switch (img.Format) {
			case Pfim.ImageFormat.Rgb8:
				pf = PixelFormat.Format8bppIndexed;
				break;
			case Pfim.ImageFormat.Rgb24:
				pf = PixelFormat.Format24bppRgb;
				break;
			case Pfim.ImageFormat.Rgba32:
				pf = PixelFormat.Format32bppArgb;
				break;
			default:
				return _R5g5b5ToBitmap(img, stride);
			}
			Bitmap bmp = new Bitmap(img.Width, img.Height, pf);
			if (pf == PixelFormat.Format8bppIndexed) {
				ColorPalette pal = bmp.Palette;
				for (int i = 0; i < 256; i++) {
					pal.Entries[i] = Color.FromArgb(i, i, i);
				}
				bmp.Palette = pal;
			}
			int rowbytes = img.Width * Image.GetPixelFormatSize(pf) / 8;
			BitmapData bd = bmp.LockBits(new Rectangle(0, 0, img.Width, img.Height), ImageLockMode.WriteOnly, pf);
			for (int y = 0; y < img.Height; y++) {
				Marshal.Copy(img.Data, y * stride, bd.Scan0 + y * bd.Stride, rowbytes);
			}
			bmp.UnlockBits(bd);
			return bmp;
		}

		/// <summary>
		/// libgdiplus は 16bpp の Bitmap を扱えないので 32bpp ARGB にする
		/// </summary>
		private static Bitmap _R5g5b5ToBitmap(Pfim.IImage img, int stride)
		{
			Bitmap bmp = new Bitmap(img.Width, img.Height, PixelFormat.Format32bppArgb);
			BitmapData bd = bmp.LockBits(new Rectangle(0, 0, img.Width, img.Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
			int[] row = new int[img.Width];
			for (int y = 0; y < img.Height; y++) {
				for (int x = 0; x < img.Width; x++) {
					int p = y * stride + x * 2;
					int v = img.Data[p] | (img.Data[p + 1] << 8);
					row[x] = Color.FromArgb(_Scale(v >> 10), _Scale(v >> 5), _Scale(v)).ToArgb();
				}
				Marshal.Copy(row, 0, bd.Scan0 + y * bd.Stride, row.Length);
			}
			bmp.UnlockBits(bd);
			return bmp;
		}

		private static int _Scale(int v)
		{
			return (v & 0x1F) * 255 / 31;
		}
	}

	/// <summary>
	/// HSI raw の読み込み
	/// </summary>
	public static class Im7HsiRaw
	{
		private const int kHeaderSize = 32;

		public static Bitmap Load(string file, out string errmsg)
		{
			byte[] data;
			try {
				data = File.ReadAllBytes(file);
			} catch (Exception exp) {
				errmsg = exp.Message;
				return null;
			}
			if (data.Length < kHeaderSize || System.Text.Encoding.ASCII.GetString(data, 0, 6) != "mhwanh") {
				errmsg = "HSI raw のヘッダーではありません: " + file;
				return null;
			}
			int width = _Word(data, 8);
			int height = _Word(data, 10);
			int palsize = _Word(data, 12);
			int pixbytes = (palsize == 0 ? 3 : 1);
			if (width == 0 || height == 0 || data.Length < kHeaderSize + palsize * 3 + width * height * pixbytes) {
				errmsg = "HSI raw のデータが不正です: " + file;
				return null;
			}
			Bitmap bmp = (palsize == 0 ? _LoadRgb(data, width, height) : _LoadPalette(data, width, height, palsize));
			errmsg = "";
			return bmp;
		}

		private static int _Word(byte[] data, int pos)
		{
			return (data[pos] << 8) | data[pos + 1];
		}

		private static Bitmap _LoadRgb(byte[] data, int width, int height)
		{
			Bitmap bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb);
			BitmapData bd = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
			byte[] row = new byte[width * 3];
			for (int y = 0; y < height; y++) {
				int p = kHeaderSize + y * width * 3;
				for (int x = 0; x < width * 3; x += 3) {
					row[x] = data[p + x + 2];
					row[x + 1] = data[p + x + 1];
					row[x + 2] = data[p + x];
				}
				Marshal.Copy(row, 0, bd.Scan0 + y * bd.Stride, row.Length);
			}
			bmp.UnlockBits(bd);
			return bmp;
		}

		private static Bitmap _LoadPalette(byte[] data, int width, int height, int palsize)
		{
			Bitmap bmp = new Bitmap(width, height, PixelFormat.Format8bppIndexed);
			ColorPalette pal = bmp.Palette;
			for (int i = 0; i < Math.Min(palsize, pal.Entries.Length); i++) {
				int p = kHeaderSize + i * 3;
				pal.Entries[i] = Color.FromArgb(data[p], data[p + 1], data[p + 2]);
			}
			bmp.Palette = pal;
			BitmapData bd = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
			int top = kHeaderSize + palsize * 3;
			for (int y = 0; y < height; y++) {
				Marshal.Copy(data, top + y * width, bd.Scan0 + y * bd.Stride, width);
			}
			bmp.UnlockBits(bd);
			return bmp;
		}
	}

	/// <summary>
	/// Q0 の読み込み（このスタンドインでは非対応）
	/// </summary>
	public static class Im7Q0
	{
		public static Bitmap Load(string file, out string errmsg)
		{
			errmsg = "Q0 形式の画像は、このスタンドイン（Factory7 の代用）では読み込めません: " + file;
			return null;
		}
	}
}
