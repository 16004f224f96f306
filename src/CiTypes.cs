/*
 * Defines the catalog item kinds, grouped by media into numbered ranges, the panel request codes,
 * and the search-condition flags that the find form combines bitwise.
 */
using System;

namespace Priverix
{
	/// <summary>
	/// カタログ項目の種別
	/// </summary>
	public enum CiTypes
	{
		FF_UNKNOWN		= 0,
		// 画像 (1..10)
		FF_IMAGE_MIN	= 1,
		/// <summary>
		/// FF_IMAGE_MIN and FF_JPG share the value 1, so a switch sees them as one case.
		/// </summary>
		FF_JPG			= 1,
		FF_DIB			= 2,
		FF_TGA			= 3,
		FF_PCD			= 4,
		FF_MAG			= 5,
		FF_Q0			= 6,
		FF_RAW			= 7,
		FF_GIF			= 8,
		FF_PNG			= 9,
		FF_WMF			= 10,
		// 音楽 (50..65)
		FF_AUDIO_MIN	= 50,
		FF_MIDI			= 50,
		FF_WAVE			= 51,
		FF_EXT_SOUND	= 52,
		FF_RAM			= 53,
		FF_ABS			= 54,
		FF_MP3			= 55,
		FF_M3U			= 56,
		FF_WMA			= 57,
		/// <summary>
		/// Values 58 to 64 have no name but still fall inside the audio range that ends at
		/// FF_AUDIO_MAX.
		/// </summary>
		FF_AUDIO_MAX	= 65,
		// 映像 (70..78)
		FF_MOVIE_MIN	= 70,
		FF_EXT_MOVIE	= 70,	// AVI
		FF_MPG			= 71,
		FF_MOV			= 72,
		FF_WMV			= 73,
		FF_WPL			= 74,
		FF_RM			= 75,
		FF_DIVX			= 76,
		FF_MP4			= 77,
		FF_MOVIE_MAX	= 78,
		// カタログ
		FF_CAT			= 100,
	}

	/// <summary>
	/// CPanelBoardからの処理依頼
	/// </summary>
	public enum CpbRequest
	{
		DISPLAY_COMMENT,
		RELOAD_THUMB,
		AUTOGEN_THUMB,
		COPY_ORGFILE,
		COPY_ORGFLNM_TOCLIP,
		COPY_COMMENT_TOCLIP,
		EDIT_ITEM,
		SHOW_INTERNAL,
		SHOW_EXTERNAL,
	}

	/// <summary>
	/// 検索条件
	/// </summary>
	[Flags]
	public enum FindCondition
	{
		FC_COMMENT	= 0x01,
		FC_TITLE	= 0x02,
		FC_ORGFNAME	= 0x04,
		FC_CIGNORE	= 0x08,
		FC_MARKED	= 0x10,
		/// <summary>
		/// FC_DEFAULT is 0x0F: every flag except FC_MARKED.
		/// </summary>
		FC_DEFAULT	= FC_COMMENT | FC_TITLE | FC_ORGFNAME | FC_CIGNORE,
	}
}
