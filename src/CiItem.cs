/*
 * Represents one catalog entry: the source file name, title, comment, original image size and bit
 * depth, slide marks, and a JPEG thumbnail held both as bytes and as a Bitmap. GetByteData and
 * SetByteData convert the entry to and from a fixed-length record using identical offsets.
 * SetByteDataLight reads the same record while skipping the thumbnail and size fields. The
 * path-taking constructor loads image files through CiImaging to fill the size fields and build
 * the thumbnail, and UpdateThumbnail replaces the thumbnail from a given bitmap.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;

namespace Priverix
{
	/// <summary>
	/// カタログアイテムです。
	/// </summary>
	public class CiItem
	{
		/// <summary>
		/// Width in bytes of the filename slot in the record. MAX_COMMENTLEN is the comment slot
		/// width and also the byte limit CutComment enforces.
		/// </summary>
		private const int MAX_FNAMELEN = 256;
		internal const int MAX_COMMENTLEN = 246;

		/// <summary>
		/// カタログアイテム構造体
		/// </summary>
		public CiTypes CiType;
		public string OriginalFilename;
		public string Title;
		public string Comment;
		public short OriginalWidth;
		public short OriginalHeight;
		public short OriginalBpp;

		/// <summary>
		/// サムネイル関連
		/// </summary>
		private const int MAX_THUMBLEN = 7168;	// JPEGで最大サイズ
		/// <summary>
		/// Number of meaningful bytes at the start of ThumbBuff; bytes past this count are not part
		/// of the JPEG and are not copied into a record.
		/// </summary>
		public uint ThumbLeng;					// アクティブバッファの長さ
		public byte[] ThumbBuff = new byte[MAX_THUMBLEN];
														// サムネール保持バッファ

		public ushort SavedIndex;						// カタログファイルに保存されていたアイテムのindex値

		public short[] SlideMark = new short[3];			// Index=0:位置コード、1:カーソルコード、2:スライドカーソルまでの距離 (Ver4.03~)
		public int SortWorkNo;							// ソートされたカタログのアイテム用ワーク番号

		public Bitmap ThumbBitmap = null;

		//============================================================
		// Data access method
		//============================================================
		public byte[] GetByteData()
		{
			// The fields occupy 7698 bytes from offset 0, including the fixed 7168-byte thumbnail
			// slot. Every offset here must match SetByteData and SetByteDataLight.
			byte[] bytes = new byte[CiData.LEN_CIITEM];
			Array.Clear(bytes, 0, bytes.Length);

			byte[] bblk;
			int pos = 0;
			// レコードの長さ（2バイト）
			bblk = BitConverter.GetBytes((short) CiData.LEN_CIITEM);
			// After this length prefix, the filename is encoded with code page 932 into the
			// 256-byte slot. The zeroed tail of the slot lets the reader stop at the first NUL.
			Buffer.BlockCopy(bblk, 0, bytes, pos, bblk.Length); pos += 2;
			// ファイル名（MAX_FNAMELEN）
			Encoding.GetEncoding(932).GetBytes(OriginalFilename, 0, OriginalFilename.Length, bytes, pos); pos += MAX_FNAMELEN;
			// サムネイル長（４バイト）
			bblk = BitConverter.GetBytes(ThumbLeng);
			Buffer.BlockCopy(bblk, 0, bytes, pos, bblk.Length); pos += 4;
			// 未使用２（４バイト）
			bblk = BitConverter.GetBytes(0);
			Buffer.BlockCopy(bblk, 0, bytes, pos, bblk.Length); pos += 4;
			// 位置ｺｰﾄﾞ［Left:8, Centre:4, Right:0, Fit:1, (rsv:2(新)), (NoSort:4(新)), Free:0x8000, ON:0x0001］
			bblk = BitConverter.GetBytes(SlideMark[0]);
			Buffer.BlockCopy(bblk, 0, bytes, pos, bblk.Length); pos += 2;
			// 未使用３（２バイト）
			pos += 2;
			// 未使用４（２バイト）
			pos += 2;
			// 写真イメージ幅（２バイト）
			bblk = BitConverter.GetBytes(OriginalWidth);
			Buffer.BlockCopy(bblk, 0, bytes, pos, bblk.Length); pos += 2;
			// 写真イメージ高さ（２バイト）
			bblk = BitConverter.GetBytes(OriginalHeight);
			Buffer.BlockCopy(bblk, 0, bytes, pos, bblk.Length); pos += 2;
			// 写真イメージbpp（２バイト）
			bblk = BitConverter.GetBytes(OriginalBpp);
			Buffer.BlockCopy(bblk, 0, bytes, pos, bblk.Length); pos += 2;
			// サムネイルJPEGイメージ（MAX_THUMBLEN）
			if (ThumbLeng > 0) {
				// Only the active thumbnail bytes are copied, but the offset still advances by the
				// whole slot so later fields stay at fixed positions.
				Buffer.BlockCopy(ThumbBuff, 0, bytes, pos, (int) ThumbLeng);
			}
			pos += MAX_THUMBLEN;
			// コメント（MAX_COMMENTLEN）
			string comment = CutComment(Comment);
			// CutComment keeps the encoded comment within the 246-byte slot without splitting a
			// character.
			Encoding.GetEncoding(932).GetBytes(comment, 0, comment.Length, bytes, pos); pos += MAX_COMMENTLEN;
			// カタログファイルに保存されていたインデックス値
			bblk = BitConverter.GetBytes(SavedIndex);
			Buffer.BlockCopy(bblk, 0, bytes, pos, bblk.Length); pos += 2;
			// カーソルコード（２バイト）
			bblk = BitConverter.GetBytes(SlideMark[1]);
			Buffer.BlockCopy(bblk, 0, bytes, pos, bblk.Length); pos += 2;
			// スライドカーソルまでの距離（２バイト）
			bblk = BitConverter.GetBytes(SlideMark[2]);
			Buffer.BlockCopy(bblk, 0, bytes, pos, bblk.Length); pos += 2;

			return bytes;
		}

		/// <summary>
		/// Returns false for a block of the wrong length before touching any field. Offsets follow
		/// GetByteData, and the thumbnail bytes are copied and decoded into ThumbBitmap when
		/// ThumbLeng is above 0.
		/// </summary>
		public bool SetByteData(byte[] buffer)
		{
			if (buffer.Length != CiData.LEN_CIITEM) {
				return false;
			}

			int pos = 2;

			string rawbuffer = Encoding.GetEncoding(932).GetString(buffer, pos, MAX_FNAMELEN);
			string[] split_rawbuffer = rawbuffer.Split(new char[] { '\0' });
			OriginalFilename = split_rawbuffer[0];
			Title = Path.GetFileName(OriginalFilename);
			CiType = CiData.IsCiType(this.OriginalFilename);
			pos += MAX_FNAMELEN;
			ThumbLeng = (uint) BitConverter.ToInt32(buffer, pos); pos += 4;
			// A thumbnail length over the slot size clears ThumbLeng and fails, but the filename,
			// title and type set above keep their new values.
			if (ThumbLeng > MAX_THUMBLEN || ThumbLeng > (uint) ThumbBuff.Length) {
				ThumbLeng = 0;
				return false;
			}
			pos += 4;//nounsable2
			SlideMark[0] = BitConverter.ToInt16(buffer, pos); pos += 2;
			pos += 2;//nounsable3
			pos += 2;//nounsable4
			OriginalWidth = BitConverter.ToInt16(buffer, pos); pos += 2;
			OriginalHeight = BitConverter.ToInt16(buffer, pos); pos += 2;
			OriginalBpp = BitConverter.ToInt16(buffer, pos); pos += 2;
			if (ThumbLeng > 0) {
				Buffer.BlockCopy(buffer, pos, ThumbBuff, 0, (int) ThumbLeng);
				ThumbBitmap = CiImaging.LoadThumbBitmap(ThumbBuff);
			}
			pos += MAX_THUMBLEN;
			string rawbuffer2 = Encoding.GetEncoding(932).GetString(buffer, pos, MAX_COMMENTLEN);
			string[] split_rawbuffer2 = rawbuffer2.Split(new char[] { '\0' });
			Comment = split_rawbuffer2[0];
			pos += MAX_COMMENTLEN;
			SavedIndex = (ushort) BitConverter.ToInt16(buffer, pos); pos += 2;
			SlideMark[1] = BitConverter.ToInt16(buffer, pos); pos += 2;
			SlideMark[2] = BitConverter.ToInt16(buffer, pos); pos += 2;

			return true;
		}

		/// <summary>
		/// Reads the same record as SetByteData but takes only the filename, title, type, comment
		/// and slide marks. Size fields, ThumbLeng, ThumbBuff, ThumbBitmap and SavedIndex keep
		/// whatever they held, and no JPEG is decoded.
		/// </summary>
		internal bool SetByteDataLight(byte[] buffer)
		{
			if (buffer.Length != CiData.LEN_CIITEM) {
				return false;
			}

			int pos = 2;

			string rawbuffer = Encoding.GetEncoding(932).GetString(buffer, pos, MAX_FNAMELEN);
			string[] split_rawbuffer = rawbuffer.Split(new char[] { '\0' });
			OriginalFilename = split_rawbuffer[0];
			Title = Path.GetFileName(OriginalFilename);
			CiType = CiData.IsCiType(OriginalFilename);
			pos += MAX_FNAMELEN;
			pos += 4;
			pos += 4;//nounsable2
			SlideMark[0] = BitConverter.ToInt16(buffer, pos); pos += 2;
			pos += 2;//nounsable3
			pos += 2;//nounsable4
			pos += 2;
			pos += 2;
			pos += 2;
			pos += MAX_THUMBLEN;
			string rawbuffer2 = Encoding.GetEncoding(932).GetString(buffer, pos, MAX_COMMENTLEN);
			string[] split_rawbuffer2 = rawbuffer2.Split(new char[] { '\0' });
			Comment = split_rawbuffer2[0];
			pos += MAX_COMMENTLEN;
			pos += 2;
			SlideMark[1] = BitConverter.ToInt16(buffer, pos); pos += 2;
			SlideMark[2] = BitConverter.ToInt16(buffer, pos); pos += 2;

			return true;
		}
		/// <summary>
		/// コメントを MAX_COMMENTLEN バイト（コードページ932）に収める。文字の途中では切らない
		/// </summary>
		internal static string CutComment(string s)
		{
			Encoding enc = Encoding.GetEncoding(932);
			int bytes = 0;
			int i = 0;
			while (i < s.Length) {
				// A surrogate pair is measured as one unit so it is never split. If every
				// character encodes to 2 bytes, 123 characters fit exactly, and the 124th,
				// reaching 248 bytes, ends the loop.
				int n = (char.IsHighSurrogate(s[i]) && i + 1 < s.Length) ? 2 : 1;
				bytes += enc.GetByteCount(s.ToCharArray(i, n));
				if (bytes > MAX_COMMENTLEN) {
					break;
				}
				i += n;
			}
			return s.Substring(0, i);
		}

		public bool UpdateThumbnail(Bitmap bmp)
		{
			// On success the new thumbnail replaces ThumbBuff, ThumbLeng and ThumbBitmap together;
			// on failure all three are left as they were.
			if (bmp == null)
				return false;
			Bitmap bmpThumb = CiImaging.CreateThumbBitmap(bmp);
			if (bmpThumb == null)
				return false;
			byte[] thumb_ba = CiImaging.CreateThumbBuffer(bmpThumb, MAX_THUMBLEN);
			if (thumb_ba != null) {
				// Clearing first makes the bytes past the new, possibly shorter JPEG zero instead
				// of leftovers from the previous thumbnail.
				Array.Clear(ThumbBuff, 0, ThumbBuff.Length);
				thumb_ba.CopyTo(ThumbBuff, 0);
				ThumbLeng = (uint) thumb_ba.Length;
				ThumbBitmap = bmpThumb;
				return true;
			}
			// The new thumbnail is disposed only when encoding failed; on success it is kept as
			// ThumbBitmap.
			bmpThumb.Dispose();
			return false;
		}

		//============================================================
		// Constructor Method
		//============================================================
		public CiItem()
		{
			CiType = CiTypes.FF_UNKNOWN;

			OriginalFilename = "";
			Title = "";
			Comment = "";
			OriginalWidth = 0;
			OriginalHeight = 0;
			OriginalBpp = 0;

			for (int i = 0; i < SlideMark.Length; i++) {
				SlideMark[i] = 0;
			}
			ThumbLeng = 0;
			SavedIndex = 0;
			SortWorkNo = 0;
			ThumbBitmap = null;
		}

		public CiItem(string originalfnm)
		{
			CiType = CiData.IsCiType(originalfnm);
			OriginalFilename = originalfnm;
			Title = Path.GetFileName(originalfnm);
			Comment = "";
			OriginalWidth = 0;
			OriginalHeight = 0;
			OriginalBpp = 0;
			ThumbLeng = 0;

			for (int i = 0; i < SlideMark.Length; i++) {
				SlideMark[i] = 0;
			}
			SavedIndex = 0;
			SortWorkNo = 0;
			ThumbBitmap = null;

			// Only image types are loaded. Other types keep zero size fields and an empty
			// thumbnail, as do images that fail to load. The width and height are cast to short.
			// If the JPEG does not fit, ThumbBitmap is still set but ThumbLeng stays 0.
			if (CiData.IsImageCiType(CiType)) {
				int original_bpp;
				Bitmap srcbmp = CiImaging.LoadImageFile(CiType, originalfnm, out original_bpp);
				if (srcbmp != null) {
					OriginalWidth = (short) srcbmp.Width;
					OriginalHeight = (short) srcbmp.Height;
					OriginalBpp = (short) original_bpp;
					ThumbBitmap = CiImaging.CreateThumbBitmap(srcbmp);
					byte[] thumb_ba = CiImaging.CreateThumbBuffer(ThumbBitmap, MAX_THUMBLEN);
					if (thumb_ba != null) {
						Array.Clear(ThumbBuff, 0, ThumbBuff.Length);
						thumb_ba.CopyTo(ThumbBuff, 0);
						ThumbLeng = (uint) thumb_ba.Length;
					}
					srcbmp.Dispose();
				}
			}
		}
	}
}
