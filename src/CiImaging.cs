/*
 * Loads image files into standard-format bitmaps, sizes images to fit a client area, and builds
 * 96-pixel thumbnails with size-bounded JPEG buffers. CreateThumbBitmap scales an image onto a
 * solid background. CreateThumbBuffer then encodes it with the shared JPEG encoder m_ici, lowering
 * quality until the bytes fit, and LoadThumbBitmap turns such a buffer back into a bitmap.
 * ThumbBackColorMode is shared static state read on every thumbnail resize.
 */
using System;
using System.IO;

using System.Drawing;
using System.Drawing.Imaging;
using Factory7.Imaging;

namespace Priverix
{
	/// <summary>
	/// 局所メソッドを提供するクラス
	/// </summary>
	public class CiImaging
	{
		/// <summary>
		/// A value of 0 selects the system control colour as the thumbnail background; any other
		/// value selects white.
		/// </summary>
		public static int ThumbBackColorMode = 0;

		/// <summary>
		/// サムネイル用JPEGイメージの作成に使用するJPEGのエンコーダ情報
		/// </summary>
		private static ImageCodecInfo m_ici = _GetEncoderInfo("image/jpeg");

		/// <summary>
		/// MIMEタイプを指定し、エンコーダ情報を取得する
		/// </summary>
		/// <param name="mimeType"></param>
		/// <returns></returns>
		private static ImageCodecInfo _GetEncoderInfo(string mimeType)
		{
			// Returns the first installed encoder whose MIME type matches exactly, or null when
			// none does; it runs once to set m_ici.
			ImageCodecInfo[] encs = ImageCodecInfo.GetImageEncoders();
			foreach (ImageCodecInfo enc in encs) {
				if (enc.MimeType == mimeType) {
					return enc;
				}
			}
			return null;
		}

		/// <summary>
		/// 指定サイズにリサイズして新しい Bitmap を作る
		/// </summary>
		/// <param name="srcbmp">リサイズするイメージ</param>
		/// <param name="new_width">リサイズする幅。</param>
		/// <param name="new_height">リサイズする高さ。</param>
		/// <returns>リサイズ後のイメージ</returns>
		private static Bitmap _ResizeBitmapToThumbSize(Bitmap srcbmp, int new_width, int new_height)
		{
			Color back_color = (ThumbBackColorMode == 0 ? SystemColors.Control : Color.White);
			Bitmap dstbmp = Imaging7.CreateSolidBitmap(new_width, new_height, back_color);
			Graphics g = Graphics.FromImage(dstbmp);
			g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
			g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
			// The source is stretched to the target size over the solid fill, so any transparent
			// source pixels show the chosen background.
			g.DrawImage(srcbmp, 0, 0, new_width, new_height);
			g.Dispose();
			return dstbmp;
		}

		/// <summary>
		/// 画像タイプに従ってイメージを取得する
		/// </summary>
		/// <param name="citype">CiTypes列挙値</param>
		/// <param name="fname">ファイル名（フルパス）</param>
		/// <returns>Bitmapオブジェクト。失敗した場合は null 。</returns>
		public static Bitmap LoadImageFile(CiTypes citype, string fname, out int original_bpp)
		{
			// TGA, RAW and Q0 types go to their own loaders. Every other type is opened by GDI+
			// from a file stream, which is closed before returning. Any failure yields null, and
			// the error text is not passed out.
			Bitmap bmp = null;
			original_bpp = 0;
			string emg;
			if (citype == CiTypes.FF_TGA) {
				bmp = Im7Targa.Load(fname, out emg);
			}
			else if (citype == CiTypes.FF_RAW) {
				bmp = Im7HsiRaw.Load(fname, out emg);
			}
			else if (citype == CiTypes.FF_Q0) {
				bmp = Im7Q0.Load(fname, out emg);
			}
			else {
				FileStream fs;
				try {
					fs = new FileStream(fname, FileMode.Open, FileAccess.Read);
				} catch (Exception exp) {
					emg = exp.Message;
					return null;
				}
				try {
					bmp = new Bitmap(fs);
				} catch (Exception exp2) {
					emg = exp2.Message;
					return null;
				} finally {
					fs.Close();
				}
			}
			if (bmp != null) {
				//■オリジナルのピクセルフォーマットを取得する
				// GDI+ に元からあるイメージのピクセルフォーマットには特別なフォーマットが設定されている可
				// 能性がある。たとえば JPEG は標準的な RGB ではなく 8 ビットのグレイスケールやYCbCr とい
				// うフォーマットであったりする。
				// 描画以外のハンドリングを行うのであれば、PixelFormat.Format32bppARGB と言った様な標準的
				// なフォーマットで再描画しておくのが吉である。
				try {
					// The bit depth is taken before the copy below, because the copy is made in a
					// standard 32-bit format and would report 32 instead of the loaded depth.
					original_bpp = Image.GetPixelFormatSize(bmp.PixelFormat);
					Bitmap srcbmp = bmp;
					// Copying redraws the image into a new bitmap that no longer depends on the
					// closed stream, and the loaded bitmap is then disposed.
					bmp = new Bitmap(srcbmp);
					srcbmp.Dispose();
				} catch (Exception exp3) {
					// Mono の Bitmap(Stream) は読めないデータでも例外にせず、最初の参照で例外になる
					emg = exp3.Message;
					return null;
				}
			}
			return bmp;
		}

