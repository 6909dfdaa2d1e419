/*
 * Hosts a native window class inside a WinForms control. The class name given to the constructor,
 * together with the cached style bits, is applied through CreateParams when the handle is created.
 * Properties are pushed to and read from the native window by synchronous SendMessage calls.
 * String, double and font arguments are marshalled into unmanaged memory that is freed as soon as
 * the call returns. The native side reports events by sending OCM_RAISEEVENT, which WndProc passes
 * to the abstract OnWindowEvent. Colours and font set before the handle exists are sent again in
 * OnHandleCreated.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Calleno.OpenCNC.Forms
{
	public abstract class Control : System.Windows.Forms.Control
	{

		protected const int WM_USER	=	0x400;

        protected const int OCM_FIRST = WM_USER;
		/// <summary>
		/// Each control family gets its own block of 100 message IDs above WM_USER; for example,
		/// OCPSM_FIRST is 0x400 + 100 = 0x464.
		/// </summary>
		protected const int OCPSM_FIRST = OCM_FIRST+100;
		protected const int OCTXM_FIRST = OCM_FIRST+200;
		protected const int OCBRM_FIRST = OCM_FIRST+300;
		protected const int OCFBM_FIRST = OCM_FIRST+400;
		protected const int OCLBM_FIRST = OCM_FIRST+500;
		protected const int OCLDM_FIRST = OCM_FIRST+600;
		protected const int OCCVSM_FIRST = OCM_FIRST+700;

		/// <summary>
		/// Notification codes run downward in blocks of 100. Read as signed 32-bit values, this
		/// first block spans -2000 (FIRST) to -2099 (LAST), and each later block starts one below
		/// the previous LAST.
		/// </summary>
		protected const uint OCPSNM_FIRST = 0xFFFFF830;
		protected const uint OCPSNM_LAST = 0xFFFFF7CD;
		protected const uint OCBRNM_FIRST = 0xFFFFF7CC;
		protected const uint OCBRNM_LAST = 0xFFFFF769;
		protected const uint OCFBNM_FIRST = 0xFFFFF768;
		protected const uint OCFBNM_LAST = 0xFFFFF705;
		protected const uint OCTXNM_FIRST = 0xFFFFF704;
		protected const uint OCTXNM_LAST = 0xFFFFF6A1;
		protected const uint OCCVNM_FIRST = 0xFFFFF6A0;
		protected const uint OCCVNM_LAST = 0xFFFFF63D;
		protected const uint OCLDNM_FIRST = 0xFFFFF63C;
		protected const uint OCLDNM_LAST = 0xFFFFF5D9;

        /// <summary>
        /// This is the same value as OCM_FIRST, so the base of the shared block is the event
        /// message that WndProc intercepts.
        /// </summary>
        protected const int OCM_RAISEEVENT = OCM_FIRST + 0;
		protected const int OCM_REGEVENTLISTENER = OCM_FIRST + 1;
		protected const int OCM_PUTBACKCOLOR = OCM_FIRST + 2;
		protected const int OCM_PUTFORECOLOR = OCM_FIRST + 3;
		protected const int OCM_PUTFONT = OCM_FIRST + 4;

		// WS_CHILD | WS_VISIBLE | WS_CLIPSIBLINGS | WS_CLIPCHILDREN | WS_TABSTOP
		uint m_dwStyle = 0x56010000;
		/// <summary>
		/// Starts at BorderStyle.None, which matches the DefaultValue attribute, because
		/// m_dwExStyle starts without WS_EX_CLIENTEDGE.
		/// </summary>
		BorderStyle m_BorderStyle;

		string m_ClassName;
		/// <summary>
		/// Only the BorderStyle setter changes this value, and CreateParams reads it when the
		/// window is created.
		/// </summary>
		uint m_dwExStyle;

		protected Control(string ClassName)
		{
            OcApi.InitOcFormLibrary();
			m_ClassName = ClassName;
		}

		/// <summary>
		/// Before the handle exists, a new value is only cached and reaches the window through
		/// CreateParams. Afterwards, the whole GWL_STYLE is overwritten.
		/// </summary>
		protected virtual uint WindowStyle
		{
			get
			{
				return m_dwStyle;
			}
			set
			{
				if( m_dwStyle == value )
					return;

				m_dwStyle = value;
				if( IsHandleCreated )
					SetWindowStyle( Handle, m_dwStyle );
			}
		}

		[
			Category("Appearance"),
			Description("Specifies the border style."),
			DefaultValue(BorderStyle.None)
		]
		public virtual BorderStyle BorderStyle
		{
			get
			{
				return m_BorderStyle;
			}
			set
			{
				if( m_BorderStyle == value )
					return;

				// The cached bits are updated first so that a window created later gets the chosen
				// border. A live window is changed through SetBorderStyle instead.
				m_BorderStyle = value;

				if( BorderStyle == BorderStyle.None )
				{
					m_dwStyle &= (~WinApi.WS_BORDER);
					m_dwExStyle &= (~WinApi.WS_EX_CLIENTEDGE);
				}
				else if( BorderStyle == BorderStyle.FixedSingle )
				{
					m_dwStyle |= WinApi.WS_BORDER;
					m_dwExStyle &= (~WinApi.WS_EX_CLIENTEDGE);
				}
				else if( BorderStyle == BorderStyle.Fixed3D )
				{
					m_dwStyle &= (~WinApi.WS_BORDER);
					m_dwExStyle |= WinApi.WS_EX_CLIENTEDGE;
				}

				if( !IsHandleCreated )
					return;

				SetBorderStyle( Handle, m_BorderStyle );
			}
		}

		private static void SetBorderStyle( IntPtr hWnd, BorderStyle BorderStyle )
		{
			// Starts from the window's current styles rather than the cached ones, so only the
			// border bits change and every other live style bit is kept.
			uint dwExStyle = (uint)WinApi.GetWindowLong(hWnd, WinApi.GWL_EXSTYLE);
			uint dwStyle = (uint)WinApi.GetWindowLong(hWnd, WinApi.GWL_STYLE);

			if( BorderStyle == BorderStyle.None )
			{
				dwStyle &= (~WinApi.WS_BORDER);
				dwExStyle &= (~WinApi.WS_EX_CLIENTEDGE);
			}
			else if( BorderStyle == BorderStyle.FixedSingle )
			{
				dwStyle |= WinApi.WS_BORDER;
				dwExStyle &= (~WinApi.WS_EX_CLIENTEDGE);
			}
			else if( BorderStyle == BorderStyle.Fixed3D )
			{
				dwStyle &= (~WinApi.WS_BORDER);
				dwExStyle |= WinApi.WS_EX_CLIENTEDGE;
			}

			WinApi.SetWindowLong(hWnd, WinApi.GWL_STYLE, (int)dwStyle);
			WinApi.SetWindowLong(hWnd, WinApi.GWL_EXSTYLE, (int)dwExStyle);
			// SWP_FRAMECHANGED makes the window recalculate its frame so the new border shows. The
			// NOMOVE, NOSIZE and NOZORDER flags leave position, size and stacking untouched.
			WinApi.SetWindowPos(hWnd, IntPtr.Zero, 0, 0, 0, 0, WinApi.SWP_NOMOVE|WinApi.SWP_NOSIZE|WinApi.SWP_NOZORDER|WinApi.SWP_FRAMECHANGED);
		}

		private static void SetWindowStyle( IntPtr hWnd, uint WindowStyle )
		{
			WinApi.SetWindowLong( hWnd, WinApi.GWL_STYLE, (int)WindowStyle );
			WinApi.SetWindowPos(hWnd, IntPtr.Zero, 0, 0, 0, 0, WinApi.SWP_NOMOVE|WinApi.SWP_NOSIZE|WinApi.SWP_NOZORDER|WinApi.SWP_FRAMECHANGED);
		}

		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				// The equality check stops an unchanged colour from being re-sent to the native
				// side and from redrawing the frame.
				if( !base.BackColor.Equals(value) )
				{
					base.BackColor = value;
					Msg_PutColor(OCM_PUTBACKCOLOR, value);

					if( !IsHandleCreated )
						return;

                    WinApi.SetWindowPos(Handle, IntPtr.Zero, 0, 0, 0, 0, WinApi.SWP_NOMOVE | WinApi.SWP_NOSIZE | WinApi.SWP_NOZORDER | WinApi.SWP_FRAMECHANGED);
				}
			}
		}

		public override Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{
				if( !base.ForeColor.Equals(value) )
				{
					base.ForeColor = value;
					Msg_PutColor(OCM_PUTFORECOLOR, value);
				}
			}
		}

		public override Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				// Sends base.Font instead of value, because assigning null to base.Font falls back
				// to the inherited font; that resolved font is what the native side receives.
				if( !base.Font.Equals(value) )
				{
					base.Font = value;
					Msg_PutFont(OCM_PUTFONT, base.Font);
				}
			}
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated (e);

			// Colours and font set before the handle existed were not sent, because their put
			// helpers return early until the handle is created; they are sent once here.
			Msg_PutColor(OCM_PUTBACKCOLOR, BackColor);
			Msg_PutColor(OCM_PUTFORECOLOR, ForeColor);
			Msg_PutFont(OCM_PUTFONT, Font);
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams Params = base.CreateParams;

				// Without a class name, the base parameters are used unchanged. With one, Style is
				// replaced completely by the cached bits.
				if( m_ClassName != null )
				{
					Params.ClassName = m_ClassName;
					Params.Style = (int)m_dwStyle;
					Params.ExStyle = (int)m_dwExStyle;
				}

				return Params;
			}
		}
		/// <summary>
		/// Receives the event ID from WParam and LParam unchanged; the meaning of the pointer
		/// depends on the event.
		/// </summary>
		protected abstract void OnWindowEvent(uint Id, IntPtr Param);

		public override bool PreProcessMessage(ref Message msg)
		{
			// Keys.Left through Keys.Down are 37 to 40. Returning false keeps the arrows from
			// being used as dialog navigation, so they reach the control.
			if( (msg.Msg == WinApi.WM_KEYDOWN)
				&&( (msg.WParam.ToInt32() >= (int)Keys.Left) && (msg.WParam.ToInt32() <= (int)Keys.Down)) )
			{
				return false;
			}
		
			return base.PreProcessMessage (ref msg);
		}

		protected override void WndProc(ref Message m)
		{
            // 0x002B is WM_DRAWITEM
            if (m.Msg == WinApi.WM_PAINT || m.Msg == 0x002B || m.Msg == WinApi.WM_ERASEBKGND)
			{
				DefWndProc( ref m );
				return;
			}
			else if( m.Msg == OCM_RAISEEVENT )
			{
				OnWindowEvent( (uint)m.WParam.ToInt32(), m.LParam );
				return;
			}

			base.WndProc (ref m);
		}

		protected override bool IsInputKey(Keys keyData)
		{
			// keyData includes modifier bits, so Shift+Left (0x10025) falls outside the range and
			// is left to the base class.
			if( ((int)keyData >= (int)Keys.Left) && ((int)keyData <= (int)Keys.Down) )
				return true;

			return base.IsInputKey (keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if( e.KeyCode == Keys.F10 )
				e.SuppressKeyPress = true;

			base.OnKeyDown (e);
		}

		protected MouseButtons TransferParamToButton( long param )
		{
			// Only the last decimal digit is used: 21 gives Left and 13 gives Middle. A negative
			// value such as -1 gives a remainder of -1 and maps to None.
			long lastDigit = param%10;

			if( lastDigit == 1 )
				return MouseButtons.Left;
			else if( lastDigit == 2 )
				return MouseButtons.Right;
			else if( lastDigit == 3 )
				return MouseButtons.Middle;

			return MouseButtons.None;
		}

		protected string Msg_GetString( int Msg, int nMaxLen )
		{
			// Reading Handle creates the window if it does not exist yet, unlike the
			// IsHandleCreated checks in Msg_PutColor and Msg_PutFont.
			if( Handle.Equals( IntPtr.Zero ) )
				return null;

			// The buffer holds nMaxLen characters of SystemDefaultCharSize bytes each (256
			// characters take 512 bytes on Windows). The capacity goes in WParam, and the result
			// is read up to its terminating null.
			IntPtr lptstr = JMarshal.AllocHGlobal(nMaxLen*Marshal.SystemDefaultCharSize);
			WinApi.SendMessage(Handle, Msg, new IntPtr(nMaxLen), lptstr);
			string ValStr = Marshal.PtrToStringUni(lptstr);

			JMarshal.FreeHGlobal(lptstr);
			return ValStr;
		}

		protected void Msg_PutString( int Msg, string NewVal )
		{
			if( Handle.Equals( IntPtr.Zero ) )
				return;

			IntPtr lpNewVal = JMarshal.StringToHGlobal(NewVal);
			WinApi.SendMessage(Handle, Msg, IntPtr.Zero, lpNewVal);
			JMarshal.FreeHGlobal(lpNewVal);
		}

		protected Int32 Msg_GetNamedInt32( int Msg, string Name, int DefaultValue )
		{
			if( Handle.Equals( IntPtr.Zero ) )
				return DefaultValue;

			IntPtr lptstrName = JMarshal.StringToHGlobal(Name);
			IntPtr uRet = WinApi.SendMessage(Handle, Msg, IntPtr.Zero, lptstrName);
			JMarshal.FreeHGlobal( lptstrName );

			return uRet.ToInt32();
		}

		protected void Msg_PutNamedInt32( int Msg, string Name, Int32 NewValue )
		{
			if( Handle.Equals( IntPtr.Zero ) )
				return;

			IntPtr lptstrName = JMarshal.StringToHGlobal(Name);
			WinApi.SendMessage(Handle, Msg, new IntPtr(NewValue), lptstrName);
			JMarshal.FreeHGlobal( lptstrName );

		}

		protected Color Msg_GetNamedColor( int Msg, string Name, Color DefaultColor )
		{
			if( Handle.Equals( IntPtr.Zero ) )
				return DefaultColor;

			IntPtr lptstrName = JMarshal.StringToHGlobal(Name);
			IntPtr uRet = WinApi.SendMessage(Handle, Msg, IntPtr.Zero, lptstrName);
			JMarshal.FreeHGlobal( lptstrName );

			return ColorTranslator.FromWin32( uRet.ToInt32() );
		}

		protected void Msg_PutNamedColor( int Msg, string Name, Color NewColor )
		{
			if( Handle.Equals( IntPtr.Zero ) )
				return;

			IntPtr lptstrName = JMarshal.StringToHGlobal(Name);
			WinApi.SendMessage( Handle, Msg, new IntPtr( JMarshal.ColorToCOLORREF( NewColor ) ), lptstrName );
			JMarshal.FreeHGlobal( lptstrName );
		}

		protected string Msg_GetNamedString( int Msg, string Name, int nMaxLen )
		{
			if( Handle.Equals( IntPtr.Zero ) )
				return null;

			IntPtr lptstrName = JMarshal.StringToHGlobal(Name);
			IntPtr uRet = WinApi.SendMessage( Handle, Msg, new IntPtr(nMaxLen), lptstrName );
			// The string is read from the pointer the native side returns, not from a local
			// buffer. That pointer is not freed here, and a zero result gives null.
			string ValStr = Marshal.PtrToStringUni( uRet );
			JMarshal.FreeHGlobal( lptstrName );

			return ValStr;
		}

		protected void Msg_PutNamedString( int Msg, string Name, string NewString )
		{
			if( Handle.Equals( IntPtr.Zero ) )
				return;

			IntPtr lptstrName = JMarshal.StringToHGlobal(Name);
			IntPtr lpNewString = JMarshal.StringToHGlobal(NewString);
			// The value goes in WParam and the name in LParam. Both blocks are freed after the
			// synchronous send returns, so the native side must copy them during the call.
			WinApi.SendMessage( Handle, Msg, lpNewString, lptstrName );
			JMarshal.FreeHGlobal( lpNewString );
			JMarshal.FreeHGlobal( lptstrName );
		}

		protected void Msg_PutDouble( int Msg, double NewValue )
		{
			if( Handle.Equals( IntPtr.Zero ) )
				return;

			// A double is passed through an 8-byte unmanaged block, and its address goes in
			// LParam.
			IntPtr Param = JMarshal.AllocHGlobal( Marshal.SizeOf(typeof(double)) );

			double[] val = new double[1];
			val[0] = NewValue;
			Marshal.Copy( val, 0, Param, 1 );

			WinApi.SendMessage(Handle, Msg, IntPtr.Zero, Param);
			JMarshal.FreeHGlobal( Param );
		}

		protected double Msg_GetDouble( int Msg, double DefaultValue )
		{
			if( Handle.Equals( IntPtr.Zero ) )
				return DefaultValue;

			IntPtr Param = JMarshal.AllocHGlobal( Marshal.SizeOf(typeof(double)) );

			// The native side writes the result into the block, and it is copied out before the
			// block is freed.
			WinApi.SendMessage(Handle, Msg, IntPtr.Zero, Param);

			double[] val = new double[1];
			Marshal.Copy( Param, val, 0, 1 );
			JMarshal.FreeHGlobal( Param );

			return val[0];
		}

		protected void Msg_PutInt32( int Msg, int NewValue )
		{
			if( Handle.Equals( IntPtr.Zero ) )
				return;

			// The value travels in LParam, whereas Msg_PutNamedInt32 carries it in WParam beside
			// the name.
			WinApi.SendMessage( Handle, Msg, IntPtr.Zero, new IntPtr(NewValue) );
		}

		protected int Msg_GetInt32( int Msg, int DefaultValue )
		{
			if( Handle.Equals( IntPtr.Zero ) )
				return DefaultValue;

			IntPtr uRet = WinApi.SendMessage( Handle, Msg, IntPtr.Zero, IntPtr.Zero );

			return uRet.ToInt32();
		}

		protected void Msg_PutBoolean( int Msg, bool NewValue )
		{
			if( Handle.Equals( IntPtr.Zero ) )
				return;

			WinApi.SendMessage( Handle, Msg, IntPtr.Zero, new IntPtr(NewValue?1:0) );
		}

		protected bool Msg_GetBoolean( int Msg, bool DefaultValue )
		{
			if( Handle.Equals( IntPtr.Zero ) )
				return DefaultValue;

			IntPtr uRet = WinApi.SendMessage( Handle, Msg, IntPtr.Zero, IntPtr.Zero );

			// Any nonzero result counts as true.
			if( uRet.ToInt32() == 0 )
				return false;
			else
				return true;
		}

		protected void Msg_PutColor( int Msg, Color NewColor )
		{
			// Does nothing until the handle exists; OnHandleCreated sends the current colours once
			// it does.
			if( !IsHandleCreated )
				return;

			WinApi.SendMessage(Handle, Msg, IntPtr.Zero, new IntPtr(JMarshal.ColorToCOLORREF( NewColor )));
		}

		protected void Msg_PutFont( int Msg, Font NewFont )
		{
			if( !IsHandleCreated )
				return;

			if (NewFont == null)
				return;
			
			// The block is JMarshal.SizeOfFont bytes, filled by FontToPtr, and freed right after
			// the send.
			IntPtr ptrFont = JMarshal.AllocHGlobal(JMarshal.SizeOfFont);
			JMarshal.FontToPtr(NewFont, ptrFont);

			WinApi.SendMessage(Handle, Msg, IntPtr.Zero, ptrFont);
			JMarshal.FreeHGlobal(ptrFont);
		}

		protected IntPtr Msg_ExecuteAction( int Msg )
		{
			// Returns zero when there is no handle, which cannot be told apart from a zero result
			// returned by the native side.
			if( Handle.Equals( IntPtr.Zero ) )
				return IntPtr.Zero;

			return WinApi.SendMessage( Handle, Msg, IntPtr.Zero, IntPtr.Zero );
		}

		protected IntPtr Msg_ExecuteAction( int Msg, string Param )
		{
			if( Handle.Equals( IntPtr.Zero ) )
				return IntPtr.Zero;

			IntPtr lptstrParam = JMarshal.StringToHGlobal(Param);

			IntPtr rv = WinApi.SendMessage( Handle, Msg, IntPtr.Zero, lptstrParam );

			JMarshal.FreeHGlobal(lptstrParam);

			return rv;
		}

	} // end class Control
}
