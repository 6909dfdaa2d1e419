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
		[DllImport("OCUser.dll", CharSet = CharSet.Unicode)]
		public static extern int OCUser_DesFileToBuff(string FileName, byte[] buff, ref UInt64 len, string key, string TransKey);

		[DllImport("OCUser.dll", CharSet = CharSet.Unicode)]
		public static extern int NcGetDirs(string key, StringBuilder buff, int nLength, int UIC);

		[DllImport("OCUser.dll", CharSet = CharSet.Unicode)]
		public static extern int MultiTCPGetCncCurBlock(IntPtr lpLinkHandle, StringBuilder lpProcIP, int nProcIPLength,
			ref int nLineNo, StringBuilder lpBlock, int nBlockLength);

		[DllImport("OCUser.dll", CharSet = CharSet.Unicode)]
		public static extern int CncDevice_GetString(string szDeviceName, string szFormat, StringBuilder szValues, int nLength);

		[DllImport("OCUser.dll", CharSet = CharSet.Unicode)]
		public static extern int CncDevice_PutString(string szDeviceName, string szFormat, string szNewValue);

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

		[DllImport("OCUser.dll")]
		public static extern int ResMgr_Reload();

		[DllImport("OCUser.dll", CharSet = CharSet.Unicode)]
		public static extern int ResMgr_AddRes(string lpszDirectory);

		[DllImport("OCUser.dll")]
		public static extern int ResMgr_ClearRes();
	}
}
