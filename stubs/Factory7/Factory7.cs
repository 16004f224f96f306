// Stand-in for the Factory7 library (the maker's helper library, not to be had):
// replaces its enums Factory7.MbSounds and Factory7.ExecutionState, with Win32's values.
using System;

namespace Factory7
{
	/// <summary>
	/// MessageBeep のサウンド
	/// </summary>
	public enum MbSounds
	{
		MB_OK = 0x00,
		MB_ICONEXCLAMATION = 0x30,
		MB_ICONASTERISK = 0x40,
		MB_ICONINFORMATION = MB_ICONASTERISK,
	}

	/// <summary>
	/// SetThreadExecutionState の ES_ フラグ
	/// </summary>
	[Flags]
	public enum ExecutionState : uint
	{
		kDisplayRequired = 0x00000002,
		kContinuous = 0x80000000,
	}
}
