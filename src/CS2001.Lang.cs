// 來源檔：CS2001.Lang.cs
using System;
using Calleno.Condition;
using System.Windows.Forms;
namespace Calleno.OpenCNC{
	/// <summary>
	/// JMarshal:轉換 由COM界面到Safe Code界面的類型
	/// </summary>
	internal class JMarshal
	{
		/// <summary>
		/// Tag values for the 16-byte TOcVariant record: the tag is a short at offset 0 and the
		/// value starts at offset 8. TOcVariantToPtr writes these three tags, and PtrToTOcVariant
		/// reads back any tag other than Integer or Double as a Vacant object.
		/// </summary>
		private const short TOcVt_Empty = 0;
		private const short TOcVt_Integer = 1;
		private const short TOcVt_Double = 2;

		/// <summary>
		/// Allocates unmovable local memory and throws OutOfMemoryException instead of returning a
		/// zero handle. 0x0040 is the Win32 LMEM_ZEROINIT flag, so the block starts zeroed. The
		/// string and font writers below rely on that zeroing for their terminators.
		/// </summary>
		public static IntPtr AllocHGlobal(int uBytes)
		{
			IntPtr h = WinApi.LocalAlloc(0x0040, uBytes);
			if (h.Equals(IntPtr.Zero))
				throw new OutOfMemoryException();
			return h;
		}

		/// <summary>
		/// Releases a block from AllocHGlobal or ReAllocHGlobal. A block holding a VARIANT with a
		/// BSTR should go through FreeVariant instead, so the string is cleared first.
		/// </summary>
		public static void FreeHGlobal(IntPtr hLocal)
			{ WinApi.LocalFree(hLocal); }

		/// <summary>
		/// 0x0002 is LMEM_MOVEABLE, so the block may move. Callers must switch to the returned
		/// handle and stop using the old one.
		/// </summary>
		public static IntPtr ReAllocHGlobal(IntPtr hLocal, int uBytes)
			{ return WinApi.LocalReAlloc(hLocal, uBytes, 0x0002); }

		/// <summary>
		/// Each TOcVariant record is 16 bytes: a 2-byte tag, padding up to offset 8, and an 8-byte
		/// value. Array offsets below step by this size.
		/// </summary>
		public static int SizeOfTOcVariant { get { return 16; } }

		/// <summary>
		/// Copies the string into a new zeroed block as UTF-16 with one extra char. Because
		/// AllocHGlobal zero-fills, that extra char becomes the terminator. Example: "AB" takes
		/// (2+1)*2 = 6 bytes, and the last two stay zero. A null string gets a 2-byte block that
		/// reads as an empty string.
		/// </summary>
		public static IntPtr StringToHGlobal(string s)
		{
            // Length is counted in chars, not bytes, although the name says bytes. The byte count
            // is formed on the next line by multiplying by sizeof(char), which is 2.
            int nBytesBeforeConvert = s == null?0:s.Length;
			IntPtr hLocal = JMarshal.AllocHGlobal((nBytesBeforeConvert + 1) * sizeof(char));
			if (hLocal.Equals(IntPtr.Zero))
				throw new OutOfMemoryException();

			// With zero length nothing is copied, so the block is just the zeroed terminator.
			if (nBytesBeforeConvert > 0)
				System.Runtime.InteropServices.Marshal.Copy(s.ToCharArray(), 0, hLocal, nBytesBeforeConvert);
			return hLocal;
		}
		/// <summary>
		/// PtrToTOcVariant:由TOcVariant(COM)轉換成object(SafeCode),用於複合類型
		/// </summary>
		/// <param name="source">來源內容</param>
		/// <param name="destination">目的指針</param>
		/// <param name="length">元素個數</param>
		/// <remarks>
		/// 目前只轉換 空對象、整數對象、實數對象(Vacant,Integer,Double),對於讀取操作不可讀取字符串對象,請調用使用VARIANT申請緩沖的API
		/// </remarks>
		public static void PtrToTOcVariant(IntPtr source,object[] destination,int length)
		{
			// One-element buffer reused across the loop, because Marshal.Copy moves doubles only
			// through an array.
			double[] buffer = new double[1];
			for (int i=0;i<length;i++)
			{
				// Record i starts at 16*i. Example: the third element (i=2) has its tag at byte 32
				// and its value at byte 40.
				short vt = System.Runtime.InteropServices.Marshal.ReadInt16(source,16*i);
				switch(vt)
				{
					case TOcVt_Integer:
						destination[i] = System.Runtime.InteropServices.Marshal.ReadInt32(source,16*i+8);
						break;
					case TOcVt_Double:
						// The double is copied as raw 8 bytes at offset 8 of the record, using a
						// pointer built from source plus the byte offset.
						System.Runtime.InteropServices.Marshal.Copy(new IntPtr(source.ToInt32()+16*i+8),buffer,0,1);
						destination[i] = buffer[0];
						break;
					// Any tag other than Integer or Double becomes Vacant, including Empty and any
					// string tag, since strings are not read here.
					default:
						destination[i] = new Vacant();
						break;
				}
			}
		}
		/// <summary>
		/// TOcVariantToPtr:由object[](SafeCode)轉換成TOcVariant(COM),用於複合類型
		/// </summary>
		/// <param name="source">來源內容</param>
		/// <param name="destination">目的指針</param>
		/// <param name="length">元素個數</param>
		public static void TOcVariantToPtr(object[] source,IntPtr destination,int length)
		{
			// Writes length records of 16 bytes from source[0..length-1]. Only the tag and the
			// value bytes are written, and the rest of each record is left as it was.
			double[] buffer = new double[1];
			for (int i=0;i<length;i++)
			{
				// The type tests are exact boxed-type checks: a boxed long, float or short is
				// neither int nor double. Such values fall through to the Empty tag and their
				// value is dropped.
				if (source[i] is int)
				{
					System.Runtime.InteropServices.Marshal.WriteInt16(destination,16*i,TOcVt_Integer);
					System.Runtime.InteropServices.Marshal.WriteInt32(destination,16*i+8,(int) source[i]);
				}
				else if (source[i] is double)
				{
					System.Runtime.InteropServices.Marshal.WriteInt16(destination,16*i,TOcVt_Double);
					buffer[0] = (double) source[i];
					System.Runtime.InteropServices.Marshal.Copy(buffer,0,new IntPtr(destination.ToInt32()+16*i+8),1);
				}
				else
				{
					// Only the tag is written for Empty, so the value bytes keep whatever the
					// buffer held before.
					System.Runtime.InteropServices.Marshal.WriteInt16(destination,16*i,TOcVt_Empty);
				}
			}	
		}

		/// <summary>
		/// Color.ToArgb packs 0xAARRGGBB, and COLORREF wants 0x00BBGGRR. The code moves red to the
		/// low byte, keeps green in the middle and moves blue to bits 16-23, dropping alpha.
		/// Example: pure red 0xFFFF0000 gives 0x000000FF.
		/// </summary>
		public static int ColorToCOLORREF(System.Drawing.Color clr)
		{
			int v = clr.ToArgb();
			return (((v>>16)&0xff)+(((v>>8)&0xff)<<8)+((v&0xff)<<16));
		}

		/// <summary>
		/// Byte size of a LOGFONT: five int fields, eight byte fields and a 32-char face name. With
		/// 2-byte chars this is 20 + 8 + 64 = 92 bytes. FontToPtr writes into a block of this size.
		/// </summary>
		public static int SizeOfFont
		{
			get
			{
				return System.Runtime.InteropServices.Marshal.SizeOf(typeof(int))*5
				+System.Runtime.InteropServices.Marshal.SizeOf(typeof(Byte))*8
				+System.Runtime.InteropServices.Marshal.SystemDefaultCharSize*32;
			}
		}

