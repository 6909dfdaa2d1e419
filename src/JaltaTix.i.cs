/*
 * Supplies two interop value types. Vacant is a filler whose IConvertible conversions all yield
 * zero, false, an empty string or null. LOGFONT is a sequential Unicode struct laid out as the
 * Win32 font description and built from a height, style flags and a face name.
 */
using System;
using System.Runtime.InteropServices;

namespace Calleno.OpenCNC
{
	/// <summary>
	/// Place vacant data to fill the packet when no action is taked on short represents.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]  
	public struct Vacant : IConvertible 
	{ 
        /// <summary>
        /// Get empty code
        /// </summary>
        /// <returns>TypeCode.Empty</returns>
		public TypeCode GetTypeCode() 
		{
			return TypeCode.Empty;
		}

		/// <summary>
		/// The conversion members are explicit interface implementations, so they can only be
		/// reached through an IConvertible reference, as Convert.ToInt32(object) does; each ignores
		/// the provider.
		/// </summary>
		bool IConvertible.ToBoolean(IFormatProvider provider) 
		{
			return false;
		}

		private double GetDoubleValue()
		{
			return 0;
		}

		byte IConvertible.ToByte(IFormatProvider provider) 
		{
			return 0;
		}

		char IConvertible.ToChar(IFormatProvider provider) 
		{
			return '\0';
		}

		DateTime IConvertible.ToDateTime(IFormatProvider provider) 
		{
			// DateTime has no zero, so its smallest value serves as the empty result.
			return DateTime.MinValue;
		} 

		decimal IConvertible.ToDecimal(IFormatProvider provider) 
		{ 
			return 0;
		}

		double IConvertible.ToDouble(IFormatProvider provider) 
		{ 
			return 0;
		}

		short IConvertible.ToInt16(IFormatProvider provider) 
		{ 
			return 0;
		}

		int IConvertible.ToInt32(IFormatProvider provider) 
		{ 
			return 0; 
		}

		long IConvertible.ToInt64(IFormatProvider provider) 
		{ 
			return 0; 
		}

		sbyte IConvertible.ToSByte(IFormatProvider provider) 
		{ 
			return 0;
		}

		float IConvertible.ToSingle(IFormatProvider provider) 
		{ 
			return 0;
		}

		string IConvertible.ToString(IFormatProvider provider) 
		{
			return "";
		}

		object IConvertible.ToType(Type conversionType, IFormatProvider provider) 
		{ 
			// Any requested type yields null rather than a converted instance.
			return null;
		}

		ushort IConvertible.ToUInt16(IFormatProvider provider) 
		{ 
			return 0;
		}

		uint IConvertible.ToUInt32(IFormatProvider provider) 
		{ 
			return 0;
		}

		ulong IConvertible.ToUInt64(IFormatProvider provider) 
		{ 
			return 0;
		}
	}

}
namespace Calleno.OpenCNC
{
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
	internal struct LOGFONT 
	{
		public const int LF_FACESIZE = 32;
		public int lfHeight;
		public int lfWidth;
		public int lfEscapement;
		public int lfOrientation;
		public int lfWeight;
		public byte lfItalic;
		public byte lfUnderline;
		public byte lfStrikeOut;
		public byte lfCharSet;
		public byte lfOutPrecision;
		public byte lfClipPrecision;
		public byte lfQuality;
		public byte lfPitchAndFamily;
		/// <summary>
		/// With CharSet.Unicode this is a fixed inline buffer of 32 UTF-16 characters including the
		/// terminator, so a longer face name is cut when marshaled.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=LF_FACESIZE)]
		public string lfFaceName;

		/// <summary>
		/// Create LOGFONT from parameters.
		/// For Height, Italic, Underline,
		/// StrikeOut, FaceName
		/// </summary>
		public LOGFONT(int Height, byte Bold, byte Italic, byte Underline, byte StrikeOut, string FaceName)
		{
			lfHeight = Height;
			// Width, escapement and orientation are zero, and so are the charset, precision,
			// quality and pitch fields below, leaving those choices to the font mapper.
			lfWidth = 0;
			lfEscapement = 0;
			lfOrientation = 0;
			// Any nonzero Bold selects weight 700 and zero selects 400, so Bold 2 gives 700 just
			// as Bold 1 does.
			lfWeight = (Bold != 0 ? 700 : 400);
			lfItalic = Italic;
			lfUnderline = Underline;
			lfStrikeOut = StrikeOut;
			lfCharSet = 0;
			lfOutPrecision = 0;
			lfClipPrecision = 0;
			lfQuality = 0;
			lfPitchAndFamily = 0;
			lfFaceName = FaceName;
		}
	}

}
