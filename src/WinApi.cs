/*
 * Declares the kernel32, user32, gdi32 and oleaut32 functions the library calls through P/Invoke,
 * together with the window-style, SetWindowPos and message constants passed to them. Every call
 * hands back raw handles or pointers, so each caller owns releasing what it gets with its matching
 * call here: LocalFree after LocalAlloc, ReleaseDC after GetDC, VariantClear for a VARIANT set up
 * by VariantInit.
 */
using System;
using System.Runtime.InteropServices;

namespace Calleno.OpenCNC
{
	/// <summary>
	/// The Windows functions the library calls, declared from the DLLs that hold them.
	/// </summary>
	internal class WinApi
	{
		/// <summary>
		/// LocalAlloc returns IntPtr.Zero when it cannot allocate. LocalReAlloc may move the block,
		/// so after it succeeds only the pointer it returns is valid.
		/// </summary>
		[DllImport("kernel32.dll")]
		public static extern IntPtr LocalAlloc(int uFlags, int uBytes);

		[DllImport("kernel32.dll")]
		public static extern IntPtr LocalFree(IntPtr hMem);

		[DllImport("kernel32.dll")]
		public static extern IntPtr LocalReAlloc(IntPtr hMem, int uBytes, int fuFlags);

		[DllImport("kernel32.dll")]
		public static extern bool SystemTimeToFileTime(IntPtr lpSystemTime, ref long lpFileTime);

		public const int GWL_STYLE = -16;
		public const int GWL_EXSTYLE = -20;
		public const uint WS_BORDER = 0x00800000;
		public const uint WS_EX_CLIENTEDGE = 0x00000200;
		/// <summary>
		/// These flags are OR-ed together. For example, NOSIZE | NOMOVE | NOZORDER | FRAMECHANGED =
		/// 0x27 keeps the window's size, place and Z order and only makes it redraw its frame after
		/// a style change.
		/// </summary>
		public const uint SWP_NOSIZE = 0x0001;
		public const uint SWP_NOMOVE = 0x0002;
		public const uint SWP_NOZORDER = 0x0004;
		public const uint SWP_FRAMECHANGED = 0x0020;
		public const int WM_PAINT = 0x000F;
		public const int WM_ERASEBKGND = 0x0014;
		public const int WM_KEYDOWN = 0x0100;

		[DllImport("user32.dll")]
		public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll")]
		public static extern int GetWindowLong(IntPtr hWnd, int nIndex);

		[DllImport("user32.dll")]
		public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

		[DllImport("user32.dll")]
		public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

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

		/// <summary>
		/// The returned BSTR is a new copy of sz, and the caller owns it.
		/// </summary>
		[DllImport("oleaut32.dll", CharSet = CharSet.Unicode)]
		public static extern IntPtr SysAllocString(string sz);
	}
}
