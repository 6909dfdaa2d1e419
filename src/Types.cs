using System;
using System.Runtime.InteropServices;

namespace Calleno.Condition
{
	/// <summary>
	/// Class of an alarm, as the controller numbers it in its alarm records.
	/// </summary>
	public enum EAlarmClassID
	{
	}
}

namespace Calleno.OpenCNC
{
	/// <summary>
	/// Called by the kernel for every event it advises (NcAdvise).
	/// </summary>
	public delegate void RawCncEventHandler(IntPtr objLink, int EventID, int dwParam);

	public delegate void CheckedRegisterEventHandler(RegisterValueChangeArgs e);

	/// <summary>
	/// Stores that OcApi.CncSaveStringExt and CncLoadStringExt number 0, 1 and 2.
	/// </summary>
	public enum eOperateSrc
	{
		OPERATE_REGISTRY = 0,
		OPERATE_MACRO = 1,
		OPERATE_KERNEL = 2
	}

	/// <summary>
	/// The variant types that JMarshal reads and writes.
	/// </summary>
	internal enum VARENUM
	{
		VT_EMPTY = 0,
		VT_I4 = 3,
		VT_R8 = 5,
		VT_BSTR = 8
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct SYSTEMTIME
	{
		public short wYear;
		public short wMonth;
		public short wDayOfWeek;
		public short wDay;
		public short wHour;
		public short wMinute;
		public short wSecond;
		public short wMilliseconds;
	}

	/// <summary>
	/// One PLC timer: 12 bytes, as the kernel's timer table lays it out.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct TPlcTimer
	{
		public short State;
		public short Type;
		public int Setting;
		public int Elapse;
	}

	/// <summary>
	/// One PLC counter, laid out as a timer with Count in the last int.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct TPlcCounter
	{
		public short State;
		public short Type;
		public int Setting;
		public int Count;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct TPlcCapacity
	{
		public int IBits;
		public int OBits;
		public int CBits;
		public int SBits;
		public int ABits;
		public int RRegister;
		public int Timer;
		public int Counter;
	}

	public struct TToolOffset
	{
		public short ToolNose;
		public double RadiusGeometry;
		public double RadiusWear;
		public double LengthGeometry;
		public double LengthWear;
		public double ToolAngle;
	}

	public struct TMyFileInfo
	{
		public UInt32 dwFileAttributes;
		public System.Runtime.InteropServices.ComTypes.FILETIME ftLastWriteTime;
		public UInt32 nFileSizeHigh;
		public UInt32 nFileSizeLow;
		public string cFileName;
	}

	public struct TCatchRule
	{
		public int nRuleVaue;
		public int nRuleParam;
	}

	public struct TCatchRuleEx
	{
		public int nStartRuleVaue;
		public int nStartRuleParam;
		public int nEndRuleVaue;
		public int nEndRuleParam;
	}

	public struct TCatchData
	{
		public uint nCatchVaue;
		public uint nCatchParam;
	}
}