		/// <summary>
		/// 画像タイプに従ってイメージを取得する
		/// </summary>
		/// <param name="citype">CiTypes列挙値</param>
		/// <param name="fname">ファイル名（フルパス）</param>
		/// <returns>Bitmapオブジェクト。失敗した場合は null 。</returns>
		public static Bitmap LoadImageFile(CiTypes citype, string fname)
		{
			// Uses the same loading path as the overload above, without reporting the original bit
			// depth.
			Bitmap srcbmp = null;
			string emg;
			if (citype == CiTypes.FF_TGA) {
				srcbmp = Im7Targa.Load(fname, out emg);
			}
			else if (citype == CiTypes.FF_RAW) {
				srcbmp = Im7HsiRaw.Load(fname, out emg);
			}
			else if (citype == CiTypes.FF_Q0) {
				srcbmp = Im7Q0.Load(fname, out emg);
			}
			else {
				FileStream fs;
				try {
					fs = new FileStream(fname, FileMode.Open, FileAccess.Read);
				} catch (Exception exp) {
					emg = exp.Message;
					return null;
				}
				try {
					srcbmp = new Bitmap(fs);
				} catch (Exception exp2) {
					emg = exp2.Message;
					return null;
				} finally {
					fs.Close();
				}
			}
			//■オリジナルのピクセルフォーマットを取得する
			// GDI+ に元からあるイメージのピクセルフォーマットには特別なフォーマットが設定されている可
			// 能性がある。たとえば JPEG は標準的な RGB ではなく 8 ビットのグレイスケールやYCbCr とい
			// うフォーマットであったりする。
			// 描画以外のハンドリングを行うのであれば、PixelFormat.Format32bppARGB と言った様な標準的
			// なフォーマットで再描画しておくのが吉である。
			if (srcbmp != null) {
				try {
					Bitmap loadbmp = srcbmp;
					srcbmp = new Bitmap(loadbmp);
					loadbmp.Dispose();
				} catch (Exception exp3) {
					emg = exp3.Message;
					return null;
				}
			}
			return srcbmp;
		}

		/// <summary>
		/// クライアント領域に収まるようにイメージのリサイズサイズを求める
		/// </summary>
		/// <param name="imsize">イメージのサイズ</param>
		/// <param name="clisize">クライアント領域サイズ</param>
		/// <param name="newsize">リサイズ後のイメージのサイズ</param>
		/// <returns>イメージサイズ > クライアントサイズ … true/イメージサイズ ≦ クライアントサイズ … false</returns>
		public static bool CalcShrinkageSize(Size imsize, Size clisize, out Size newsize)
		{
			//■クライアント領域を使いきるように交差比でスケーリング
			double ratio_x = (double) imsize.Width / (double) clisize.Width;
			double ratio_y = (double) imsize.Height / (double) clisize.Height;
			// Shrinks only when a side exceeds the client area, scaling by the larger ratio. For
			// example, 1600 x 900 into 800 x 600 gives ratios 2.0 and 1.5, so the result is 800 x
			// 450; 1000 x 2000 gives 1.25 and 3.33, so the result is 300 x 600.
			if (ratio_x > 1 || ratio_y > 1) {
				int new_width;
				int new_height;
				if (ratio_y >= ratio_x) {
					new_width = (int) Math.Max(1, (double) imsize.Width / ratio_y);
					new_height = clisize.Height;
				}
				else {
					new_width = clisize.Width;
					new_height = (int) Math.Max(1, (double) imsize.Height / ratio_x);
				}
				newsize = new Size(new_width, new_height);
				return true;
			}
			else {
				// An image that already fits on both sides is returned at its own size with false.
				newsize = imsize;
				return false;
			}
		}

