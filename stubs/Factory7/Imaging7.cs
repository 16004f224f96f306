// Stand-in for the Factory7 library (the maker's helper library, not to be had):
// replaces Factory7.Imaging.Imaging7, its solid bitmap and edge enhancement.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Factory7.Imaging
{
	/// <summary>
	/// イメージ処理
	/// </summary>
	public static class Imaging7
	{
		/// <summary>
		/// 指定色で塗りつぶした 32bpp ARGB の Bitmap を作る
		/// </summary>
		public static Bitmap CreateSolidBitmap(int width, int height, Color color)
		{
			Bitmap bmp = new Bitmap(width, height, PixelFormat.Format32bppArgb);
			using (Graphics g = Graphics.FromImage(bmp)) {
				g.Clear(color);
			}
			return bmp;
		}

		/// <summary>
		/// 輪郭を強調する（3x3 のシャープ化。level が大きいほど強い）
		/// </summary>
		public static void EdgeEnhance(Bitmap bmp, int level)
		{
			int w = bmp.Width;
			int h = bmp.Height;
			Rectangle rect = new Rectangle(0, 0, w, h);
			BitmapData bd = bmp.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
			int stride = bd.Stride;
			byte[] src = new byte[stride * h];
			Marshal.Copy(bd.Scan0, src, 0, src.Length);
			byte[] dst = (byte[])src.Clone();
			double amount = level * 0.25;
			for (int y = 0; y < h; y++) {
				int up = (y > 0 ? y - 1 : y) * stride;
				int down = (y < h - 1 ? y + 1 : y) * stride;
				int row = y * stride;
				for (int x = 0; x < w; x++) {
					int left = (x > 0 ? x - 1 : x) * 4;
					int right = (x < w - 1 ? x + 1 : x) * 4;
					int pos = x * 4;
					for (int c = 0; c < 3; c++) {
						int center = src[row + pos + c];
						int lap = 4 * center - src[up + pos + c] - src[down + pos + c]
								- src[row + left + c] - src[row + right + c];
						dst[row + pos + c] = _Clamp(center + amount * lap);
					}
				}
			}
			Marshal.Copy(dst, 0, bd.Scan0, dst.Length);
			bmp.UnlockBits(bd);
		}

		private static byte _Clamp(double v)
		{
			if (v < 0) {
				return 0;
			}
			if (v > 255) {
				return 255;
			}
			return (byte)(v + 0.5);
		}
	}
}