		/// <summary>
		/// Converts a point size to a LOGFONT height in device pixels using the screen's vertical
		/// dpi. It computes round(points * dpi / 72) in fixed point: points are scaled by 10000, so
		/// 72 points per inch become 720000, and half of that is added to round. Example: 12pt at
		/// 96 dpi gives 12*10000*96 = 11,520,000, plus 360,000, divided by 720,000 = 16
		/// (truncated). The result is then negated to -16.
		/// </summary>
		private static int PointToHeight(double dblPoint)
		{
			const int LOGPIXELSY = 90;
			const int HPSPerInch=720000;
			const int HPSHalf=360000;
			const double Scale=10000.0;
			
			// A zero window handle asks GetDC for the screen's device context. It is released
			// immediately after the one query, so no DC is held past this method.
			IntPtr hWindow = WinApi.GetDC(new IntPtr(0));
			double dblHeigth = dblPoint*Scale;
			// LOGPIXELSY定義獲取顯示器分辨率的高度,高分辨率 90
			dblHeigth *= WinApi.GetDeviceCaps(hWindow,LOGPIXELSY);
			WinApi.ReleaseDC(new IntPtr(0),hWindow);
			int nHeight = (int) ((dblHeigth + HPSHalf)/HPSPerInch);
			// Very small sizes that round to 0 are clamped to 1 pixel, so the height is never
			// zero; a zero height would mean a default size in LOGFONT.
			if (nHeight<=0) nHeight=1;

			// A negative LOGFONT height selects by character height rather than cell height, so
			// the font matches the requested point size.
			nHeight=-nHeight;
			return nHeight;
		}

