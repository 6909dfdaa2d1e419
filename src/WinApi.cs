using System;
using System.Runtime.InteropServices;

namespace Calleno.OpenCNC
{
	/// <summary>
	/// The Windows functions the library calls, declared from the DLLs that hold them.
	/// </summary>
	internal class WinApi
	{
		[DllImport("kernel32.dll")]
		public static extern IntPtr LocalAlloc(int uFlags, int uBytes);

		[DllImport("kernel32.dll")]
		public static extern IntPtr LocalFree(IntPtr hMem);

		[DllImport("kernel32.dll")]
		public static extern IntPtr LocalReAlloc(IntPtr hMem, int uBytes, int fuFlags);

		[DllImport("kernel32.dll")]
		public static extern bool SystemTimeToFileTime(IntPtr lpSystemTime, ref long lpFileTime);

		[DllImport("user32.dll")]
		public static extern IntPtr GetDC(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

		[DllImport("gdi32.dll")]
		public static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

		[DllImport("oleaut32.dll")]
		public static extern void VariantInit(IntPtr pvarg);

		[DllImport("oleaut32.dll")]
		public static extern int VariantClear(IntPtr pvarg);

		[DllImport("oleaut32.dll", CharSet = CharSet.Unicode)]
		public static extern IntPtr SysAllocString(string sz);
	}
}
