/*
 * Declares the entry points of OCUser.dll that the rest of the library calls through platform
 * invoke. Each one returns an int straight from native code, and nothing here checks it. String
 * parameters are passed as UTF-16 where CharSet.Unicode is set. Native text comes back by filling
 * a caller-supplied StringBuilder whose size is passed alongside it. Window handles and variant
 * pointers are raw IntPtr values, so the caller keeps their validity and lifetime.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Calleno.OpenCNC
{
	/// <summary>
	/// The functions of the vendor's user-level native library.
	/// </summary>
	internal class OcUser
	{
		/// <summary>
		/// The byte array is blittable, so it is pinned and native writes into it are visible to
		/// the caller. len is passed by reference as a pointer to a 64-bit value, so the native
		/// side can read it and write a new count back.
		/// </summary>
		[DllImport("OCUser.dll", CharSet = CharSet.Unicode)]
		public static extern int OCUser_DesFileToBuff(string FileName, byte[] buff, ref UInt64 len, string key, string TransKey);

		/// <summary>
		/// Here and in each StringBuilder and length pair below, native code gets a buffer sized
		/// from the builder's Capacity, so the length passed should not exceed that capacity.
		/// </summary>
		[DllImport("OCUser.dll", CharSet = CharSet.Unicode)]
		public static extern int NcGetDirs(string key, StringBuilder buff, int nLength, int UIC);

		/// <summary>
		/// nLineNo is passed by reference, so the native side can write the line number back
		/// alongside the two text buffers.
		/// </summary>
		[DllImport("OCUser.dll", CharSet = CharSet.Unicode)]
		public static extern int MultiTCPGetCncCurBlock(IntPtr lpLinkHandle, StringBuilder lpProcIP, int nProcIPLength,
			ref int nLineNo, StringBuilder lpBlock, int nBlockLength);

		[DllImport("OCUser.dll", CharSet = CharSet.Unicode)]
		public static extern int CncDevice_GetString(string szDeviceName, string szFormat, StringBuilder szValues, int nLength);

		[DllImport("OCUser.dll", CharSet = CharSet.Unicode)]
		public static extern int CncDevice_PutString(string szDeviceName, string szFormat, string szNewValue);

		/// <summary>
		/// The progress delegate is marshalled as a function pointer. The managed delegate must
		/// stay referenced for as long as native code may call it, or the garbage collector can
		/// reclaim it.
		/// </summary>
		[DllImport("OCUser.dll", CharSet = CharSet.Unicode)]
		public static extern int HugeFile_Export(string strSource, string strDestination, HugeFile.ProgressFn fnProgress);

		[DllImport("OCUser.dll", CharSet = CharSet.Unicode)]
		public static extern int ResMgr_GetFilenameFilter(StringBuilder lpBuffer, int nLength);

		[DllImport("OCUser.dll", CharSet = CharSet.Unicode)]
		public static extern int ResMgr_PutFilenameFilter(string lpszFilter);

		[DllImport("OCUser.dll", CharSet = CharSet.Unicode)]
		public static extern int ResMgr_GetCommonDirectory(StringBuilder lpBuffer, int nLength);

		[DllImport("OCUser.dll", CharSet = CharSet.Unicode)]
		public static extern int ResMgr_GetLocaleDirectory(StringBuilder lpBuffer, int nLength);

		/// <summary>
		/// No CharSet is given because this call has no string parameters.
		/// </summary>
		[DllImport("OCUser.dll")]
		public static extern int ResMgr_Reload();

		[DllImport("OCUser.dll", CharSet = CharSet.Unicode)]
		public static extern int ResMgr_AddRes(string lpszDirectory);

		[DllImport("OCUser.dll")]
		public static extern int ResMgr_ClearRes();

		[DllImport("OCUser.dll", CharSet = CharSet.Unicode)]
		public static extern int OCBrowser_PutProperty(IntPtr hWnd, string PropertyName, string Value);

		[DllImport("OCUser.dll", CharSet = CharSet.Unicode)]
		public static extern int OCBrowser_GetProperty(IntPtr hWnd, string PropertyName, StringBuilder Value, int nLength);

		/// <summary>
		/// pvarValue is a raw pointer that the caller allocates and frees, and the marshaller does
		/// not convert the value it points at.
		/// </summary>
		[DllImport("OCUser.dll", CharSet = CharSet.Unicode)]
		public static extern int OCBrowser_PutValue(IntPtr hWnd, string PropertyName, IntPtr pvarValue);

		[DllImport("OCUser.dll", CharSet = CharSet.Unicode)]
		public static extern int OCBrowser_GetValue(IntPtr hWnd, string PropertyName, IntPtr pvarValue);

		[DllImport("OCUser.dll", CharSet = CharSet.Unicode)]
		public static extern int OCBrowser_NewPage(IntPtr hWnd, string PageName, string PageType);

		[DllImport("OCUser.dll", CharSet = CharSet.Unicode)]
		public static extern int OCBrowser_NewComponent(IntPtr hWnd, string ComponentName, string ComponentType);

		[DllImport("OCUser.dll", CharSet = CharSet.Unicode)]
		public static extern int OCFenubar_CopyBtn(IntPtr hWnd, string srcBtnName, string desFenuName, int nDesPos);

		[DllImport("OCUser.dll")]
		public static extern int OCPathSimu_GetLineNo(IntPtr hWnd);

		[DllImport("OCUser.dll")]
		public static extern int OCPathSimu_GetSequenceNo(IntPtr hWnd);

		[DllImport("OCUser.dll", CharSet = CharSet.Unicode)]
		public static extern int OCPathSimu_GetProgramName(IntPtr hWnd, StringBuilder ProgName, int nLength);

		[DllImport("OCUser.dll")]
		public static extern int OCPathSimu_GetPosition(IntPtr hWnd, int index);

		[DllImport("OCUser.dll")]
		public static extern int OCPathSimu_GetGlobalVar(IntPtr hWnd, int index, IntPtr pvarValue);

		[DllImport("OCUser.dll")]
		public static extern int OCPathSimu_SetDrawRange(IntPtr hWnd, int nStart_N, int nEnd_N, int nStart_L, int nEnd_L);

		[DllImport("OCUser.dll")]
		public static extern int OCCanvas_BeginDraw(IntPtr hWnd);

		[DllImport("OCUser.dll")]
		public static extern int OCCanvas_EndDraw(IntPtr hWnd);

		/// <summary>
		/// The three coordinates and the radius are passed by value as 64-bit doubles.
		/// </summary>
		[DllImport("OCUser.dll")]
		public static extern int OCCanvas_FillCircle(IntPtr hWnd, double cx, double cy, double cz, double radius);

		[DllImport("OCUser.dll")]
		public static extern int OCCanvas_DrawGrid(IntPtr hWnd);

		[DllImport("OCUser.dll")]
		public static extern int OCCanvas_DrawFrame(IntPtr hWnd);
	}
}