		/// <summary>
		/// Fills a LOGFONT-shaped block, sized by SizeOfFont, field by field from a managed Font.
		/// Only the face name's chars are copied, with no terminator and no length check against
		/// the 32-char field. The destination should therefore come zeroed, as AllocHGlobal's
		/// blocks do, and the name should fit within 31 chars. Weight is 700 for bold and 400
		/// otherwise, charset is written as 1, and the precision, quality and pitch bytes are 0.
		/// </summary>
		public static void FontToPtr(System.Drawing.Font source, IntPtr destination)
		{
			// Field offsets are built from the int and byte sizes in LOGFONT order: five ints at
			// 0-16, eight bytes at 20-27, then the face name at 28.
			int nInteger = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));
			//Byte
			int nByte = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Byte));

			// LOGFONT.lfHeight
			
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,PointToHeight(source.Size));

			// LOGFONT.lfWidth

			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger,0);

			// LOGFONT.lfEscapement

			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger*2,0);

			// LOGFONT.lfOrientation

			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger*3,0);

			// LOGFONT.lfWeight

			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger*4,source.Bold?700:400);

			// LOGFONT.lfItalic

			System.Runtime.InteropServices.Marshal.WriteByte(destination,nInteger*5,(Byte) (source.Italic?1:0));

			// LOGFONT.lfUnderline

			System.Runtime.InteropServices.Marshal.WriteByte(destination,nInteger*5+nByte,(Byte) (source.Underline?1:0));

			// LOGFONT.lfStrikeOut

			System.Runtime.InteropServices.Marshal.WriteByte(destination,nInteger*5+nByte*2,(Byte) (source.Strikeout?1:0));

			// LOGFONT.lfCharSet
			System.Runtime.InteropServices.Marshal.WriteByte(destination,nInteger*5+nByte*3,(Byte) 1);

			// LOGFONT.lfOutPrecision
			System.Runtime.InteropServices.Marshal.WriteByte(destination,nInteger*5+nByte*4,(Byte) 0);
			// LOGFONT.lfClipPrecision

			System.Runtime.InteropServices.Marshal.WriteByte(destination,nInteger*5+nByte*5,(Byte) 0);

			// LOGFONT.lfQuality

			System.Runtime.InteropServices.Marshal.WriteByte(destination,nInteger*5+nByte*6,(Byte) 0);

			// LOGFONT.lfPitchAndFamily

			System.Runtime.InteropServices.Marshal.WriteByte(destination,nInteger*5+nByte*7,(Byte) 0);

			// LOGFONT.lfFaceName
           System.Runtime.InteropServices.Marshal.Copy(source.Name.ToCharArray(),0,new IntPtr(destination.ToInt32()+nInteger*5+nByte*8),source.Name.Length);
		}
		/// <summary>
		/// 取得變異類型的大小
		/// </summary>
		public static int SizeOfVariant {get { return 16;} }
		/// <summary>
		/// 分配變異對象內存
		/// </summary>
		public static IntPtr AllocVariant()
		{
			// Allocates a 16-byte block and sets it to VT_EMPTY with VariantInit. VariantClear in
			// FreeVariant then sees a valid VARIANT even if nothing was ever written to it.
			var varnew = JMarshal.AllocHGlobal(JMarshal.SizeOfVariant);
			if (varnew == IntPtr.Zero)
				return IntPtr.Zero;
			WinApi.VariantInit(varnew);
			return varnew;
		}
		/// <summary>
		/// 釋放變異的空間
		/// </summary>
		public static void FreeVariant(IntPtr pBuf)
		{
			// VariantClear must run before the memory is freed. It releases anything the VARIANT
			// owns, such as the BSTR that VariantToPtr allocates for strings. Freeing first would
			// leak that string.
			WinApi.VariantClear(pBuf);
			JMarshal.FreeHGlobal(pBuf);
		}
		/// <summary>
		/// Reads a COM VARIANT: the vt field is the short at offset 0 and the payload sits at
		/// offset 8. Only int, double and BSTR are turned into managed values, and every other type
		/// becomes Vacant. The BSTR is copied into a managed string, so the VARIANT still owns and
		/// must later clear the original.
		/// </summary>
		public static void PtrToVariant(IntPtr source,ref object destination)
		{
			//VARIANT ST
			double[] buffer = new double[1];
			short varType = System.Runtime.InteropServices.Marshal.ReadInt16(source);
			switch ((VARENUM) varType)
			{
				case VARENUM.VT_I4:
					destination = System.Runtime.InteropServices.Marshal.ReadInt32(source,8);
                    break;
				case VARENUM.VT_R8:
					System.Runtime.InteropServices.Marshal.Copy(new IntPtr(source.ToInt32()+8),buffer,0,1);
					destination = buffer[0];
					break;
				case VARENUM.VT_BSTR:
					// The BSTR pointer is read as a 32-bit value and rebuilt with new IntPtr. A
					// null BSTR becomes Vacant rather than an empty string.
					int p = System.Runtime.InteropServices.Marshal.ReadInt32(source,8);
					if (p!=0)
						destination = System.Runtime.InteropServices.Marshal.PtrToStringUni(new IntPtr(p));
					else
						destination = new Vacant();
					break;
				default:
					destination = new Vacant();
					break;
			}
			//VARIANT ED
		}
		/// <summary>
		/// Writes a managed int, double or string into a VARIANT at destination. Anything else is
		/// marked VT_EMPTY, with only the vt field written. The destination should hold no owned
		/// data already, because it is overwritten without being cleared first.
		/// </summary>
		public static void VariantToPtr(object source, IntPtr destination)
		{
			double[] buffer = new double[1];
			//VARIANT ST
			if (source is int)
			{
				System.Runtime.InteropServices.Marshal.WriteInt16(destination,0,(short) VARENUM.VT_I4);
				System.Runtime.InteropServices.Marshal.WriteInt32(destination,8,(int) source);
			}
			else if (source is Double)
			{
				System.Runtime.InteropServices.Marshal.WriteInt16(destination,0,(short) VARENUM.VT_R8);
				buffer[0] = (Double) source;
				System.Runtime.InteropServices.Marshal.Copy(buffer,0,new IntPtr(destination.ToInt32()+8),1);
			}
			else if (source is string)
			{
				System.Runtime.InteropServices.Marshal.WriteInt16(destination,0,(short) VARENUM.VT_BSTR);
				// SysAllocString makes a new BSTR whose ownership passes to the VARIANT. It is
				// released only when the VARIANT is cleared, for example by FreeVariant.
				IntPtr p = WinApi.SysAllocString((string) source);
				System.Runtime.InteropServices.Marshal.WriteInt32(destination, 8, p.ToInt32());
			}
			else
			{
				System.Runtime.InteropServices.Marshal.WriteInt16(destination,0,(short) VARENUM.VT_EMPTY);
			}	
			//VARIANT ED
		}
		/// <summary>
		/// Input block for putting one workpiece zero: the frame number as an int, followed by one
		/// WorkpieceFrame record. With the frame size of 328 bytes this is 332 bytes.
		/// </summary>
		public static int SizeOfIn_OCK_NcPutWorkpieceZeroParams()
		{
			return System.Runtime.InteropServices.Marshal.SizeOf(typeof(int))+SizeOfWorkpieceFrame;
		}
		/// <summary>
		/// Output block: a return code, a count, then room for one WorkpieceFrame.
		/// PtrToOut_OCK_NcGetWorkpieceZeroParams accepts a count larger than 1 only if the caller
		/// sized the block for that many frames.
		/// </summary>
		public static int SizeOfOut_OCK_NcGetWorkpieceZeroParams()
		{
			return System.Runtime.InteropServices.Marshal.SizeOf(typeof(int))*2+SizeOfWorkpieceFrame;
		}
		public static int SizeOfOut_OCK_NcGetExternWorkpieceZeroParams()
		{
			return System.Runtime.InteropServices.Marshal.SizeOf(typeof(int))+SizeOfWorkpieceFrame;
		}
		/// <summary>
		/// Reads the common output layout: a return code at 0, an element count at 4, then the
		/// elements from offset 8. A count of zero or less, or more than nLength, returns 1 and
		/// leaves lpRet untouched, without reading any elements. Otherwise lpRet is replaced by a
		/// new array of exactly the reported count, and the stored return code is returned.
		/// </summary>
		public static int PtrToOut_OCK_NcGetWorkpieceZeroParams(IntPtr source,ref TWorkpieceFrame[] lpRet,int nLength)
		{
			int nInteger = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));
			
			int ret = System.Runtime.InteropServices.Marshal.ReadInt32(source);
			
			int n_Num = System.Runtime.InteropServices.Marshal.ReadInt32(source,nInteger);
			
			// nLength is the capacity the caller allocated for. Example: a block sized for 4
			// frames that reports 5 is rejected with 1, so nothing is read past the buffer.
			if ((n_Num <= 0)||(n_Num > nLength))
				return 1;
			
			lpRet = new TWorkpieceFrame[n_Num];
			PtrToWorkpieceFrame(new IntPtr(source.ToInt32()+nInteger*2),lpRet,n_Num);
			return ret;
		}
		/// <summary>
		/// The output here has no count field: the return code is followed directly by a single
		/// frame at offset 4.
		/// </summary>
		public static int PtrToOut_OCK_NcGetExternWorkpieceZeroParams(IntPtr source,ref TWorkpieceFrame lpRet)
		{
			int nInteger = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));
			
			int ret = System.Runtime.InteropServices.Marshal.ReadInt32(source);
			TWorkpieceFrame[] bufer = new TWorkpieceFrame[1];
			
			PtrToWorkpieceFrame(new IntPtr(source.ToInt32()+nInteger),bufer,1);
			lpRet = bufer[0];
			return ret;
		}
		/// <summary>
		/// Writes the frame number at offset 0 and the frame at offset 4. The frame goes through a
		/// one-element array because WorkpieceFrameToPtr works on arrays.
		/// </summary>
		public static void In_OCK_NcPutWorkpieceZeroParamsToPtr(int nNo,TWorkpieceFrame source, IntPtr destination)
		{
			int nInteger = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));
			
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nNo);
			TWorkpieceFrame[] buffer = new TWorkpieceFrame[1];

			buffer[0] = source;
			WorkpieceFrameToPtr(buffer,new IntPtr(destination.ToInt32()+nInteger),1);
		}
		/// <summary>
		/// 18 ints: mask and count, then room for at most 16 position values.
		/// </summary>
		public static int SizeOfIn_OCK_NcPutRelativePosition
		{
			get
			{
				return System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))*18;
			}
		}
		
		/// <summary>
		/// Layout is the mask at 0, nLength at 4, then nLength ints from offset 8. nLength must not
		/// exceed 16 or the write runs past a block sized by SizeOfIn_OCK_NcPutRelativePosition.
		/// source must hold at least nLength values.
		/// </summary>
		public static void In_OCK_NcPutRelativePositionToPtr(int mask,int nLength,int[] source,IntPtr destination)
		{
			int nInteger = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));
			
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,mask);
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger,nLength);

			for (int i=0;i<nLength;i++)
			{
				System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger*(i+2),source[i]);
			}
		}
		/// <summary>
		/// Return code and count ints, then nLength doubles. Example: 6 doubles need 8 + 48 = 56
		/// bytes.
		/// </summary>
		public static int SizeOfOCK_DoubleArray(int nLength)
		{
			return System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))*2+
				System.Runtime.InteropServices.Marshal.SizeOf(typeof(Double))*nLength;
		}
		/// <summary>
		/// Same count check as the other array readers: an invalid count returns 1 and keeps the
		/// old lpRet. Valid doubles are bulk-copied from offset 8.
		/// </summary>
		public static int PtrToOCK_DoubleArray(IntPtr source,ref Double[] lpRet,int nLength)
		{
			int nInteger = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));

			int ret = System.Runtime.InteropServices.Marshal.ReadInt32(source);

			int n_Num = System.Runtime.InteropServices.Marshal.ReadInt32(source,nInteger);

			if ((n_Num <= 0)||(n_Num > nLength))
				return 1;

			lpRet = new Double[n_Num];
			System.Runtime.InteropServices.Marshal.Copy(new IntPtr(source.ToInt32()+nInteger*2),lpRet,0,n_Num);

			return ret;
			
		}
		/// <summary>
		/// Return code, count, then nLength ints, giving (nLength+2)*4 bytes.
		/// </summary>
		public static int SizeOfOCK_IntArrayOut(int nLength)
		{
			return System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))*(nLength+2);
		}
		public static int PtrToOCK_IntArrayOut(IntPtr source,ref int[] lpRet,int nLength)
		{
			int nInteger = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));

			int ret = System.Runtime.InteropServices.Marshal.ReadInt32(source);

			int n_Num = System.Runtime.InteropServices.Marshal.ReadInt32(source,nInteger);

			if ((n_Num <= 0)||(n_Num > nLength))
				return 1;

			lpRet = new Int32[n_Num];
			System.Runtime.InteropServices.Marshal.Copy(new IntPtr(source.ToInt32()+nInteger*2),lpRet,0,n_Num);

			return ret;
		}
		/// <summary>
		/// Input int array: a count int followed by nLength values, with no return-code slot.
		/// </summary>
		public static int SizeOfOCK_IntArrayIn(int nLength)
		{
			return System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))*(nLength+1);
		}
		/// <summary>
		/// Writes nLength at offset 0 and source[0..nLength-1] from offset 4. source must hold at
		/// least nLength items.
		/// </summary>
		public static void OCK_IntArrayInToPtr(int[] source,int nLength,IntPtr destination)
		{
			int nInteger = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));
			
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nLength);

			for (int i=0;i<nLength;i++)
			{
				System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger*(i+1),source[i]);
			}
		}
		/// <summary>
		/// Four header ints (return code, dump handle, log data count, rest count) followed by
		/// nLength uint log entries.
		/// </summary>
		public static int SizeOfOut_OCK_OPLogDump(uint nLength)
		{
			return System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))*((Int32) nLength+4);
		}
		/// <summary>
		/// Unlike the other array readers, this does not allocate lpLogData or check the count
		/// against a capacity. It writes nLogDataCount entries into the caller's array, so that
		/// array must already hold at least the count the block reports. nRestCount is read but
		/// only passed back to the caller.
		/// </summary>
		public static int PtrToOut_OCK_OPLogDump(IntPtr  source,ref uint hDumpHandle,ref uint nLogDataCount,ref int nRestCount,ref uint[] lpLogData)
		{
			int nInteger = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));

			int ret = System.Runtime.InteropServices.Marshal.ReadInt32(source);
			hDumpHandle = (uint) System.Runtime.InteropServices.Marshal.ReadInt32(source,nInteger);
			nLogDataCount = (uint) System.Runtime.InteropServices.Marshal.ReadInt32(source,nInteger*2);
			nRestCount = System.Runtime.InteropServices.Marshal.ReadInt32(source,nInteger*3);
			for (int i=0;i<nLogDataCount;i++)
			{
				lpLogData[i] = (uint) System.Runtime.InteropServices.Marshal.ReadInt32(source,nInteger*(i+4));
			}
			return ret;
		}
		/// <summary>
		/// Six header ints (device id, trigger type, number, table length, rule value, rule param)
		/// followed by nLength catch-table entries.
		/// </summary>
		public static int SizeOfIn_OCK_ETMgr_RegisterPollingEvent(int nLength)
		{
			return System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))*(6+nLength);
		}
		/// <summary>
		/// Writes the six header ints in order, then nTabLen table entries from int index 6. The
		/// uint entries are stored by casting to int, keeping their bit pattern. pCatchTable must
		/// hold at least nTabLen items, and the block must be sized with nLength &gt;= nTabLen.
		/// </summary>
		public static void In_OCK_ETMgr_RegisterPollingEventToPtr(int nLogDeviceId, int nTrigger_Type,int nNum, int nTabLen,
			TCatchRule tRuleDef,uint[] pCatchTable,ref IntPtr destination)
		{
			int nInteger = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));
			
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nLogDeviceId);
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger,nTrigger_Type);
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger*2,nNum);
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger*3,nTabLen);
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger*4,tRuleDef.nRuleVaue);
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger*5,tRuleDef.nRuleParam);
			for (int i = 0; i < nTabLen; i++)
				System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger*(i+6),(int) pCatchTable[i]);
		}
		/// <summary>
		/// Same as the polling variant but without the number field: five header ints, then the
		/// table.
		/// </summary>
		public static int SizeOfIn_OCK_ETMgr_RegisterEvent(int nLengh)
		{
			return System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))*(5+nLengh);
		}
		/// <summary>
		/// The header is one int shorter than the polling variant's, so the table starts at int
		/// index 5 here instead of 6.
		/// </summary>
		public static void In_OCK_ETMgr_RegisterEventToPtr(int nLogDeviceId,int nTrigger_Type,int nTabLen,TCatchRule tRuleDef,uint[] pCatchTable,ref IntPtr destination)
		{
			int nInteger = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));
			
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nLogDeviceId);
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger,nTrigger_Type);
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger*2,nTabLen);
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger*3,tRuleDef.nRuleVaue);
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger*4,tRuleDef.nRuleParam);
			for (int i = 0; i < nTabLen; i++)
				System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger*(i+5),(int) pCatchTable[i]);
		}
		/// <summary>
		/// Three header ints (return code, bytes read, error code), then nLength bytes of record
		/// data.
		/// </summary>
		public static int SizeOfOut_OCK_ETMgr_DumpRecords(int nLength)
		{
			return System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))*3
				+ System.Runtime.InteropServices.Marshal.SizeOf(typeof(Byte))*nLength;
		}
		/// <summary>
		/// Copies nReadSize bytes one at a time from offset 12 into lpBuffer. The caller's buffer
		/// must already be at least nReadSize long, because it is neither allocated nor
		/// bounds-checked against the count here.
		/// </summary>
		public static int PtrToOut_OCK_ETMgr_DumpRecords(IntPtr source,ref int nReadSize,ref uint nErrorCode,ref byte[] lpBuffer)
		{
			int nInteger = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));
			int nByte = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Byte));

			int ret = System.Runtime.InteropServices.Marshal.ReadInt32(source);
			nReadSize = System.Runtime.InteropServices.Marshal.ReadInt32(source,nInteger);
			nErrorCode = (uint) System.Runtime.InteropServices.Marshal.ReadInt32(source,nInteger*2);
			
			for (int i=0;i<nReadSize;i++)
			{
				lpBuffer[i] = System.Runtime.InteropServices.Marshal.ReadByte(source,nInteger*3+nByte*i);
			}
			return ret;
		}
		public static int SizeOfOCK_ETMgr_RegisterPollingEventEx(int nLength)
		{
			// --- 2代表一個StartTrigger, int EndTrigger
			// ---- 2代表一個CatchTable, int nCatchVaue,nCatchParam
			return System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))*(6+2+2*nLength);
		}

		/// <summary>
		/// Writes eight header ints: device id, polling trigger type, number, table length, then
		/// start and end rule value/param pairs. The table pairs follow from int index 8. Example
		/// with nTableLen 2: pair 0 sits at ints 8-9 and pair 1 at ints 10-11, for 12 ints (48
		/// bytes) in all, matching SizeOfOCK_ETMgr_RegisterPollingEventEx(2).
		/// </summary>
		public static void OCK_ETMgr_RegisterPollingEventExToPtr(int nLogDeviceId, int nPollingTgr_Type,int nNum, int nTableLen,
			TCatchRuleEx tRuleDef,TCatchData[] pCatchTable,ref IntPtr destination)
		{
			int nInteger = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));
			
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nLogDeviceId);
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger,nPollingTgr_Type);
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger*2,nNum);
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger*3,nTableLen);
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger*4,tRuleDef.nStartRuleVaue);
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger*5,tRuleDef.nStartRuleParam);
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger*6,tRuleDef.nEndRuleVaue);
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger*7,tRuleDef.nEndRuleParam);
			// 複合類型CatchTable的內容要放在Start和End之後
			for (int i = 0; i < nTableLen; i++)
			{
				System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger*(8+ 2*i) ,(int) pCatchTable[i].nCatchVaue);
				System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger*(9+2*i) ,(int) pCatchTable[i].nCatchParam);
			}
		}
		/// <summary>
		/// Seven header ints (no number field) plus two ints per catch-table entry.
		/// </summary>
		public static int SizeOfOCK_ETMgr_RegisterEventEx(int nLength)
		{
			return System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))*(7+2*nLength);
		}
		/// <summary>
		/// Same layout as the polling Ex writer minus the number field, so every offset is one int
		/// lower and the table pairs begin at int index 7.
		/// </summary>
		public static void OCK_ETMgr_RegisterEventExToPtr(int nLogDeviceId, int nTgr_Type,int nTableLen,
			TCatchRuleEx tRuleDef,TCatchData[] pCatchTable,ref IntPtr destination)
		{
			int nInteger = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));
			
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nLogDeviceId);
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger,nTgr_Type);
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger*2,nTableLen);
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger*3,tRuleDef.nStartRuleVaue);
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger*4,tRuleDef.nStartRuleParam);
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger*5,tRuleDef.nEndRuleVaue);
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger*6,tRuleDef.nEndRuleParam);
			// 複合類型CatchTable的內容要放在Start和End之後
			for (int i = 0; i < nTableLen; i++)
			{
				System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger*(7+ 2*i) ,(int) pCatchTable[i].nCatchVaue);
				System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger*(8+2*i) ,(int) pCatchTable[i].nCatchParam);
			}
		}

		//=================================================
		// 使用者定義的Marshal在此以後寫
		//=================================================
		public static int SizeOfIn_OCK_DQ_Init(int nLength)
		{
			// Four header ints, then two arrays of nLength ints each: function ids and their
			// arguments.
			return
				System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))* (2 * nLength + 4);
		}

		/// <summary>
		/// Header order is channel count, data length, sample time, buffer length. FuncID fills int
		/// indexes 4 to 4+N-1, and nArgument follows right after at 4+N. Example with 2 channels:
		/// FuncID at ints 4-5, arguments at ints 6-7. Both arrays must hold at least NumOfChannel
		/// items.
		/// </summary>
		public static void In_OCK_DQ_InitToPtr(int[] FuncID,int[] nArgument,int NumOfChannel, int nDataLength,int nSampleTime,int nBufferLength,IntPtr destination)
		{
			int nInteger = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));
			
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,NumOfChannel);
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger,nDataLength);
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger * 2,nSampleTime);
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger * 3,nBufferLength);
			for (int i=0;i<NumOfChannel;i++)
			{
				System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger*(i+4),FuncID[i]);
				System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger*(i+NumOfChannel+4),nArgument[i]);
			}
		}
		/// <summary>
		/// Return code and count, then nLength raw bytes.
		/// </summary>
		public static int SizeOfOCK_ByteArray(int nLength)
		{
			return
				System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))*2+
				System.Runtime.InteropServices.Marshal.SizeOf(typeof(Byte))*nLength;
		}
		/// <summary>
		/// Uses the same count check, then bulk-copies n_Num bytes from offset 8 into a newly
		/// allocated array.
		/// </summary>
		public static int PtrToOCK_ByteArray(IntPtr source,ref byte[] lpRet, int nLength)
		{
			int nInteger = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));

			int ret = System.Runtime.InteropServices.Marshal.ReadInt32(source);

			int n_Num = System.Runtime.InteropServices.Marshal.ReadInt32(source,nInteger);

			if ((n_Num <= 0)||(n_Num > nLength))
				return 1;

			lpRet = new Byte[n_Num];
			System.Runtime.InteropServices.Marshal.Copy(new IntPtr(source.ToInt32()+nInteger*2),lpRet,0,n_Num);

			return ret;
		}
		/// <summary>
		/// Header of two ints, then per timer two shorts and two ints, which is 12 bytes per
		/// record.
		/// </summary>
		public static int SizeOfOCK_PlcTimerArray(int nLength)
		{
			return
				System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))*2+
				(System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int16))*2+
				System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))*2)*nLength;
		}
		/// <summary>
		/// Each 12-byte record after the 8-byte header holds State (short at +0), Type (short at
		/// +2), Setting (int at +4) and Elapse (int at +8). Example: the second timer (i=1) starts
		/// at 8 + 12 = 20, so its Setting is read at 24.
		/// </summary>
		public static int PtrToOCK_PlcTimerArray(IntPtr source,ref TPlcTimer[] lpRet, int nLength)
		{
			int nInteger = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));
			int nShort = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int16));
			int nRecordSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int16))*2+
				System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))*2;

			int ret = System.Runtime.InteropServices.Marshal.ReadInt32(source);

			int n_Num = System.Runtime.InteropServices.Marshal.ReadInt32(source,nInteger);

			if ((n_Num <= 0)||(n_Num > nLength))
				return 1;

			lpRet = new TPlcTimer[n_Num];


			for (int i=0;i<n_Num;i++)
			{
				lpRet[i] = new TPlcTimer();
				lpRet[i].State = System.Runtime.InteropServices.Marshal.ReadInt16(source,nRecordSize*i+nInteger*2);
				lpRet[i].Type = System.Runtime.InteropServices.Marshal.ReadInt16(source,nRecordSize*i+nInteger*2+nShort);
				lpRet[i].Setting = System.Runtime.InteropServices.Marshal.ReadInt32(source,nRecordSize*i+nInteger*2+nShort*2);
				// nInteger*3+nShort*2 equals the 8-byte header plus 4 for Setting plus 4 for the
				// two shorts, which puts Elapse at record offset 8.
				lpRet[i].Elapse = System.Runtime.InteropServices.Marshal.ReadInt32(source,nRecordSize*i+nInteger*3+nShort*2);
			}

			return ret;
		}
		/// <summary>
		/// Same 12-byte record layout as the timer array.
		/// </summary>
		public static int SizeOfOCK_PlcCounterArray(int nLength)
		{
			return
				System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))*2+
				(System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int16))*2+
				System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))*2)*nLength;
		}
		/// <summary>
		/// Reads like PtrToOCK_PlcTimerArray, except the last int of each record goes to Count
		/// instead of Elapse.
		/// </summary>
		public static int PtrToOCK_PlcCounterArray(IntPtr source,ref TPlcCounter[] lpRet, int nLength)
		{
			int nInteger = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));
			int nShort = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int16));
			int nRecordSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int16))*2+
				System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))*2;

			int ret = System.Runtime.InteropServices.Marshal.ReadInt32(source);

			int n_Num = System.Runtime.InteropServices.Marshal.ReadInt32(source,nInteger);

			if ((n_Num <= 0)||(n_Num > nLength))
				return 1;

			lpRet = new TPlcCounter[n_Num];

			for (int i=0;i<n_Num;i++)
			{
				lpRet[i] = new TPlcCounter();
				lpRet[i].State = System.Runtime.InteropServices.Marshal.ReadInt16(source,nRecordSize*i+nInteger*2);
				lpRet[i].Type = System.Runtime.InteropServices.Marshal.ReadInt16(source,nRecordSize*i+nInteger*2+nShort);
				lpRet[i].Setting = System.Runtime.InteropServices.Marshal.ReadInt32(source,nRecordSize*i+nInteger*2+nShort*2);
				lpRet[i].Count = System.Runtime.InteropServices.Marshal.ReadInt32(source,nRecordSize*i+nInteger*3+nShort*2);
			}

			return ret;
		}

		/// <summary>
		/// Return code and count, then nLength chars at the system default char size.
		/// </summary>
		public static int SizeOfOCK_CharArray(int nLength)
		{
			return
				System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))*2+
				System.Runtime.InteropServices.Marshal.SystemDefaultCharSize*nLength;
		}
		/// <summary>
		/// Copies exactly n_Num UTF-16 chars from offset 8 into a new string, so no terminator is
		/// needed in the buffer. On an invalid count, destination keeps its previous value and 1 is
		/// returned.
		/// </summary>
		public static int PtrToOCK_CharArray(IntPtr source,ref string destination,int nLength)
		{
			int nInteger = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));

			int ret = System.Runtime.InteropServices.Marshal.ReadInt32(source);

			int n_Num = System.Runtime.InteropServices.Marshal.ReadInt32(source,nInteger);

			if ((n_Num <= 0)||(n_Num > nLength))
				return 1;

            char[] ss = new char[n_Num];
			
			System.Runtime.InteropServices.Marshal.Copy(new IntPtr(source.ToInt32()+nInteger*2),ss,0,n_Num);
			destination = new string(ss);
			return ret;
		}
		/// <summary>
		/// Return code and count, then nLength 16-byte TOcVariant records.
		/// </summary>
		public static int SizeOfOCK_TOcVariantArray(int nLength)
		{
			return System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))*2+
				SizeOfTOcVariant*nLength;
		}
		/// <summary>
		/// After the count check, the records from offset 8 are decoded by PtrToTOcVariant. Strings
		/// and unknown tags therefore come back as Vacant.
		/// </summary>
		public static int PtrToOCK_TOcVariantArray(IntPtr source,ref object[] lpRet,int nLength)
		{
			int nInteger = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));

			int ret = System.Runtime.InteropServices.Marshal.ReadInt32(source);

			int n_Num = System.Runtime.InteropServices.Marshal.ReadInt32(source,nInteger);

			if ((n_Num <= 0)||(n_Num > nLength))
				return 1;

			lpRet = new object[n_Num];
			PtrToTOcVariant(new IntPtr(source.ToInt32()+nInteger*2),lpRet,n_Num);
			return ret;
		}
		/// <summary>
		/// A return code followed by exactly one TOcVariant, with no count field.
		/// </summary>
		public static int SizeOfOCK_TOcVariant()
		{
			return System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))+SizeOfTOcVariant;
		}
		/// <summary>
		/// Decodes the single record at offset 4 through a one-element array, because
		/// PtrToTOcVariant fills arrays.
		/// </summary>
		public static int PtrToOCK_TOcVariant(IntPtr source,ref object lpRet)
		{
			int nInteger = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));

			int ret = System.Runtime.InteropServices.Marshal.ReadInt32(source);
			object[] bufer = new object[1];

			PtrToTOcVariant(new IntPtr(source.ToInt32()+nInteger),bufer,1);
			lpRet = bufer[0];
			return ret;
		}
		/// <summary>
		/// Writes the item number at offset 0 and one TOcVariant at offset 4. source is passed by
		/// ref but is not changed here.
		/// </summary>
		public static void OCK_TOcVariantToPtr(int nNo,ref object source,IntPtr destination)
		{
			int nInteger = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));
			
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nNo);

			object[] buffer = new object[1];
			buffer[0] = source;
			TOcVariantToPtr(buffer,new IntPtr(destination.ToInt32()+nInteger),1);
		}
		/// <summary>
		/// Coordinate and number ints, then one TOcVariant, giving 8 + 16 = 24 bytes.
		/// </summary>
		public static int SizeOfIn_OCK_NcCoordVarPutValueParams()
		{
			return System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))*2+SizeOfTOcVariant;
		}
		/// <summary>
		/// Writes the coordinate at 0, the number at 4 and the value record at 8. Only int and
		/// double values keep their data; anything else is written with the Empty tag.
		/// </summary>
		public static void In_OCK_NcCoordVarPutValueParamsToPtr(int nCoord,int nNo,object source,IntPtr destination)
		{
			int nInteger = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));
			
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nCoord);
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger,nNo);

			object[] buffer = new object[1];
			buffer[0] = source;
			TOcVariantToPtr(buffer,new IntPtr(destination.ToInt32()+nInteger*2),1);
		}
		/// <summary>
		/// Return code and count, then nLength alarm records of SizeOfAlarmInfo bytes each.
		/// </summary>
		public static int SizeOfOCK_AlarmInfoArray(int nLength)
		{
			return System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))*2+
				SizeOfAlarmInfo*nLength;
		}

		/// <summary>
		/// After the shared count check, the records from offset 8 are decoded by PtrToAlarmInfo.
		/// </summary>
		public static int PtrToOCK_AlarmInfoArray(IntPtr source,ref TAlarmInfo[] lpRet,int nLength)
		{
			int nInteger = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));

			int ret = System.Runtime.InteropServices.Marshal.ReadInt32(source);

			int n_Num = System.Runtime.InteropServices.Marshal.ReadInt32(source,nInteger);

			if ((n_Num <= 0)||(n_Num > nLength))
				return 1;

			lpRet = new TAlarmInfo[n_Num];
			PtrToAlarmInfo(new IntPtr(source.ToInt32()+nInteger*2),lpRet,n_Num);
			return ret;
		}

		/// <summary>
		/// A return code followed by nCapacity ParamSpec records (three ints and 128 chars each).
		/// There is no count field.
		/// </summary>
		public static int SizeOfOut_OCK_ParamDumpParams(int nCapacity)
		{
			return System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))
				+nCapacity * (System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))*3+ 
				System.Runtime.InteropServices.Marshal.SystemDefaultCharSize*128);
		}

		/// <summary>
		/// Has no count field and no count check: it always decodes nCapacity records starting at
		/// offset 4. destination must already be an array of at least nCapacity elements, since it
		/// is filled in place and not reallocated.
		/// </summary>
		public static int PtrToOut_OCK_ParamDumpParams(IntPtr source , ref TParamSpec[] destination, int nCapacity)
		{
			int nInteger = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));

			int ret = System.Runtime.InteropServices.Marshal.ReadInt32(source,0);
			
			PtrToParamSpec(new IntPtr(source.ToInt32()+nInteger),destination,nCapacity);
			return ret;
		}

		/// <summary>
		/// Record layout: No (int), Title (128 chars), UBound (int), LBound (int). With 2-byte
		/// chars this is 4 + 256 + 4 + 4 = 268 bytes.
		/// </summary>
		public static int SizeOfParamSpec
		{
			get
			{
				return System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))*3+
					System.Runtime.InteropServices.Marshal.SystemDefaultCharSize*128;
			}
		}
 
		/// <summary>
		/// Title is read with PtrToStringUni, which stops at the first zero char. The 128-char
		/// field must therefore contain a terminator for the read to stay inside the record. UBound
		/// and LBound follow the full 128-char field, whatever the title length.
		/// </summary>
		public static void PtrToParamSpec(IntPtr source,TParamSpec[] destination,int length)
		{
			int nRecordSize = SizeOfParamSpec;
			int nInteger = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));

			int nTitleOffset = nInteger;
			int nUBoundOffset = nTitleOffset + System.Runtime.InteropServices.Marshal.SystemDefaultCharSize*128;
			int nLBoundOffset = nUBoundOffset + System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));

			for (int i=0;i<length;i++)
			{
				destination[i] = new TParamSpec();
				destination[i].No = System.Runtime.InteropServices.Marshal.ReadInt32(source,nRecordSize*i);
				destination[i].Title = System.Runtime.InteropServices.Marshal.PtrToStringUni(new IntPtr(source.ToInt32()+nRecordSize*i+nTitleOffset));
				destination[i].UBound = System.Runtime.InteropServices.Marshal.ReadInt32(source,nRecordSize*i+nUBoundOffset);
				destination[i].LBound = System.Runtime.InteropServices.Marshal.ReadInt32(source,nRecordSize*i+nLBoundOffset);
			}
		}

		/// <summary>
		/// Return code and count, then nCapacity tool offset records of 48 bytes each.
		/// </summary>
		public static int SizeOfOCK_ToolOffsetArray(int nCapacity)
		{
			return System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))*2+
				SizeOfToolOffset*nCapacity;
		}

		/// <summary>
		/// After the shared count check, the records from offset 8 are decoded by PtrToToolOffset.
		/// </summary>
		public static int PtrToOCK_ToolOffsetArray(IntPtr source,ref TToolOffset[] lpRet,int nLength)
		{
			int nInteger = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));

			int ret = System.Runtime.InteropServices.Marshal.ReadInt32(source);

			int n_Num = System.Runtime.InteropServices.Marshal.ReadInt32(source,nInteger);

			if ((n_Num <= 0)||(n_Num > nLength))
				return 1;

			lpRet = new TToolOffset[n_Num];
			PtrToToolOffset(new IntPtr(source.ToInt32()+nInteger*2),lpRet,n_Num);
			return ret;
		}
		/// <summary>
		/// Writes the starting number at 0, nLength at 4, then nLength tool offset records from
		/// offset 8. The block must be sized by SizeOfOCK_ToolOffsetArray with a capacity of at
		/// least nLength.
		/// </summary>
		public static void OCK_ToolOffsetArrayToPtr(int nNo,int nLength,TToolOffset[] source,IntPtr destination)
		{
			int nInteger = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));

			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nNo);
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nInteger,nLength);
			ToolOffsetToPtr(source,new IntPtr(destination.ToInt32()+nInteger*2),nLength);
		}
		// -------- 精度管理器專用 ----------

		public static int SizeOfOCK_PrecisionRecord
		{
			// A return code or number int followed by one precision record of 80 bytes.
			get
			{
				return System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))+
					SizeOfPrecisionRecord;
			}
		}
		/// <summary>
		/// Reads the return code at 0 and one precision record at offset 4, through a one-element
		/// array.
		/// </summary>
		public static int PtrToOCK_PrecisionRecord(IntPtr source,ref TPrecisionRecord destination)
		{
			int nInteger = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));

			int ret = System.Runtime.InteropServices.Marshal.ReadInt32(source);

			TPrecisionRecord[] buffer = new TPrecisionRecord[1];
			PtrToPrecisionRecord(new IntPtr(source.ToInt32()+nInteger),buffer,1);
			destination = buffer[0];
			return ret;
		}
		/// <summary>
		/// Mirrors PtrToOCK_PrecisionRecord: the record number goes at 0 and the record at offset
		/// 4.
		/// </summary>
		public static void OCK_PrecisionRecordToPtr(int nNo,TPrecisionRecord source,IntPtr destination)
		{
			int nInteger = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));
			System.Runtime.InteropServices.Marshal.WriteInt32(destination,nNo);

			TPrecisionRecord[] buffer = new TPrecisionRecord[1];
			buffer[0] = source;
			PrecisionRecordToPtr(buffer,new IntPtr(destination.ToInt32()+nInteger),1);
		}

		/// <summary>
		/// Each record takes 20 ints (80 bytes), but only the first eight are mapped to fields by
		/// the reader and writer below. The other twelve are skipped when reading and left as they
		/// are when writing.
		/// </summary>
		public static int SizeOfPrecisionRecord
		{
			get
			{
				return System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))*20;
			}
		}
 
		/// <summary>
		/// Reads the eight mapped ints of each record, in the fixed order PostTA, CornerFeedrate,
		/// ArcRefFeedrate, CuttingTA, BellShapeTA, CuttingTOL, RadialCmpsEnable, ChordErrTol.
		/// PrecisionRecordToPtr uses the same order, so the two round-trip.
		/// </summary>
		public static void PtrToPrecisionRecord(IntPtr source,TPrecisionRecord[] destination,int length)
		{
			int nRecordSize = SizeOfPrecisionRecord;
			int nInteger = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));

			for (int i=0;i<length;i++)
			{
				destination[i] = new TPrecisionRecord();
				destination[i].PostTA   = System.Runtime.InteropServices.Marshal.ReadInt32(source,nRecordSize*i+0);
				destination[i].CornerFeedrate = System.Runtime.InteropServices.Marshal.ReadInt32(source,nRecordSize*i+nInteger*1);
				destination[i].ArcRefFeedrate = System.Runtime.InteropServices.Marshal.ReadInt32(source,nRecordSize*i+nInteger*2);
				destination[i].CuttingTA      = System.Runtime.InteropServices.Marshal.ReadInt32(source,nRecordSize*i+nInteger*3);
				destination[i].BellShapeTA    = System.Runtime.InteropServices.Marshal.ReadInt32(source,nRecordSize*i+nInteger*4);
				destination[i].CuttingTOL     = System.Runtime.InteropServices.Marshal.ReadInt32(source,nRecordSize*i+nInteger*5);
				destination[i].RadialCmpsEnable   = System.Runtime.InteropServices.Marshal.ReadInt32(source,nRecordSize*i+nInteger*6);
				destination[i].ChordErrTol = System.Runtime.InteropServices.Marshal.ReadInt32(source,nRecordSize*i+nInteger*7);
			}
		}

		/// <summary>
		/// Writes the same eight ints, in the same order and at the same offsets as
		/// PtrToPrecisionRecord reads them.
		/// </summary>
		public static void PrecisionRecordToPtr(TPrecisionRecord[] source,IntPtr destination,int length)
		{
			int nRecordSize = SizeOfPrecisionRecord;
			int nInteger = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));

			for (int i=0;i<length;i++)
			{
			
				System.Runtime.InteropServices.Marshal.WriteInt32(destination,nRecordSize*i+0,source[i].PostTA);
				System.Runtime.InteropServices.Marshal.WriteInt32(destination,nRecordSize*i+nInteger*1,source[i].CornerFeedrate);
				System.Runtime.InteropServices.Marshal.WriteInt32(destination,nRecordSize*i+nInteger*2,source[i].ArcRefFeedrate);
				System.Runtime.InteropServices.Marshal.WriteInt32(destination,nRecordSize*i+nInteger*3,source[i].CuttingTA);
				System.Runtime.InteropServices.Marshal.WriteInt32(destination,nRecordSize*i+nInteger*4,source[i].BellShapeTA);
				System.Runtime.InteropServices.Marshal.WriteInt32(destination,nRecordSize*i+nInteger*5,source[i].CuttingTOL);
				System.Runtime.InteropServices.Marshal.WriteInt32(destination,nRecordSize*i+nInteger*6,source[i].RadialCmpsEnable);
				System.Runtime.InteropServices.Marshal.WriteInt32(destination,nRecordSize*i+nInteger*7,source[i].ChordErrTol);
			}
		}

		//-------------------------------------
		public static int SizeOfOCK_CncVersion(int nLength)
		{
			// Two header ints then nLength version records, the nLength passed to the reader.
			return System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))*2 + SizeOfCncVersion*nLength;
		}
		/// <summary>
		/// After the shared count check, the version records from offset 8 are decoded by
		/// PtrToVersionInfo.
		/// </summary>
		public static int PtrToOCK_CncVersion(IntPtr source,ref TVersionInfo[] lpRet,int nLength)
		{
			int nInteger = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));

			int ret = System.Runtime.InteropServices.Marshal.ReadInt32(source);

			int n_Num = System.Runtime.InteropServices.Marshal.ReadInt32(source,nInteger);

			if ((n_Num <= 0)||(n_Num > nLength))
				return 1;

			lpRet = new TVersionInfo[n_Num];
			PtrToVersionInfo(new IntPtr(source.ToInt32()+nInteger*2),lpRet,n_Num);
			return ret;
		}
		/// <summary>
		/// A 32-char UTF-16 module name (64 bytes) followed by four shorts, giving 72 bytes per
		/// record.
		/// </summary>
		public static int SizeOfCncVersion
		{
			get
			{
				return System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int16))*4
					+System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int16))*32;
			}
		}

		public static void PtrToVersionInfo(IntPtr source,TVersionInfo[] destination,int length)
		{
			// ModuleName (字符 32*2)
			// FileMajorPart (字符 2)
			// FileMinorPart (字符 2)
			// FileBuildPart (字符 2)
			// FilePrivatePart (字符 2)
			int nRecordSize = SizeOfCncVersion;

			// The four version shorts follow the 64-byte name at record offsets 64, 66, 68 and 70.
			int nMajorOffset = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int16))*32;
			int nMinorOffset = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int16))*32+System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int16));
			int nBuildOffset = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int16))*32+System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int16))*2;
			int nPrivateOffset = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int16))*32+System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int16))*3;

			for (int i=0;i<length;i++)
			{
				destination[i] = new TVersionInfo();
				// The module name starts at the record start and is read up to its first zero
				// char, so the 32-char field must be zero-terminated.
				destination[i].strModuleName = System.Runtime.InteropServices.Marshal.PtrToStringUni(new IntPtr(source.ToInt32()+nRecordSize*i));
				destination[i].nFileMajorPart = System.Runtime.InteropServices.Marshal.ReadInt16(source,nRecordSize*i+nMajorOffset);
				destination[i].nFileMinorPart = System.Runtime.InteropServices.Marshal.ReadInt16(source,nRecordSize*i+nMinorOffset);
				destination[i].nFileBuildPart = System.Runtime.InteropServices.Marshal.ReadInt16(source,nRecordSize*i+nBuildOffset);
				destination[i].nFilePrivatePart = System.Runtime.InteropServices.Marshal.ReadInt16(source,nRecordSize*i+nPrivateOffset);
			}
		}

		//-------------------------------------

		public static int SizeOfOut_OCK_NcGetDirFilesInfo(int nLength)
		{
			// Return code and count, then per file three uints, two more uints and a 260-char
			// name. With 2-byte chars each record is 12 + 8 + 520 = 540 bytes.
			int nInteger = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));
			int nUInt = System.Runtime.InteropServices.Marshal.SizeOf(typeof(UInt32));
			int nMaxLength = 260;
			return nInteger*2 + 
				(nUInt*3+nUInt*2+System.Runtime.InteropServices.Marshal.SystemDefaultCharSize*nMaxLength)*nLength;
		}

		/// <summary>
		/// The reader's per-record offsets after the 8-byte header are: attributes at 0, last-write
		/// FILETIME low at 4 and high at 8, size high at 12, size low at 16, name at 20. An invalid
		/// count returns 1 and leaves lpRet unchanged. The name is read as UTF-16 up to its first
		/// zero char.
		/// </summary>
		public static int PtrToOut_OCK_NcGetDirFilesInfo(IntPtr source,int nLengthToRead,ref TMyFileInfo[] lpRet)
		{
			// int Return +  int n_Num + n * (MyFileInfo)
			//typedef struct _MyFileInfo
			//{
			//	DWORD dwFileAttributes;
			//	FILETIME ftLastWriteTime;
			//	DWORD nFileSizeHigh;
			//	DWORD nFileSizeLow;
			//	char cFileName[MAX_PATH];
			//}TMyFileInfo;

			int nInteger = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));
			int nUInt = System.Runtime.InteropServices.Marshal.SizeOf(typeof(UInt32));
			int nMaxLength = 260;

			// Three uints plus two ints give the same 20 bytes of fixed fields as the sizing
			// method's five uints, so both compute the same record size.
			int nRecordSize = nUInt*3 + nInteger*2 +nMaxLength*System.Runtime.InteropServices.Marshal.SystemDefaultCharSize;
			int ret = System.Runtime.InteropServices.Marshal.ReadInt32(source);

			int n_Num = System.Runtime.InteropServices.Marshal.ReadInt32(source,nInteger);

			if ((n_Num <= 0)||(n_Num > nLengthToRead))
				return 1;

			lpRet = new TMyFileInfo[n_Num];

			for (int i=0;i<n_Num;i++)
			{
				// Every offset adds nInteger*2 to skip the return code and count header. Example:
				// record 1's attributes are read at 8 + 540 = 548.
				lpRet[i].dwFileAttributes = (UInt32)System.Runtime.InteropServices.Marshal.ReadInt32(source,nInteger*2+nRecordSize*i);
				lpRet[i].ftLastWriteTime.dwLowDateTime = System.Runtime.InteropServices.Marshal.ReadInt32(source,nUInt+nInteger*2+nRecordSize*i);
				lpRet[i].ftLastWriteTime.dwHighDateTime = System.Runtime.InteropServices.Marshal.ReadInt32(source,nUInt+nInteger*3+nRecordSize*i);
				lpRet[i].nFileSizeHigh = (UInt32)System.Runtime.InteropServices.Marshal.ReadInt32(source,nUInt+nInteger*4+nRecordSize*i);
				lpRet[i].nFileSizeLow = (UInt32)System.Runtime.InteropServices.Marshal.ReadInt32(source,nUInt*2+nInteger*4+nRecordSize*i);
				lpRet[i].cFileName = System.Runtime.InteropServices.Marshal.PtrToStringUni(new IntPtr(source.ToInt32()+nUInt*3+nInteger*4+nRecordSize*i));
			}

			return ret;
		}

		/// <summary>
		/// A frame record holds 16 origin doubles (128 bytes), 16 mirror flags as ints (64 bytes),
		/// 16 angle doubles (128 bytes), the Exchange int and one more int. The total is 256 + 72 =
		/// 328 bytes.
		/// </summary>
		public static int SizeOfWorkpieceFrame
		{
			get
			{
				return System.Runtime.InteropServices.Marshal.SizeOf(typeof(Double))*16*2
					+System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))*18;
			}
		}

		/// <summary>
		/// Field offsets within a record are: Origin at 0, mirror ints at 128, Angle at 192,
		/// Exchange at 320. The last 4 bytes are not read. A new TWorkpieceFrame must already hold
		/// Origin, bMirror and Angle arrays of at least 16 elements, because the data is copied
		/// into them rather than into new arrays.
		/// </summary>
		public static void PtrToWorkpieceFrame(IntPtr source,TWorkpieceFrame[] destination,int length)
		{
			int nRecordSize = SizeOfWorkpieceFrame;
			
			int nMirrorOffset = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Double))*16;
			int nAngleOffset = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Double))*16 + System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))*16;
			int nExchangeOffset = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Double))*16 + System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))*16 + System.Runtime.InteropServices.Marshal.SizeOf(typeof(Double))*16;

			// Scratch array for the 16 mirror ints, reused for each record.
			int[] ints = new int[16];

			for (int i=0;i<length;i++)
			{
				destination[i] = new TWorkpieceFrame();
				System.Runtime.InteropServices.Marshal.Copy(new IntPtr(source.ToInt32()+nRecordSize*i),destination[i].Origin,0,16);
				System.Runtime.InteropServices.Marshal.Copy(new IntPtr(source.ToInt32()+nRecordSize*i+nMirrorOffset),ints,0,16);
				// Any nonzero mirror int counts as true, not just 1.
				for (int j=0;j<16;j++)
					destination[i].bMirror[j] = (ints[j]==0)?false:true;
				System.Runtime.InteropServices.Marshal.Copy(new IntPtr(source.ToInt32()+nRecordSize*i+nAngleOffset),destination[i].Angle,0,16);
				destination[i].Exchange = System.Runtime.InteropServices.Marshal.ReadInt32(source,nRecordSize*i+nExchangeOffset);
			}
		}
		/// <summary>
		/// Writes each frame with the same offsets as PtrToWorkpieceFrame. Mirror flags are stored
		/// as 1 or 0, and the last 4 bytes of each record are left as they were. The record size is
		/// recomputed here, matching SizeOfWorkpieceFrame.
		/// </summary>
		public static void WorkpieceFrameToPtr(TWorkpieceFrame[] source,IntPtr destination,int length)
		{
			int nRecordSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Double))*16*2
				+System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))*18;
			
			int nMirrorOffset = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Double))*16;
			int nAngleOffset = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Double))*16 + System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))*16;
			int nExchangeOffset = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Double))*16 + System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))*16 + System.Runtime.InteropServices.Marshal.SizeOf(typeof(Double))*16;

			int[] ints = new int[16];

			for (int i=0;i<length;i++)
			{
				System.Runtime.InteropServices.Marshal.Copy(source[i].Origin,0,new IntPtr(destination.ToInt32()+nRecordSize*i),16);
				for (int j=0;j<16;j++)
				{
					if (source[i].bMirror[j])
						ints[j] = 1;
					else
						ints[j] = 0;
				}
				System.Runtime.InteropServices.Marshal.Copy(ints,0,new IntPtr(destination.ToInt32()+nRecordSize*i+nMirrorOffset),16);
				System.Runtime.InteropServices.Marshal.Copy(source[i].Angle,0,new IntPtr(destination.ToInt32()+nRecordSize*i+nAngleOffset),16);
				System.Runtime.InteropServices.Marshal.WriteInt32(destination,nRecordSize*i+nExchangeOffset,source[i].Exchange);
			}
		}

		/// <summary>
		/// An 8-byte block holding the ToolNose short at its start, followed by five doubles, gives
		/// 48 bytes per record.
		/// </summary>
		public static int SizeOfToolOffset
		{
			get
			{
				return 8 + System.Runtime.InteropServices.Marshal.SizeOf(typeof(Double))*5;
			}
		}
		/// <summary>
		/// Reads ToolNose as a short at record offset 0 and the five doubles from offset 8, in the
		/// order radius geometry, radius wear, length geometry, length wear, tool angle. Bytes 2-7
		/// of each record are not read.
		/// </summary>
		public static void PtrToToolOffset(IntPtr source,TToolOffset[] destination,int length)
		{
			double[] dbls = new double[5];

			int nRecordSize = 8 + System.Runtime.InteropServices.Marshal.SizeOf(typeof(Double))*5;
			int nDoublesOffset = 8;
			for (int i=0;i<length;i++)
			{
				destination[i] = new TToolOffset();

				destination[i].ToolNose = System.Runtime.InteropServices.Marshal.ReadInt16(new IntPtr(source.ToInt32()+nRecordSize*i));
				System.Runtime.InteropServices.Marshal.Copy(new IntPtr(source.ToInt32() + nDoublesOffset + nRecordSize * i),dbls,0,5);
				destination[i].RadiusGeometry = dbls[0];
				destination[i].RadiusWear     = dbls[1];
				destination[i].LengthGeometry = dbls[2];
				destination[i].LengthWear     = dbls[3];
				destination[i].ToolAngle      = dbls[4];
			}
		}
		/// <summary>
		/// Writes the same layout as PtrToToolOffset: the short at 0 and the five doubles from 8.
		/// Bytes 2-7 of each record are left unchanged.
		/// </summary>
		public static void ToolOffsetToPtr(TToolOffset[] source,IntPtr destination,int length)
		{
			double[] dbls = new double[5];
			int nRecordSize = 8 + System.Runtime.InteropServices.Marshal.SizeOf(typeof(Double))*5;
			int nDoublesOffset = 8;
			for (int i=0;i<length;i++)
			{
				System.Runtime.InteropServices.Marshal.WriteInt16(new IntPtr(destination.ToInt32()+nRecordSize*i),source[i].ToolNose);

				dbls[0] = source[i].RadiusGeometry;
				dbls[1] = source[i].RadiusWear    ; 
				dbls[2] = source[i].LengthGeometry;
				dbls[3] = source[i].LengthWear    ;
				dbls[4] = source[i].ToolAngle     ;
				System.Runtime.InteropServices.Marshal.Copy(dbls,0,new IntPtr(destination.ToInt32() + nDoublesOffset + nRecordSize * i),5);
			}
		}

		// ------------------
		public static int SizeOfAlarmInfo
		{
			// Three shorts (class, object and alarm id), a SYSTEMTIME, then an 80-char hint text.
			// With a 16-byte SYSTEMTIME and 2-byte chars this is 6 + 16 + 160 = 182 bytes.
			get
			{
				return System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int16))*3+
					System.Runtime.InteropServices.Marshal.SizeOf(typeof(SYSTEMTIME))+
					System.Runtime.InteropServices.Marshal.SystemDefaultCharSize*80;
			}
		}

		/// <summary>
		/// The SYSTEMTIME sits at record offset 6 and the hint text right after it. The time is
		/// turned into a FILETIME in place, then into a UTC DateTime, with no local-time
		/// conversion. The hint is read up to its first zero char within the 80-char field.
		/// </summary>
		public static void PtrToAlarmInfo(IntPtr source,TAlarmInfo[] destination,int length)
		{
			int nShort = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int16));
			int nRecordSize = SizeOfAlarmInfo;
			int nHintOffset = nShort*3+System.Runtime.InteropServices.Marshal.SizeOf(typeof(SYSTEMTIME));
			// Reused as the ref target of SystemTimeToFileTime for each record.
			long nFileTime = 0;
			for (int i=0;i<length;i++)
			{
				destination[i] = new TAlarmInfo();

				destination[i].ClassID = (EAlarmClassID) System.Runtime.InteropServices.Marshal.ReadInt16(source,nRecordSize*i);

				destination[i].ObjectID = System.Runtime.InteropServices.Marshal.ReadInt16(source,nRecordSize*i+nShort);

				destination[i].AlarmID  = System.Runtime.InteropServices.Marshal.ReadInt16(source,nRecordSize*i+nShort*2);

				WinApi.SystemTimeToFileTime(new IntPtr(source.ToInt32() + nRecordSize*i+nShort*3),ref nFileTime);
				destination[i].Time = DateTime.FromFileTimeUtc(nFileTime);

				destination[i].HintText = System.Runtime.InteropServices.Marshal.PtrToStringUni(new IntPtr(source.ToInt32() + nRecordSize*i+nHintOffset));
			}
		}

		// ------------------
		public static void CheckRegisterToPtr(int[] source,IntPtr destination,int length)
		{
			// Writes source[0..length-1] as consecutive ints from offset 0, with no count header.
			// The block must hold at least length * 4 bytes.
			for (int i=0;i<length;i++)
			{
				System.Runtime.InteropServices.Marshal.WriteInt32(
					new IntPtr(destination.ToInt32()+i*System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))),source[i]);
			}
		}
	}
}
