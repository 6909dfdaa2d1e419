/*
 * Binds a native control library in OCAPI.dll by export ordinal and adds a few managed helpers
 * around it. A private holder object calls the native init when OcApi's static fields are
 * initialized, turns the integer result into an OcApiTCP.TInitialErrorCode, and calls the native
 * uninit from its finalizer only when init succeeded. InitOcFormLibrary reports that stored code.
 * CncSaveStringExt packs a string as UTF-8 bytes into consecutive 32-bit slots of one of three
 * stores, with a zero byte marking the end, and CncLoadStringExt reads it back, so both must use
 * the same store and start slot. The rest are P/Invoke declarations: KrnlAPI overloads on one
 * export, MultiTCPKrnlAPI overloads on another that also take a link handle, and shutdown,
 * restart, event, LAN query and resource lookup entry points.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Calleno.OpenCNC
{
    /// <summary>
    /// Every member shown is static. The holder field's initializer ties the native init to OcApi's
    /// static initialization, which runs no later than the first read of m_OCAPIPowerLine.
    /// </summary>
    internal class OcApi
    {
        /// <summary>
        /// Keeps the outcome of the native init for as long as the static field holds it.
        /// Constructing it makes the init call, and finalizing it undoes the init only when that
        /// call reported success, so init and uninit stay paired.
        /// </summary>
        private class OCAPIPowerLine
        {
            /// <summary>
            /// Starts as FAIL. If OCAPIInitEx throws, the object still exists and its finalizer
            /// runs later; this default keeps that finalizer away from OCAPIUninit.
            /// </summary>
            protected internal OcApiTCP.TInitialErrorCode byOCAPIInit = OcApiTCP.TInitialErrorCode.FAIL;
            /// <summary>
            /// OCAPIInitEx is a synchronous native call, so this constructor, and with it the first
            /// read of m_OCAPIPowerLine, waits until the native init returns.
            /// </summary>
            public OCAPIPowerLine()
            {
                // Passes OcApiTCP.RetriedTime as nRetriedTime and CncSetting.StartUp as bStartNc.
                // The chain below maps 0 and -2 through -6 one to one. Every other value,
                // including -1 and any positive number, becomes FAIL.
                int iRet = OcApi.OCAPIInitEx(OcApiTCP.RetriedTime, CncSetting.StartUp);
                
                if (iRet == 0)
                {
                    byOCAPIInit = OcApiTCP.TInitialErrorCode.OK;
                }
                else if (iRet == -2)
                {
                    byOCAPIInit = OcApiTCP.TInitialErrorCode.FINDANOTHERCNC;
                }
                else if (iRet == -3)
                {
                    byOCAPIInit = OcApiTCP.TInitialErrorCode.FINDMULTICNC;
                }
                else if (iRet == -4)
                {
                    byOCAPIInit = OcApiTCP.TInitialErrorCode.USERCANCEL;
                }
                else if (iRet == -5)
                {
                    byOCAPIInit = OcApiTCP.TInitialErrorCode.TIMEOUT;
                }
                else if (iRet == -6)
                {
                    byOCAPIInit = OcApiTCP.TInitialErrorCode.DELAYTIMEFAIL;
                }
                else
                {
                    byOCAPIInit = OcApiTCP.TInitialErrorCode.FAIL;
                    // Runs only for results outside 0 and -2..-6. Named failures such as TIMEOUT
                    // or USERCANCEL are recorded without this notification.
                    OcApiTCP.OnKernelInitFalse();
                }                
            }
            /// <summary>
            /// Runs only after the object becomes unreachable. Because a static field holds it,
            /// that cannot happen before OcApi itself goes away, and the runtime may not finalize
            /// it at process exit at all.
            /// </summary>
            ~OCAPIPowerLine()
            {
                // A failed init, or a constructor that threw before assigning a result, never
                // reaches OCAPIUninit.
                if (byOCAPIInit == OcApiTCP.TInitialErrorCode.OK)
                {
                    OcApi.OCAPIUninit();
                }
            }
        }

        /// <summary>
        /// The single instance is created once, during static initialization of OcApi, and is never
        /// replaced.
        /// </summary>
        static private OCAPIPowerLine m_OCAPIPowerLine = new OCAPIPowerLine();

        /// <summary>
        /// Returns the code captured during static initialization and makes no new attempt, so a
        /// FAIL here stays FAIL for the life of the type.
        /// </summary>
        static public OcApiTCP.TInitialErrorCode InitOcFormLibrary()
        {
            // Reading the field forces OcApi's static initializer, and with it OCAPIInitEx, to
            // have run first. A missing instance is reported as FAIL instead of being
            // dereferenced.
            if (m_OCAPIPowerLine == null)
            {
                return OcApiTCP.TInitialErrorCode.FAIL;
            }
            return m_OCAPIPowerLine.byOCAPIInit;
        }

        /// <summary>
        /// Asks the native layer for a controller on the LAN, passing strSerialNo as a
        /// wide-character buffer. The int result uses the same code table as OCAPIInitEx and is
        /// mapped the same way. Unlike the holder constructor, an unknown code here raises no
        /// OnKernelInitFalse notification.
        /// </summary>
        static public OcApiTCP.TInitialErrorCode QueryRemoteCNCatLan(System.Text.StringBuilder strSerialNo, int iLen)
        {
            // The marshaller gives native code a buffer sized from strSerialNo's capacity and
            // copies the text back after the call. iLen travels separately as nLength, and nothing
            // here ties it to that capacity.
            int iResult = OCAPIQueryCNCatLan(strSerialNo, iLen);
            // For example, -3 gives FINDMULTICNC, while -1 or 7 both give FAIL.
            if (iResult == 0)
            {
                return OcApiTCP.TInitialErrorCode.OK;
            }
            else if (iResult == -2)
            {
                return OcApiTCP.TInitialErrorCode.FINDANOTHERCNC;
            }
            else if (iResult == -3)
            {
                return OcApiTCP.TInitialErrorCode.FINDMULTICNC;
            }
            else if (iResult == -4)
            {
                return OcApiTCP.TInitialErrorCode.USERCANCEL;
            }
            else if (iResult == -5)
            {
                return OcApiTCP.TInitialErrorCode.TIMEOUT;
            }
            else if (iResult == -6)
            {
                return OcApiTCP.TInitialErrorCode.DELAYTIMEFAIL;
            }
            else
            {
                return OcApiTCP.TInitialErrorCode.FAIL;
            }
        }

        /// <summary>
        /// Writes lpszVal as UTF-8 into consecutive slots starting at nNo, four bytes per slot, low
        /// byte first. nDest picks the target: 0 for registry values, 1 for Cnc.GlobalVar, 2 for R
        /// registers. Any other nDest writes nothing. An empty string writes one zero slot at nNo,
        /// its terminator.
        /// </summary>
        static public void CncSaveStringExt(int nDest, int nNo, string lpszVal)
        {
            // Throws ArgumentNullException for a null lpszVal. After the conversion, buf holds the
            // UTF-8 bytes of the string with no trailing zero.
            byte[] unicodeArray = System.Text.Encoding.Unicode.GetBytes(lpszVal);
            byte[] buf = System.Text.Encoding.Convert(System.Text.Encoding.Unicode, System.Text.Encoding.UTF8, unicodeArray);
            // Turns an empty string into one zero byte, so the loop still runs once and writes a
            // terminator. Without it nothing would be written, and CncLoadStringExt would read
            // whatever the slot already held.
            if (buf.Length == 0)
                buf = new byte[1];
            // Each pass packs up to four bytes into one slot. n UTF-8 bytes fill ceil(n/4) slots,
            // plus one extra zero slot when n is a nonzero multiple of four. For example, 5 bytes
            // use nNo and nNo+1, and 8 bytes use nNo, nNo+1 and a zero at nNo+2.
            for (int s = 0; s < buf.Length; s += 4)
            {
                // The slot index grows by one for every four bytes: s = 0, 4, 8 map to nNo, nNo+1,
                // nNo+2.
                int addr = nNo + s / 4;
                // A full four-byte slot contains no zero byte to end the string, so only this
                // branch may need a separate terminator slot.
                if (s + 3 < buf.Length)
                {
                    // Little-endian packing: "ABCD" (41 42 43 44) gives 0x44434241, which is
                    // 1145258561. In the default unchecked context, a top byte of 0x80 or more
                    // (common in non-ASCII text) overflows int and wraps negative. The bit pattern
                    // stays the same, and CncLoadStringExt splits it back apart.
                    int value = buf[s] + buf[s + 1] * 256 + buf[s + 2] * 256 * 256 + buf[s + 3] * 256 * 256 * 256;
                    // The three eOperateSrc cases write the same value to different stores. This
                    // switch appears five times in the method with identical cases, so a new store
                    // has to be added to all five.
                    switch(nDest)
                    {
                        case (int)eOperateSrc.OPERATE_REGISTRY:
                            CKrnlAPI.RegistryPutValue(addr, value);
                            break;
                        case (int)eOperateSrc.OPERATE_MACRO:
                            // The packed int is stored as is. On load it is read back through
                            // Convert.ToInt32, so the round trip depends on GlobalVar returning a
                            // value that converts back to the same int.
                            Cnc.GlobalVar[addr] = value;
                            break;
                        case (int)eOperateSrc.OPERATE_KERNEL:
                            CKrnlAPI.LgcPutRRegister(addr, value);
                            break;
                    }                    
                    // More bytes follow this slot, so the next pass continues the string and no
                    // terminator is written yet.
                    if (s + 4 < buf.Length)
                        continue;
                    // The string ended exactly on a slot boundary. A zero is written into the
                    // following slot, addr + 1, because the reader stops only at a zero byte.
                    // Example: "ABCD" writes 1145258561 at nNo and 0 at nNo+1.
                    switch(nDest)
                    {
                        case (int)eOperateSrc.OPERATE_REGISTRY:
                            CKrnlAPI.RegistryPutValue(addr + 1, 0);
                            break;
                        case (int)eOperateSrc.OPERATE_MACRO:
                            Cnc.GlobalVar[addr + 1] = 0;
                            break;
                        case (int)eOperateSrc.OPERATE_KERNEL:
                            CKrnlAPI.LgcPutRRegister(addr + 1, 0);
                            break;
                    }
                }
                else if (s + 2 < buf.Length)
                {
                    // Three trailing bytes. The top byte of the slot stays 0 and doubles as the
                    // terminator, so no extra slot is written. For example, "ABCDEFG" puts
                    // 0x00474645 at nNo+1.
                    int value = buf[s] + buf[s + 1] * 256 + buf[s + 2] * 256 * 256;
                    switch(nDest)
                    {
                        case (int)eOperateSrc.OPERATE_REGISTRY:
                            CKrnlAPI.RegistryPutValue(addr, value);
                            break;
                        case (int)eOperateSrc.OPERATE_MACRO:
                            Cnc.GlobalVar[addr] = value;
                            break;
                        case (int)eOperateSrc.OPERATE_KERNEL:
                            CKrnlAPI.LgcPutRRegister(addr, value);
                            break;
                    }
                }
                else if (s + 1 < buf.Length)
                {
                    // Two trailing bytes in the low half of the slot. "AB" alone gives 0x4241,
                    // which is 16961, and its zero upper bytes end the string.
                    int value = buf[s] + buf[s + 1] * 256;
                    switch(nDest)
                    {
                        case (int)eOperateSrc.OPERATE_REGISTRY:
                            CKrnlAPI.RegistryPutValue(addr, value);
                            break;
                        case (int)eOperateSrc.OPERATE_MACRO:
                            Cnc.GlobalVar[addr] = value;
                            break;
                        case (int)eOperateSrc.OPERATE_KERNEL:
                            CKrnlAPI.LgcPutRRegister(addr, value);
                            break;
                    }
                }
                else
                {
                    // One trailing byte. This is also the path for the empty string, whose single
                    // zero byte writes 0 at nNo. Any zero byte in the UTF-8 data, such as from a
                    // '\0' character, likewise ends the string for CncLoadStringExt.
                    int value = buf[s];
                    switch(nDest)
                    {
                        case (int)eOperateSrc.OPERATE_REGISTRY:
                            CKrnlAPI.RegistryPutValue(addr, value);
                            break;
                        case (int)eOperateSrc.OPERATE_MACRO:
                            Cnc.GlobalVar[addr] = value;
                            break;
                        case (int)eOperateSrc.OPERATE_KERNEL:
                            CKrnlAPI.LgcPutRRegister(addr, value);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Reads slots from nNo upward, splitting each 32-bit value into bytes low first and
        /// collecting them up to the first zero byte, then decodes them as UTF-8. It reverses
        /// CncSaveStringExt for the same source and start slot. There is no length limit: reading
        /// continues through consecutive slots until a zero byte appears.
        /// </summary>
        static public string CncLoadStringExt(int nSrc, int nNo)
        {
            // Bytes are gathered across slots before decoding, so a multi-byte UTF-8 character
            // split over a slot boundary is rebuilt intact.
            List<Byte> buf = new List<Byte>();
            // Reused for every slot; each pass overwrites all four entries before they are read.
            byte[] slotBytes = new byte[4] { 0, 0, 0, 0 };
            bool done = false;
            // Stays 0 when nSrc matches no case. An unknown source then yields a zero first byte,
            // so the method returns an empty string after one pass.
            Int32 res = 0;

            // One pass per slot. The loop ends only when a zero byte is found in the stored data.
            while (!done)
            {
                switch (nSrc)
                {
                    case (int)eOperateSrc.OPERATE_REGISTRY:
                        res = CKrnlAPI.RegistryGetValue(nNo);
                        break;
                    case (int)eOperateSrc.OPERATE_MACRO:
                        // Converts the GlobalVar entry to Int32 so all three stores feed the same
                        // byte split below.
                        res = Convert.ToInt32(Cnc.GlobalVar[nNo]);
                        break;
                    case (int)eOperateSrc.OPERATE_KERNEL:
                        res = CKrnlAPI.LgcGetRRegister(nNo);
                        break;
                }
                // Reverses the save packing: 1145258561 splits into 41 42 43 44.
                slotBytes[0] = ((byte)(res & 0xFF));
                slotBytes[1] = ((byte)((res & 0xFF00) / 256));
                slotBytes[2] = ((byte)((res & 0xFF0000) / 256 / 256));
                // 0xFF000000 is a uint literal, so this AND is evaluated in long. A negative res,
                // which saving produces for a top byte of 0x80 or more, still yields its top byte
                // as 0..255 before the cast.
                slotBytes[3] = ((byte)((res & 0xFF000000) / 256 / 256 / 256));
                // Stops at the first zero byte and ignores any bytes after it in the same slot. A
                // slot with no zero byte lets the outer loop move on to the next slot. For 0x4241
                // this adds 41 and 42, then meets 00 and sets done.
                for (byte ir = 0x0; ir < 4; ++ir)
                {
                    if (slotBytes[ir] != 0)
                    {
                        buf.Add(slotBytes[ir]);
                        continue;
                    }
                    done = true;
                    break;
                }
                // Advances on the terminating pass too. nNo is a by-value parameter, so the
                // caller's variable is unchanged.
                ++nNo;
            }
            // Copies the collected bytes into an array because Encoding.Convert takes byte[].
            byte[] buf_res = new byte[buf.Count];
            buf.CopyTo(buf_res);

            byte[] unicoded;
            // Byte sequences that are not valid UTF-8, such as slots not written by
            // CncSaveStringExt, decode to the default replacement character instead of throwing.
            unicoded = System.Text.Encoding.Convert(System.Text.Encoding.UTF8, System.Text.Encoding.Unicode, buf_res);
            // Counts and then fills the chars from the UTF-16 bytes. Together with the conversion,
            // this gives the same text as decoding the bytes straight from UTF-8.
            int u_str_count = System.Text.Encoding.Unicode.GetCharCount(unicoded, 0, unicoded.Length);
            char[] u_str = new char[u_str_count];
            System.Text.Encoding.Unicode.GetChars(unicoded, 0, unicoded.Length, u_str, 0);
         
            // An empty byte list produces an empty string, not null.
            return new string(u_str);
        }

        /// <summary>
        /// An EntryPoint of the form #N imports by ordinal rather than by name, so each declaration
        /// depends on the export numbering of OCAPI.dll, not on the method name given here. The
        /// bool argument is marshalled as a four-byte Win32 BOOL by default.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#217")]
        public static extern int OCAPIInit(bool bStartNc);

        /// <summary>
        /// Undoes the native init. In this file it is called only from the holder's finalizer,
        /// after OCAPIInitEx returned 0.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#218")]
        public static extern void OCAPIUninit();

        /// <summary>
        /// Every KrnlAPI overload binds to the same export, ordinal 91, and they differ only in the
        /// managed types of the input and output buffers. C# overload resolution picks the
        /// signature from the argument types. A ref struct argument reaches native code as a
        /// pointer, and the caller supplies dwSizeIn and dwSizeOut alongside it.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_NcPutMainProgramNameParams pBufferIn, int dwSizeIn, ref Out_OCK_NcPutMainProgramNameParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_NcGetMainProgramNameParams pBufferIn, int dwSizeIn, ref Out_OCK_NcGetMainProgramNameParams pBufferOut, int dwSizeOut);

        /// <summary>
        /// Overloads whose input is ref int NULL pass a pointer to a caller-supplied int in the
        /// input position, so only the output struct carries typed data for these calls.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_NcCycleStartParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_NcDownloadMDIBlocksParams pBufferIn, int dwSizeIn, ref Out_OCK_NcDownloadMDIBlocksParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_NcGetMDIBlocksParams pBufferIn, int dwSizeIn, ref Out_OCK_NcGetMDIBlocksParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_NcExecuteBlocksParams pBufferIn, int dwSizeIn, ref Out_OCK_NcExecuteBlocksParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_ParseMacroParams pBufferIn, int dwSizeIn, ref Out_OCK_ParseMacroParams pBufferOut, int dwSizeOut);

        /// <summary>
        /// IntPtr buffer parameters are passed as raw pointer values without marshalling, so the
        /// caller allocates that memory, keeps it valid through the call and frees it.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, IntPtr pBufferIn, int dwSizeIn, ref Out_OCK_NcPutRelativePositionParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_NcFeedholdParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_NcResetParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_ParamImportParams pBufferIn, int dwSizeIn, ref Out_OCK_ParamImportParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_ParamExportParams pBufferIn, int dwSizeIn, ref Out_OCK_ParamExportParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_RegistryImportParams pBufferIn, int dwSizeIn, ref Out_OCK_RegistryImportParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_RegistryExportParams pBufferIn, int dwSizeIn, ref Out_OCK_RegistryExportParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_NcClearHintParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_NcClearHistoryParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_NcSetCryptologyKeyParams pBufferIn, int dwSizeIn, ref Out_OCK_NcSetCryptologyKeyParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_NcAssignMainProgramParams pBufferIn, int dwSizeIn, ref Out_OCK_NcAssignMainProgramParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, IntPtr pBufferIn, int dwSizeIn, ref Out_OCK_NcPutPrecisionParameter pBufferOut, int dwSizeOut);

        /// <summary>
        /// Here the raw pointer is on the output side, so results land in memory the caller
        /// provides rather than in a marshalled struct.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_NcGetPrecisionParameter pBufferIn, int dwSizeIn, IntPtr pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_UT_getStatusParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_UT_getPassSeedParams pBufferIn, int dwSizeIn, ref Out_OCK_UT_getPassSeedParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_UT_getTimeStartParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_UT_getTimeSetParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_UT_getTimeRemainParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_UT_putUserIDParams pBufferIn, int dwSizeIn, ref Out_OCK_UT_putUserIDParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_UT_putPassKeyParams pBufferIn, int dwSizeIn, ref Out_OCK_UT_putPassKeyParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_UT_putInnerKeyParams pBufferIn, int dwSizeIn, ref Out_OCK_UT_putInnerKeyParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_UT_getFactoryIDParams pBufferIn, int dwSizeIn, ref Out_OCK_UT_getFactoryIDParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_UT_putFactoryIDParams pBufferIn, int dwSizeIn, ref Out_OCK_UT_putFactoryIDParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_HW_GetPlatformNameParams pBufferIn, int dwSizeIn, ref Out_OCK_HW_GetPlatformNameParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_HW_GetCPUTemperatureParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_HW_GetSystemTemperatureParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_HW_OnPanelBacklightParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_HW_OffPanelBacklightParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_SWOP_getStatusParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_SWOP_getTimeRemainParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_SWOP_getPassSeedParams pBufferIn, int dwSizeIn, ref Out_OCK_SWOP_getPassSeedParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_SWOP_putPassKeyParams pBufferIn, int dwSizeIn, ref Out_OCK_SWOP_putPassKeyParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_SWOP_isOptionEnabledParams pBufferIn, int dwSizeIn, ref Out_OCK_SWOP_isOptionEnabledParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_SWOP_isFunctionEnabledParams pBufferIn, int dwSizeIn, ref Out_OCK_SWOP_isFunctionEnabledParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_NcGetExeSubProgramNameParamsEx pBufferIn, int dwSizeIn, ref Out_OCK_NcGetExeSubProgramNameParamsEx pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_NcPutStartSequenceNoParams pBufferIn, int dwSizeIn, ref Out_OCK_NcPutStartSequenceNoParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_NcSetMachinePositionParams pBufferIn, int dwSizeIn, ref Out_OCK_NcSetMachinePositionParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_NcGetQuickParamSetting pBufferIn, int dwSizeIn, IntPtr pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, IntPtr pBufferIn, int dwSizeIn, ref Out_OCK_NcPutQuickParamSetting pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_NcRestoreQuickParamDefault pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_NcGetQuickParamLv pBufferIn, int dwSizeIn, ref Out_OCK_NcGetQuickParamLv pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_NcPutQuickParamLv pBufferIn, int dwSizeIn, ref Out_OCK_NcPutQuickParamLv pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_NcRestorePrecisionParamDefault pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, IntPtr pBufferIn, int dwSizeIn, ref Out_OCK_NcSetCheckRegister pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_NcCheckRegisterMaxCount pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_ETMgr_isAliveParams pBufferIn, int dwSizeIn, ref Out_OCK_ETMgr_isAliveParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, IntPtr pBufferIn, int dwSizeIn, ref Out_OCK_ETMgr_RegisterPollingEventEx pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, IntPtr pBufferIn, int dwSizeIn, ref Out_OCK_ETMgr_RegisterEventEx pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_NcGetOSInfo pBufferIn, int dwSizeIn, ref Out_OCK_NcGetOSInfo pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_NcGetAxisLoad pBufferIn, int dwSizeIn, ref Out_OCK_NcGetAxisLoad pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_ServoReadDataParams pBufferIn, int dwSizeIn, ref Out_OCK_ServoReadDataParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_ServoWriteDataParams pBufferIn, int dwSizeIn, ref Out_OCK_ServoWriteDataParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, IntPtr pBufferIn, int dwSizeIn, ref Out_OCK_DQ_InitParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_DQ_IsBusyParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_DQ_GetProgressPercentageParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_DQ_GetTimeBaseParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_DQ_StartParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_DQ_AbortParams pBufferOut, int dwSizeOut);

        /// <summary>
        /// Like the overload before it, this takes a typed input struct and an untyped output
        /// pointer, so the caller reads the result out of its own buffer.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_DQ_GetDataParams pBufferIn, int dwSizeIn, IntPtr pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_DQ_GetDataDoubleParams pBufferIn, int dwSizeIn, IntPtr pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_XMLDB_SetDatabaseLocationParams pBufferIn, int dwSizeIn, ref Out_OCK_XMLDB_SetDatabaseLocationParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_XMLDB_SetSchemaLocationParams pBufferIn, int dwSizeIn, ref Out_OCK_XMLDB_SetSchemaLocationParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_XMLDB_SaveCycleDataParams pBufferIn, int dwSizeIn, ref Out_OCK_XMLDB_SaveCycleDataParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_XMLDB_LoadCycleDataParams pBufferIn, int dwSizeIn, ref Out_OCK_XMLDB_LoadCycleDataParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_XMLDB_NewCycleDataParams pBufferIn, int dwSizeIn, ref Out_OCK_XMLDB_NewCycleDataParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_XMLDB_DeleteTableParams pBufferIn, int dwSizeIn, ref Out_OCK_XMLDB_DeleteTableParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_XMLDB_GetTableListParams pBufferIn, int dwSizeIn, IntPtr pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_XMLDB_GetXLDeviceParams pBufferIn, int dwSizeIn, ref Out_OCK_XMLDB_GetXLDeviceParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_XMLDB_PutXLDeviceParams pBufferIn, int dwSizeIn, ref Out_OCK_XMLDB_PutXLDeviceParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_XMLDB_GetCycleDataParams pBufferIn, int dwSizeIn, ref Out_OCK_XMLDB_GetCycleDataParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_XMLDB_PutCycleDataParams pBufferIn, int dwSizeIn, ref Out_OCK_XMLDB_PutCycleDataParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_DNC_GetBufferSizeParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_DNC_PutBlocksParams pBufferIn, int dwSizeIn, ref Out_OCK_DNC_PutBlocksParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_DNC_IsStreamEmptyParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_DNC_ResetParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_DNC_IsStreamReadyParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_DNC_MaxCmdSizeInCharParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_ETMgr_CreateDeviceParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_ETMgr_CreateDeviceExParams pBufferIn, int dwSizeIn, ref Out_OCK_ETMgr_CreateDeviceExParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_ETMgr_FreeDeviceParams pBufferIn, int dwSizeIn, ref Out_OCK_ETMgr_FreeDeviceParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, IntPtr pBufferIn, int dwSizeIn, ref Out_OCK_ETMgr_RegisterPollingEventParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, IntPtr pBufferIn, int dwSizeIn, ref Out_OCK_ETMgr_RegisterEventParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_ETMgr_UnregisterPollingEventParams pBufferIn, int dwSizeIn, ref Out_OCK_ETMgr_UnregisterPollingEventParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_ETMgr_UnregisterEventParams pBufferIn, int dwSizeIn, ref Out_OCK_ETMgr_UnregisterEventParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern int KrnlAPI(int dwCode, ref In_OCK_ETMgr_DumpRecordsParams pBufferIn, int dwSizeIn, IntPtr pBufferOut, int dwSizeOut);

        /// <summary>
        /// MultiTCPKrnlAPI overloads bind to ordinal 92. They follow the same buffer pattern as
        /// KrnlAPI, with a leading lpLinkHandle pointer passed through unchanged.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_NcAssignMainProgramParams pBufferIn, int dwSizeIn, ref Out_OCK_NcAssignMainProgramParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_SWOP_getModelParams pBufferIn, int dwSizeIn, ref Out_OCK_SWOP_getModelParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_SWOP_getEnabledAxesParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_SWOP_getMachineParams pBufferIn, int dwSizeIn, ref Out_OCK_SWOP_getMachineParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_NcGetVersionInfo pBufferIn, int dwSizeIn, IntPtr pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_SWOP_getSerialNoParams pBufferIn, int dwSizeIn, ref Out_OCK_SWOP_getSerialNoParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_NcStateGetCapacityParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_NcStateDumpParams pBufferIn, int dwSizeIn, IntPtr pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_NcGetExeMainProgramNameParams pBufferIn, int dwSizeIn, ref Out_OCK_NcGetExeMainProgramNameParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_NcGetExeSubProgramNameParams pBufferIn, int dwSizeIn, ref Out_OCK_NcGetExeSubProgramNameParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_NcStateGetValueParams pBufferIn, int dwSizeIn, ref Out_OCK_NcStateGetValueParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_ParamGetCapacityParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_ParamDumpParams pBufferIn, int dwSizeIn, IntPtr pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_ParamPutValueParams pBufferIn, int dwSizeIn, ref Out_OCK_ParamPutValueParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_ParamGetValueParams pBufferIn, int dwSizeIn, ref Out_OCK_ParamGetValueParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_NcDebugDumpParams pBufferIn, int dwSizeIn, IntPtr pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_NcDebugGetCapacityParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_LgcDumpBitsParams pBufferIn, int dwSizeIn, IntPtr pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_LgcDumpRRegisterParams pBufferIn, int dwSizeIn, IntPtr pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_LgcDumpTimerParams pBufferIn, int dwSizeIn, IntPtr pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_LgcDumpCounterParams pBufferIn, int dwSizeIn, IntPtr pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_LgcGetIBitParams pBufferIn, int dwSizeIn, ref Out_OCK_LgcGetIBitParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_LgcPutIBitParams pBufferIn, int dwSizeIn, ref Out_OCK_LgcPutIBitParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_LgcGetOBitParams pBufferIn, int dwSizeIn, ref Out_OCK_LgcGetOBitParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_LgcGetCBitParams pBufferIn, int dwSizeIn, ref Out_OCK_LgcGetCBitParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_LgcPutCBitParams pBufferIn, int dwSizeIn, ref Out_OCK_LgcPutCBitParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_LgcGetSBitParams pBufferIn, int dwSizeIn, ref Out_OCK_LgcGetSBitParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_LgcPutSBitParams pBufferIn, int dwSizeIn, ref Out_OCK_LgcPutSBitParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_LgcGetABitParams pBufferIn, int dwSizeIn, ref Out_OCK_LgcGetABitParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_LgcGetRRegisterParams pBufferIn, int dwSizeIn, ref Out_OCK_LgcGetRRegisterParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_LgcPutRRegisterParams pBufferIn, int dwSizeIn, ref Out_OCK_LgcPutRRegisterParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_LgcGetTimerParams pBufferIn, int dwSizeIn, ref Out_OCK_LgcGetTimerParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_LgcGetCounterParams pBufferIn, int dwSizeIn, ref Out_OCK_LgcGetCounterParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_LgcGetCapacityParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_NcGlobalDumpParams pBufferIn, int dwSizeIn, IntPtr pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_NcGlobalGetValueParams pBufferIn, int dwSizeIn, IntPtr pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, IntPtr pBufferIn, int dwSizeIn, ref Out_OCK_NcGlobalPutValueParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_NcGlobalGetCapacityParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_NcCoordVarDumpParams pBufferIn, int dwSizeIn, IntPtr pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_NcCoordVarGetValueParams pBufferIn, int dwSizeIn, IntPtr pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, IntPtr pBufferIn, int dwSizeIn, ref Out_OCK_NcCoordVarPutValueParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_RegistryPutValueParams pBufferIn, int dwSizeIn, ref Out_OCK_RegistryPutValueParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_RegistryGetValueParams pBufferIn, int dwSizeIn, ref Out_OCK_RegistryGetValueParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_RegistryGetVersionParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_NcDumpPendingAlarmParams pBufferIn, int dwSizeIn, IntPtr pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_NcDumpAlarmHistoryParams pBufferIn, int dwSizeIn, IntPtr pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_NcGetPendingAlarmSizeParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, IntPtr pBufferIn, int dwSizeIn, ref Out_OCK_NcPutWorkpieceZeroParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, IntPtr pBufferIn, int dwSizeIn, ref Out_OCK_NcPutExternWorkpieceZeroParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_NcGetWorkpieceZeroParams pBufferIn, int dwSizeIn, IntPtr pBufferOut, int dwSizeOut);

        /// <summary>
        /// Both buffers are untyped here, an int in the input position and a raw output pointer, so
        /// this signature can carry any ordinal 92 call whose output layout the caller handles
        /// itself.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref int NULL, int dwSizeIn, IntPtr pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_NcGetWorkpieceTableSizeParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_NcGetToolCompensationParams pBufferIn, int dwSizeIn, IntPtr pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, IntPtr pBufferIn, int dwSizeIn, ref Out_OCK_NcPutToolCompensationParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_GetDesKey pBufferIn, int dwSizeIn, ref Out_OCK_GetDesKey pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_NcGetModeGroupCoordNum pBufferIn, int dwSizeIn, ref Out_OCK_NcGetModeGroupCoordNum pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_NcGetDirs pBufferIn, int dwSizeIn, ref Out_OCK_NcGetDirs pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_NcGetDirFiles pBufferIn, int dwSizeIn, ref Out_OCK_NcGetDirFiles pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_NcGetDirFilesInfo pBufferIn, int dwSizeIn, IntPtr pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref int pBufferIn, int dwSizeIn, ref Out_OCK_NcGetFreeSpace pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_OPLogPostParams pBufferIn, int dwSizeIn, ref Out_OCK_OPLogPostParams pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_OPLogFlush pBufferOut, int dwSizeOut);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_OPLogDump pBufferIn, int dwSizeIn, IntPtr pBufferOut, int dwSizeOut);

        /// <summary>
        /// Same output struct as the KrnlAPI overload for Out_OCK_NcPutRelativePositionParams, but
        /// routed through ordinal 92 with a link handle.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, IntPtr pBufferIn, int dwSizeIn, ref Out_OCK_NcPutRelativePositionParams pBufferOut, int dwSizeOut);

        /// <summary>
        /// Its int result is returned unmapped, unlike the init and LAN query codes that OcApi
        /// converts to TInitialErrorCode.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#66")]
        public static extern int NcShutdown(int dwMilliseconds);

        /// <summary>
        /// Both bool arguments marshal as four-byte BOOL values, and the two millisecond values are
        /// passed as plain ints.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#345")]
        public static extern int NcRestartCNC(int dwDelayTimeMilliseconds, int dwTimeOutMilliseconds, bool bForce, bool bRestartClient);

        /// <summary>
        /// The delegate is marshalled to a native function pointer that stays valid only while the
        /// delegate object is reachable. The caller must keep a reference to it for as long as the
        /// listener is registered. lpdwCookie is passed by reference so the native side can write a
        /// value back.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#39")]
        public static extern int NcAdvise(RawCncEventHandler lpfnListener, IntPtr objLink, ref int lpdwCookie);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#40")]
        public static extern int NcUnadvise(int dwCookie);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#355")]
        public static extern int NcStartControlSystem();

        /// <summary>
        /// CharSet.Unicode makes the StringBuilder a wide-character buffer. QueryRemoteCNCatLan
        /// wraps this call and maps its result code.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("OCAPI.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, EntryPoint = "#356")]
        public static extern int OCAPIQueryCNCatLan(System.Text.StringBuilder lpBuffer, int nLength);

        /// <summary>
        /// The native init called by the holder constructor. nRetriedTime is unsigned, so
        /// OcApiTCP.RetriedTime has to be a uint or convert to one implicitly for that call to
        /// compile.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#357")]
        public static extern int OCAPIInitEx(uint nRetriedTime, bool bStartNc);

        /// <summary>
        /// Returns a raw pointer that the marshaller neither copies nor frees, so the caller
        /// converts it to text itself. The key is passed as UTF-16 because of CharSet.Unicode.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("OCAPI.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, EntryPoint = "#216")]
        public static extern IntPtr ResMgr_Lookup(string lpszKey);

        /// <summary>
        /// Setter paired with ResMgr_GetLocaleID at ordinal 213, which takes no argument and
        /// returns the int.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#212")]
        public static extern void ResMgr_PutLocaleID(int NewID);

        [System.Runtime.InteropServices.DllImport("OCAPI.dll", EntryPoint = "#213")]
        public static extern int ResMgr_GetLocaleID();

        /// <summary>
        /// Same marshalling as OCAPIQueryCNCatLan: lpszKey goes in as UTF-16, and lpBuffer comes
        /// back through a native buffer sized from its capacity, with nLength passed separately.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("OCAPI.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, EntryPoint = "#228")]
        public static extern int ResMgr_RemoteLookup(string lpszKey, System.Text.StringBuilder lpBuffer, int nLength);
    }
}