		/// <summary>
		/// 指定されたBitmapオブジェクトからサムネイル用Bitmapを作成するメソッドです。
		/// </summary>
		/// <param name="bmp">サムネール化するBitmapオブジェクトです。</param>
		/// <returns>サムネール化したBitmapオブジェクトA</returns>
		public static Bitmap CreateThumbBitmap(Bitmap bmp)
		{
			// Fits the image into 96 x 96, keeping its aspect ratio with integer division. For
			// example, 400 x 300 becomes 96 x 72 and 300 x 1200 becomes 24 x 96, while 50 x 40
			// stays as is. A 1000 x 5 strip gets height 1 rather than 0.
			int thumb_width = 96;
			int thumb_height = 96;
			//■縮小規模を決める
			if (bmp.Width <= thumb_width && bmp.Height <= thumb_height) {
				//サムネイルサイズより、もともと小さい。
				thumb_width = bmp.Width;
				thumb_height = bmp.Height;
			}
			else if (bmp.Width >= bmp.Height) {
				//横長のイメージ
				thumb_height = Math.Max((thumb_width * bmp.Height) / bmp.Width, 1);
			}
			else {
				//縦長のイメージ
				thumb_width = Math.Max((thumb_height * bmp.Width) / bmp.Height, 1);
			}
			Bitmap thumbbmp = _ResizeBitmapToThumbSize(bmp, thumb_width, thumb_height);
			Imaging7.EdgeEnhance(thumbbmp, 1);
			return thumbbmp;
		}

		/// <summary>
		/// サムネール用ワークバッファのJPEGを復号したBitmapを作成するメソッドです。
		/// 復号したイメージを写すので、返すBitmapはストリームもバッファも必要としません。
		/// </summary>
		/// <param name="thumb_buff">サムネール用ワークバッファ</param>
		/// <returns>サムネール化したBitmapオブジェクト</returns>
		public static Bitmap LoadThumbBitmap(byte[] thumb_buff)
		{
			MemoryStream ms = new MemoryStream(thumb_buff);
			Bitmap bmp = new Bitmap(ms);
			// The copy no longer needs the memory stream, so the stream can be closed and the
			// decoded bitmap disposed.
			Bitmap thumbbmp = new Bitmap(bmp);
			bmp.Dispose();
			ms.Close();
			return thumbbmp;
		}

		/// <summary>
		/// Bitmapのサムネールオブジェクトからサムネール用ワークバッファを作成するメソッドです。
		/// </summary>
		/// <param name="bmp">ワークバッファの作成元になるBitmapオブジェクト</param>
		/// <param name="image_maxbyte">ワークバッファの最大値</param>
		/// <returns>作成したワークバッファ。作成に失敗したとき、null を返します。</returns>
		public static byte[] CreateThumbBuffer(Bitmap bmp, int image_maxbyte)
		{
			EncoderParameters ep = new EncoderParameters(1);
			MemoryStream ms;
			// Tries qualities 95, 90 and so on down to 5, returning the first encoding no longer
			// than image_maxbyte. For example, with a 7168-byte limit, a 9000-byte result at 95
			// leads to a retry at 90.
			for (int quality = 95; ; quality -= 5) {
				EncoderParameter ep_quality = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long) quality);
				ep.Param[0] = ep_quality;
				ms = new MemoryStream();
				try {
					bmp.Save(ms, m_ici, ep);
					if ((int) ms.Length <= image_maxbyte) {
						byte[] thumb_ba = ms.ToArray();
						ms.Close();
						return thumb_ba;
					}
					else {
						ms.Close();
						// Quality 5 is the last attempt; if even that is too large, null is
						// returned.
						if (quality <= 5) {
							//■定量を満たせないが、それでも作成したい
							return null;
						}
					}
				} catch {
					// Any exception while encoding also gives null.
					return null;
				}
			}
		}
	}
}
