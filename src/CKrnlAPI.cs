/*
 * Wraps a CNC kernel interface in static methods. Each method fills a request structure, sends it
 * with an OCK_CODE operation number through OcApi.KrnlAPI or OcApi.MultiTCPKrnlAPI, and converts
 * the reply into managed values. Flat data travels as ref structs sized by Marshal.SizeOf. Arrays,
 * variants and nested records go through unmanaged blocks that JMarshal allocates, fills or reads,
 * and frees before returning. Most replies pass two FAILED checks: first the status the call
 * returns, then the hr field in the reply. A failure usually becomes 0, an empty string, null or a
 * default record. Unprefixed methods either call the local entry directly or forward to their
 * MultiTCP twin with IntPtr.Zero as the link handle.
 */
using System;
using System.Runtime.InteropServices;

namespace Calleno.OpenCNC
{
    /// <summary>
    /// Has no access modifier, so the C# default makes it internal to its assembly. It holds only
    /// constants and static methods, so it is never constructed and carries nothing from one call
    /// to the next.
    /// </summary>
    class CKrnlAPI
    {
        /// <summary>
        /// Status value meaning success. It is the only code FAILED accepts, and it is also the
        /// value several methods return after they have already rejected every other code.
        /// </summary>
        public const int SOK = 0;
        /// <summary>
        /// Named failure codes listed in FAILED. They are treated exactly like any other non-zero
        /// status, so the particular numbers do not change any outcome in this class.
        /// </summary>
        public const int MemoryErr = 1;
        public const int ParamErr = 87;

        /// <summary>
        /// Buffer lengths, in characters, of the short and long kernel strings.
        /// </summary>
        public const int OC_STRING_20 = 20;
        public const int OC_STRING_80 = 80;

        /// <summary>
        /// Turns a status code into a failure flag. Only SOK gives false; MemoryErr, ParamErr and
        /// every other value, negative ones included, give true. For example, FAILED(0) is false,
        /// while FAILED(87) and FAILED(-5) are true. Both the status returned by the call and the
        /// hr field written into each reply go through this one test.
        /// </summary>
        private static bool FAILED(Int32 hr)
        {
            bool bFailed = false;
            // The MemoryErr and ParamErr cases reach the same result as default and only document
            // the known codes. A new failure code needs no change here. Treating some other
            // non-zero code as success would need a new case that sets false.
            switch (hr)
            {
                case SOK:
                    {
                        bFailed = false;
                        break;
                    }
                case MemoryErr:
                    {
                        bFailed = true;
                        break;
                    }
                case ParamErr:
                    {
                        bFailed = true;
                        break;
                    }
                default:
                    bFailed = true;
                    break;
            }

            return bFailed;
        }

        #region Param

        /// <summary>
        /// Obtain capacity of the parameter table.
        /// </summary> 
        public static int ParamGetCapacity()
        {
            // Passes IntPtr.Zero as the link handle, like every wrapper in this region. A failed
            // query also returns 0, so a zero result cannot be told apart from an empty parameter
            // table.
            return MultiTCPParamGetCapacity(IntPtr.Zero);
        }

        /// <summary>
        /// Dump parameters from No. 0
        /// </summary> 
        public static TParamSpec[] ParamDump()
        {
            // The twin first asks for the capacity on the same link and sizes both its buffer and
            // its result array from it. A capacity of 500 gives records numbered 0 through 499.
            // Null means allocation, the call or unpacking failed.
            return MultiTCPParamDump(IntPtr.Zero);
        }

        /// <summary>
        /// Modify parameter.
        /// </summary> 
        /// <param name="nNo">Parameter number.</param>
        /// <param name="nValue">Parameter value.</param>
        public static void ParamPutValue(int nNo, int nValue)
        {
            // The int status returned by the twin is dropped. This void wrapper therefore gives no
            // sign of whether the kernel stored nValue under nNo.
            MultiTCPParamPutValue(IntPtr.Zero, nNo, nValue);
        }

        /// <summary>
        /// Query value of indicated parameter.
        /// </summary> 
        /// <param name="nNo">Parameter number.</param>
        /// <param name="nValue">Parameter value.</param>
        public static void ParamGetValue(int nNo, ref int nValue)
        {
            // nValue is always assigned by the twin: with the kernel's value on success and with 0
            // on either failure. A sentinel the caller placed there beforehand does not survive.
            MultiTCPParamGetValue(IntPtr.Zero, nNo, ref nValue);
        }

        #endregion Param

        #region NC State

        /// <summary>
        /// Dump values of indicated portion of NC state table.
        /// </summary> 
        public static int[] NcStateDump(int nFirst, int nLengthToRead)
        {
            // nFirst is the first state index and nLengthToRead is the entry count, which also
            // sizes the unmanaged receive buffer. For nFirst 10 and nLengthToRead 4, entries 10 to
            // 13 are requested. Null means allocation, the call or unpacking failed.
            return MultiTCPNcStateDump(IntPtr.Zero, nFirst, nLengthToRead);
        }

        /// <summary>
        /// Dump values of indicated portion of NC debug table.
        /// </summary> 
        public static int[] NcDebugDump(int nFirst, int nLengthToRead)
        {
            // Same request shape as NcStateDump but aimed at the debug table through the
            // NcDebugDump code. Null again marks any failure.
            return MultiTCPNcDebugDump(IntPtr.Zero, nFirst, nLengthToRead);
        }

        /// <summary>
        /// Query value of indicated state.
        /// </summary> 
        /// <param name="nIndex">State number.</param>
        public static int NcStateGetValue(int nIndex)
        {
            // A failure returns 0, the same as a state whose stored value is 0. A zero result
            // therefore does not by itself show that the query succeeded.
            return MultiTCPNcStateGetValue(IntPtr.Zero, nIndex);
        }

        /// <summary>
        /// Obtain capacity of state table.
        /// </summary> 
        public static int NcStateGetCapacity()
        {
            // Size of the state table as reported by the kernel, or 0 if either status check
            // fails. It can serve as the upper bound for nFirst plus nLengthToRead in NcStateDump.
            return MultiTCPNcStateGetCapacity(IntPtr.Zero);
        }

        /// <summary>
        /// Obtain capacity of debug table.
        /// </summary> 
        public static int NcDebugGetCapacity()
        {
            // Debug-table counterpart of NcStateGetCapacity; returns 0 when either the call or the
            // kernel reports failure.
            return MultiTCPNcDebugGetCapacity(IntPtr.Zero);
        }

        #endregion NC State

        #region Plc Part

        /// <summary>
        /// Dump values of indicated portion of IBit table.
        /// </summary> 
        public static Byte[] LgcDumpIBits(int nFirst, int nLengthToRead)
        {
            // The five bit-table dumps differ only in the OCK_CODE value they hand to
            // MultiTCPLgcDumpBits. That helper requests nLengthToRead bytes starting at nFirst and
            // returns null on any failure.
            return MultiTCPLgcDumpIBits(IntPtr.Zero, nFirst, nLengthToRead);
        }

        /// <summary>
        /// Dump values of indicated portion of OBit table.
        /// </summary> 
        public static Byte[] LgcDumpOBits(int nFirst, int nLengthToRead)
        {
            // OBit table through OCK_CODE.PlcDumpOBits, with the same buffer sizing and the same
            // null-on-failure rule as the IBit dump.
            return MultiTCPLgcDumpOBits(IntPtr.Zero, nFirst, nLengthToRead);
        }

        /// <summary>
        /// Dump values of indicated portion of CBit table.
        /// </summary> 
        public static Byte[] LgcDumpCBits(int nFirst, int nLengthToRead)
        {
            // CBit table through OCK_CODE.PlcDumpCBits; the byte count requested equals
            // nLengthToRead.
            return MultiTCPLgcDumpCBits(IntPtr.Zero, nFirst, nLengthToRead);
        }

        /// <summary>
        /// Dump values of indicated portion of SBit table.
        /// </summary> 
        public static Byte[] LgcDumpSBits(int nFirst, int nLengthToRead)
        {
            // SBit table through OCK_CODE.PlcDumpSBits; a null result means the buffer could not
            // be allocated, filled or unpacked.
            return MultiTCPLgcDumpSBits(IntPtr.Zero, nFirst, nLengthToRead);
        }

        /// <summary>
        /// Dump values of indicated portion of ABit table.
        /// </summary> 
        public static Byte[] LgcDumpABits(int nFirst, int nLengthToRead)
        {
            // ABit table through OCK_CODE.PlcDumpABits, sharing the bit-dump helper and its
            // failure rules.
            return MultiTCPLgcDumpABits(IntPtr.Zero, nFirst, nLengthToRead);
        }

        /// <summary>
        /// Dump values of indicated portion of RRegister.
        /// </summary> 
        public static int[] LgcDumpRRegister(int nFirst, int nLengthToRead)
        {
            // Registers are ints rather than bytes, so this goes through its own routine with an
            // int-array buffer instead of the shared bit-dump helper.
            return MultiTCPLgcDumpRRegister(IntPtr.Zero, nFirst, nLengthToRead);
        }

        /// <summary>
        /// Dump values of indicated portion of Timer.
        /// </summary> 
        public static TPlcTimer[] LgcDumpTimer(int nFirst, int nLengthToRead)
        {
            // Each entry is unpacked into a TPlcTimer record. nLengthToRead sets both the count
            // requested from the kernel and the size of the receive block.
            return MultiTCPLgcDumpTimer(IntPtr.Zero, nFirst, nLengthToRead);
        }

        /// <summary>
        /// Dump values of indicated portion of Counter.
        /// </summary> 
        public static TPlcCounter[] LgcDumpCounter(int nFirst, int nLengthToRead)
        {
            // Counter entries are unpacked into TPlcCounter records, with the same sizing and
            // null-on-failure rules as the timer dump.
            return MultiTCPLgcDumpCounter(IntPtr.Zero, nFirst, nLengthToRead);
        }

        /// <summary>
        /// Query value of indicated Plc IBit.
        /// </summary> 
        public static Byte LgcGetIBit(int nIndex)
        {
            // 0 is returned on failure as well as for a cleared bit, so the byte alone does not
            // prove the read reached the kernel.
            return MultiTCPLgcGetIBit(IntPtr.Zero, nIndex);
        }

        /// <summary>
        /// Overwrite Plc IBit value.
        /// </summary> 
        public static void LgcPutIBit(int nIndex, Byte newValue)
        {
            // The status code from MultiTCPLgcPutIBit is discarded here. The MultiTCP method
            // returns it to callers that need it.
            MultiTCPLgcPutIBit(IntPtr.Zero, nIndex, newValue);
        }

        /// <summary>
        /// Query value of indicated Plc OBit.
        /// </summary> 
        public static Byte LgcGetOBit(int nIndex)
        {
            // Only read and dump access to OBits exists in this class. A failed read returns 0.
            return MultiTCPLgcGetOBit(IntPtr.Zero, nIndex);
        }

        /// <summary>
        /// Query value of indicated Plc CBit.
        /// </summary> 
        public static Byte LgcGetCBit(int nIndex)
        {
            // Returns 0 on transport or kernel failure, indistinguishable from a CBit that is 0.
            return MultiTCPLgcGetCBit(IntPtr.Zero, nIndex);
        }

        /// <summary>
        /// Overwrite Plc CBit value.
        /// </summary> 
        public static void LgcPutCBit(int nIndex, Byte newValue)
        {
            // The MultiTCP put returns a status code, but this wrapper is void and drops it.
            MultiTCPLgcPutCBit(IntPtr.Zero, nIndex, newValue);
        }

        /// <summary>
        /// Query value of indicated Plc SBit.
        /// </summary> 
        public static Byte LgcGetSBit(int nIndex)
        {
            // SBit read; both failure paths in the twin return 0.
            return MultiTCPLgcGetSBit(IntPtr.Zero, nIndex);
        }

        /// <summary>
        /// Overwrite Plc SBit value.
        /// </summary> 
        public static void LgcPutSBit(int nIndex, Byte newValue)
        {
            // SBit write; the status from MultiTCPLgcPutSBit does not reach the caller.
            MultiTCPLgcPutSBit(IntPtr.Zero, nIndex, newValue);
        }

        /// <summary>
        /// Query value of indicated Plc ABit.
        /// </summary> 
        public static Byte LgcGetABit(int nIndex)
        {
            // ABits are read here and dumped by LgcDumpABits; a failed read yields 0.
            return MultiTCPLgcGetABit(IntPtr.Zero, nIndex);
        }

        /// <summary>
        /// Query value of indicated Plc RRegister.
        /// </summary> 
        public static int LgcGetRRegister(int nIndex)
        {
            // Register read; 0 is returned on failure, the same as a register holding 0.
            return MultiTCPLgcGetRRegister(IntPtr.Zero, nIndex);
        }

        /// <summary>
        /// Overwrite Plc RRegister value.
        /// </summary> 
        public static void LgcPutRRegister(int nIndex, int newValue)
        {
            // Register write; the twin's status, non-zero from either stage on failure, is not
            // passed on.
            MultiTCPLgcPutRRegister(IntPtr.Zero, nIndex, newValue);
        }

        /// <summary>
        /// Query value of indicated Plc timer.
        /// </summary> 
        public static TPlcTimer LgcGetTimer(int nIndex)
        {
            // A failed read yields a newly constructed TPlcTimer rather than null, so a null check
            // cannot detect failure.
            return MultiTCPLgcGetTimer(IntPtr.Zero, nIndex);
        }

        /// <summary>
        /// Query value of indicated Plc counter.
        /// </summary> 
        public static TPlcCounter LgcGetCounter(int nIndex)
        {
            // Same default-record rule as LgcGetTimer: failure produces a new TPlcCounter instead
            // of null.
            return MultiTCPLgcGetCounter(IntPtr.Zero, nIndex);
        }

        /// <summary>
        /// Obtain capacity of each part of Plc.
        /// </summary> 
        public static TPlcCapacity LgcGetCapacity()
        {
            // On failure a new default TPlcCapacity is returned. Its default field values then
            // stand in for the real table sizes.
            return MultiTCPLgcGetCapacity(IntPtr.Zero);
        }

        #endregion Plc Part

        #region NC Part

        #region Assignment

        ///<summary>
        /// NcPutMainProgramName() specifies a main program as the target program to be executed. Combine it with the NcCycleStart() function to actually perform the executed program. Once the NC kernel accepts your command, it stores the program name in the kernel's program executing control block and starts the program preparation procedure. It then checks whether the target program exists. If it does not exist, it returns an error. The file path here is relevant to the simulating server platform. (lpFilename : the executing file name)
        ///</summary> 
        public static void NcPutMainProgramName(String lpFilename)
        {
            // A null lpFilename throws NullReferenceException at the Length read. Names longer
            // than SIZE_DEF.STR characters return silently without contacting the kernel. A name
            // of exactly SIZE_DEF.STR characters is still sent.
            if (lpFilename.Length > SIZE_DEF.STR)
            {
                return;
            }

            // The request struct carries only the file name; the reply struct is read solely for
            // its hr field.
            In_OCK_NcPutMainProgramNameParams _In_OCK_NcPutMainProgramNameParams;
            _In_OCK_NcPutMainProgramNameParams = new In_OCK_NcPutMainProgramNameParams();
            Out_OCK_NcPutMainProgramNameParams _Out_OCK_NcPutMainProgramNameParams;
            _Out_OCK_NcPutMainProgramNameParams = new Out_OCK_NcPutMainProgramNameParams();
            _In_OCK_NcPutMainProgramNameParams.lpszFileName = lpFilename;

            // Both structs go by reference with their marshaled sizes, so the kernel sees the
            // layout Marshal.SizeOf reports for these types.
            Int32 hr = OcApi.KrnlAPI(OCK_CODE.NcPutMainProgramName, ref _In_OCK_NcPutMainProgramNameParams
                    , Marshal.SizeOf(_In_OCK_NcPutMainProgramNameParams), ref _Out_OCK_NcPutMainProgramNameParams
                    , Marshal.SizeOf(_Out_OCK_NcPutMainProgramNameParams));
            // Transport failure: no reply was produced, so the reply hr is not consulted.
            if (FAILED(hr))
            {
                return;
            }

            // A kernel refusal lands in this empty block. The summary says a missing program is
            // reported as an error. The method then returns exactly as on success, so nothing
            // reaches the caller.
            if (FAILED(_Out_OCK_NcPutMainProgramNameParams.hr))
            {
                //in case it does have any return value...
            }

            return;
        }
        /// <summary>
        /// Dump values of indicated portion of NC global table.
        /// </summary> 
        public static Object[] NcGlobalDump(int nFirst, int nLengthToRead)
        {
            // Globals arrive as variants and are unpacked into plain objects, so array elements
            // may have different runtime types. Null means failure.
            return MultiTCPNcGlobalDump(IntPtr.Zero, nFirst, nLengthToRead);
        }

        /// <summary>
        /// Query value of indicated NC global.
        /// </summary> 
        public static Object NcGlobalGetValue(int nNo)
        {
            // One variant is unpacked into an object; null when allocation, the call or unpacking
            // fails.
            return MultiTCPNcGlobalGetValue(IntPtr.Zero, nNo);
        }

        /// <summary>
        /// Overwrite value of indicated NC global.
        /// </summary> 
        public static void NcGlobalPutValue(int nNo, Object Value)
        {
            // Value is packed together with nNo into a single variant block. Any failure is silent
            // because the twin returns void.
            MultiTCPNcGlobalPutValue(IntPtr.Zero, nNo, Value);
        }

        /// <summary>
        /// Obtain capacity of NC global.
        /// </summary> 
        public static int NcGlobalGetCapacity()
        {
            // Count of NC globals; 0 on either failure.
            return MultiTCPNcGlobalGetCapacity(IntPtr.Zero);
        }

        /// <summary>
        /// NcGetMainProgramName() returns the program name which are specified by NcPutMainProgramName()
        /// </summary> 
        public static String NcGetMainProgramName(int nLength)
        {
            // nLength tells the kernel how many characters to return. The name comes back inside
            // the reply struct's lpBuffer field, not through a separate unmanaged block.
            In_OCK_NcGetMainProgramNameParams _In_OCK_NcGetMainProgramNameParams;
            _In_OCK_NcGetMainProgramNameParams = new In_OCK_NcGetMainProgramNameParams();
            Out_OCK_NcGetMainProgramNameParams _Out_OCK_NcGetMainProgramNameParams;
            _Out_OCK_NcGetMainProgramNameParams = new Out_OCK_NcGetMainProgramNameParams();
            _In_OCK_NcGetMainProgramNameParams.nLength = nLength;

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.NcGetMainProgramName, ref _In_OCK_NcGetMainProgramNameParams
                    , Marshal.SizeOf(_In_OCK_NcGetMainProgramNameParams), ref _Out_OCK_NcGetMainProgramNameParams
                    , Marshal.SizeOf(_Out_OCK_NcGetMainProgramNameParams));
            // Transport failure and kernel failure both yield an empty string, never null.
            if (FAILED(hr))
            {
                return "";
            }

            if (FAILED(_Out_OCK_NcGetMainProgramNameParams.hr))
            {
                return "";
            }

            // Reached only when both status checks passed; the string is whatever the marshaled
            // reply field holds.
            return _Out_OCK_NcGetMainProgramNameParams.lpBuffer;
        }

        /// <summary>
        /// Query string of indicated NC executing main programName.
        /// </summary> 
        public static String NcGetExeMainProgramName(int nLength)
        {
            // Reports the main program currently executing, which can differ from the one assigned
            // by NcPutMainProgramName; empty string on failure.
            return MultiTCPNcGetExeMainProgramName(IntPtr.Zero, nLength);
        }

        /// <summary>
        /// Query string of indicated NC executing subProgramName.
        /// </summary> 
        public static String NcGetExeSubProgramName(int nLength)
        {
            // Executing subprogram name with no coordinate selection; NcGetExeSubProgramNameEx
            // adds one.
            return MultiTCPNcGetExeSubProgramName(IntPtr.Zero, nLength);
        }
        #endregion Assignment

        /// <summary>
        /// NcCycleStart() let the NC kernel start or resume automatic operation.
        /// </summary> 
        public static void NcCycleStart()
        {
            // No input data: nParam is a placeholder passed by reference with size 0, so the
            // common KrnlAPI form with a request argument can still be used. The same pattern
            // recurs in each parameterless command below.
            Int32 nParam = 0;

            Out_OCK_NcCycleStartParams _Out_OCK_NcCycleStartParams;
            _Out_OCK_NcCycleStartParams = new Out_OCK_NcCycleStartParams();

            // Only the reply struct carries data back, and here it is read only for its hr field.
            Int32 hr = OcApi.KrnlAPI(OCK_CODE.NcCycleStart, ref nParam,
                                            0, ref _Out_OCK_NcCycleStartParams,
                                            Marshal.SizeOf(_Out_OCK_NcCycleStartParams));
            if (FAILED(hr))
            {
                return;
            }

            // A kernel refusal reaches this empty block and the method then returns as on success,
            // so the caller receives no result either way.
            if (FAILED(_Out_OCK_NcCycleStartParams.hr))
            {

            }

            return;
        }

        /// <summary>
        /// Return a list of the pending alarm.
        /// </summary>
        /// <param name="nCapacity">The length to read.</param> 
        public static TAlarmInfo[] NcDumpPendingAlarm(int nCapacity)
        {
            // nCapacity sets how many alarm records are requested and how large the receive block
            // is. NcGetPendingAlarmSize returns a count that can be passed here. Null means
            // failure.
            return MultiTCPNcDumpPendingAlarm(IntPtr.Zero, nCapacity);
        }

        /// <summary>
        /// Read the alarm history in the ACU-B2 memory.
        /// </summary>
        /// <param name="nCapacity">The length to read.</param> 
        /// <returns>The alarm history.</returns>
        public static TAlarmInfo[] NcDumpAlarmHistory(int nCapacity)
        {
            // Same sizing rule as the pending-alarm dump; nCapacity records are requested from the
            // history.
            return MultiTCPNcDumpAlarmHistory(IntPtr.Zero, nCapacity);
        }

        ///<summary>
        /// NcDownloadMDIBlocks() write the mdi blocks to the path of system register D72111. The platform will broadcast a event which contain the mdi block write to D72111. The NCApp can receives the event to get the mdi block and use NcExecuteBlocks to execute. This function should call by NCApp.
        ///</summary> 
        /// <param name="Value">The Mdi block to write to system register.</param>
        public static void NcDownloadMDIBlocks(String Value)
        {
            // Blocks longer than SIZE_DEF.MDIBLOCKS characters are dropped silently. A null string
            // throws at the Length read.
            if (Value.Length > SIZE_DEF.MDIBLOCKS)
            {
                return;
            }

            In_OCK_NcDownloadMDIBlocksParams _In_OCK_NcDownloadMDIBlocksParams;
            _In_OCK_NcDownloadMDIBlocksParams = new In_OCK_NcDownloadMDIBlocksParams();
            Out_OCK_NcDownloadMDIBlocksParams _Out_OCK_NcDownloadMDIBlocksParams;
            _Out_OCK_NcDownloadMDIBlocksParams = new Out_OCK_NcDownloadMDIBlocksParams();
            _In_OCK_NcDownloadMDIBlocksParams.lpszBlocks = Value;

            // The block text travels inside the request struct; the reply carries only the
            // kernel's status.
            Int32 hr = OcApi.KrnlAPI(OCK_CODE.NcDownloadMDIBlocks, ref _In_OCK_NcDownloadMDIBlocksParams,
                                    Marshal.SizeOf(_In_OCK_NcDownloadMDIBlocksParams), ref _Out_OCK_NcDownloadMDIBlocksParams,
                                    Marshal.SizeOf(_Out_OCK_NcDownloadMDIBlocksParams));
            if (FAILED(hr))
            {
                return;
            }

            // A kernel refusal falls into this empty block, so the void method ends the same way
            // as after a successful write.
            if (FAILED(_Out_OCK_NcDownloadMDIBlocksParams.hr))
            {
                //in case it does have any return value...
            }

            return;
        }

        /// <summary>
        /// NcGetMDIBlocks() get the MDI block settled in system register D72111.
        /// </summary>
        /// <param name="nCapacity">The length will get in the return value.</param>
        public static String NcGetMDIBlocks(int nCapacity)
        {
            // nCapacity becomes the requested length; the text comes back in the reply's lpBuffer.
            In_OCK_NcGetMDIBlocksParams _In_OCK_NcGetMDIBlocksParams;
            _In_OCK_NcGetMDIBlocksParams = new In_OCK_NcGetMDIBlocksParams();
            Out_OCK_NcGetMDIBlocksParams _Out_OCK_NcGetMDIBlocksParams;
            _Out_OCK_NcGetMDIBlocksParams = new Out_OCK_NcGetMDIBlocksParams();
            _In_OCK_NcGetMDIBlocksParams.nLength = nCapacity;

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.NcGetMDIBlocks, ref _In_OCK_NcGetMDIBlocksParams
                    , Marshal.SizeOf(_In_OCK_NcGetMDIBlocksParams), ref _Out_OCK_NcGetMDIBlocksParams
                    , Marshal.SizeOf(_Out_OCK_NcGetMDIBlocksParams));
            // Either failure gives an empty string rather than null.
            if (FAILED(hr))
            {
                return "";
            }

            if (FAILED(_Out_OCK_NcGetMDIBlocksParams.hr))
            {
                return "";
            }

            return _Out_OCK_NcGetMDIBlocksParams.lpBuffer;
        }

        /// <summary>
        /// Dump values of indicated portion of NC locals variable.
        /// </summary>
        /// <param name="nCoordID">Grogram of coordinate system cod</param>
        /// <param name="nFirst">Variable NO.to start at</param>
        /// <param name="nLengthToRead">Length to read.</param>
        public static Object[] NcCoordVarDump(int nCoordID, int nFirst, int nLengthToRead)
        {
            // nCoordID selects the coordinate system whose variables are read. The range nFirst to
            // nFirst+nLengthToRead−1 is returned as objects unpacked from variants, or null on
            // failure.
            return MultiTCPNcCoordVarDump(IntPtr.Zero, nCoordID, nFirst, nLengthToRead);
        }

        /// <summary>
        /// NcExcuteBlocks() write the blocks to the path of D72112. The platform will broadcast a event which contain the block write to D72112. The NCApp can receives the event to get the block and use NcExecuteBlocks to execute. This function can call by AP or NCApp.
        /// </summary> 
        /// <param name="blocks">The blocks string to write.</param>
        public static void NcExecuteBlocks(String blocks)
        {
            // SIZE_DEF.ExeBlocks bounds the block text; longer input returns before any kernel
            // call.
            if (blocks.Length > SIZE_DEF.ExeBlocks)
            {
                return;
            }

            In_OCK_NcExecuteBlocksParams _In_OCK_NcExecuteBlocksParams;
            _In_OCK_NcExecuteBlocksParams = new In_OCK_NcExecuteBlocksParams();
            Out_OCK_NcExecuteBlocksParams _out_OCK_NcExecuteBlocksParams;
            _out_OCK_NcExecuteBlocksParams = new Out_OCK_NcExecuteBlocksParams();
            _In_OCK_NcExecuteBlocksParams.lpszBlocks = blocks;

            // Blocks are sent in the request struct under OCK_CODE.NcExecuteBlocks; the reply
            // struct is used only for status.
            Int32 hr = OcApi.KrnlAPI(OCK_CODE.NcExecuteBlocks, ref _In_OCK_NcExecuteBlocksParams
                    , Marshal.SizeOf(_In_OCK_NcExecuteBlocksParams), ref _out_OCK_NcExecuteBlocksParams
                    , Marshal.SizeOf(_out_OCK_NcExecuteBlocksParams));
            if (FAILED(hr))
            {
                return;
            }

            // Kernel rejection ends the method like success; no result is returned.
            if (FAILED(_out_OCK_NcExecuteBlocksParams.hr))
            {
                //in case it does have any return value...
            }

            return;
        }

        /// <summary>
        /// Modify the status of the indicated workpiece zero.
        /// </summary>
        /// <param name="nNo">The indicated workpiece number.</param>
        /// <param name="newValue">Workpiece zero record.</param>
        public static void NcPutWorkpieceZero(int nNo, TWorkpieceFrame newValue)
        {
            // Any failure inside the twin is silent. It returns void and frees its unmanaged block
            // on each path.
            MultiTCPNcPutWorkpieceZero(IntPtr.Zero, nNo, newValue);

        }

        /// <summary>
        /// Modify the status of the extern workpiece zero.
        /// </summary>
        /// <param name="newValue">Extern workpiece zero record.</param> 
        public static void NcPutExternWorkpieceZero(TWorkpieceFrame newValue)
        {
            // There is a single extern record, so no index is passed. The twin wraps newValue in a
            // one-element array for marshaling.
            MultiTCPNcPutExternWorkpieceZero(IntPtr.Zero, newValue);
        }

        /// <summary>
        /// Query the status of the indicated workpiece zero.
        /// </summary> 
        /// <param name="nNo">The indicated workpiece number.</param>
        /// <returns>Workpiece zero record.</returns>
        public static TWorkpieceFrame NcGetWorkpieceZero(int nNo)
        {
            // Null on failure; on success, the single record the twin read back for index nNo.
            return MultiTCPNcGetWorkpieceZero(IntPtr.Zero, nNo);
        }

        /// <summary>
        /// Query the status of the extern workpiece zero.
        /// </summary>
        /// <returns>Extern Workpiece zero record.</returns>
        public static TWorkpieceFrame NcGetExternWorkpieceZero()
        {
            // Null when allocation, the call or unpacking fails; otherwise the one extern record.
            return MultiTCPNcGetExternWorkpieceZero(IntPtr.Zero);

        }

        /// <summary>
        /// Obtain the size of the workpiece table.
        /// </summary> 
        public static Int32 NcGetWorkpieceTableSize()
        {
            // 0 on failure, so a zero-size table and a failed query look the same.
            return MultiTCPNcGetWorkpieceTableSize(IntPtr.Zero);

        }

        /// <summary>
        /// Query the value of the indicated local variable.
        /// </summary>
        /// <param name="nNo">Variable NO.</param>
        public static Object NcCoordVarGetValue(int nCoordID, int nNo)
        {
            // nCoordID picks the coordinate system and nNo the variable within it; null means
            // failure.
            return MultiTCPNcCoordVarGetValue(IntPtr.Zero, nCoordID, nNo);
        }

        /// <summary>
        /// Overwrite the value of the indicated local variable.
        /// </summary>
        /// <param name="value"> data</param>
        /// <param name="nNo">Variable NO.</param> 
        public static void NcCoordVarPutValue(int nCoordID, int nNo, Object value)
        {
            // The twin packs coordinate, number and value into one unmanaged block; failure is not
            // reported.
            MultiTCPNcCoordVarPutValue(IntPtr.Zero, nCoordID, nNo, value);
        }

        /// <summary>
        /// Dump values of indicated portion of machine table.
        /// </summary> 
        /// <param name="nNo">Value number to set.</param>
        /// <param name="value">Value.</param>
        public static void RegistryPutValue(int nNo, int value)
        {
            // Writes value to registry entry nNo through CncRegistryPutValue. The twin's int
            // status is dropped, so failures are silent.
            MultiTCPRegistryPutValue(IntPtr.Zero, nNo, value);
        }

        /// <summary>
        /// Query registry value of system parameter.
        /// </summary> 
        public static int RegistryGetValue(int nNo)
        {
            // Registry read returning 0 on failure, which matches a stored 0.
            return MultiTCPRegistryGetValue(IntPtr.Zero, nNo);
        }

        /// <summary>
        /// Query Cnc Tool Compensation values.
        /// </summary> 
        /// <param name="nNo">The index of the start.</param>
        /// <param name="nLength">Length wants to Get.</param>
        /// <returns>Cnc Tool Compensation values.</returns>
        public static TToolOffset[] NcGetToolCompensation(int nNo,
            int nLength)
        {
            // nNo is the first compensation index and nLength the record count, which also sizes
            // the receive block. Null on failure.
            return MultiTCPNcGetToolCompensation(IntPtr.Zero, nNo, nLength);
        }

        /// <summary>
        /// Set Cnc Tool Compensation values.
        /// </summary> 
        /// <param name="nNo">The index of the start.</param>
        /// <param name="nLength">Length of the Cnc Tool Compensation will write.</param>
        /// <param name="lpBuffer">Cnc Tool Compensation values.</param>
        public static void NcPutToolCompensation(int nNo,
            TToolOffset[] lpBuffer, int nLength)
        {
            // nLength, not lpBuffer.Length, sizes the unmanaged block and tells the packer how
            // many records to take. They travel together with the start index nNo.
            MultiTCPNcPutToolCompensation(IntPtr.Zero, nNo, lpBuffer, nLength);
        }

        /// <summary>
        /// ParseMacro() parse the string with # value.
        /// </summary> 
        public static String ParseMacro(String source, int nCapacity,
                    int NShift)
        {
            // Source text longer than SIZE_DEF.ParseBuffer returns an empty string without a
            // kernel call.
            if (source.Length > SIZE_DEF.ParseBuffer)
            {
                return "";
            }

            In_OCK_ParseMacroParams _In_OCK_ParseMacroParams;
            _In_OCK_ParseMacroParams = new In_OCK_ParseMacroParams();
            Out_OCK_ParseMacroParams _Out_OCK_ParseMacroParams;
            _Out_OCK_ParseMacroParams = new Out_OCK_ParseMacroParams();
            // source is the text to expand, nCapacity the result length the kernel may fill, and
            // NShift is passed through unchanged.
            _In_OCK_ParseMacroParams.lpszVal = source;
            _In_OCK_ParseMacroParams.nLength = nCapacity;
            _In_OCK_ParseMacroParams.NShift = NShift;

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.ParseMacro, ref _In_OCK_ParseMacroParams
                                    , Marshal.SizeOf(_In_OCK_ParseMacroParams)
                                    , ref _Out_OCK_ParseMacroParams
                                    , Marshal.SizeOf(_Out_OCK_ParseMacroParams));
            // An empty string is returned for transport failure, kernel failure and over-long
            // input alike.
            if (FAILED(hr))
            {
                return "";
            }

            if (FAILED(_Out_OCK_ParseMacroParams.hr))
            {
                return "";
            }

            // The expanded text is taken from the reply's lpBuffer field.
            return _Out_OCK_ParseMacroParams.lpBuffer;
        }

        /// <summary>
        /// NcPutRelativePosition() set relative position for ch, axis and spindle
        /// each bit in Index means ch, axis or spindle. setting relative position
        /// imply the machine position zero.
        /// </summary>
        public static void NcPutRelativePosition(int index,
                        int value, int nLength)
        {
            // The block size is fixed by SizeOfIn_OCK_NcPutRelativePosition and does not grow with
            // nLength.
            IntPtr MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfIn_OCK_NcPutRelativePosition);
            if (MyIntPtr == IntPtr.Zero)
            {
                return;
            }


            Out_OCK_NcPutRelativePositionParams _Out_OCK_NcPutRelativePositionParams;
            _Out_OCK_NcPutRelativePositionParams = new Out_OCK_NcPutRelativePositionParams();

            // Only one slot of the value array is set, and index selects both the slot and the
            // mask bit. For index 2, value 500 and nLength 8, the array is {0,0,500,0,0,0,0,0} and
            // the mask 1 << 2 is 4. An index outside 0 to nLength−1 throws
            // IndexOutOfRangeException before anything is sent.
            int[] _Value = new int[nLength];
            _Value[index] = value;
            // Mask, length and array are written into the preallocated block, which is then passed
            // as a raw pointer instead of a ref struct.
            JMarshal.In_OCK_NcPutRelativePositionToPtr(1 << index, nLength, _Value, MyIntPtr);

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.NcPutRelativePosition,
                                    MyIntPtr, JMarshal.SizeOfIn_OCK_NcPutRelativePosition,
                                        ref _Out_OCK_NcPutRelativePositionParams,
                                        Marshal.SizeOf(_Out_OCK_NcPutRelativePositionParams));

            // Each exit after allocation frees the block, so an added early return needs its own
            // FreeHGlobal.
            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return;
            }

            if (FAILED(_Out_OCK_NcPutRelativePositionParams.hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return;
            }

            // Success path frees the block as well; nothing is returned to the caller.
            JMarshal.FreeHGlobal(MyIntPtr);


            return;
        }

        /// <summary>
        /// Sends the NcFeedhold command with no payload. Like NcCycleStart, it reports nothing, and
        /// a kernel refusal ends the method the same way as success.
        /// </summary>
        public static void NcFeedhold()
        {
            Int32 nParam = 0;

            Out_OCK_NcFeedholdParams _Out_OCK_NcFeedholdParams;
            _Out_OCK_NcFeedholdParams = new Out_OCK_NcFeedholdParams();

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.NcFeedhold, ref nParam,
                                            0, ref _Out_OCK_NcFeedholdParams,
                                            Marshal.SizeOf(_Out_OCK_NcFeedholdParams));
            if (FAILED(hr))
            {
                return;
            }

            if (FAILED(_Out_OCK_NcFeedholdParams.hr))
            {

            }

            return;
        }

        /// <summary>
        /// Sends NcReset with the same empty-payload pattern; the caller gets no indication of
        /// whether the kernel accepted it.
        /// </summary>
        public static void NcReset()
        {
            Int32 nParam = 0;

            Out_OCK_NcResetParams _Out_OCK_NcResetParams;
            _Out_OCK_NcResetParams = new Out_OCK_NcResetParams();

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.NcReset, ref nParam,
                                            0, ref _Out_OCK_NcResetParams,
                                            Marshal.SizeOf(_Out_OCK_NcResetParams));
            if (FAILED(hr))
            {
                return;
            }

            if (FAILED(_Out_OCK_NcResetParams.hr))
            {

            }

            return;
        }

        /// <summary>
        /// Asks the kernel to load parameters from filename, limited to SIZE_DEF.STR characters.
        /// Over-long or refused requests return without notice.
        /// </summary>
        public static void ParamImport(String filename)
        {
            if (filename.Length > SIZE_DEF.STR)
            {
                return;
            }

            In_OCK_ParamImportParams _In_OCK_ParamImportParams;
            _In_OCK_ParamImportParams = new In_OCK_ParamImportParams();
            Out_OCK_ParamImportParams _Out_OCK_ParamImportParams;
            _Out_OCK_ParamImportParams = new Out_OCK_ParamImportParams();
            _In_OCK_ParamImportParams.lpszFilename = filename;

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.ParamImport, ref _In_OCK_ParamImportParams
                                    , Marshal.SizeOf(_In_OCK_ParamImportParams)
                                    , ref _Out_OCK_ParamImportParams
                                    , Marshal.SizeOf(_Out_OCK_ParamImportParams));
            if (FAILED(hr))
            {
                return;
            }

            if (FAILED(_Out_OCK_ParamImportParams.hr))
            {
                //in case it does have any return value...
            }

            return;
        }

        ///<param name="filename">file path</param>
        public static void ParamExport(String filename)
        {
            // Same shape as ParamImport with the export code; the path is checked against
            // SIZE_DEF.STR before any call.
            if (filename.Length > SIZE_DEF.STR)
            {
                return;
            }

            In_OCK_ParamExportParams _In_OCK_ParamExportParams;
            _In_OCK_ParamExportParams = new In_OCK_ParamExportParams();
            Out_OCK_ParamExportParams _Out_OCK_ParamExportParams;
            _Out_OCK_ParamExportParams = new Out_OCK_ParamExportParams();
            _In_OCK_ParamExportParams.lpszFilename = filename;

            // Single-line form of the usual call: the request and reply go by ref with their
            // marshaled sizes.
            Int32 hr = OcApi.KrnlAPI(OCK_CODE.ParamExport, ref _In_OCK_ParamExportParams, Marshal.SizeOf(_In_OCK_ParamExportParams), ref _Out_OCK_ParamExportParams, Marshal.SizeOf(_Out_OCK_ParamExportParams));
            if (FAILED(hr))
            {
                return;
            }

            if (FAILED(_Out_OCK_ParamExportParams.hr))
            {
                //in case it does have any return value...
            }

            return;
        }

        /// <summary>
        /// Registry import from a file path; over-long paths return early, and kernel results are
        /// not passed on.
        /// </summary>
        public static void RegistryImport(String filename)
        {
            if (filename.Length > SIZE_DEF.STR)
            {
                return;
            }

            In_OCK_RegistryImportParams _In_OCK_RegistryImportParams;
            _In_OCK_RegistryImportParams = new In_OCK_RegistryImportParams();
            Out_OCK_RegistryImportParams _Out_OCK_RegistryImportParams;
            _Out_OCK_RegistryImportParams = new Out_OCK_RegistryImportParams();
            _In_OCK_RegistryImportParams.lpszFilename = filename;

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.RegistryImport, ref _In_OCK_RegistryImportParams
                                    , Marshal.SizeOf(_In_OCK_RegistryImportParams)
                                    , ref _Out_OCK_RegistryImportParams
                                    , Marshal.SizeOf(_Out_OCK_RegistryImportParams));
            if (FAILED(hr))
            {
                return;
            }

            if (FAILED(_Out_OCK_RegistryImportParams.hr))
            {
                //in case it does have any return 
            }

            return;
        }

        ///<param name="filename">file path</param>
        public static void RegistryExport(String filename)
        {
            // Path length is checked against SIZE_DEF.STR before the request struct is built.
            if (filename.Length > SIZE_DEF.STR)
            {
                return;
            }

            In_OCK_RegistryExportParams _In_OCK_RegistryExportParams;
            _In_OCK_RegistryExportParams = new In_OCK_RegistryExportParams();
            Out_OCK_RegistryExportParams _Out_OCK_RegistryExportParams;
            _Out_OCK_RegistryExportParams = new Out_OCK_RegistryExportParams();
            _In_OCK_RegistryExportParams.lpszFilename = filename;

            // The export request carries only the file name; the reply is read for status only.
            Int32 hr = OcApi.KrnlAPI(OCK_CODE.RegistryExport, ref _In_OCK_RegistryExportParams
                                    , Marshal.SizeOf(_In_OCK_RegistryExportParams)
                                    , ref _Out_OCK_RegistryExportParams
                                    , Marshal.SizeOf(_Out_OCK_RegistryExportParams));
            if (FAILED(hr))
            {
                return;
            }

            if (FAILED(_Out_OCK_RegistryExportParams.hr))
            {
                //in case it does have any return value...
            }

            return;
        }

        /// <summary>
        /// Pending alarm count, or 0 on failure. It can size the nCapacity argument of
        /// NcDumpPendingAlarm.
        /// </summary>
        public static Int32 NcGetPendingAlarmSize()
        {
            return MultiTCPNcGetPendingAlarmSize(IntPtr.Zero);
        }

        /// <summary>
        /// Parameterless command; its outcome is not reported to the caller.
        /// </summary>
        public static void NcClearHint()
        {
            Int32 nParam = 0;

            Out_OCK_NcClearHintParams _Out_OCK_NcClearHintParams;
            _Out_OCK_NcClearHintParams = new Out_OCK_NcClearHintParams();

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.NcClearHint, ref nParam, 0, ref _Out_OCK_NcClearHintParams, Marshal.SizeOf(_Out_OCK_NcClearHintParams));
            if (FAILED(hr))
            {
                return;
            }

            if (FAILED(_Out_OCK_NcClearHintParams.hr))
            {
                //in case it does have any return value...
            }

            return;
        }

        /// <summary>
        /// Parameterless command like NcClearHint, sent with the NcClearHistory code; failures are
        /// silent.
        /// </summary>
        public static void NcClearHistory()
        {
            Int32 nParam = 0;

            Out_OCK_NcClearHistoryParams _Out_OCK_NcClearHistoryParams;
            _Out_OCK_NcClearHistoryParams = new Out_OCK_NcClearHistoryParams();

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.NcClearHistory, ref nParam, 0, ref _Out_OCK_NcClearHistoryParams, Marshal.SizeOf(_Out_OCK_NcClearHistoryParams));
            if (FAILED(hr))
            {
                return;
            }

            if (FAILED(_Out_OCK_NcClearHistoryParams.hr))
            {
                //in case it does have any return value...
            }

            return;
        }

        /// <summary>
        /// Hands the key string to the kernel in the request struct. Strings over SIZE_DEF.STR
        /// characters are dropped, and no result is returned.
        /// </summary>
        public static void NcSetCryptologyKey(String value)
        {
            if (value.Length > SIZE_DEF.STR)
            {
                return;
            }

            In_OCK_NcSetCryptologyKeyParams _In_OCK_NcSetCryptologyKeyParams;
            _In_OCK_NcSetCryptologyKeyParams = new In_OCK_NcSetCryptologyKeyParams();
            Out_OCK_NcSetCryptologyKeyParams _Out_OCK_NcSetCryptologyKeyParams;
            _Out_OCK_NcSetCryptologyKeyParams = new Out_OCK_NcSetCryptologyKeyParams();
            _In_OCK_NcSetCryptologyKeyParams.lpszKeyValue = value;
            Int32 hr = OcApi.KrnlAPI(OCK_CODE.NcSetCryptologyKey, ref _In_OCK_NcSetCryptologyKeyParams
                                    , Marshal.SizeOf(_In_OCK_NcSetCryptologyKeyParams)
                                    , ref _Out_OCK_NcSetCryptologyKeyParams
                                    , Marshal.SizeOf(_Out_OCK_NcSetCryptologyKeyParams));
            if (FAILED(hr))
            {
                return;
            }

            if (FAILED(_Out_OCK_NcSetCryptologyKeyParams.hr))
            {
                //in case it does have any return value...
            }

            return;
        }

        /// <summary>
        /// NcAssignMainProgram() perform the same function as NcPutMainProgramName(). This function woks more conveniently because it provides the
        /// parameters of SequenceNumber (sequence number) and LineNumber (line number).
        /// </summary> 
        public static void NcAssignMainProgram(String lpszProgramName
                            , int nSequenceNumber
                            , int nLineNumber)
        {
            // Same length rule as NcPutMainProgramName: names over SIZE_DEF.STR characters return
            // without a call.
            if (lpszProgramName.Length > SIZE_DEF.STR)
            {
                return;
            }

            In_OCK_NcAssignMainProgramParams _In_OCK_NcAssignMainProgramParams;
            _In_OCK_NcAssignMainProgramParams = new In_OCK_NcAssignMainProgramParams();
            Out_OCK_NcAssignMainProgramParams _Out_OCK_NcAssignMainProgramParams;
            _Out_OCK_NcAssignMainProgramParams = new Out_OCK_NcAssignMainProgramParams();
            // Sequence and line numbers go in the same request as the name, so one call sets the
            // program and its start position.
            _In_OCK_NcAssignMainProgramParams.lpszProgramName = lpszProgramName;
            _In_OCK_NcAssignMainProgramParams.nSequenceNumber = nSequenceNumber;
            _In_OCK_NcAssignMainProgramParams.nLineNumber = nLineNumber;

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.NcAssignMainProgram, ref _In_OCK_NcAssignMainProgramParams
                    , Marshal.SizeOf(_In_OCK_NcAssignMainProgramParams), ref _Out_OCK_NcAssignMainProgramParams
                    , Marshal.SizeOf(_Out_OCK_NcAssignMainProgramParams));
            if (FAILED(hr))
            {
                return;
            }

            // Kernel refusal ends the method like success; MultiTCPNcAssignMainProgram is the
            // variant that returns the kernel's code.
            if (FAILED(_Out_OCK_NcAssignMainProgramParams.hr))
            {
                //in case it does have any return value...
            }

            return;
        }

        ///<summary>
        /// NcPutPrecisionParameter() overwrite single precision record which is indicated by
        /// Assignmeng address.
        ///</summary> 
        ///<param name="lpPR">The Precision record indicated by NO.</param>
        public static void NcPutPrecisionParameter(int nNo, TPrecisionRecord lpPR)
        {

            // One block holds both the record number and the record, sized by
            // SizeOfOCK_PrecisionRecord, the same size NcGetPrecisionParameter uses for its reply.
            IntPtr MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_PrecisionRecord);
            if (MyIntPtr == IntPtr.Zero)
            {
                return;
            }


            Out_OCK_NcPutPrecisionParameter _Out_OCK_NcPutPrecisionParameter;
            _Out_OCK_NcPutPrecisionParameter = new Out_OCK_NcPutPrecisionParameter();

            // nNo is written into the block alongside lpPR; no separate request struct carries it.
            JMarshal.OCK_PrecisionRecordToPtr(nNo, lpPR, MyIntPtr);

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.NcPutPrecisionParameter,
                                    MyIntPtr, JMarshal.SizeOfOCK_PrecisionRecord,
                                        ref _Out_OCK_NcPutPrecisionParameter,
                                        Marshal.SizeOf(_Out_OCK_NcPutPrecisionParameter));

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return;
            }

            // Kernel refusal frees the block and returns, exactly like the transport-failure
            // branch.
            if (FAILED(_Out_OCK_NcPutPrecisionParameter.hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return;
            }

            JMarshal.FreeHGlobal(MyIntPtr);


            return;

        }

        ///<summary>
        /// NcGetPrecisionParameter() return single precision record which is indicated by
        /// Assignmeng address.
        ///</summary> 
        public static TPrecisionRecord NcGetPrecisionParameter(int nNo)
        {
            // Here the unmanaged block receives the reply, unlike the put method where it carries
            // the request.
            IntPtr MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_PrecisionRecord);

            if (MyIntPtr == IntPtr.Zero)
            {
                return null;
            }

            In_OCK_NcGetPrecisionParameter _In_OCK_NcGetPrecisionParameter;
            _In_OCK_NcGetPrecisionParameter = new In_OCK_NcGetPrecisionParameter();

            _In_OCK_NcGetPrecisionParameter.nNo = nNo;

            // The request goes as a ref struct holding nNo; the kernel writes its reply into the
            // raw block.
            Int32 hr = OcApi.KrnlAPI(OCK_CODE.NcGetPrecisionParameter,
                                        ref _In_OCK_NcGetPrecisionParameter,
                                        Marshal.SizeOf(_In_OCK_NcGetPrecisionParameter),
                                        MyIntPtr, JMarshal.SizeOfOCK_PrecisionRecord);

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            // No reply hr is read in this method; the status returned by PtrToOCK_PrecisionRecord
            // serves as the second check.
            TPrecisionRecord NcPrecision = null;

            hr = JMarshal.PtrToOCK_PrecisionRecord(MyIntPtr, ref NcPrecision);

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            JMarshal.FreeHGlobal(MyIntPtr);

            return NcPrecision;
        }

        /// <summary>
        /// Version records for nCapacity entries; null on failure.
        /// </summary>
        public static TVersionInfo[] NcGetVersionInfo(int nCapacity)
        {
            return MultiTCPNcGetVersionInfo(IntPtr.Zero, nCapacity);
        }

        /// <summary>
        /// Returns the nValue field the kernel reports for UT_getStatus, or 0 when either status
        /// check fails.
        /// </summary>
        public static Int32 UT_getStatus()
        {
            Int32 nParam = 0;

            Out_OCK_UT_getStatusParams _Out_OCK_UT_getStatusParams;
            _Out_OCK_UT_getStatusParams = new Out_OCK_UT_getStatusParams();

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.UT_getStatus, ref nParam,
                                            0, ref _Out_OCK_UT_getStatusParams,
                                            Marshal.SizeOf(_Out_OCK_UT_getStatusParams));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_UT_getStatusParams.hr))
            {
                return 0;
            }

            return _Out_OCK_UT_getStatusParams.nValue;
        }

        /// <summary>
        /// nCapacity is sent as the wanted length; the seed string comes back in lpPassSeed, empty
        /// on failure.
        /// </summary>
        public static String UT_getPassSeed(int nCapacity)
        {
            In_OCK_UT_getPassSeedParams _In_OCK_UT_getPassSeedParams;
            _In_OCK_UT_getPassSeedParams = new In_OCK_UT_getPassSeedParams();
            Out_OCK_UT_getPassSeedParams _Out_OCK_UT_getPassSeedParams;
            _Out_OCK_UT_getPassSeedParams = new Out_OCK_UT_getPassSeedParams();
            _In_OCK_UT_getPassSeedParams.nLength = nCapacity;

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.UT_getPassSeed, ref _In_OCK_UT_getPassSeedParams
                    , Marshal.SizeOf(_In_OCK_UT_getPassSeedParams), ref _Out_OCK_UT_getPassSeedParams
                    , Marshal.SizeOf(_Out_OCK_UT_getPassSeedParams));
            if (FAILED(hr))
            {
                return "";
            }

            if (FAILED(_Out_OCK_UT_getPassSeedParams.hr))
            {
                return "";
            }

            return _Out_OCK_UT_getPassSeedParams.lpPassSeed;
        }

        /// <summary>
        /// Parameterless query returning the reply's nValue; 0 on failure, matching a reported 0.
        /// </summary>
        public static Int32 UT_getTimeStart()
        {
            Int32 nParam = 0;

            Out_OCK_UT_getTimeStartParams _Out_OCK_UT_getTimeStartParams;
            _Out_OCK_UT_getTimeStartParams = new Out_OCK_UT_getTimeStartParams();

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.UT_getTimeStart, ref nParam,
                                            0, ref _Out_OCK_UT_getTimeStartParams,
                                            Marshal.SizeOf(_Out_OCK_UT_getTimeStartParams));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_UT_getTimeStartParams.hr))
            {
                return 0;
            }

            return _Out_OCK_UT_getTimeStartParams.nValue;
        }

        /// <summary>
        /// Same pattern as UT_getTimeStart with the UT_getTimeSet code.
        /// </summary>
        public static Int32 UT_getTimeSet()
        {
            Int32 nParam = 0;

            Out_OCK_UT_getTimeSetParams _Out_OCK_UT_getTimeSetParams;
            _Out_OCK_UT_getTimeSetParams = new Out_OCK_UT_getTimeSetParams();

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.UT_getTimeSet, ref nParam,
                                            0, ref _Out_OCK_UT_getTimeSetParams,
                                            Marshal.SizeOf(_Out_OCK_UT_getTimeSetParams));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_UT_getTimeSetParams.hr))
            {
                return 0;
            }

            return _Out_OCK_UT_getTimeSetParams.nValue;
        }

        /// <summary>
        /// Same pattern again with UT_getTimeRemain; 0 is returned for either failure.
        /// </summary>
        public static Int32 UT_getTimeRemain()
        {
            Int32 nParam = 0;

            Out_OCK_UT_getTimeRemainParams _Out_OCK_UT_getTimeRemainParams;
            _Out_OCK_UT_getTimeRemainParams = new Out_OCK_UT_getTimeRemainParams();

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.UT_getTimeRemain, ref nParam,
                                            0, ref _Out_OCK_UT_getTimeRemainParams,
                                            Marshal.SizeOf(_Out_OCK_UT_getTimeRemainParams));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_UT_getTimeRemainParams.hr))
            {
                return 0;
            }

            return _Out_OCK_UT_getTimeRemainParams.nValue;
        }

        /// <summary>
        /// Sends UserID when it fits within SIZE_DEF.STR characters; the result is not reported.
        /// </summary>
        public static void UT_putUserID(String UserID)
        {
            if (UserID.Length > SIZE_DEF.STR)
            {
                return;
            }

            In_OCK_UT_putUserIDParams _In_OCK_UT_putUserIDParams;
            _In_OCK_UT_putUserIDParams = new In_OCK_UT_putUserIDParams();
            Out_OCK_UT_putUserIDParams _Out_OCK_UT_putUserIDParams;
            _Out_OCK_UT_putUserIDParams = new Out_OCK_UT_putUserIDParams();
            _In_OCK_UT_putUserIDParams.lpUserID = UserID;

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.UT_putUserID, ref _In_OCK_UT_putUserIDParams, Marshal.SizeOf(_In_OCK_UT_putUserIDParams), ref _Out_OCK_UT_putUserIDParams, Marshal.SizeOf(_Out_OCK_UT_putUserIDParams));
            if (FAILED(hr))
            {
                return;
            }

            if (FAILED(_Out_OCK_UT_putUserIDParams.hr))
            {
            }

            return;
        }

        /// <summary>
        /// Unlike the void put methods, this one returns the kernel's nValue. Over-long input and
        /// either failure return 0.
        /// </summary>
        public static Int32 UT_putPassKey(String PassKey)
        {
            if (PassKey.Length > SIZE_DEF.STR)
            {
                return 0;
            }

            In_OCK_UT_putPassKeyParams _In_OCK_UT_putPassKeyParams;
            _In_OCK_UT_putPassKeyParams = new In_OCK_UT_putPassKeyParams();
            Out_OCK_UT_putPassKeyParams _Out_OCK_UT_putPassKeyParams;
            _Out_OCK_UT_putPassKeyParams = new Out_OCK_UT_putPassKeyParams();
            _In_OCK_UT_putPassKeyParams.lpPassKey = PassKey;

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.UT_putPassKey, ref _In_OCK_UT_putPassKeyParams
                                    , Marshal.SizeOf(_In_OCK_UT_putPassKeyParams)
                                    , ref _Out_OCK_UT_putPassKeyParams
                                    , Marshal.SizeOf(_Out_OCK_UT_putPassKeyParams));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_UT_putPassKeyParams.hr))
            {
                return 0;
            }

            return _Out_OCK_UT_putPassKeyParams.nValue;
        }

        /// <summary>
        /// Key string limited to SIZE_DEF.STR characters; failure is not reported.
        /// </summary>
        public static void UT_putInnerKey(String InnerKey)
        {
            if (InnerKey.Length > SIZE_DEF.STR)
            {
                return;
            }

            In_OCK_UT_putInnerKeyParams _In_OCK_UT_putInnerKeyParams;
            _In_OCK_UT_putInnerKeyParams = new In_OCK_UT_putInnerKeyParams();
            Out_OCK_UT_putInnerKeyParams _Out_OCK_UT_putInnerKeyParams;
            _Out_OCK_UT_putInnerKeyParams = new Out_OCK_UT_putInnerKeyParams();
            _In_OCK_UT_putInnerKeyParams.lpInnerKey = InnerKey;

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.UT_putInnerKey, ref _In_OCK_UT_putInnerKeyParams
                                    , Marshal.SizeOf(_In_OCK_UT_putInnerKeyParams)
                                    , ref _Out_OCK_UT_putInnerKeyParams
                                    , Marshal.SizeOf(_Out_OCK_UT_putInnerKeyParams));
            if (FAILED(hr))
            {
                return;
            }

            if (FAILED(_Out_OCK_UT_putInnerKeyParams.hr))
            {
                //in case it does have any return 
            }

            return;
        }

        /// <summary>
        /// nLength is the requested length; the ID comes back in lpFactoryID, empty on failure.
        /// </summary>
        public static String UT_getFactoryID(int nLength)
        {
            In_OCK_UT_getFactoryIDParams _In_OCK_UT_getFactoryIDParams;
            _In_OCK_UT_getFactoryIDParams = new In_OCK_UT_getFactoryIDParams();
            Out_OCK_UT_getFactoryIDParams _Out_OCK_UT_getFactoryIDParams;
            _Out_OCK_UT_getFactoryIDParams = new Out_OCK_UT_getFactoryIDParams();
            _In_OCK_UT_getFactoryIDParams.nLength = nLength;

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.UT_getFactoryID, ref _In_OCK_UT_getFactoryIDParams
                    , Marshal.SizeOf(_In_OCK_UT_getFactoryIDParams), ref _Out_OCK_UT_getFactoryIDParams
                    , Marshal.SizeOf(_Out_OCK_UT_getFactoryIDParams));
            if (FAILED(hr))
            {
                return "";
            }

            if (FAILED(_Out_OCK_UT_getFactoryIDParams.hr))
            {
                return "";
            }

            return _Out_OCK_UT_getFactoryIDParams.lpFactoryID;
        }

        /// <summary>
        /// Writes FactoryID within the SIZE_DEF.STR limit; no result reaches the caller.
        /// </summary>
        public static void UT_putFactoryID(String FactoryID)
        {
            if (FactoryID.Length > SIZE_DEF.STR)
            {
                return;
            }

            In_OCK_UT_putFactoryIDParams _In_OCK_UT_putFactoryIDParams;
            _In_OCK_UT_putFactoryIDParams = new In_OCK_UT_putFactoryIDParams();
            Out_OCK_UT_putFactoryIDParams _Out_OCK_UT_putFactoryIDParams;
            _Out_OCK_UT_putFactoryIDParams = new Out_OCK_UT_putFactoryIDParams();
            _In_OCK_UT_putFactoryIDParams.lpFactoryID = FactoryID;

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.UT_putFactoryID, ref _In_OCK_UT_putFactoryIDParams
                                    , Marshal.SizeOf(_In_OCK_UT_putFactoryIDParams)
                                    , ref _Out_OCK_UT_putFactoryIDParams
                                    , Marshal.SizeOf(_Out_OCK_UT_putFactoryIDParams));
            if (FAILED(hr))
            {
                return;
            }

            if (FAILED(_Out_OCK_UT_putFactoryIDParams.hr))
            {
                //in case it does have any return value...
            }

            return;
        }

        /// <summary>
        /// nLength is the requested name length; the name is read from the reply's lpBuffer.
        /// </summary>
        public static String HW_GetPlatformName(int nLength)
        {
            In_OCK_HW_GetPlatformNameParams _In_OCK_HW_GetPlatformNameParams;
            _In_OCK_HW_GetPlatformNameParams = new In_OCK_HW_GetPlatformNameParams();
            Out_OCK_HW_GetPlatformNameParams _Out_OCK_HW_GetPlatformNameParams;
            _Out_OCK_HW_GetPlatformNameParams = new Out_OCK_HW_GetPlatformNameParams();
            _In_OCK_HW_GetPlatformNameParams.nLength = nLength;

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.HW_GetPlatformName, ref _In_OCK_HW_GetPlatformNameParams
                                    , Marshal.SizeOf(_In_OCK_HW_GetPlatformNameParams)
                                    , ref _Out_OCK_HW_GetPlatformNameParams
                                    , Marshal.SizeOf(_Out_OCK_HW_GetPlatformNameParams));
            if (FAILED(hr))
            {
                return "";
            }

            if (FAILED(_Out_OCK_HW_GetPlatformNameParams.hr))
            {
                return "";
            }

            return _Out_OCK_HW_GetPlatformNameParams.lpBuffer;
        }

        /// <summary>
        /// Returns 0 on failure, which cannot be told apart from a reported reading of 0.
        /// </summary>
        public static Int32 HW_GetCPUTemperature()
        {
            Int32 nParam = 0;

            Out_OCK_HW_GetCPUTemperatureParams _Out_OCK_HW_GetCPUTemperatureParams;
            _Out_OCK_HW_GetCPUTemperatureParams = new Out_OCK_HW_GetCPUTemperatureParams();

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.HW_GetCPUTemperature, ref nParam
                                            , 0, ref _Out_OCK_HW_GetCPUTemperatureParams
                                            , Marshal.SizeOf(_Out_OCK_HW_GetCPUTemperatureParams));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_HW_GetCPUTemperatureParams.hr))
            {
                return 0;
            }

            return _Out_OCK_HW_GetCPUTemperatureParams.nValue;
        }

        /// <summary>
        /// Same empty-payload pattern as HW_GetCPUTemperature with its own code.
        /// </summary>
        public static Int32 HW_GetSystemTemperature()
        {
            Int32 nParam = 0;

            Out_OCK_HW_GetSystemTemperatureParams _Out_OCK_HW_GetSystemTemperatureParams;
            _Out_OCK_HW_GetSystemTemperatureParams = new Out_OCK_HW_GetSystemTemperatureParams();

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.HW_GetSystemTemperature, ref nParam, 0
                                    , ref _Out_OCK_HW_GetSystemTemperatureParams
                                    , Marshal.SizeOf(_Out_OCK_HW_GetSystemTemperatureParams));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_HW_GetSystemTemperatureParams.hr))
            {
                return 0;
            }

            return _Out_OCK_HW_GetSystemTemperatureParams.nValue;
        }

        /// <summary>
        /// Empty-payload command; success and refusal end the same way.
        /// </summary>
        public static void HW_OnPanelBacklight()
        {
            Int32 nParam = 0;

            Out_OCK_HW_OnPanelBacklightParams _Out_OCK_HW_OnPanelBacklightParams;
            _Out_OCK_HW_OnPanelBacklightParams = new Out_OCK_HW_OnPanelBacklightParams();

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.HW_OnPanelBacklight, ref nParam, 0
                                    , ref _Out_OCK_HW_OnPanelBacklightParams
                                    , Marshal.SizeOf(_Out_OCK_HW_OnPanelBacklightParams));
            if (FAILED(hr))
            {
                return;
            }

            if (FAILED(_Out_OCK_HW_OnPanelBacklightParams.hr))
            {

            }

            return;
        }

        /// <summary>
        /// Counterpart of HW_OnPanelBacklight with the off code; nothing is returned.
        /// </summary>
        public static void HW_OffPanelBacklight()
        {
            Int32 nParam = 0;

            Out_OCK_HW_OffPanelBacklightParams _Out_OCK_HW_OffPanelBacklightParams;
            _Out_OCK_HW_OffPanelBacklightParams = new Out_OCK_HW_OffPanelBacklightParams();

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.HW_OffPanelBacklight, ref nParam, 0
                                    , ref _Out_OCK_HW_OffPanelBacklightParams
                                    , Marshal.SizeOf(_Out_OCK_HW_OffPanelBacklightParams));
            if (FAILED(hr))
            {
                return;
            }

            if (FAILED(_Out_OCK_HW_OffPanelBacklightParams.hr))
            {

            }

            return;
        }

        /// <summary>
        /// Returns the kernel's nValue for SWOP_getStatus, or 0 on either failure.
        /// </summary>
        public static Int32 SWOP_getStatus()
        {
            Int32 nParam = 0;

            Out_OCK_SWOP_getStatusParams _Out_OCK_SWOP_getStatusParams;
            _Out_OCK_SWOP_getStatusParams = new Out_OCK_SWOP_getStatusParams();

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.SWOP_getStatus, ref nParam, 0
                                    , ref _Out_OCK_SWOP_getStatusParams
                                    , Marshal.SizeOf(_Out_OCK_SWOP_getStatusParams));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_SWOP_getStatusParams.hr))
            {
                return 0;
            }

            return _Out_OCK_SWOP_getStatusParams.nValue;
        }

        /// <summary>
        /// Parameterless query; 0 on failure.
        /// </summary>
        public static Int32 SWOP_getTimeRemain()
        {
            Int32 nParam = 0;

            Out_OCK_SWOP_getTimeRemainParams _Out_OCK_SWOP_getTimeRemainParams;
            _Out_OCK_SWOP_getTimeRemainParams = new Out_OCK_SWOP_getTimeRemainParams();

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.SWOP_getTimeRemain, ref nParam, 0, ref _Out_OCK_SWOP_getTimeRemainParams, Marshal.SizeOf(_Out_OCK_SWOP_getTimeRemainParams));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_SWOP_getTimeRemainParams.hr))
            {
                return 0;
            }

            return _Out_OCK_SWOP_getTimeRemainParams.nValue;
        }

        /// <summary>
        /// nLength is sent as the wanted length; the seed comes back in lpPassSeed.
        /// </summary>
        public static String SWOP_getPassSeed(int nLength)
        {
            In_OCK_SWOP_getPassSeedParams _In_OCK_SWOP_getPassSeedParams;
            _In_OCK_SWOP_getPassSeedParams = new In_OCK_SWOP_getPassSeedParams();
            Out_OCK_SWOP_getPassSeedParams _Out_OCK_SWOP_getPassSeedParams;
            _Out_OCK_SWOP_getPassSeedParams = new Out_OCK_SWOP_getPassSeedParams();
            _In_OCK_SWOP_getPassSeedParams.nLength = nLength;

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.SWOP_getPassSeed, ref _In_OCK_SWOP_getPassSeedParams
                                    , Marshal.SizeOf(_In_OCK_SWOP_getPassSeedParams)
                                    , ref _Out_OCK_SWOP_getPassSeedParams
                                    , Marshal.SizeOf(_Out_OCK_SWOP_getPassSeedParams));
            if (FAILED(hr))
            {
                return "";
            }

            if (FAILED(_Out_OCK_SWOP_getPassSeedParams.hr))
            {
                return "";
            }

            return _Out_OCK_SWOP_getPassSeedParams.lpPassSeed;
        }

        /// <summary>
        /// Forwards to the MultiTCP twin with a zero link handle; empty string on failure.
        /// </summary>
        public static String SWOP_getModel(int nLength)
        {
            return MultiTCPSWOP_getModel(IntPtr.Zero, nLength);
        }

        /// <summary>
        /// Serial number string through the twin; empty on failure.
        /// </summary>
        public static String SWOP_getSerialNo(int nLength)
        {
            return MultiTCPSWOP_getSerialNo(IntPtr.Zero, nLength);
        }

        /// <summary>
        /// Same shape as UT_putPassKey: returns the reply's nValue, and 0 for over-long input or
        /// failure.
        /// </summary>
        public static Int32 SWOP_putPassKey(String PassKey)
        {
            if (PassKey.Length > SIZE_DEF.STR)
            {
                return 0;
            }

            In_OCK_SWOP_putPassKeyParams _In_OCK_SWOP_putPassKeyParams;
            _In_OCK_SWOP_putPassKeyParams = new In_OCK_SWOP_putPassKeyParams();
            Out_OCK_SWOP_putPassKeyParams _Out_OCK_SWOP_putPassKeyParams;
            _Out_OCK_SWOP_putPassKeyParams = new Out_OCK_SWOP_putPassKeyParams();
            _In_OCK_SWOP_putPassKeyParams.lpPassKey = PassKey;

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.SWOP_putPassKey, ref _In_OCK_SWOP_putPassKeyParams
                                    , Marshal.SizeOf(_In_OCK_SWOP_putPassKeyParams)
                                    , ref _Out_OCK_SWOP_putPassKeyParams
                                    , Marshal.SizeOf(_Out_OCK_SWOP_putPassKeyParams));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_SWOP_putPassKeyParams.hr))
            {
                return 0;
            }

            return _Out_OCK_SWOP_putPassKeyParams.nValue;
        }

        /// <summary>
        /// Returns bIsEnabled as an Int32. 0 means either disabled or failed, and the two are not
        /// distinguished.
        /// </summary>
        public static Int32 SWOP_isOptionEnabled(Int32 nOptionID)
        {
            In_OCK_SWOP_isOptionEnabledParams _In_OCK_SWOP_isOptionEnabledParams;
            _In_OCK_SWOP_isOptionEnabledParams = new In_OCK_SWOP_isOptionEnabledParams();
            Out_OCK_SWOP_isOptionEnabledParams _Out_OCK_SWOP_isOptionEnabledParams;
            _Out_OCK_SWOP_isOptionEnabledParams = new Out_OCK_SWOP_isOptionEnabledParams();
            _In_OCK_SWOP_isOptionEnabledParams.nOptionID = nOptionID;
            Int32 hr = OcApi.KrnlAPI(OCK_CODE.SWOP_isOptionEnabled, ref _In_OCK_SWOP_isOptionEnabledParams
                                    , Marshal.SizeOf(_In_OCK_SWOP_isOptionEnabledParams)
                                    , ref _Out_OCK_SWOP_isOptionEnabledParams
                                    , Marshal.SizeOf(_Out_OCK_SWOP_isOptionEnabledParams));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_SWOP_isOptionEnabledParams.hr))
            {
                return 0;
            }

            return _Out_OCK_SWOP_isOptionEnabledParams.bIsEnabled;
        }

        /// <summary>
        /// Function counterpart of SWOP_isOptionEnabled, with the same 0-on-failure rule.
        /// </summary>
        public static Int32 SWOP_isFunctionEnabled(int nFunctionID)
        {
            In_OCK_SWOP_isFunctionEnabledParams _In_OCK_SWOP_isFunctionEnabledParams;
            _In_OCK_SWOP_isFunctionEnabledParams = new In_OCK_SWOP_isFunctionEnabledParams();
            Out_OCK_SWOP_isFunctionEnabledParams _Out_OCK_SWOP_isFunctionEnabledParams;
            _Out_OCK_SWOP_isFunctionEnabledParams = new Out_OCK_SWOP_isFunctionEnabledParams();
            _In_OCK_SWOP_isFunctionEnabledParams.nFunctionID = nFunctionID;

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.SWOP_isFunctionEnabled, ref _In_OCK_SWOP_isFunctionEnabledParams
                                    , Marshal.SizeOf(_In_OCK_SWOP_isFunctionEnabledParams)
                                    , ref _Out_OCK_SWOP_isFunctionEnabledParams
                                    , Marshal.SizeOf(_Out_OCK_SWOP_isFunctionEnabledParams));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_SWOP_isFunctionEnabledParams.hr))
            {
                return 0;
            }

            return _Out_OCK_SWOP_isFunctionEnabledParams.bIsEnabled;
        }

        /// <summary>
        /// Returns the kernel's EnabledAxes value through the twin; 0 on failure.
        /// </summary>
        public static Int32 SWOP_getEnabledAxes()
        {
            return MultiTCPSWOP_getEnabledAxes(IntPtr.Zero);
        }

        /// <summary>
        /// Machine string through the twin; empty on failure.
        /// </summary>
        public static String SWOP_getMachine(int nLength)
        {
            return MultiTCPSWOP_getMachine(IntPtr.Zero, nLength);
        }

        /// <summary>
        /// Returns the specified-coordinate-system executing subprogram name
        /// </summary>
        ///<param name="nCoordID">Coordinate ID</param>
        ///<param name="nLength">Length to cut </param>
        public static String NcGetExeSubProgramNameEx(int nCoordID, int nLength)
        {
            // Unlike NcGetExeSubProgramName, which forwards to the twin, this sends nCoordId along
            // with the length directly through KrnlAPI.
            In_OCK_NcGetExeSubProgramNameParamsEx _In_OCK_NcGetExeSubProgramNameParamsEx;
            _In_OCK_NcGetExeSubProgramNameParamsEx = new In_OCK_NcGetExeSubProgramNameParamsEx();
            Out_OCK_NcGetExeSubProgramNameParamsEx _Out_OCK_NcGetExeSubProgramNameParamsEx;
            _Out_OCK_NcGetExeSubProgramNameParamsEx = new Out_OCK_NcGetExeSubProgramNameParamsEx();
            _In_OCK_NcGetExeSubProgramNameParamsEx.nCoordId = nCoordID;
            _In_OCK_NcGetExeSubProgramNameParamsEx.nLength = nLength;
            Int32 hr = OcApi.KrnlAPI(OCK_CODE.NcGetExeSubProgramNameEx, ref _In_OCK_NcGetExeSubProgramNameParamsEx
                                    , Marshal.SizeOf(_In_OCK_NcGetExeSubProgramNameParamsEx)
                                    , ref _Out_OCK_NcGetExeSubProgramNameParamsEx
                                    , Marshal.SizeOf(_Out_OCK_NcGetExeSubProgramNameParamsEx));
            if (FAILED(hr))
            {
                return "";
            }

            if (FAILED(_Out_OCK_NcGetExeSubProgramNameParamsEx.hr))
            {
                return "";
            }

            return _Out_OCK_NcGetExeSubProgramNameParamsEx.lpBuffer;
        }

        /// <summary>
        /// Registry version as reported by the kernel; 0 on failure.
        /// </summary>
        public static Int32 RegistryGetVersion()
        {
            return MultiTCPRegistryGetVersion(IntPtr.Zero);
        }

        /// <param name="nCoordID">Coordinate ID</param>
        ///<param name="nSequenceNumber">start SequenceNo</param>
        ///<param name="nLineNumber">start LineNo </param>
        public static void NcPutStartSequenceNo(int nCoordID, int nSequenceNumber, int nLineNumber)
        {
            // CoordID, sequence number and line number travel together in one request; the outcome
            // is not returned.
            In_OCK_NcPutStartSequenceNoParams _In_OCK_NcPutStartSequenceNoParams;
            _In_OCK_NcPutStartSequenceNoParams = new In_OCK_NcPutStartSequenceNoParams();
            Out_OCK_NcPutStartSequenceNoParams _Out_OCK_NcPutStartSequenceNoParams;
            _Out_OCK_NcPutStartSequenceNoParams = new Out_OCK_NcPutStartSequenceNoParams();
            _In_OCK_NcPutStartSequenceNoParams.CoordID = nCoordID;
            _In_OCK_NcPutStartSequenceNoParams.nLineNumber = nLineNumber;
            _In_OCK_NcPutStartSequenceNoParams.nSequenceNumber = nSequenceNumber;
            Int32 hr = OcApi.KrnlAPI(OCK_CODE.NcPutStartSequenceNo, ref _In_OCK_NcPutStartSequenceNoParams
                    , Marshal.SizeOf(_In_OCK_NcPutStartSequenceNoParams), ref _Out_OCK_NcPutStartSequenceNoParams
                    , Marshal.SizeOf(_Out_OCK_NcPutStartSequenceNoParams));
            if (FAILED(hr))
            {
                return;
            }

            if (FAILED(_Out_OCK_NcPutStartSequenceNoParams.hr))
            {
                //in case it does have any return value...
            }

            return;
        }

        /// <summary>
        /// description machine position
        /// </summary>
        ///<param name="nAxisID">Axis position</param>
        ///<param name="nPosition">Position value</param>
        public static void NcSetMachinePosition(int nAxisID, long nPosition)
        {
            // nPosition is a long, so the request struct carries a 64-bit position for axis
            // nAxisID. Failure is not reported.
            In_OCK_NcSetMachinePositionParams _In_OCK_NcSetMachinePositionParams;
            _In_OCK_NcSetMachinePositionParams = new In_OCK_NcSetMachinePositionParams();
            Out_OCK_NcSetMachinePositionParams _Out_OCK_NcSetMachinePositionParams;
            _Out_OCK_NcSetMachinePositionParams = new Out_OCK_NcSetMachinePositionParams();
            _In_OCK_NcSetMachinePositionParams.nAxisID = nAxisID;
            _In_OCK_NcSetMachinePositionParams.nPosition = nPosition;
            Int32 hr = OcApi.KrnlAPI(OCK_CODE.NcSetMachinePosition, ref _In_OCK_NcSetMachinePositionParams
                                    , Marshal.SizeOf(_In_OCK_NcSetMachinePositionParams)
                                    , ref _Out_OCK_NcSetMachinePositionParams
                                    , Marshal.SizeOf(_Out_OCK_NcSetMachinePositionParams));
            if (FAILED(hr))
            {
                return;
            }

            if (FAILED(_Out_OCK_NcSetMachinePositionParams.hr))
            {
                //in case it does have any return value...
            }

            return;
        }

        ///<param name="nLv9Param">Precision Level 9 Param User Set </param>
        public static TPrecisionRecord NcGetQuickParamSetting(int nLv9Param)
        {
            // Same shape as NcGetPrecisionParameter, but the request carries nLv9Param and the
            // reply fills one precision-record block.
            IntPtr MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_PrecisionRecord);

            if (MyIntPtr == IntPtr.Zero)
            {
                return null;
            }

            In_OCK_NcGetQuickParamSetting _In_OCK_NcGetQuickParamSetting;
            _In_OCK_NcGetQuickParamSetting = new In_OCK_NcGetQuickParamSetting();
            _In_OCK_NcGetQuickParamSetting.nLv9Param = nLv9Param;
            Int32 hr = OcApi.KrnlAPI(OCK_CODE.NcGetQuickParamSetting,
                                        ref _In_OCK_NcGetQuickParamSetting, Marshal.SizeOf(_In_OCK_NcGetQuickParamSetting),
                                        MyIntPtr, JMarshal.SizeOfOCK_PrecisionRecord);

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            TPrecisionRecord NcPrecision = null;

            // The unpacker's status is the second check; null means allocation, the call or
            // unpacking failed.
            hr = JMarshal.PtrToOCK_PrecisionRecord(MyIntPtr, ref NcPrecision);

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            JMarshal.FreeHGlobal(MyIntPtr);

            return NcPrecision;
        }

        /// <summary>
        /// nLv9Param and newVal are packed into one block by the same packer the precision put
        /// uses.
        /// </summary>
        public static void NcPutQuickParamSetting(int nLv9Param, TPrecisionRecord newVal)
        {
            IntPtr MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_PrecisionRecord);
            if (MyIntPtr == IntPtr.Zero)
            {
                return;
            }


            Out_OCK_NcPutQuickParamSetting _Out_OCK_NcPutQuickParamSetting;
            _Out_OCK_NcPutQuickParamSetting = new Out_OCK_NcPutQuickParamSetting();

            JMarshal.OCK_PrecisionRecordToPtr(nLv9Param, newVal, MyIntPtr);

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.NcPutQuickParamSetting,
                                    MyIntPtr, JMarshal.SizeOfOCK_PrecisionRecord,
                                        ref _Out_OCK_NcPutQuickParamSetting,
                                        Marshal.SizeOf(_Out_OCK_NcPutQuickParamSetting));

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return;
            }

            if (FAILED(_Out_OCK_NcPutQuickParamSetting.hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return;
            }

            JMarshal.FreeHGlobal(MyIntPtr);


            return;
        }

        /// <summary>
        /// Empty-payload command; there is no way to tell here whether the defaults were restored.
        /// </summary>
        public static void NcRestoreQuickParamDefault()
        {
            Int32 nParam = 0;

            Out_OCK_NcRestoreQuickParamDefault _Out_OCK_NcRestoreQuickParamDefault;
            _Out_OCK_NcRestoreQuickParamDefault = new Out_OCK_NcRestoreQuickParamDefault();

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.NcRestoreQuickParamDefault,
                                        ref nParam, 0,
                                        ref _Out_OCK_NcRestoreQuickParamDefault,
                                        Marshal.SizeOf(_Out_OCK_NcRestoreQuickParamDefault));

            if (FAILED(hr))
            {
                return;
            }

            if (FAILED(_Out_OCK_NcRestoreQuickParamDefault.hr))
            {

            }

            return;
        }

        /// <summary>
        /// Gets Smooth level
        /// </summary>
        ///<param name="nSmoothLv">Smooth level 0 #PRM_SMOOTH_LV_0 to Level 7 #PRM_SMOOTH_LV_7 </param>
        public static Int32 NcGetQuickParamLv(int nSmoothLv)
        {
            // nSmoothLv selects the level; the reply's nValue is returned, or 0 on failure.
            In_OCK_NcGetQuickParamLv _In_OCK_NcGetQuickParamLv;
            _In_OCK_NcGetQuickParamLv = new In_OCK_NcGetQuickParamLv();
            _In_OCK_NcGetQuickParamLv.nSmoothLv = nSmoothLv;
            Out_OCK_NcGetQuickParamLv _Out_OCK_NcGetQuickParamLv;
            _Out_OCK_NcGetQuickParamLv = new Out_OCK_NcGetQuickParamLv();
            Int32 hr = OcApi.KrnlAPI(OCK_CODE.NcGetQuickParamLv, ref _In_OCK_NcGetQuickParamLv
                    , Marshal.SizeOf(_In_OCK_NcGetQuickParamLv), ref _Out_OCK_NcGetQuickParamLv
                    , Marshal.SizeOf(_Out_OCK_NcGetQuickParamLv));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_NcGetQuickParamLv.hr))
            {
                return 0;
            }

            return _Out_OCK_NcGetQuickParamLv.nValue;
        }

        /// <summary>
        /// Sets Smooth level
        /// </summary>
        ///<param name="nSmoothLv">Smooth level 0 #PRM_SMOOTH_LV_0 to Level 7 #PRM_SMOOTH_LV_7 </param>
        ///<param name="value">Value wants to set </param>

        public static void NcPutQuickParamLv(int nSmoothLv, Int32 value)
        {
            // Both failure branches and the success path return void, so the caller sees no
            // difference.
            In_OCK_NcPutQuickParamLv _In_OCK_NcPutQuickParamLv;
            _In_OCK_NcPutQuickParamLv = new In_OCK_NcPutQuickParamLv();
            _In_OCK_NcPutQuickParamLv.nSmoothLv = nSmoothLv;
            _In_OCK_NcPutQuickParamLv.nValue = value;

            Out_OCK_NcPutQuickParamLv _Out_OCK_NcPutQuickParamLv;
            _Out_OCK_NcPutQuickParamLv = new Out_OCK_NcPutQuickParamLv();
            Int32 hr = OcApi.KrnlAPI(OCK_CODE.NcPutQuickParamLv, ref _In_OCK_NcPutQuickParamLv
                    , Marshal.SizeOf(_In_OCK_NcPutQuickParamLv), ref _Out_OCK_NcPutQuickParamLv
                    , Marshal.SizeOf(_Out_OCK_NcPutQuickParamLv));
            if (FAILED(hr))
            {
                return;
            }

            if (FAILED(_Out_OCK_NcPutQuickParamLv.hr))
            {
                return;
            }

            return;
        }

        /// <summary>
        /// Empty-payload command with the precision restore code; outcome not reported.
        /// </summary>
        public static void NcRestorePrecisionParamDefault()
        {
            Int32 nParam = 0;

            Out_OCK_NcRestorePrecisionParamDefault _Out_OCK_NcRestorePrecisionParamDefault;
            _Out_OCK_NcRestorePrecisionParamDefault = new Out_OCK_NcRestorePrecisionParamDefault();

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.NcRestorePrecisionParamDefault,
                                        ref nParam, 0,
                                        ref _Out_OCK_NcRestorePrecisionParamDefault,
                                        Marshal.SizeOf(_Out_OCK_NcRestorePrecisionParamDefault));

            if (FAILED(hr))
            {
                return;
            }

            if (FAILED(_Out_OCK_NcRestorePrecisionParamDefault.hr))
            {

            }

            return;
        }

        /// <summary>
        /// Sets parameter for storre checked register  
        /// </summary>
        ///<param name="CheckedRegister">the array store register address </param>
        ///<param name="nLength">array length </param>
        public static void NcSetCheckRegister(int[] CheckedRegister, int nLength)
        {
            // Block size comes from SizeOfOCK_IntArrayIn(nLength) here and again in the call. Both
            // evaluations must stay equal so the kernel never reads beyond the allocated block.
            IntPtr MyIntPtr;
            MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_IntArrayIn(nLength));

            if (MyIntPtr == IntPtr.Zero)
            {
                return;
            }

            Out_OCK_NcSetCheckRegister _Out_OCK_NcSetCheckRegister;
            _Out_OCK_NcSetCheckRegister = new Out_OCK_NcSetCheckRegister();

            // nLength, not CheckedRegister.Length, decides how many addresses are packed.
            JMarshal.OCK_IntArrayInToPtr(CheckedRegister, nLength, MyIntPtr);

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.NcSetCheckRegister,
                                    MyIntPtr, JMarshal.SizeOfOCK_IntArrayIn(nLength),
                                        ref _Out_OCK_NcSetCheckRegister,
                                        Marshal.SizeOf(_Out_OCK_NcSetCheckRegister));

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return;
            }

            if (FAILED(_Out_OCK_NcSetCheckRegister.hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return;
            }

            JMarshal.FreeHGlobal(MyIntPtr);


            return;
        }

        /// <summary>
        /// Get check register maximum count 
        /// </summary>
        public static Int32 NcCheckRegisterMaxCount()
        {
            // Maximum count from the reply's nMaxCount; 0 on failure. It can bound nLength in
            // NcSetCheckRegister.
            Int32 nParam = 0;

            Out_OCK_NcCheckRegisterMaxCount _Out_OCK_NcCheckRegisterMaxCount;
            _Out_OCK_NcCheckRegisterMaxCount = new Out_OCK_NcCheckRegisterMaxCount();

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.NcCheckRegisterMaxCount, ref nParam
                                    , 0, ref _Out_OCK_NcCheckRegisterMaxCount
                                    , Marshal.SizeOf(_Out_OCK_NcCheckRegisterMaxCount));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_NcCheckRegisterMaxCount.hr))
            {
                return 0;
            }

            return _Out_OCK_NcCheckRegisterMaxCount.nMaxCount;
        }

        /// <summary>
        /// Key string through the twin with nCount as the request value; empty on failure.
        /// </summary>
        public static String GetDesKey(int nCount)
        {
            return MultiTCPGetDesKey(IntPtr.Zero, nCount);
        }

        /// <summary>
        /// Returns the kernel's nNumber for mode group nID; 0 on failure.
        /// </summary>
        public static int getModeGroupCoordNumber(int nID)
        {
            return MultiTCPgetModeGroupCoordNumber(IntPtr.Zero, nID);
        }

        public static Boolean NcGetOSInfo(int nLength,
                                out int MajorVersion,
                                out int MinorVersion,
                                out string OSName)
        {
            // C# requires every out parameter to be assigned before return, so each failure branch
            // sets 0, 0 and "" before returning false.
            In_OCK_NcGetOSInfo _In_OCK_NcGetOSInfo;
            _In_OCK_NcGetOSInfo = new In_OCK_NcGetOSInfo();
            Out_OCK_NcGetOSInfo _Out_OCK_NcGetOSInfo;
            _Out_OCK_NcGetOSInfo = new Out_OCK_NcGetOSInfo();
            _In_OCK_NcGetOSInfo.nNameLength = nLength;

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.NcGetOSInfo, ref _In_OCK_NcGetOSInfo
                    , Marshal.SizeOf(_In_OCK_NcGetOSInfo), ref _Out_OCK_NcGetOSInfo
                    , Marshal.SizeOf(_Out_OCK_NcGetOSInfo));
            if (FAILED(hr))
            {
                MajorVersion = 0;
                MinorVersion = 0;
                OSName = "";

                return false;
            }

            if (FAILED(_Out_OCK_NcGetOSInfo.hr))
            {
                MajorVersion = 0;
                MinorVersion = 0;
                OSName = "";

                return false;
            }

            // Version numbers and name are copied only after both checks pass, and true is
            // returned.
            MajorVersion = _Out_OCK_NcGetOSInfo.dwMajorVersion;
            MinorVersion = _Out_OCK_NcGetOSInfo.dwMinorVersion;
            OSName = _Out_OCK_NcGetOSInfo.lpName;

            return true;
        }

        /// <summary>
        /// key is limited to SIZE_DEF.STRING by the twin. The twin also reads a parameter to fill
        /// the request.
        /// </summary>
        public static String NcGetDirs(int nLength, string key)
        {
            return MultiTCPNcGetDirs(IntPtr.Zero, nLength, key);
        }

        /// <summary>
        /// Directory listing string through the twin; dir is limited to SIZE_DEF.STRING.
        /// </summary>
        public static String NcGetDirFiles(int nLength, String dir)
        {
            return MultiTCPNcGetDirFiles(IntPtr.Zero, nLength, dir);
        }

        /// <summary>
        /// File records for dir through the twin; null on failure or over-long dir.
        /// </summary>
        public static TMyFileInfo[] NcGetDirFilesInfo(int nLength, String dir)
        {
            return MultiTCPNcGetDirFilesInfo(IntPtr.Zero, nLength, dir);
        }

        /// <summary>
        /// Free space as a 64-bit count from the twin; 0 on failure.
        /// </summary>
        public static Int64 NcGetFreeSpace()
        {
            return MultiTCPNcGetFreeSpace(IntPtr.Zero);
        }

        public static int GetAxisLoad(int nAxisID)
        {
            In_OCK_NcGetAxisLoad _In_OCK_NcGetAxisLoad;
            _In_OCK_NcGetAxisLoad = new In_OCK_NcGetAxisLoad();
            Out_OCK_NcGetAxisLoad _Out_OCK_NcGetAxisLoad;
            _Out_OCK_NcGetAxisLoad = new Out_OCK_NcGetAxisLoad();
            _In_OCK_NcGetAxisLoad.nAxisID = nAxisID;

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.NcGetAxisLoad, ref _In_OCK_NcGetAxisLoad
                    , Marshal.SizeOf(_In_OCK_NcGetAxisLoad), ref _Out_OCK_NcGetAxisLoad
                    , Marshal.SizeOf(_Out_OCK_NcGetAxisLoad));
            // || short-circuits, so the reply hr is examined only when the call itself succeeded.
            // Either failure returns 0.
            if (FAILED(hr) || FAILED(_Out_OCK_NcGetAxisLoad.hr))
            {
                return 0;
            }

            return _Out_OCK_NcGetAxisLoad.nValue;
        }

        public static int ServoReadData(int node_id, int index, int sub_index, ref int value)
        {
            In_OCK_ServoReadDataParams _In_OCK_NcGetServoReadData;
            _In_OCK_NcGetServoReadData = new In_OCK_ServoReadDataParams();
            Out_OCK_ServoReadDataParams _Out_OCK_NcGetServoReadData;
            _Out_OCK_NcGetServoReadData = new Out_OCK_ServoReadDataParams();
            _In_OCK_NcGetServoReadData.nAxisId = node_id;
            _In_OCK_NcGetServoReadData.nIndex = index;
            _In_OCK_NcGetServoReadData.nSubIndex = sub_index;

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.ServoReadData, ref _In_OCK_NcGetServoReadData
                    , Marshal.SizeOf(_In_OCK_NcGetServoReadData), ref _Out_OCK_NcGetServoReadData
                    , Marshal.SizeOf(_Out_OCK_NcGetServoReadData));
            // value is forced to 0 on both failure paths, so the ref argument always ends
            // assigned.
            if (FAILED(hr))
            {
                value = 0;
                return 0;
            }

            if (FAILED(_Out_OCK_NcGetServoReadData.hr))
            {
                value = 0;
                return 0;
            }

            // On success value receives the read data, and the reply's nStatus becomes the return
            // value. A status of 0 then looks the same as a failed call.
            value = _Out_OCK_NcGetServoReadData.nValue;

            return _Out_OCK_NcGetServoReadData.nStatus;
        }

        public static int ServoWriteData(int node_id, int index, int sub_index, int value)
        {
            In_OCK_ServoWriteDataParams _In_OCK_NcSetServoWriteData;
            _In_OCK_NcSetServoWriteData = new In_OCK_ServoWriteDataParams();
            Out_OCK_ServoWriteDataParams _Out_OCK_NcSetServoWriteData;
            _Out_OCK_NcSetServoWriteData = new Out_OCK_ServoWriteDataParams();
            _In_OCK_NcSetServoWriteData.nAxisId = node_id;
            _In_OCK_NcSetServoWriteData.nIndex = index;
            _In_OCK_NcSetServoWriteData.nSubIndex = sub_index;
            _In_OCK_NcSetServoWriteData.nValue = value;

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.ServoWriteData, ref _In_OCK_NcSetServoWriteData
                    , Marshal.SizeOf(_In_OCK_NcSetServoWriteData), ref _Out_OCK_NcSetServoWriteData
                    , Marshal.SizeOf(_Out_OCK_NcSetServoWriteData));
            // 0 is returned for transport or kernel failure; otherwise the reply's nStatus.
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_NcSetServoWriteData.hr))
            {
                return 0;
            }

            return _Out_OCK_NcSetServoWriteData.nStatus;
        }

        /// <summary>
        /// description: Init DataQuery module with specific function for each channel.
        /// </summary> 

        public static void DQ_Init(int[] FuncID, int[] nArgument, int NumOfChannel, int nDataLength, int nSampleTime, int nBufferLength)
        {
            IntPtr MyIntPtr;
            // The block size depends on NumOfChannel, so FuncID and nArgument are expected to hold
            // at least NumOfChannel entries for the packer.
            MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfIn_OCK_DQ_Init(NumOfChannel));
            if (MyIntPtr == IntPtr.Zero)
            {
                return;
            }

            Out_OCK_DQ_InitParams _Out_OCK_DQ_Init;
            _Out_OCK_DQ_Init = new Out_OCK_DQ_InitParams();

            // Channel functions, arguments, data length, sample time and buffer length are all
            // written into one block before the call.
            JMarshal.In_OCK_DQ_InitToPtr(FuncID, nArgument, NumOfChannel, nDataLength, nSampleTime, nBufferLength, MyIntPtr);

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.DQ_Init,
                                    MyIntPtr, JMarshal.SizeOfIn_OCK_DQ_Init(NumOfChannel),
                                        ref _Out_OCK_DQ_Init,
                                        Marshal.SizeOf(_Out_OCK_DQ_Init));

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return;
            }

            if (FAILED(_Out_OCK_DQ_Init.hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return;
            }

            JMarshal.FreeHGlobal(MyIntPtr);


            return;
        }

        /// <summary>
        /// Description: Return whether DataQuery module is buisy.
        /// </summary> 

        public static Int32 DQ_IsBusy()
        {
            // Returns bIsBusy from the reply. A failure also returns 0, so a busy-wait loop on
            // this value ends when the query fails.
            Int32 nParam = 0;

            Out_OCK_DQ_IsBusyParams _Out_OCK_DQ_IsBusy;
            _Out_OCK_DQ_IsBusy = new Out_OCK_DQ_IsBusyParams();

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.DQ_IsBusy, ref nParam
                                    , 0, ref _Out_OCK_DQ_IsBusy
                                    , Marshal.SizeOf(_Out_OCK_DQ_IsBusy));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_DQ_IsBusy.hr))
            {
                return 0;
            }

            return _Out_OCK_DQ_IsBusy.bIsBusy;
        }

        /// <summary>
        /// Return percentage of collected data versus the total amount.
        /// </summary> 

        public static Int32 DQ_GetProgressPercentage()
        {
            // Progress from the reply's nPercentage; 0 on failure, the same as no progress.
            Int32 nParam = 0;

            Out_OCK_DQ_GetProgressPercentageParams _Out_OCK_DQ_GetProgressPercentage;
            _Out_OCK_DQ_GetProgressPercentage = new Out_OCK_DQ_GetProgressPercentageParams();

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.DQ_GetProgressPercentage, ref nParam
                                     , 0, ref _Out_OCK_DQ_GetProgressPercentage
                                     , Marshal.SizeOf(_Out_OCK_DQ_GetProgressPercentage));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_DQ_GetProgressPercentage.hr))
            {
                return 0;
            }

            return _Out_OCK_DQ_GetProgressPercentage.nPercentage;
        }


        /// <summary>
        /// Return the dataquery internal timer count.
        /// </summary> 

        public static Int32 DQ_GetTimeBase()
        {
            // Timer count from nTimebase; 0 on failure.
            Int32 nParam = 0;

            Out_OCK_DQ_GetTimeBaseParams _Out_OCK_DQ_GetTimeBase;
            _Out_OCK_DQ_GetTimeBase = new Out_OCK_DQ_GetTimeBaseParams();

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.DQ_GetTimeBase, ref nParam
                                     , 0, ref _Out_OCK_DQ_GetTimeBase
                                     , Marshal.SizeOf(_Out_OCK_DQ_GetTimeBase));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_DQ_GetTimeBase.hr))
            {
                return 0;
            }

            return _Out_OCK_DQ_GetTimeBase.nTimebase;
        }

        /// <summary>
        /// Start DataQuery
        /// </summary> 

        public static void DQ_Start()
        {

            // Empty-payload start command; the result is not passed back.
            Int32 nParam = 0;

            Out_OCK_DQ_StartParams _Out_OCK_DQ_Start;
            _Out_OCK_DQ_Start = new Out_OCK_DQ_StartParams();

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.DQ_Start, ref nParam
                                     , 0, ref _Out_OCK_DQ_Start
                                     , Marshal.SizeOf(_Out_OCK_DQ_Start));
            if (FAILED(hr))
            {
                return;
            }

            if (FAILED(_Out_OCK_DQ_Start.hr))
            {

            }

            return;
        }

        /// <summary>
        /// Abort DataQuery
        /// </summary> 

        public static void DQ_Abort()
        {
            // Empty-payload abort command; kernel refusal is not reported.
            Int32 nParam = 0;

            Out_OCK_DQ_AbortParams _Out_OCK_DQ_Abort;
            _Out_OCK_DQ_Abort = new Out_OCK_DQ_AbortParams();

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.DQ_Abort, ref nParam
                                     , 0, ref _Out_OCK_DQ_Abort
                                     , Marshal.SizeOf(_Out_OCK_DQ_Abort));
            if (FAILED(hr))
            {
                return;
            }

            if (FAILED(_Out_OCK_DQ_Abort.hr))
            {

            }

            return;
        }

        /// <summary>
        /// Get collected data
        /// </summary > 

        public static Int32[] DQ_GetData(Int32 nLength)
        {
            IntPtr MyIntPtr;
            // nLength sizes the int receive block and is sent as nLengthToRead, so the returned
            // array covers that many values; null on failure.
            MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_IntArrayOut(nLength));
            if (MyIntPtr == IntPtr.Zero)
            {
                return null;
            }

            In_OCK_DQ_GetDataParams _In_OCK_DQ_GetData;
            _In_OCK_DQ_GetData = new In_OCK_DQ_GetDataParams();

            _In_OCK_DQ_GetData.nLengthToRead = nLength;

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.DQ_GetData,
                                    ref _In_OCK_DQ_GetData, Marshal.SizeOf(_In_OCK_DQ_GetData),
                                    MyIntPtr, JMarshal.SizeOfOCK_IntArrayOut(nLength));

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            Int32[] DQ_Integer = null;

            hr = JMarshal.PtrToOCK_IntArrayOut(MyIntPtr, ref DQ_Integer, nLength);

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            JMarshal.FreeHGlobal(MyIntPtr);

            return DQ_Integer;
        }

        /// <summary>
        /// Get collected data
        /// </summary > 

        public static double[] DQ_GetDataDouble(Int32 nLength)
        {
            IntPtr MyIntPtr;
            // Double counterpart of DQ_GetData; the block size comes from
            // SizeOfOCK_DoubleArray(nLength).
            MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_DoubleArray(nLength));
            if (MyIntPtr == IntPtr.Zero)
            {
                return null;
            }

            In_OCK_DQ_GetDataDoubleParams _In_OCK_DQ_GetDataDouble;
            _In_OCK_DQ_GetDataDouble = new In_OCK_DQ_GetDataDoubleParams();

            _In_OCK_DQ_GetDataDouble.nLengthToRead = nLength;

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.DQ_GetDataDouble,
                                    ref _In_OCK_DQ_GetDataDouble, Marshal.SizeOf(_In_OCK_DQ_GetDataDouble),
                                    MyIntPtr, JMarshal.SizeOfOCK_DoubleArray(nLength));

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            double[] DQ_Double = null;

            hr = JMarshal.PtrToOCK_DoubleArray(MyIntPtr, ref DQ_Double, nLength);

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            JMarshal.FreeHGlobal(MyIntPtr);

            return DQ_Double;
        }

        /// <summary>
        /// Location string limited to SIZE_DEF.STR; the result is not reported.
        /// </summary>
        public static void XMLDB_SetDatabaseLocation(String value)
        {
            if (value.Length > SIZE_DEF.STR)
            {
                return;
            }

            In_OCK_XMLDB_SetDatabaseLocationParams _In_OCK_XMLDB_SetDatabaseLocationParams;
            _In_OCK_XMLDB_SetDatabaseLocationParams = new In_OCK_XMLDB_SetDatabaseLocationParams();
            Out_OCK_XMLDB_SetDatabaseLocationParams _Out_OCK_XMLDB_SetDatabaseLocationParams;
            _Out_OCK_XMLDB_SetDatabaseLocationParams = new Out_OCK_XMLDB_SetDatabaseLocationParams();
            _In_OCK_XMLDB_SetDatabaseLocationParams.lpszLocation = value;
            Int32 hr = OcApi.KrnlAPI(OCK_CODE.XMLDB_SetDatabaseLocation, ref _In_OCK_XMLDB_SetDatabaseLocationParams
                                    , Marshal.SizeOf(_In_OCK_XMLDB_SetDatabaseLocationParams)
                                    , ref _Out_OCK_XMLDB_SetDatabaseLocationParams
                                    , Marshal.SizeOf(_Out_OCK_XMLDB_SetDatabaseLocationParams));
            if (FAILED(hr))
            {
                return;
            }

            if (FAILED(_Out_OCK_XMLDB_SetDatabaseLocationParams.hr))
            {

            }

            return;
        }

        /// <summary>
        /// Same shape as XMLDB_SetDatabaseLocation with the schema code.
        /// </summary>
        public static void XMLDB_SetSchemaLocation(String value)
        {
            if (value.Length > SIZE_DEF.STR)
            {
                return;
            }

            In_OCK_XMLDB_SetSchemaLocationParams _In_OCK_XMLDB_SetSchemaLocationParams;
            _In_OCK_XMLDB_SetSchemaLocationParams = new In_OCK_XMLDB_SetSchemaLocationParams();
            Out_OCK_XMLDB_SetSchemaLocationParams _Out_OCK_XMLDB_SetSchemaLocationParams;
            _Out_OCK_XMLDB_SetSchemaLocationParams = new Out_OCK_XMLDB_SetSchemaLocationParams();
            _In_OCK_XMLDB_SetSchemaLocationParams.lpszLocation = value;
            Int32 hr = OcApi.KrnlAPI(OCK_CODE.XMLDB_SetSchemaLocation, ref _In_OCK_XMLDB_SetSchemaLocationParams
                                    , Marshal.SizeOf(_In_OCK_XMLDB_SetSchemaLocationParams)
                                    , ref _Out_OCK_XMLDB_SetSchemaLocationParams
                                    , Marshal.SizeOf(_Out_OCK_XMLDB_SetSchemaLocationParams));
            if (FAILED(hr))
            {
                return;
            }

            if (FAILED(_Out_OCK_XMLDB_SetSchemaLocationParams.hr))
            {

            }

            return;
        }

        public static void XMLDB_SaveCycleData(String TableName, String CycleName)
        {
            // Both names must fit SIZE_DEF.STR. If either is too long, nothing is sent.
            if (TableName.Length > SIZE_DEF.STR || CycleName.Length > SIZE_DEF.STR)
            {
                return;
            }

            In_OCK_XMLDB_SaveCycleDataParams _In_OCK_XMLDB_SaveCycleDataParams;
            _In_OCK_XMLDB_SaveCycleDataParams = new In_OCK_XMLDB_SaveCycleDataParams();
            Out_OCK_XMLDB_SaveCycleDataParams _Out_OCK_XMLDB_SaveCycleDataParams;
            _Out_OCK_XMLDB_SaveCycleDataParams = new Out_OCK_XMLDB_SaveCycleDataParams();
            _In_OCK_XMLDB_SaveCycleDataParams.lpszTableName = TableName;
            _In_OCK_XMLDB_SaveCycleDataParams.lpszCycleName = CycleName;
            Int32 hr = OcApi.KrnlAPI(OCK_CODE.XMLDB_SaveCycleData, ref _In_OCK_XMLDB_SaveCycleDataParams
                                    , Marshal.SizeOf(_In_OCK_XMLDB_SaveCycleDataParams)
                                    , ref _Out_OCK_XMLDB_SaveCycleDataParams
                                    , Marshal.SizeOf(_Out_OCK_XMLDB_SaveCycleDataParams));
            if (FAILED(hr))
            {
                return;
            }

            if (FAILED(_Out_OCK_XMLDB_SaveCycleDataParams.hr))
            {

            }

            return;
        }

        /// <summary>
        /// TableName is length-checked, while nLength is passed as the size of text wanted back in
        /// lpBuffer.
        /// </summary>
        public static String XMLDB_LoadCycleData(String TableName, int nLength)
        {
            if (TableName.Length > SIZE_DEF.STR)
            {
                return "";
            }

            In_OCK_XMLDB_LoadCycleDataParams _In_OCK_XMLDB_LoadCycleDataParams;
            _In_OCK_XMLDB_LoadCycleDataParams = new In_OCK_XMLDB_LoadCycleDataParams();
            Out_OCK_XMLDB_LoadCycleDataParams _Out_OCK_XMLDB_LoadCycleDataParams;
            _Out_OCK_XMLDB_LoadCycleDataParams = new Out_OCK_XMLDB_LoadCycleDataParams();
            _In_OCK_XMLDB_LoadCycleDataParams.lpszTableName = TableName;
            _In_OCK_XMLDB_LoadCycleDataParams.nLength = nLength;

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.XMLDB_LoadCycleData, ref _In_OCK_XMLDB_LoadCycleDataParams
                    , Marshal.SizeOf(_In_OCK_XMLDB_LoadCycleDataParams), ref _Out_OCK_XMLDB_LoadCycleDataParams
                    , Marshal.SizeOf(_Out_OCK_XMLDB_LoadCycleDataParams));
            if (FAILED(hr))
            {
                return "";
            }

            if (FAILED(_Out_OCK_XMLDB_LoadCycleDataParams.hr))
            {
                return "";
            }

            return _Out_OCK_XMLDB_LoadCycleDataParams.lpBuffer;
        }

        /// <summary>
        /// Cycle name limited to SIZE_DEF.STR; outcome not reported.
        /// </summary>
        public static void XMLDB_NewCycleData(String CycleName)
        {
            if (CycleName.Length > SIZE_DEF.STR)
            {
                return;
            }

            In_OCK_XMLDB_NewCycleDataParams _In_OCK_XMLDB_NewCycleDataParams;
            _In_OCK_XMLDB_NewCycleDataParams = new In_OCK_XMLDB_NewCycleDataParams();
            Out_OCK_XMLDB_NewCycleDataParams _Out_OCK_XMLDB_NewCycleDataParams;
            _Out_OCK_XMLDB_NewCycleDataParams = new Out_OCK_XMLDB_NewCycleDataParams();
            _In_OCK_XMLDB_NewCycleDataParams.lpszCycleName = CycleName;

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.XMLDB_NewCycleData, ref _In_OCK_XMLDB_NewCycleDataParams
                                    , Marshal.SizeOf(_In_OCK_XMLDB_NewCycleDataParams)
                                    , ref _Out_OCK_XMLDB_NewCycleDataParams
                                    , Marshal.SizeOf(_Out_OCK_XMLDB_NewCycleDataParams));
            if (FAILED(hr))
            {
                return;
            }

            if (FAILED(_Out_OCK_XMLDB_NewCycleDataParams.hr))
            {

            }

            return;
        }

        /// <summary>
        /// Deletes by table name within the SIZE_DEF.STR limit; failure is silent.
        /// </summary>
        public static void XMLDB_DeleteTable(String TableName)
        {
            if (TableName.Length > SIZE_DEF.STR)
            {
                return;
            }

            In_OCK_XMLDB_DeleteTableParams _In_OCK_XMLDB_DeleteTableParams;
            _In_OCK_XMLDB_DeleteTableParams = new In_OCK_XMLDB_DeleteTableParams();
            Out_OCK_XMLDB_DeleteTableParams _Out_OCK_XMLDB_DeleteTableParams;
            _Out_OCK_XMLDB_DeleteTableParams = new Out_OCK_XMLDB_DeleteTableParams();
            _In_OCK_XMLDB_DeleteTableParams.lpszTableName = TableName;

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.XMLDB_DeleteTable, ref _In_OCK_XMLDB_DeleteTableParams
                                    , Marshal.SizeOf(_In_OCK_XMLDB_DeleteTableParams)
                                    , ref _Out_OCK_XMLDB_DeleteTableParams
                                    , Marshal.SizeOf(_Out_OCK_XMLDB_DeleteTableParams));
            if (FAILED(hr))
            {
                return;
            }

            if (FAILED(_Out_OCK_XMLDB_DeleteTableParams.hr))
            {

            }

            return;
        }

        public static String XMLDB_GetTableList(String DirectoryName, int nLength)
        {
            if (DirectoryName.Length > SIZE_DEF.STR)
            {
                return "";
            }

            IntPtr MyIntPtr;
            // The reply comes through a char-array block of nLength, not the reply struct used by
            // other XMLDB reads.
            MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_CharArray(nLength));
            if (MyIntPtr == IntPtr.Zero)
            {
                return "";
            }

            In_OCK_XMLDB_GetTableListParams _In_OCK_XMLDB_GetTableListParams;
            _In_OCK_XMLDB_GetTableListParams = new In_OCK_XMLDB_GetTableListParams();

            _In_OCK_XMLDB_GetTableListParams.lpszTableDir = DirectoryName;
            _In_OCK_XMLDB_GetTableListParams.nLength = nLength;

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.XMLDB_GetTableList,
                                    ref _In_OCK_XMLDB_GetTableListParams, Marshal.SizeOf(_In_OCK_XMLDB_GetTableListParams),
                                    MyIntPtr, JMarshal.SizeOfOCK_CharArray(nLength));

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return "";
            }

            // Initialised so that PtrToOCK_CharArray has a string to replace through ref.
            String BackChar = "";

            hr = JMarshal.PtrToOCK_CharArray(MyIntPtr, ref BackChar, nLength);

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return "";
            }

            JMarshal.FreeHGlobal(MyIntPtr);

            return BackChar;

        }

        /// <summary>
        /// index goes in nNo and nLength is the requested string length; empty string on failure.
        /// </summary>
        public static String XMLDB_GetXLDevice(int index, int nLength)
        {
            In_OCK_XMLDB_GetXLDeviceParams _In_OCK_XMLDB_GetXLDeviceParams;
            _In_OCK_XMLDB_GetXLDeviceParams = new In_OCK_XMLDB_GetXLDeviceParams();
            Out_OCK_XMLDB_GetXLDeviceParams _Out_OCK_XMLDB_GetXLDeviceParams;
            _Out_OCK_XMLDB_GetXLDeviceParams = new Out_OCK_XMLDB_GetXLDeviceParams();
            _In_OCK_XMLDB_GetXLDeviceParams.nLength = nLength;
            _In_OCK_XMLDB_GetXLDeviceParams.nNo = index;

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.XMLDB_GetXLDevice, ref _In_OCK_XMLDB_GetXLDeviceParams
                    , Marshal.SizeOf(_In_OCK_XMLDB_GetXLDeviceParams), ref _Out_OCK_XMLDB_GetXLDeviceParams
                    , Marshal.SizeOf(_Out_OCK_XMLDB_GetXLDeviceParams));
            if (FAILED(hr))
            {
                return "";
            }

            if (FAILED(_Out_OCK_XMLDB_GetXLDeviceParams.hr))
            {
                return "";
            }

            return _Out_OCK_XMLDB_GetXLDeviceParams.lpBuffer;
        }

        public static void XMLDB_PutXLDevice(int index, String value)
        {
            // Uses its own limit, SIZE_DEF.XMLDB_XLDevice, rather than SIZE_DEF.STR.
            if (value.Length > SIZE_DEF.XMLDB_XLDevice)
            {
                return;
            }

            In_OCK_XMLDB_PutXLDeviceParams _In_OCK_XMLDB_PutXLDeviceParams;
            _In_OCK_XMLDB_PutXLDeviceParams = new In_OCK_XMLDB_PutXLDeviceParams();
            Out_OCK_XMLDB_PutXLDeviceParams _Out_OCK_XMLDB_PutXLDeviceParams;
            _Out_OCK_XMLDB_PutXLDeviceParams = new Out_OCK_XMLDB_PutXLDeviceParams();
            _In_OCK_XMLDB_PutXLDeviceParams.nNo = index;
            _In_OCK_XMLDB_PutXLDeviceParams.lpszNewValue = value;
            Int32 hr = OcApi.KrnlAPI(OCK_CODE.XMLDB_PutXLDevice, ref _In_OCK_XMLDB_PutXLDeviceParams
                                    , Marshal.SizeOf(_In_OCK_XMLDB_PutXLDeviceParams)
                                    , ref _Out_OCK_XMLDB_PutXLDeviceParams
                                    , Marshal.SizeOf(_Out_OCK_XMLDB_PutXLDeviceParams));
            if (FAILED(hr))
            {
                return;
            }

            if (FAILED(_Out_OCK_XMLDB_PutXLDeviceParams.hr))
            {

            }

            return;
        }

        public static String XMLDB_GetCycleData(String CycleName, int nLength)
        {
            if (CycleName.Length > SIZE_DEF.STR)
            {
                return "";
            }

            In_OCK_XMLDB_GetCycleDataParams _In_OCK_XMLDB_GetCycleDataParams;
            _In_OCK_XMLDB_GetCycleDataParams = new In_OCK_XMLDB_GetCycleDataParams();
            Out_OCK_XMLDB_GetCycleDataParams _Out_OCK_XMLDB_GetCycleDataParams;
            _Out_OCK_XMLDB_GetCycleDataParams = new Out_OCK_XMLDB_GetCycleDataParams();
            _In_OCK_XMLDB_GetCycleDataParams.lpszCycleName = CycleName;
            _In_OCK_XMLDB_GetCycleDataParams.nLength = nLength;

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.XMLDB_GetCycleData, ref _In_OCK_XMLDB_GetCycleDataParams
                    , Marshal.SizeOf(_In_OCK_XMLDB_GetCycleDataParams), ref _Out_OCK_XMLDB_GetCycleDataParams
                    , Marshal.SizeOf(_Out_OCK_XMLDB_GetCycleDataParams));
            if (FAILED(hr))
            {
                return "";
            }

            if (FAILED(_Out_OCK_XMLDB_GetCycleDataParams.hr))
            {
                return "";
            }

            return _Out_OCK_XMLDB_GetCycleDataParams.lpBuffer;
        }

        public static String XMLDB_PutCycleData(String CycleXml, int nLength)
        {
            // CycleXml is bounded by SIZE_DEF.CycleDataBuffer. The call returns a string from
            // lpBuffer, or empty on rejection or failure.
            if (CycleXml.Length > SIZE_DEF.CycleDataBuffer)
            {
                return "";
            }

            In_OCK_XMLDB_PutCycleDataParams _In_OCK_XMLDB_PutCycleDataParams;
            _In_OCK_XMLDB_PutCycleDataParams = new In_OCK_XMLDB_PutCycleDataParams();
            Out_OCK_XMLDB_PutCycleDataParams _Out_OCK_XMLDB_PutCycleDataParams;
            _Out_OCK_XMLDB_PutCycleDataParams = new Out_OCK_XMLDB_PutCycleDataParams();

            _In_OCK_XMLDB_PutCycleDataParams.lpszCycleXml = CycleXml;
            _In_OCK_XMLDB_PutCycleDataParams.nLength = nLength;

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.XMLDB_PutCycleData, ref _In_OCK_XMLDB_PutCycleDataParams
                    , Marshal.SizeOf(_In_OCK_XMLDB_PutCycleDataParams), ref _Out_OCK_XMLDB_PutCycleDataParams
                    , Marshal.SizeOf(_Out_OCK_XMLDB_PutCycleDataParams));
            if (FAILED(hr))
            {
                return "";
            }

            if (FAILED(_Out_OCK_XMLDB_PutCycleDataParams.hr))
            {
                return "";
            }

            return _Out_OCK_XMLDB_PutCycleDataParams.lpBuffer;
        }

        /// <summary>
        /// Returns -1 on failure rather than the 0 most queries here use, so a genuine size of 0
        /// stays distinguishable.
        /// </summary>
        public static int DNC_GetBufferSize()
        {
            Int32 nParam = 0;

            Out_OCK_DNC_GetBufferSizeParams _Out_OCK_DNC_GetBufferSize;
            _Out_OCK_DNC_GetBufferSize = new Out_OCK_DNC_GetBufferSizeParams();

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.DNC_GetBufferSize, ref nParam
                                    , 0, ref _Out_OCK_DNC_GetBufferSize
                                    , Marshal.SizeOf(_Out_OCK_DNC_GetBufferSize));
            if (FAILED(hr))
            {
                return -1;
            }

            if (FAILED(_Out_OCK_DNC_GetBufferSize.hr))
            {
                return -1;
            }

            return _Out_OCK_DNC_GetBufferSize.nBufferSize;
        }

        public static Boolean DNC_PutBlocks(String BlockData)
        {
            // The limit is fetched on every call through DNC_MaxCmdSizeInChar, a second kernel
            // round trip. If that query fails, it returns 0, so any non-empty BlockData is
            // rejected. With a limit of 256, a 256-character block is sent and a 257-character
            // block returns false.
            if (BlockData.Length > DNC_MaxCmdSizeInChar())
            {
                return false;
            }

            In_OCK_DNC_PutBlocksParams _In_OCK_DNC_PutBlocksParams;
            _In_OCK_DNC_PutBlocksParams = new In_OCK_DNC_PutBlocksParams();

            _In_OCK_DNC_PutBlocksParams.lpszBlocks = BlockData;

            Out_OCK_DNC_PutBlocksParams _Out_OCK_DNC_PutBlocksParams;
            _Out_OCK_DNC_PutBlocksParams = new Out_OCK_DNC_PutBlocksParams();

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.DNC_PutBlocks, ref _In_OCK_DNC_PutBlocksParams
                                    , Marshal.SizeOf(_In_OCK_DNC_PutBlocksParams)
                                    , ref _Out_OCK_DNC_PutBlocksParams
                                    , Marshal.SizeOf(_Out_OCK_DNC_PutBlocksParams));
            if (FAILED(hr))
            {
                return false;
            }

            if (FAILED(_Out_OCK_DNC_PutBlocksParams.hr))
            {
                return false;
            }

            // true is returned only when both the transport status and the reply hr are SOK.
            return true;
        }

        /// <summary>
        /// Empty-payload query with the DNC_IsStreamEmpty code; false whenever either status check
        /// fails.
        /// </summary>
        public static Boolean DNC_IsStreamEmpty()
        {
            Int32 nParam = 0;

            Out_OCK_DNC_IsStreamEmptyParams _Out_OCK_DNC_IsStreamEmpty;
            _Out_OCK_DNC_IsStreamEmpty = new Out_OCK_DNC_IsStreamEmptyParams();

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.DNC_IsStreamEmpty, ref nParam
                                    , 0, ref _Out_OCK_DNC_IsStreamEmpty
                                    , Marshal.SizeOf(_Out_OCK_DNC_IsStreamEmpty));
            if (FAILED(hr))
            {
                return false;
            }

            if (FAILED(_Out_OCK_DNC_IsStreamEmpty.hr))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Empty-payload reset of the DNC stream; outcome not reported.
        /// </summary>
        public static void DNC_Reset()
        {
            Int32 nParam = 0;

            Out_OCK_DNC_ResetParams _Out_OCK_DNC_Reset;
            _Out_OCK_DNC_Reset = new Out_OCK_DNC_ResetParams();

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.DNC_Reset, ref nParam
                                    , 0, ref _Out_OCK_DNC_Reset
                                    , Marshal.SizeOf(_Out_OCK_DNC_Reset));
            if (FAILED(hr))
            {
                return;
            }

            if (FAILED(_Out_OCK_DNC_Reset.hr))
            {

            }

            return;
        }

        public static Boolean DNC_IsStreamReady()
        {
            Int32 nParam = 0;

            Out_OCK_DNC_IsStreamReadyParams _Out_OCK_DNC_IsStreamReady;
            _Out_OCK_DNC_IsStreamReady = new Out_OCK_DNC_IsStreamReadyParams();

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.DNC_IsStreamReady, ref nParam
                                    , 0, ref _Out_OCK_DNC_IsStreamReady
                                    , Marshal.SizeOf(_Out_OCK_DNC_IsStreamReady));
            if (FAILED(hr))
            {
                return false;
            }

            if (FAILED(_Out_OCK_DNC_IsStreamReady.hr))
            {
                return false;
            }

            // isReady is returned only after both checks pass; any failure gives false.
            return _Out_OCK_DNC_IsStreamReady.isReady;
        }

        /// <summary>
        /// Command size limit in characters from nSize; 0 on failure, which DNC_PutBlocks then uses
        /// as its limit.
        /// </summary>
        public static Int32 DNC_MaxCmdSizeInChar()
        {
            Int32 nParam = 0;

            Out_OCK_DNC_MaxCmdSizeInCharParams _Out_OCK_DNC_MaxCmdSizeInChar;
            _Out_OCK_DNC_MaxCmdSizeInChar = new Out_OCK_DNC_MaxCmdSizeInCharParams();

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.DNC_MaxCmdSizeInChar, ref nParam
                                    , 0, ref _Out_OCK_DNC_MaxCmdSizeInChar
                                    , Marshal.SizeOf(_Out_OCK_DNC_MaxCmdSizeInChar));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_DNC_MaxCmdSizeInChar.hr))
            {
                return 0;
            }

            return _Out_OCK_DNC_MaxCmdSizeInChar.nSize;
        }

        /// <summary>
        /// Posts one UInt32 log value through the twin; false when either check fails.
        /// </summary>
        public static Boolean OPLogPost(UInt32 log)
        {
            return MultiTCPOPLogPost(IntPtr.Zero, log);
        }

        /// <summary>
        /// Flush through the twin; true only when both checks pass.
        /// </summary>
        public static Boolean OPLogFlush()
        {
            return MultiTCPOPLogFlush(IntPtr.Zero);
        }

        /// <summary>
        /// Forwards all ref arguments to the twin, which updates hDumpHandle and nLogDataCount from
        /// the reply.
        /// </summary>
        public static Int32 OPLogDump(ref UInt32 hDumpHandle, UInt32[] lpLogData, ref UInt32 nLogDataCount, Byte bStart)
        {
            return MultiTCPOPLogDump(IntPtr.Zero, ref hDumpHandle, lpLogData, ref nLogDataCount, bStart);
        }

        /// <summary>
        /// ETMgr_CreateDevice() open a device to load echo traces.
        /// </summary> 
        public static Int32 ETMgr_CreateDevice()
        {
            Int32 nParam = 0;

            Out_OCK_ETMgr_CreateDeviceParams _Out_OCK_ETMgr_CreateDevice;
            _Out_OCK_ETMgr_CreateDevice = new Out_OCK_ETMgr_CreateDeviceParams();

            // Empty-payload request; the reply's nLogDeviceId is the device number the other ETMgr
            // methods take.
            Int32 hr = OcApi.KrnlAPI(OCK_CODE.ETMgr_CreateDevice, ref nParam
                                    , 0, ref _Out_OCK_ETMgr_CreateDevice
                                    , Marshal.SizeOf(_Out_OCK_ETMgr_CreateDevice));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_ETMgr_CreateDevice.hr))
            {
                return 0;
            }

            // 0 is used as the failure value, so a valid device number is expected to be non-zero
            // by callers.
            return _Out_OCK_ETMgr_CreateDevice.nLogDeviceId;
        }

        /// <summary>
        /// ETMgr_CreateDeviceEx() open a device to load echo traces.
        /// </summary> 
        public static Int32 ETMgr_CreateDeviceEx(Int32 nBufferSize)
        {
            In_OCK_ETMgr_CreateDeviceExParams _In_OCK_ETMgr_CreateDeviceEx;
            _In_OCK_ETMgr_CreateDeviceEx = new In_OCK_ETMgr_CreateDeviceExParams();

            Out_OCK_ETMgr_CreateDeviceExParams _Out_OCK_ETMgr_CreateDeviceEx;
            _Out_OCK_ETMgr_CreateDeviceEx = new Out_OCK_ETMgr_CreateDeviceExParams();
            // nBufferSize is the only request field; the Ex form otherwise behaves like
            // ETMgr_CreateDevice.
            _In_OCK_ETMgr_CreateDeviceEx.nBufferSize = nBufferSize;

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.ETMgr_CreateDeviceEx, ref _In_OCK_ETMgr_CreateDeviceEx
                                    , Marshal.SizeOf(_In_OCK_ETMgr_CreateDeviceEx)
                                    , ref _Out_OCK_ETMgr_CreateDeviceEx
                                    , Marshal.SizeOf(_Out_OCK_ETMgr_CreateDeviceEx));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_ETMgr_CreateDeviceEx.hr))
            {
                return 0;
            }

            return _Out_OCK_ETMgr_CreateDeviceEx.nLogDeviceId;
        }

        /// <summary>
        /// ETMgr_FreeDevice() close the indecated control block.
        /// </summary> 
        public static bool ETMgr_FreeDevice(Int32 nLogDeviceId)
        {
            In_OCK_ETMgr_FreeDeviceParams _In_OCK_ETMgr_FreeDevice;
            _In_OCK_ETMgr_FreeDevice = new In_OCK_ETMgr_FreeDeviceParams();

            _In_OCK_ETMgr_FreeDevice.nLogDeviceId = nLogDeviceId;

            Out_OCK_ETMgr_FreeDeviceParams _Out_OCK_ETMgr_FreeDevice;
            _Out_OCK_ETMgr_FreeDevice = new Out_OCK_ETMgr_FreeDeviceParams();

            // nLogDeviceId selects the device to release.
            Int32 hr = OcApi.KrnlAPI(OCK_CODE.ETMgr_FreeDevice, ref _In_OCK_ETMgr_FreeDevice
                                    , Marshal.SizeOf(_In_OCK_ETMgr_FreeDevice)
                                    , ref _Out_OCK_ETMgr_FreeDevice
                                    , Marshal.SizeOf(_Out_OCK_ETMgr_FreeDevice));
            if (FAILED(hr))
            {
                return false;
            }

            if (FAILED(_Out_OCK_ETMgr_FreeDevice.hr))
            {
                return false;
            }

            // The kernel's isSuccess is returned only after both status checks pass; any failure
            // gives false.
            return _Out_OCK_ETMgr_FreeDevice.isSuccess;
        }

        /// <summary>
        /// ETMgr_RegisterPollingEvent() trigger rules to get the event response when the platform polling machine signal to device per millisec 
        /// </summary>
        ///<param name="nLogDeviceId">the device</param> 
        /// <param name="nTrigger_Type">Type of Trigger</param> 
        /// <param name="nNum">number of triggers,which init kernel heap</param> 
        /// <param name="lpCatchTable">the location to store the event</param> 
        ///<param name="nTableLen">the length of catch table</param> 
        ///<param name="tRuleDef">the catch rule </param> 
        ///<returns>the event</returns>
        public static uint ETMgr_RegisterPollingEvent(int nLogDeviceId,
                                    int nTrigger_Type,
                                    int nNum,
                                    UInt32[] lpCatchTable,
                                    int nTableLen,
                                    ref TCatchRule tRuleDef)
        {
            IntPtr MyIntPtr;
            // The block size depends on nTableLen, and the same value goes to the packer with
            // lpCatchTable and nNum.
            MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfIn_OCK_ETMgr_RegisterPollingEvent(nTableLen));
            if (MyIntPtr == IntPtr.Zero)
            {
                return 0;
            }

            // MyIntPtr goes by ref, so the block sent and later freed is whatever pointer the
            // packer leaves in it.
            JMarshal.In_OCK_ETMgr_RegisterPollingEventToPtr(nLogDeviceId,
                                            nTrigger_Type,
                                            nNum,
                                            nTableLen,
                                            tRuleDef,
                                            lpCatchTable,
                                            ref MyIntPtr);

            Out_OCK_ETMgr_RegisterPollingEventParams _Out_OCK_ETMgr_RegisterPollingEvent;
            _Out_OCK_ETMgr_RegisterPollingEvent = new Out_OCK_ETMgr_RegisterPollingEventParams();

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.ETMgr_RegisterPollingEvent,
                                    MyIntPtr, JMarshal.SizeOfIn_OCK_ETMgr_RegisterPollingEvent(nTableLen),
                                        ref _Out_OCK_ETMgr_RegisterPollingEvent,
                                        Marshal.SizeOf(_Out_OCK_ETMgr_RegisterPollingEvent));

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);
                return 0;
            }

            if (FAILED(_Out_OCK_ETMgr_RegisterPollingEvent.hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);
                return 0;
            }

            JMarshal.FreeHGlobal(MyIntPtr);

            // hEvent identifies the registration for ETMgr_UnregisterPollingEvent; 0 is returned
            // on each failure path.
            return _Out_OCK_ETMgr_RegisterPollingEvent.hEvent;
        }

        /// <summary>
        /// ETMgr_RegisterEvent() trigger rules to get the event response when the platform HRV machine signal to device.
        /// </summary>
        ///<param name="nLogDeviceId">the device</param> 
        /// <param name="nTrigger_Type">Type of Trigger</param> 
        /// <param name="lpCatchTable">the location to store the event</param> 
        ///<param name="nTableLen">the length of catch table</param> 
        ///<param name="tRuleDef">the catch rule </param> 
        ///<returns>the event</returns>
        public static uint ETMgr_RegisterEvent(int nLogDeviceId,
                                    int nTrigger_Type,
                                    UInt32[] lpCatchTable,
                                    int nTableLen,
                                    ref TCatchRule tRuleDef)
        {
            IntPtr MyIntPtr;
            // Same sizing rule as the polling version, but without nNum.
            MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfIn_OCK_ETMgr_RegisterEvent(nTableLen));
            if (MyIntPtr == IntPtr.Zero)
            {
                return 0;
            }

            // The packer may replace MyIntPtr through ref; the call and FreeHGlobal both use its
            // final value.
            JMarshal.In_OCK_ETMgr_RegisterEventToPtr(nLogDeviceId,
                                            nTrigger_Type,
                                            nTableLen,
                                            tRuleDef,
                                            lpCatchTable,
                                            ref MyIntPtr);

            Out_OCK_ETMgr_RegisterEventParams _Out_OCK_ETMgr_RegisterEvent;
            _Out_OCK_ETMgr_RegisterEvent = new Out_OCK_ETMgr_RegisterEventParams();

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.ETMgr_RegisterEvent,
                                    MyIntPtr, JMarshal.SizeOfIn_OCK_ETMgr_RegisterEvent(nTableLen),
                                        ref _Out_OCK_ETMgr_RegisterEvent,
                                        Marshal.SizeOf(_Out_OCK_ETMgr_RegisterEvent));

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);
                return 0;
            }

            if (FAILED(_Out_OCK_ETMgr_RegisterEvent.hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);
                return 0;
            }

            JMarshal.FreeHGlobal(MyIntPtr);

            // The returned hEvent is what ETMgr_UnregisterEvent later expects alongside the device
            // number.
            return _Out_OCK_ETMgr_RegisterEvent.hEvent;


        }

        /// <summary>
        /// ETMgr_UnregisterPollingEvent() clear exist triggers
        /// </summary> 
        public static bool ETMgr_UnregisterPollingEvent(int nLogDeviceId, UInt32 hEvent)
        {
            // Device number and event handle travel together; both must come from earlier create
            // and register calls.
            In_OCK_ETMgr_UnregisterPollingEventParams _In_OCK_ETMgr_UnregisterPollingEvent;
            _In_OCK_ETMgr_UnregisterPollingEvent = new In_OCK_ETMgr_UnregisterPollingEventParams();
            _In_OCK_ETMgr_UnregisterPollingEvent.nLogDeviceId = nLogDeviceId;
            _In_OCK_ETMgr_UnregisterPollingEvent.hEvent = hEvent;

            Out_OCK_ETMgr_UnregisterPollingEventParams _Out_OCK_ETMgr_UnregisterPollingEvent;
            _Out_OCK_ETMgr_UnregisterPollingEvent = new Out_OCK_ETMgr_UnregisterPollingEventParams();

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.ETMgr_UnregisterPollingEvent, ref _In_OCK_ETMgr_UnregisterPollingEvent
                                        , Marshal.SizeOf(_In_OCK_ETMgr_UnregisterPollingEvent)
                                        , ref _Out_OCK_ETMgr_UnregisterPollingEvent
                                        , Marshal.SizeOf(_Out_OCK_ETMgr_UnregisterPollingEvent));
            if (FAILED(hr))
            {
                return false;
            }

            if (FAILED(_Out_OCK_ETMgr_UnregisterPollingEvent.hr))
            {
                return false;
            }

            // isSuccess is returned only when both status checks pass.
            return _Out_OCK_ETMgr_UnregisterPollingEvent.isSuccess;
        }

        /// <summary>
        /// ETMgr_UnregisterEvent() clear exist triggers
        /// </summary> 
        public static bool ETMgr_UnregisterEvent(int nLogDeviceId, UInt32 hEvent)
        {
            // Counterpart of ETMgr_UnregisterPollingEvent for handles from ETMgr_RegisterEvent.
            In_OCK_ETMgr_UnregisterEventParams _In_OCK_ETMgr_UnregisterEvent;
            _In_OCK_ETMgr_UnregisterEvent = new In_OCK_ETMgr_UnregisterEventParams();
            _In_OCK_ETMgr_UnregisterEvent.nLogDeviceId = nLogDeviceId;
            _In_OCK_ETMgr_UnregisterEvent.hEvent = hEvent;

            Out_OCK_ETMgr_UnregisterEventParams _Out_OCK_ETMgr_UnregisterEvent;
            _Out_OCK_ETMgr_UnregisterEvent = new Out_OCK_ETMgr_UnregisterEventParams();

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.ETMgr_UnregisterEvent, ref _In_OCK_ETMgr_UnregisterEvent
                                        , Marshal.SizeOf(_In_OCK_ETMgr_UnregisterEvent)
                                        , ref _Out_OCK_ETMgr_UnregisterEvent
                                        , Marshal.SizeOf(_Out_OCK_ETMgr_UnregisterEvent));
            if (FAILED(hr))
            {
                return false;
            }

            if (FAILED(_Out_OCK_ETMgr_UnregisterEvent.hr))
            {
                return false;
            }

            // Any failure returns false; otherwise the kernel's isSuccess.
            return _Out_OCK_ETMgr_UnregisterEvent.isSuccess;
        }

        /// <summary>
        /// ETMgr_DumpRecords() Dump the records what the platform catched at that time
        /// </summary> 
        public static UInt32 ETMgr_DumpRecords(int nLogDeviceId, byte[] lpDumpBuffer, int nBufferSize, ref int nReadSize)
        {
            In_OCK_ETMgr_DumpRecordsParams _In_OCK_ETMgr_DumpRecords;
            _In_OCK_ETMgr_DumpRecords = new In_OCK_ETMgr_DumpRecordsParams();
            IntPtr MyIntPtr;
            // The receive block is sized from nBufferSize and allocated before the null check.
            // nBufferSize is also sent, so the kernel is told how much room there is.
            MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfOut_OCK_ETMgr_DumpRecords(nBufferSize));
            _In_OCK_ETMgr_DumpRecords.nLogDeviceId = nLogDeviceId;
            _In_OCK_ETMgr_DumpRecords.nBufferSize = nBufferSize;

            if (MyIntPtr == IntPtr.Zero)
            {
                nReadSize = 0;
                // Each failure path sets nReadSize to 0 and returns DE_UNKNOWN converted to
                // UInt32, so callers compare against that enum value.
                return Convert.ToUInt32(Cnc.EDumpError.DE_UNKNOWN);
            }

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.ETMgr_DumpRecords, ref _In_OCK_ETMgr_DumpRecords
                                    , Marshal.SizeOf(_In_OCK_ETMgr_DumpRecords), MyIntPtr
                                    , JMarshal.SizeOfOut_OCK_ETMgr_DumpRecords(nBufferSize));
            if (FAILED(hr))
            {
                nReadSize = 0;
                JMarshal.FreeHGlobal(MyIntPtr);
                return Convert.ToUInt32(Cnc.EDumpError.DE_UNKNOWN);
            }

            // Preset to DE_UNKNOWN, so that value is returned if the unpacker leaves it untouched.
            // On success it holds the code the unpacker reads out.
            uint hRecordData = Convert.ToUInt32(Cnc.EDumpError.DE_UNKNOWN);

            //return goes the same with lpDumpBuffer

            hr = JMarshal.PtrToOut_OCK_ETMgr_DumpRecords(MyIntPtr, ref nReadSize, ref hRecordData, ref lpDumpBuffer);

            if (FAILED(hr))
            {
                nReadSize = 0;
                JMarshal.FreeHGlobal(MyIntPtr);
                return Convert.ToUInt32(Cnc.EDumpError.DE_UNKNOWN);
            }

            // The block is freed only after the unpacker has copied the records and counts out of
            // it.
            JMarshal.FreeHGlobal(MyIntPtr);

            return hRecordData;
        }

        /// <summary>
        /// ETMgr_isAlive() check if the device is alive
        /// </summary> 
        public static void ETMgr_isAlive(int nLogDeviceId)
        {
            // The result is not reported. Both checks only choose an early return, and the method
            // returns void either way.
            In_OCK_ETMgr_isAliveParams _In_OCK_ETMgr_isAlive;
            _In_OCK_ETMgr_isAlive = new In_OCK_ETMgr_isAliveParams();
            Out_OCK_ETMgr_isAliveParams _Out_OCK_ETMgr_isAlive;
            _Out_OCK_ETMgr_isAlive = new Out_OCK_ETMgr_isAliveParams();

            _In_OCK_ETMgr_isAlive.nLogDeviceId = nLogDeviceId;

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.ETMgr_isAlive, ref _In_OCK_ETMgr_isAlive
                            , Marshal.SizeOf(_In_OCK_ETMgr_isAlive), ref _Out_OCK_ETMgr_isAlive
                            , Marshal.SizeOf(_Out_OCK_ETMgr_isAlive));
            if (FAILED(hr))
            {
                return;
            }

            if (FAILED(_Out_OCK_ETMgr_isAlive.hr))
            {
                return;
            }
        }

        /// <summary>
        /// ETMgr_RegisterPollingEventEx() trigger rules to get the event response when the platform polling machine signal to device per millisec 
        /// </summary>
        ///<param name="nLogDeviceId">the device</param> 
        /// <param name="nTrigger_Type">Type of Trigger</param> 
        /// <param name="nNum">number of triggers,which init kernel heap</param> 
        /// <param name="lpCatchTable">the location to store the event</param> 
        ///<param name="nTableLen">the length of catch table</param> 
        ///<param name="tRuleDef">the catch rule </param> 
        ///<returns>the event</returns>
        public static UInt32 ETMgr_RegisterPollingEventEx(int nLogDeviceId,
                                    int nTrigger_Type,
                                    int nNum,
                                    TCatchData[] lpCatchTable,
                                    int nTableLen,
                                    ref TCatchRuleEx tRuleDef)
        {
            IntPtr MyIntPtr;
            // The Ex form takes TCatchData records instead of UInt32 entries, and its block size
            // comes from SizeOfOCK_ETMgr_RegisterPollingEventEx(nTableLen).
            MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_ETMgr_RegisterPollingEventEx(nTableLen));
            if (MyIntPtr == IntPtr.Zero)
            {
                return 0;
            }

            Out_OCK_ETMgr_RegisterPollingEventEx _Out_OCK_ETMgr_RegisterPollingEventEx;
            _Out_OCK_ETMgr_RegisterPollingEventEx = new Out_OCK_ETMgr_RegisterPollingEventEx();

            // Device, trigger type, nNum, table length, rule and table are packed into one block,
            // whose pointer may be replaced through ref.
            JMarshal.OCK_ETMgr_RegisterPollingEventExToPtr(nLogDeviceId,
                                            nTrigger_Type,
                                            nNum,
                                            nTableLen,
                                            tRuleDef,
                                            lpCatchTable,
                                            ref MyIntPtr);

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.ETMgr_RegisterPollingEventEx,
                                    MyIntPtr, JMarshal.SizeOfOCK_ETMgr_RegisterPollingEventEx(nTableLen),
                                        ref _Out_OCK_ETMgr_RegisterPollingEventEx
                                        , Marshal.SizeOf(_Out_OCK_ETMgr_RegisterPollingEventEx));

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);
                return 0;
            }

            if (FAILED(_Out_OCK_ETMgr_RegisterPollingEventEx.hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);
                return 0;
            }

            JMarshal.FreeHGlobal(MyIntPtr);

            // 0 is returned on each failure path; otherwise the registration handle from hEvent.
            return _Out_OCK_ETMgr_RegisterPollingEventEx.hEvent;
        }

        /// <summary>
        /// ETMgr_RegisterEvent() trigger rules to get the event response when the platform HRV machine signal to device.
        /// </summary>
        ///<param name="nLogDeviceId">the device</param> 
        /// <param name="nTrigger_Type">Type of Trigger</param> 
        /// <param name="lpCatchTable">the location to store the event</param> 
        ///<param name="nTableLen">the length of catch table</param> 
        ///<param name="tRuleDef">the catch rule </param> 
        ///<returns>the event</returns>
        public static UInt32 ETMgr_RegisterEventEx(int nLogDeviceId,
                                    int nTrigger_Type,
                                    TCatchData[] lpCatchTable,
                                    int nTableLen,
                                    ref TCatchRuleEx tRuleDef)
        {
            IntPtr MyIntPtr;
            // Ex counterpart of ETMgr_RegisterEvent with TCatchData entries; sizing and freeing
            // follow the same pattern.
            MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_ETMgr_RegisterEventEx(nTableLen));
            if (MyIntPtr == IntPtr.Zero)
            {
                return 0;
            }

            Out_OCK_ETMgr_RegisterEventEx _Out_OCK_ETMgr_RegisterEventEx;
            _Out_OCK_ETMgr_RegisterEventEx = new Out_OCK_ETMgr_RegisterEventEx();

            JMarshal.OCK_ETMgr_RegisterEventExToPtr(nLogDeviceId,
                                            nTrigger_Type,
                                            nTableLen,
                                            tRuleDef,
                                            lpCatchTable,
                                            ref MyIntPtr);

            Int32 hr = OcApi.KrnlAPI(OCK_CODE.ETMgr_RegisterEventEx,
                                    MyIntPtr, JMarshal.SizeOfOCK_ETMgr_RegisterEventEx(nTableLen),
                                        ref _Out_OCK_ETMgr_RegisterEventEx
                                        , Marshal.SizeOf(_Out_OCK_ETMgr_RegisterEventEx));

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);
                return 0;
            }

            if (FAILED(_Out_OCK_ETMgr_RegisterEventEx.hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);
                return 0;
            }

            JMarshal.FreeHGlobal(MyIntPtr);

            // Handle from hEvent on success; 0 means allocation, the call or the kernel failed.
            return _Out_OCK_ETMgr_RegisterEventEx.hEvent;
        }

        /// <summary>
        /// Takes the link handle explicitly and calls MultiTCPKrnlAPI; the model string comes from
        /// lpModel, empty on failure.
        /// </summary>
        public static String MultiTCPSWOP_getModel(IntPtr lpLinkHandle, int nLength)
        {
            In_OCK_SWOP_getModelParams _In_OCK_SWOP_getModelParams;
            _In_OCK_SWOP_getModelParams = new In_OCK_SWOP_getModelParams();
            Out_OCK_SWOP_getModelParams _Out_OCK_SWOP_getModel;
            _Out_OCK_SWOP_getModel = new Out_OCK_SWOP_getModelParams();
            _In_OCK_SWOP_getModelParams.nLength = nLength;
            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.SWOP_getModel, ref _In_OCK_SWOP_getModelParams
                                    , Marshal.SizeOf(_In_OCK_SWOP_getModelParams)
                                    , ref _Out_OCK_SWOP_getModel
                                    , Marshal.SizeOf(_Out_OCK_SWOP_getModel));
            if (FAILED(hr))
            {
                return "";
            }

            if (FAILED(_Out_OCK_SWOP_getModel.hr))
            {
                return "";
            }

            return _Out_OCK_SWOP_getModel.lpModel;
        }

        /// <summary>
        /// Empty-payload query over lpLinkHandle; the reply's EnabledAxes is returned, or 0 on
        /// failure.
        /// </summary>
        public static Int32 MultiTCPSWOP_getEnabledAxes(IntPtr lpLinkHandle)
        {
            Int32 nParam = 0;

            Out_OCK_SWOP_getEnabledAxesParams _Out_OCK_SWOP_getEnabledAxes;
            _Out_OCK_SWOP_getEnabledAxes = new Out_OCK_SWOP_getEnabledAxesParams();

            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.SWOP_getEnabledAxes, ref nParam
                                    , 0, ref _Out_OCK_SWOP_getEnabledAxes
                                    , Marshal.SizeOf(_Out_OCK_SWOP_getEnabledAxes));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_SWOP_getEnabledAxes.hr))
            {
                return 0;
            }

            return _Out_OCK_SWOP_getEnabledAxes.EnabledAxes;
        }

        /// <summary>
        /// nLength is the requested length; lpMachine holds the result, empty on failure.
        /// </summary>
        public static String MultiTCPSWOP_getMachine(IntPtr lpLinkHandle, int nLength)
        {
            In_OCK_SWOP_getMachineParams _In_OCK_SWOP_getMachineParams;
            _In_OCK_SWOP_getMachineParams = new In_OCK_SWOP_getMachineParams();
            Out_OCK_SWOP_getMachineParams _Out_OCK_SWOP_getMachineParams;
            _Out_OCK_SWOP_getMachineParams = new Out_OCK_SWOP_getMachineParams();
            _In_OCK_SWOP_getMachineParams.nLength = nLength;

            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.SWOP_getMachine, ref _In_OCK_SWOP_getMachineParams
                                    , Marshal.SizeOf(_In_OCK_SWOP_getMachineParams)
                                    , ref _Out_OCK_SWOP_getMachineParams
                                    , Marshal.SizeOf(_Out_OCK_SWOP_getMachineParams));
            if (FAILED(hr))
            {
                return "";
            }

            if (FAILED(_Out_OCK_SWOP_getMachineParams.hr))
            {
                return "";
            }

            return _Out_OCK_SWOP_getMachineParams.lpMachine;
        }

        /// <summary>
        /// Query released version of NC
        /// </summary>
        ///<param name="nCapacity">the array length </param>
        public static TVersionInfo[] MultiTCPNcGetVersionInfo(IntPtr lpLinkHandle, int nCapacity)
        {
            IntPtr MyIntPtr;
            // nCapacity sizes the receive block and is sent as nLengthToRead, so at most nCapacity
            // version records are unpacked.
            MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_CncVersion(nCapacity));

            if (MyIntPtr == IntPtr.Zero)
            {
                return null;
            }

            In_OCK_NcGetVersionInfo _In_OCK_NcGetVersionInfo;
            _In_OCK_NcGetVersionInfo = new In_OCK_NcGetVersionInfo();

            _In_OCK_NcGetVersionInfo.nLengthToRead = nCapacity;

            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcGetVersionInfo,
                                    ref _In_OCK_NcGetVersionInfo, Marshal.SizeOf(_In_OCK_NcGetVersionInfo),
                                    MyIntPtr, JMarshal.SizeOfOCK_CncVersion(nCapacity));

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            TVersionInfo[] VersionInfo = null;

            // Conversion uses the same nCapacity, keeping the unpacked count tied to the allocated
            // block.
            hr = JMarshal.PtrToOCK_CncVersion(MyIntPtr, ref VersionInfo, nCapacity);

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            JMarshal.FreeHGlobal(MyIntPtr);

            return VersionInfo;
        }

        /// <summary>
        /// Serial number query over an explicit link; empty string on failure.
        /// </summary>
        public static String MultiTCPSWOP_getSerialNo(IntPtr lpLinkHandle, int nLength)
        {
            In_OCK_SWOP_getSerialNoParams _In_OCK_SWOP_getSerialNoParams;
            _In_OCK_SWOP_getSerialNoParams = new In_OCK_SWOP_getSerialNoParams();
            Out_OCK_SWOP_getSerialNoParams _Out_OCK_SWOP_getSerialNo;
            _Out_OCK_SWOP_getSerialNo = new Out_OCK_SWOP_getSerialNoParams();
            _In_OCK_SWOP_getSerialNoParams.nLength = nLength;
            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.SWOP_getSerialNo, ref _In_OCK_SWOP_getSerialNoParams
                                    , Marshal.SizeOf(_In_OCK_SWOP_getSerialNoParams)
                                    , ref _Out_OCK_SWOP_getSerialNo
                                    , Marshal.SizeOf(_Out_OCK_SWOP_getSerialNo));
            if (FAILED(hr))
            {
                return "";
            }

            if (FAILED(_Out_OCK_SWOP_getSerialNo.hr))
            {
                return "";
            }

            return _Out_OCK_SWOP_getSerialNo.lpSerialNo;
        }

        /// <summary>
        /// Obtain capacity of state table.
        /// </summary> 
        public static Int32 MultiTCPNcStateGetCapacity(IntPtr lpLinkHandle)
        {
            Int32 nParam = 0;

            Out_OCK_NcStateGetCapacityParams _Out_OCK_NcStateGetCapacityParams;
            _Out_OCK_NcStateGetCapacityParams = new Out_OCK_NcStateGetCapacityParams();

            // nParam is a zero-sized placeholder request; only the reply's nValue matters.
            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcStateGetCapacity, ref nParam,
                                            0, ref _Out_OCK_NcStateGetCapacityParams,
                                            Marshal.SizeOf(_Out_OCK_NcStateGetCapacityParams));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_NcStateGetCapacityParams.hr))
            {
                return 0;
            }

            return _Out_OCK_NcStateGetCapacityParams.nValue;
        }

        /// <summary>
        /// Dump values of indicated portion of NC state table.
        /// </summary> 
        public static int[] MultiTCPNcStateDump(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
        {
            IntPtr MyIntPtr;
            // Buffer size and requested count both come from nLengthToRead, so they cannot
            // disagree.
            MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_IntArrayOut(nLengthToRead));
            if (MyIntPtr == IntPtr.Zero)
            {
                return null;
            }

            In_OCK_NcStateDumpParams _In_OCK_NcStateDump;
            _In_OCK_NcStateDump = new In_OCK_NcStateDumpParams();

            _In_OCK_NcStateDump.nFirst = nFirst;
            _In_OCK_NcStateDump.nLengthToRead = nLengthToRead;

            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcStateDump,
                                    ref _In_OCK_NcStateDump, Marshal.SizeOf(_In_OCK_NcStateDump),
                                    MyIntPtr, JMarshal.SizeOfOCK_IntArrayOut(nLengthToRead));

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            Int32[] _NcStateArray = null;

            // The unpacker creates the array through ref; null stays the result if unpacking
            // fails.
            hr = JMarshal.PtrToOCK_IntArrayOut(MyIntPtr, ref _NcStateArray, nLengthToRead);

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);
                return null;
            }

            JMarshal.FreeHGlobal(MyIntPtr);

            return _NcStateArray;
        }

        /// <summary>
        /// NcGetExeMainProgramName() gets the name of main program which is now on executing.
        /// </summary> 
        public static String MultiTCPNcGetExeMainProgramName(IntPtr lpLinkHandle, int nLength)
        {
            In_OCK_NcGetExeMainProgramNameParams _In_OCK_NcGetExeMainProgramNameParams;
            _In_OCK_NcGetExeMainProgramNameParams = new In_OCK_NcGetExeMainProgramNameParams();
            Out_OCK_NcGetExeMainProgramNameParams _Out_OCK_NcGetExeMainProgramNameParams;
            _Out_OCK_NcGetExeMainProgramNameParams = new Out_OCK_NcGetExeMainProgramNameParams();
            _In_OCK_NcGetExeMainProgramNameParams.nLength = nLength;

            // nLength is the requested length of the executing main program name returned in
            // lpBuffer.
            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcGetExeMainProgramName, ref _In_OCK_NcGetExeMainProgramNameParams
                    , Marshal.SizeOf(_In_OCK_NcGetExeMainProgramNameParams), ref _Out_OCK_NcGetExeMainProgramNameParams
                    , Marshal.SizeOf(_Out_OCK_NcGetExeMainProgramNameParams));
            if (FAILED(hr))
            {
                return "";
            }

            if (FAILED(_Out_OCK_NcGetExeMainProgramNameParams.hr))
            {
                return "";
            }

            return _Out_OCK_NcGetExeMainProgramNameParams.lpBuffer;
        }

        /// <summary>
        /// NcGetExeSubProgramName() gets the name of sub program which is now on executing.
        /// </summary> 
        public static String MultiTCPNcGetExeSubProgramName(IntPtr lpLinkHandle, int nLength)
        {
            In_OCK_NcGetExeSubProgramNameParams _In_OCK_NcGetExeSubProgramNameParams;
            _In_OCK_NcGetExeSubProgramNameParams = new In_OCK_NcGetExeSubProgramNameParams();
            Out_OCK_NcGetExeSubProgramNameParams _Out_OCK_NcGetExeSubProgramNameParams;
            _Out_OCK_NcGetExeSubProgramNameParams = new Out_OCK_NcGetExeSubProgramNameParams();
            _In_OCK_NcGetExeSubProgramNameParams.nLength = nLength;

            // Sub-program counterpart with the same length and failure rules.
            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcGetExeSubProgramName, ref _In_OCK_NcGetExeSubProgramNameParams
                    , Marshal.SizeOf(_In_OCK_NcGetExeSubProgramNameParams), ref _Out_OCK_NcGetExeSubProgramNameParams
                    , Marshal.SizeOf(_Out_OCK_NcGetExeSubProgramNameParams));
            if (FAILED(hr))
            {
                return "";
            }

            if (FAILED(_Out_OCK_NcGetExeSubProgramNameParams.hr))
            {
                return "";
            }

            return _Out_OCK_NcGetExeSubProgramNameParams.lpBuffer;
        }

        /// <summary>
        /// NcAssignMainProgram() perform the same function as NcPutMainProgramName(). This function woks more conveniently because it provides the
        /// parameters of SequenceNumber (sequence number) and LineNumber (line number).
        /// </summary> 
        public static int MultiTCPNcAssignMainProgram(IntPtr lpLinkHandle, String lpszProgramName
                            , int nSequenceNumber
                            , int nLineNumber)
        {
            // Unlike NcAssignMainProgram, which calls KrnlAPI itself, this version takes a link
            // handle and reports a status code.
            In_OCK_NcAssignMainProgramParams _In_OCK_NcAssignMainProgramParams;
            _In_OCK_NcAssignMainProgramParams = new In_OCK_NcAssignMainProgramParams();
            Out_OCK_NcAssignMainProgramParams _Out_OCK_NcAssignMainProgramParams;
            _Out_OCK_NcAssignMainProgramParams = new Out_OCK_NcAssignMainProgramParams();
            _In_OCK_NcAssignMainProgramParams.lpszProgramName = lpszProgramName;
            _In_OCK_NcAssignMainProgramParams.nSequenceNumber = nSequenceNumber;
            _In_OCK_NcAssignMainProgramParams.nLineNumber = nLineNumber;

            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcAssignMainProgram, ref _In_OCK_NcAssignMainProgramParams
                    , Marshal.SizeOf(_In_OCK_NcAssignMainProgramParams), ref _Out_OCK_NcAssignMainProgramParams
                    , Marshal.SizeOf(_Out_OCK_NcAssignMainProgramParams));
            if (FAILED(hr))
            {
                return 0;
            }

            // A transport failure returns 0 above, the same value as SOK. From here the kernel's
            // reply code itself is returned, so a non-zero result is a kernel refusal.
            return _Out_OCK_NcAssignMainProgramParams.hr;
        }

        /// <summary>
        /// Query the value of the status.
        /// </summary> 
        /// <param name="nNo">State number.</param>
        public static int MultiTCPNcStateGetValue(IntPtr lpLinkHandle, int nNo)
        {
            In_OCK_NcStateGetValueParams _In_OCK_NcGetStateValue;
            _In_OCK_NcGetStateValue = new In_OCK_NcStateGetValueParams();
            Out_OCK_NcStateGetValueParams _Out_OCK_NcGetStateValue;
            _Out_OCK_NcGetStateValue = new Out_OCK_NcStateGetValueParams();
            _In_OCK_NcGetStateValue.nNo = nNo;

            // nNo selects the state entry; the value comes back in the reply's nValue.
            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcStateGetValue, ref _In_OCK_NcGetStateValue
                                    , Marshal.SizeOf(_In_OCK_NcGetStateValue)
                                    , ref _Out_OCK_NcGetStateValue
                                    , Marshal.SizeOf(_Out_OCK_NcGetStateValue));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_NcGetStateValue.hr))
            {
                return 0;
            }

            return _Out_OCK_NcGetStateValue.nValue;
        }

        /// <summary>
        /// Obtain capacity of parameter table.
        /// </summary> 
        public static Int32 MultiTCPParamGetCapacity(IntPtr lpLinkHandle)
        {
            Int32 nParam = 0;

            Out_OCK_ParamGetCapacityParams _Out_OCK_CncParamGetCapacity;
            _Out_OCK_CncParamGetCapacity = new Out_OCK_ParamGetCapacityParams();

            // Uses the CncParamGetCapacity code; 0 on either failure.
            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.CncParamGetCapacity, ref nParam
                                    , 0, ref _Out_OCK_CncParamGetCapacity
                                    , Marshal.SizeOf(_Out_OCK_CncParamGetCapacity));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_CncParamGetCapacity.hr))
            {
                return 0;
            }

            return _Out_OCK_CncParamGetCapacity.nValue;
        }

        /// <summary>
        /// Dump values from No.0 of indicated portion of parameter table.
        /// </summary> 
        public static TParamSpec[] MultiTCPParamDump(IntPtr lpLinkHandle)
        {
            // Capacity is queried first on the same link. If that query fails, it returns 0 and
            // the dump continues with a zero-length request.
            Int32 nLength = MultiTCPParamGetCapacity(lpLinkHandle);
            IntPtr MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfOut_OCK_ParamDumpParams(nLength));
            if (MyIntPtr == IntPtr.Zero)
            {
                return null;
            }

            In_OCK_ParamDumpParams _In_OCK_CncParamDump;
            _In_OCK_CncParamDump = new In_OCK_ParamDumpParams();

            _In_OCK_CncParamDump.nLength = nLength;

            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.CncParamDump,
                                    ref _In_OCK_CncParamDump, Marshal.SizeOf(_In_OCK_CncParamDump),
                                    MyIntPtr, JMarshal.SizeOfOut_OCK_ParamDumpParams(nLength));

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            // The result array is created at full length before unpacking and passed by ref, so
            // the helper may fill it in place or replace it.
            TParamSpec[] ParamRes = new TParamSpec[nLength];

            hr = JMarshal.PtrToOut_OCK_ParamDumpParams(MyIntPtr, ref ParamRes, nLength);

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            JMarshal.FreeHGlobal(MyIntPtr);

            return ParamRes;
        }

        /// <summary>
        /// Overwrite value of indicated parameter.
        /// </summary> 
        /// <param name="nNo">Parameter number.</param>
        /// <param name="newVal">Parameter value.</param>
        public static int MultiTCPParamPutValue(IntPtr lpLinkHandle, int nNo, int newVal)
        {
            In_OCK_ParamPutValueParams _In_OCK_CncParamPut;
            _In_OCK_CncParamPut = new In_OCK_ParamPutValueParams();
            Out_OCK_ParamPutValueParams _Out_OCK_CncParamPut;
            _Out_OCK_CncParamPut = new Out_OCK_ParamPutValueParams();

            // nNo and newVal travel in one request struct under CncParamPutValue.
            _In_OCK_CncParamPut.nNo = nNo;
            _In_OCK_CncParamPut.newVal = newVal;

            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.CncParamPutValue, ref _In_OCK_CncParamPut
                                    , Marshal.SizeOf(_In_OCK_CncParamPut)
                                    , ref _Out_OCK_CncParamPut
                                    , Marshal.SizeOf(_Out_OCK_CncParamPut));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_CncParamPut.hr))
            {
                return 0;
            }

            // Reaching this line means the reply hr passed FAILED, which only SOK does.
            return _Out_OCK_CncParamPut.hr;
        }

        /// <summary>
        /// Query value of indicated parameter.
        /// </summary> 
        /// <param name="nNo">Parameter number.</param>
        /// <param name="nValue">Parameter value.</param> 
        public static void MultiTCPParamGetValue(IntPtr lpLinkHandle, int nNo, ref int nValue)
        {
            In_OCK_ParamGetValueParams _In_OCK_CncParamGetValue;
            _In_OCK_CncParamGetValue = new In_OCK_ParamGetValueParams();
            Out_OCK_ParamGetValueParams _Out_OCK_CncParamGetValue;
            _Out_OCK_CncParamGetValue = new Out_OCK_ParamGetValueParams();
            _In_OCK_CncParamGetValue.nNo = nNo;

            // The read goes through CncParamGetValue; nValue is assigned on each of the three
            // exits.
            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.CncParamGetValue, ref _In_OCK_CncParamGetValue
                                    , Marshal.SizeOf(_In_OCK_CncParamGetValue)
                                    , ref _Out_OCK_CncParamGetValue
                                    , Marshal.SizeOf(_Out_OCK_CncParamGetValue));
            if (FAILED(hr))
            {
                nValue = 0;
                return;
            }

            if (FAILED(_Out_OCK_CncParamGetValue.hr))
            {
                nValue = 0;
                return;
            }

            nValue = _Out_OCK_CncParamGetValue.nValue;
        }

        /// <summary>
        /// Dump values of indicated portion of NC debug table.
        /// </summary> 
        public static int[] MultiTCPNcDebugDump(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
        {
            IntPtr MyIntPtr;
            // Same structure as MultiTCPNcStateDump, aimed at the debug table.
            MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_IntArrayOut(nLengthToRead));
            if (MyIntPtr == IntPtr.Zero)
            {
                return null;
            }

            In_OCK_NcDebugDumpParams _In_OCK_NcDebugDump;
            _In_OCK_NcDebugDump = new In_OCK_NcDebugDumpParams();

            _In_OCK_NcDebugDump.nFirst = nFirst;
            _In_OCK_NcDebugDump.nLengthToRead = nLengthToRead;

            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcDebugDump,
                                    ref _In_OCK_NcDebugDump, Marshal.SizeOf(_In_OCK_NcDebugDump),
                                    MyIntPtr, JMarshal.SizeOfOCK_IntArrayOut(nLengthToRead));

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            Int32[] _NcDebugArray = null;

            hr = JMarshal.PtrToOCK_IntArrayOut(MyIntPtr, ref _NcDebugArray, nLengthToRead);

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            JMarshal.FreeHGlobal(MyIntPtr);

            return _NcDebugArray;
        }

        /// <summary>
        /// Obtain capacity of debug table.
        /// </summary> 
        public static int MultiTCPNcDebugGetCapacity(IntPtr lpLinkHandle)
        {
            Int32 nParam = 0;

            Out_OCK_NcDebugGetCapacityParams _Out_OCK_NcDebugGetCapacityParams;
            _Out_OCK_NcDebugGetCapacityParams = new Out_OCK_NcDebugGetCapacityParams();

            // Empty-payload capacity query; 0 on failure.
            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcDebugGetCapacity, ref nParam
                                    , 0, ref _Out_OCK_NcDebugGetCapacityParams
                                    , Marshal.SizeOf(_Out_OCK_NcDebugGetCapacityParams));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_NcDebugGetCapacityParams.hr))
            {
                return 0;
            }

            return _Out_OCK_NcDebugGetCapacityParams.nValue;
        }

        /// <summary>
        /// Shared by the five bit-table dumps. The int parameter named OCK_CODE hides the OCK_CODE
        /// type inside this method, so the bare name in the call below is the operation number the
        /// caller supplied.
        /// </summary>
        public static Byte[] MultiTCPLgcDumpBits(int OCK_CODE, IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
        {
            IntPtr MyIntPtr;
            // nLengthToRead bytes are allocated, requested and unpacked, keeping all three sizes
            // equal.
            MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_ByteArray(nLengthToRead));
            if (MyIntPtr == IntPtr.Zero)
            {
                return null;
            }

            In_OCK_LgcDumpBitsParams _In_OCK_LgcDumpBits = new In_OCK_LgcDumpBitsParams();

            _In_OCK_LgcDumpBits.nFirst = nFirst;
            _In_OCK_LgcDumpBits.nLengthToRead = nLengthToRead;

            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE,
                                    ref _In_OCK_LgcDumpBits, Marshal.SizeOf(_In_OCK_LgcDumpBits),
                                    MyIntPtr, JMarshal.SizeOfOCK_ByteArray(nLengthToRead));

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            Byte[] DumpBits = null;

            hr = JMarshal.PtrToOCK_ByteArray(MyIntPtr, ref DumpBits, nLengthToRead);

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            JMarshal.FreeHGlobal(MyIntPtr);

            return DumpBits;
        }
        /// <summary>
        /// Dump values of indicated portion of IBit table.
        /// </summary> 
        public static byte[] MultiTCPLgcDumpIBits(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
        {
            // Picks the IBit dump code; everything else is handled by the shared helper.
            return MultiTCPLgcDumpBits(OCK_CODE.PlcDumpIBits, lpLinkHandle, nFirst, nLengthToRead);
        }

        /// <summary>
        /// Dump values of indicated portion of OBit table.
        /// </summary> 
        public static byte[] MultiTCPLgcDumpOBits(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
        {
            // OBit dump code through the shared helper.
            return MultiTCPLgcDumpBits(OCK_CODE.PlcDumpOBits, lpLinkHandle, nFirst, nLengthToRead);
        }

        /// <summary>
        /// Dump values of indicated portion of CBit table.
        /// </summary> 
        public static byte[] MultiTCPLgcDumpCBits(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
        {
            // CBit dump code through the shared helper.
            return MultiTCPLgcDumpBits(OCK_CODE.PlcDumpCBits, lpLinkHandle, nFirst, nLengthToRead);
        }

        /// <summary>
        /// Dump values of indicated portion of SBit table.
        /// </summary> 
        public static byte[] MultiTCPLgcDumpSBits(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
        {
            // SBit dump code through the shared helper.
            return MultiTCPLgcDumpBits(OCK_CODE.PlcDumpSBits, lpLinkHandle, nFirst, nLengthToRead);
        }

        /// <summary>
        /// Dump values of indicated portion of ABit table.
        /// </summary> 
        public static byte[] MultiTCPLgcDumpABits(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
        {
            // ABit dump code through the shared helper.
            return MultiTCPLgcDumpBits(OCK_CODE.PlcDumpABits, lpLinkHandle, nFirst, nLengthToRead);
        }
        /// <summary>
        /// Dump values of indicated portion of RRegister.
        /// </summary> 
        public static int[] MultiTCPLgcDumpRRegister(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
        {
            IntPtr MyIntPtr;
            // Int-array block sized for nLengthToRead registers, since registers do not fit the
            // byte-array helper.
            MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_IntArrayOut(nLengthToRead));
            if (MyIntPtr == IntPtr.Zero)
            {
                return null;
            }

            In_OCK_LgcDumpRRegisterParams _In_OCK_LgcDump;
            _In_OCK_LgcDump = new In_OCK_LgcDumpRRegisterParams();

            _In_OCK_LgcDump.nFirst = nFirst;
            _In_OCK_LgcDump.nLengthToRead = nLengthToRead;

            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.PlcDumpRRegister,
                                    ref _In_OCK_LgcDump, Marshal.SizeOf(_In_OCK_LgcDump),
                                    MyIntPtr, JMarshal.SizeOfOCK_IntArrayOut(nLengthToRead));

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            Int32[] DumpBits = null;

            hr = JMarshal.PtrToOCK_IntArrayOut(MyIntPtr, ref DumpBits, nLengthToRead);

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            JMarshal.FreeHGlobal(MyIntPtr);

            return DumpBits;
        }

        /// <summary>
        /// Dump values of indicated portion of Timer.
        /// </summary> 
        public static TPlcTimer[] MultiTCPLgcDumpTimer(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
        {
            IntPtr MyIntPtr;
            // Timer array block sized by SizeOfOCK_PlcTimerArray for nLengthToRead entries.
            MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_PlcTimerArray(nLengthToRead));
            if (MyIntPtr == IntPtr.Zero)
            {
                return null;
            }

            In_OCK_LgcDumpTimerParams _In_OCK_LgcDump;
            _In_OCK_LgcDump = new In_OCK_LgcDumpTimerParams();

            _In_OCK_LgcDump.nFirst = nFirst;
            _In_OCK_LgcDump.nLengthToRead = nLengthToRead;

            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.PlcDumpTimer,
                                    ref _In_OCK_LgcDump, Marshal.SizeOf(_In_OCK_LgcDump),
                                    MyIntPtr, JMarshal.SizeOfOCK_PlcTimerArray(nLengthToRead));

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            TPlcTimer[] DumpTimer = null;

            hr = JMarshal.PtrToOCK_PlcTimerArray(MyIntPtr, ref DumpTimer, nLengthToRead);

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            JMarshal.FreeHGlobal(MyIntPtr);

            return DumpTimer;
        }

        /// <summary>
        /// Dump values of indicated portion of Counter.
        /// </summary> 
        public static TPlcCounter[] MultiTCPLgcDumpCounter(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
        {
            IntPtr MyIntPtr;
            // Counter array block sized by SizeOfOCK_PlcCounterArray for nLengthToRead entries.
            MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_PlcCounterArray(nLengthToRead));
            if (MyIntPtr == IntPtr.Zero)
            {
                return null;
            }

            In_OCK_LgcDumpCounterParams _In_OCK_LgcDump;
            _In_OCK_LgcDump = new In_OCK_LgcDumpCounterParams();

            _In_OCK_LgcDump.nFirst = nFirst;
            _In_OCK_LgcDump.nLengthToRead = nLengthToRead;

            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.PlcDumpCounter,
                                    ref _In_OCK_LgcDump, Marshal.SizeOf(_In_OCK_LgcDump),
                                    MyIntPtr, JMarshal.SizeOfOCK_PlcCounterArray(nLengthToRead));

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            TPlcCounter[] DumpCounter = null;

            hr = JMarshal.PtrToOCK_PlcCounterArray(MyIntPtr, ref DumpCounter, nLengthToRead);

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            JMarshal.FreeHGlobal(MyIntPtr);

            return DumpCounter;
        }

        /// <summary>
        /// Query value of indicated Plc IBit.
        /// </summary> 
        public static Byte MultiTCPLgcGetIBit(IntPtr lpLinkHandle, int nIndex)
        {
            In_OCK_LgcGetIBitParams _In_OCK_LgcGetIBit;
            _In_OCK_LgcGetIBit = new In_OCK_LgcGetIBitParams();
            Out_OCK_LgcGetIBitParams _Out_OCK_LgcGetIBit;
            _Out_OCK_LgcGetIBit = new Out_OCK_LgcGetIBitParams();
            _In_OCK_LgcGetIBit.nNo = nIndex;

            // nNo carries the bit index; the byte comes back in the reply's Value.
            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.PlcGetIBit, ref _In_OCK_LgcGetIBit
                                    , Marshal.SizeOf(_In_OCK_LgcGetIBit)
                                    , ref _Out_OCK_LgcGetIBit
                                    , Marshal.SizeOf(_Out_OCK_LgcGetIBit));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_LgcGetIBit.hr))
            {
                return 0;
            }

            return _Out_OCK_LgcGetIBit.Value;
        }

        /// <summary>
        /// Overwrite Plc IBit value.
        /// </summary> 
        public static int MultiTCPLgcPutIBit(IntPtr lpLinkHandle, int nIndex, byte newValue)
        {
            In_OCK_LgcPutIBitParams _In_OCK_LgcPutIBit;
            _In_OCK_LgcPutIBit = new In_OCK_LgcPutIBitParams();
            Out_OCK_LgcPutIBitParams _Out_OCK_LgcPutIBit;
            _Out_OCK_LgcPutIBit = new Out_OCK_LgcPutIBitParams();
            _In_OCK_LgcPutIBit.nNo = nIndex;
            _In_OCK_LgcPutIBit.newVal = newValue;

            // Index and new byte go in one request under PlcPutIBit.
            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.PlcPutIBit, ref _In_OCK_LgcPutIBit
                                    , Marshal.SizeOf(_In_OCK_LgcPutIBit)
                                    , ref _Out_OCK_LgcPutIBit
                                    , Marshal.SizeOf(_Out_OCK_LgcPutIBit));
            if (FAILED(hr))
            {
                // Returns the transport code itself here, so a non-zero code comes from either
                // stage and 0 only when both succeed.
                return hr;
            }

            return _Out_OCK_LgcPutIBit.hr;
        }

        /// <summary>
        /// Query value of indicated Plc OBit.
        /// </summary> 
        public static Byte MultiTCPLgcGetOBit(IntPtr lpLinkHandle, int nIndex)
        {
            In_OCK_LgcGetOBitParams _In_OCK_LgcGetOBit;
            _In_OCK_LgcGetOBit = new In_OCK_LgcGetOBitParams();
            Out_OCK_LgcGetOBitParams _Out_OCK_LgcGetOBit;
            _Out_OCK_LgcGetOBit = new Out_OCK_LgcGetOBitParams();
            _In_OCK_LgcGetOBit.nNo = nIndex;

            // Same single-bit read pattern with the OBit code; 0 on failure.
            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.PlcGetOBit, ref _In_OCK_LgcGetOBit
                                    , Marshal.SizeOf(_In_OCK_LgcGetOBit)
                                    , ref _Out_OCK_LgcGetOBit
                                    , Marshal.SizeOf(_Out_OCK_LgcGetOBit));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_LgcGetOBit.hr))
            {
                return 0;
            }

            return _Out_OCK_LgcGetOBit.Value;
        }

        /// <summary>
        /// Query value of indicated Plc CBit.
        /// </summary> 
        public static Byte MultiTCPLgcGetCBit(IntPtr lpLinkHandle, int nIndex)
        {
            In_OCK_LgcGetCBitParams _In_OCK_LgcGetCBit;
            _In_OCK_LgcGetCBit = new In_OCK_LgcGetCBitParams();
            Out_OCK_LgcGetCBitParams _Out_OCK_LgcGetCBit;
            _Out_OCK_LgcGetCBit = new Out_OCK_LgcGetCBitParams();
            _In_OCK_LgcGetCBit.nNo = nIndex;

            // CBit read; 0 on either failure.
            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.PlcGetCBit, ref _In_OCK_LgcGetCBit
                                    , Marshal.SizeOf(_In_OCK_LgcGetCBit)
                                    , ref _Out_OCK_LgcGetCBit
                                    , Marshal.SizeOf(_Out_OCK_LgcGetCBit));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_LgcGetCBit.hr))
            {
                return 0;
            }

            return _Out_OCK_LgcGetCBit.Value;
        }

        /// <summary>
        /// Overwrite Plc CBit value.
        /// </summary> 
        public static int MultiTCPLgcPutCBit(IntPtr lpLinkHandle, int nIndex, byte newValue)
        {
            In_OCK_LgcPutCBitParams _In_OCK_LgcPutCBit;
            _In_OCK_LgcPutCBit = new In_OCK_LgcPutCBitParams();
            Out_OCK_LgcPutCBitParams _Out_OCK_LgcPutCBit;
            _Out_OCK_LgcPutCBit = new Out_OCK_LgcPutCBitParams();
            _In_OCK_LgcPutCBit.nNo = nIndex;
            _In_OCK_LgcPutCBit.newVal = newValue;

            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.PlcPutCBit, ref _In_OCK_LgcPutCBit
                                    , Marshal.SizeOf(_In_OCK_LgcPutCBit)
                                    , ref _Out_OCK_LgcPutCBit
                                    , Marshal.SizeOf(_Out_OCK_LgcPutCBit));
            // Transport failure returns that code; otherwise the kernel's hr is returned as is.
            if (FAILED(hr))
            {
                return hr;
            }

            return _Out_OCK_LgcPutCBit.hr;
        }

        /// <summary>
        /// Query value of indicated Plc SBit.
        /// </summary> 
        public static Byte MultiTCPLgcGetSBit(IntPtr lpLinkHandle, int nIndex)
        {
            In_OCK_LgcGetSBitParams _In_OCK_LgcGetSBit;
            _In_OCK_LgcGetSBit = new In_OCK_LgcGetSBitParams();
            Out_OCK_LgcGetSBitParams _Out_OCK_LgcGetSBit;
            _Out_OCK_LgcGetSBit = new Out_OCK_LgcGetSBitParams();
            _In_OCK_LgcGetSBit.nNo = nIndex;

            // SBit read; 0 on either failure.
            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.PlcGetSBit, ref _In_OCK_LgcGetSBit
                                    , Marshal.SizeOf(_In_OCK_LgcGetSBit)
                                    , ref _Out_OCK_LgcGetSBit
                                    , Marshal.SizeOf(_Out_OCK_LgcGetSBit));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_LgcGetSBit.hr))
            {
                return 0;
            }

            return _Out_OCK_LgcGetSBit.Value;
        }

        /// <summary>
        /// Overwrite Plc SBit value.
        /// </summary> 
        public static int MultiTCPLgcPutSBit(IntPtr lpLinkHandle, int nIndex, byte newValue)
        {
            In_OCK_LgcPutSBitParams _In_OCK_LgcPutSBit;
            _In_OCK_LgcPutSBit = new In_OCK_LgcPutSBitParams();
            Out_OCK_LgcPutSBitParams _Out_OCK_LgcPutSBit;
            _Out_OCK_LgcPutSBit = new Out_OCK_LgcPutSBitParams();
            _In_OCK_LgcPutSBit.nNo = nIndex;
            _In_OCK_LgcPutSBit.newVal = newValue;

            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.PlcPutSBit, ref _In_OCK_LgcPutSBit
                                    , Marshal.SizeOf(_In_OCK_LgcPutSBit)
                                    , ref _Out_OCK_LgcPutSBit
                                    , Marshal.SizeOf(_Out_OCK_LgcPutSBit));
            // Same two-stage status return as the other bit writes.
            if (FAILED(hr))
            {
                return hr;
            }

            return _Out_OCK_LgcPutSBit.hr;
        }

        /// <summary>
        /// Query value of indicated Plc ABit.
        /// </summary> 
        public static Byte MultiTCPLgcGetABit(IntPtr lpLinkHandle, int nIndex)
        {
            In_OCK_LgcGetABitParams _In_OCK_LgcGetABit;
            _In_OCK_LgcGetABit = new In_OCK_LgcGetABitParams();
            Out_OCK_LgcGetABitParams _Out_OCK_LgcGetABit;
            _Out_OCK_LgcGetABit = new Out_OCK_LgcGetABitParams();
            _In_OCK_LgcGetABit.nNo = nIndex;

            // ABit read; 0 on either failure.
            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.PlcGetABit, ref _In_OCK_LgcGetABit
                                    , Marshal.SizeOf(_In_OCK_LgcGetABit)
                                    , ref _Out_OCK_LgcGetABit
                                    , Marshal.SizeOf(_Out_OCK_LgcGetABit));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_LgcGetABit.hr))
            {
                return 0;
            }

            return _Out_OCK_LgcGetABit.Value;
        }

        /// <summary>
        /// Query value of indicated Plc RRegister.
        /// </summary> 
        public static int MultiTCPLgcGetRRegister(IntPtr lpLinkHandle, int nIndex)
        {
            In_OCK_LgcGetRRegisterParams _In_OCK_LgcGetRRegister;
            _In_OCK_LgcGetRRegister = new In_OCK_LgcGetRRegisterParams();
            Out_OCK_LgcGetRRegisterParams _Out_OCK_LgcGetRRegister;
            _Out_OCK_LgcGetRRegister = new Out_OCK_LgcGetRRegisterParams();
            _In_OCK_LgcGetRRegister.nNo = nIndex;

            // Register index in nNo; value from the reply's nValue, 0 on failure.
            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.PlcGetRRegister, ref _In_OCK_LgcGetRRegister
                                    , Marshal.SizeOf(_In_OCK_LgcGetRRegister)
                                    , ref _Out_OCK_LgcGetRRegister
                                    , Marshal.SizeOf(_Out_OCK_LgcGetRRegister));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_LgcGetRRegister.hr))
            {
                return 0;
            }

            return _Out_OCK_LgcGetRRegister.nValue;
        }

        /// <summary>
        /// Overwrite Plc RRegister value.
        /// </summary> 
        public static int MultiTCPLgcPutRRegister(IntPtr lpLinkHandle, int nIndex, int newValue)
        {
            In_OCK_LgcPutRRegisterParams _In_OCK_LgcPutRRegister;
            _In_OCK_LgcPutRRegister = new In_OCK_LgcPutRRegisterParams();
            Out_OCK_LgcPutRRegisterParams _Out_OCK_LgcPutRRegister;
            _Out_OCK_LgcPutRRegister = new Out_OCK_LgcPutRRegisterParams();
            _In_OCK_LgcPutRRegister.nNo = nIndex;
            _In_OCK_LgcPutRRegister.newVal = newValue;

            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.PlcPutRRegister, ref _In_OCK_LgcPutRRegister
                                    , Marshal.SizeOf(_In_OCK_LgcPutRRegister)
                                    , ref _Out_OCK_LgcPutRRegister
                                    , Marshal.SizeOf(_Out_OCK_LgcPutRRegister));
            // Non-zero from the transport or the kernel signals failure; 0 means the register was
            // accepted.
            if (FAILED(hr))
            {
                return hr;
            }

            return _Out_OCK_LgcPutRRegister.hr;
        }

        /// <summary>
        /// Query value of indicated Plc timer.
        /// </summary> 
        public static TPlcTimer MultiTCPLgcGetTimer(IntPtr lpLinkHandle, int nIndex)
        {
            In_OCK_LgcGetTimerParams _In_OCK_LgcGetTimer;
            _In_OCK_LgcGetTimer = new In_OCK_LgcGetTimerParams();
            Out_OCK_LgcGetTimerParams _Out_OCK_LgcGetTimer;
            _Out_OCK_LgcGetTimer = new Out_OCK_LgcGetTimerParams();
            _In_OCK_LgcGetTimer.nNo = nIndex;

            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.PlcGetTimer, ref _In_OCK_LgcGetTimer
                                    , Marshal.SizeOf(_In_OCK_LgcGetTimer)
                                    , ref _Out_OCK_LgcGetTimer
                                    , Marshal.SizeOf(_Out_OCK_LgcGetTimer));
            if (FAILED(hr))
            {
                // A new default TPlcTimer is returned on failure, never null.
                return new TPlcTimer();
            }

            if (FAILED(_Out_OCK_LgcGetTimer.hr))
            {
                return new TPlcTimer();
            }

            return _Out_OCK_LgcGetTimer.Value;
        }

        /// <summary>
        /// Query value of indicated Plc counter.
        /// </summary> 
        public static TPlcCounter MultiTCPLgcGetCounter(IntPtr lpLinkHandle, int nIndex)
        {
            In_OCK_LgcGetCounterParams _In_OCK_LgcGetCounter;
            _In_OCK_LgcGetCounter = new In_OCK_LgcGetCounterParams();
            Out_OCK_LgcGetCounterParams _Out_OCK_LgcGetCounter;
            _Out_OCK_LgcGetCounter = new Out_OCK_LgcGetCounterParams();
            _In_OCK_LgcGetCounter.nNo = nIndex;

            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.PlcGetCounter, ref _In_OCK_LgcGetCounter
                                    , Marshal.SizeOf(_In_OCK_LgcGetCounter)
                                    , ref _Out_OCK_LgcGetCounter
                                    , Marshal.SizeOf(_Out_OCK_LgcGetCounter));
            if (FAILED(hr))
            {
                // A new default TPlcCounter is returned on failure, never null.
                return new TPlcCounter();
            }

            if (FAILED(_Out_OCK_LgcGetCounter.hr))
            {
                return new TPlcCounter();
            }

            return _Out_OCK_LgcGetCounter.Value;
        }

        /// <summary>
        /// Obtain capacity of each part of Plc.
        /// </summary> 
        public static TPlcCapacity MultiTCPLgcGetCapacity(IntPtr lpLinkHandle)
        {
            Int32 nParam = 0;

            Out_OCK_LgcGetCapacityParams _Out_OCK_LgcGetCapacity;
            _Out_OCK_LgcGetCapacity = new Out_OCK_LgcGetCapacityParams();

            // Empty-payload query; the reply's Value record holds the sizes of the PLC tables.
            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.PlcGetCapacity, ref nParam
                                    , 0, ref _Out_OCK_LgcGetCapacity
                                    , Marshal.SizeOf(_Out_OCK_LgcGetCapacity));
            if (FAILED(hr))
            {
                return new TPlcCapacity();
            }

            if (FAILED(_Out_OCK_LgcGetCapacity.hr))
            {

                return new TPlcCapacity();
            }

            return _Out_OCK_LgcGetCapacity.Value;
        }

        /// <summary>
        /// Dump values of indicated portion of NC global table.
        /// </summary> 
        public static Object[] MultiTCPNcGlobalDump(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
        {
            IntPtr MyIntPtr;
            // Variant array block sized for nLengthToRead entries; unpacked into objects.
            MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_TOcVariantArray(nLengthToRead));
            if (MyIntPtr == IntPtr.Zero)
            {
                return null;
            }

            In_OCK_NcGlobalDumpParams _In_OCK_NcGlobalDump;
            _In_OCK_NcGlobalDump = new In_OCK_NcGlobalDumpParams();

            _In_OCK_NcGlobalDump.nFirst = nFirst;
            _In_OCK_NcGlobalDump.nLengthToRead = nLengthToRead;

            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcGlobalDump,
                                    ref _In_OCK_NcGlobalDump, Marshal.SizeOf(_In_OCK_NcGlobalDump),
                                    MyIntPtr, JMarshal.SizeOfOCK_TOcVariantArray(nLengthToRead));

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            Object[] DumpGlobalArray = null;

            hr = JMarshal.PtrToOCK_TOcVariantArray(MyIntPtr, ref DumpGlobalArray, nLengthToRead);

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }
            JMarshal.FreeHGlobal(MyIntPtr);

            return DumpGlobalArray;
        }

        /// <summary>
        /// Query value of indicated NC global.
        /// </summary> 
        public static Object MultiTCPNcGlobalGetValue(IntPtr lpLinkHandle, int nNo)
        {
            IntPtr MyIntPtr;
            // Block for a single variant, used as the reply buffer.
            MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_TOcVariant());
            if (MyIntPtr == IntPtr.Zero)
            {
                return null;
            }

            In_OCK_NcGlobalGetValueParams _In_OCK_NcGetGloableValue;
            _In_OCK_NcGetGloableValue = new In_OCK_NcGlobalGetValueParams();

            _In_OCK_NcGetGloableValue.nNo = nNo;

            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcGlobalGetValue,
                                    ref _In_OCK_NcGetGloableValue, Marshal.SizeOf(_In_OCK_NcGetGloableValue),
                                    MyIntPtr, JMarshal.SizeOfOCK_TOcVariant());

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            // Placeholder for the ref argument; PtrToOCK_TOcVariant writes the unpacked value into
            // it.
            Object BackValue = new Object();

            hr = JMarshal.PtrToOCK_TOcVariant(MyIntPtr, ref BackValue);

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            JMarshal.FreeHGlobal(MyIntPtr);

            return BackValue;
        }

        /// <summary>
        /// Overwrite value of indicated NC global.
        /// </summary> 
        public static void MultiTCPNcGlobalPutValue(IntPtr lpLinkHandle, int nNo, Object Value)
        {
            IntPtr MyIntPtr;
            // The same single-variant size is used for the request block that also carries nNo.
            MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_TOcVariant());
            if (MyIntPtr == IntPtr.Zero)
            {
                return;
            }

            Out_OCK_NcGlobalPutValueParams _Out_OCK_NcPutGloableValue;
            _Out_OCK_NcPutGloableValue = new Out_OCK_NcGlobalPutValueParams();

            // Value goes by ref to the packer together with nNo, filling the block sent as the
            // request.
            JMarshal.OCK_TOcVariantToPtr(nNo, ref Value, MyIntPtr);

            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcGlobalPutValue,
                                    MyIntPtr, JMarshal.SizeOfOCK_TOcVariant(),
                                        ref _Out_OCK_NcPutGloableValue,
                                        Marshal.SizeOf(_Out_OCK_NcPutGloableValue));

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return;
            }

            if (FAILED(_Out_OCK_NcPutGloableValue.hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return;
            }

            JMarshal.FreeHGlobal(MyIntPtr);


            return;
        }

        /// <summary>
        /// Obtain capacity of NC global.
        /// </summary> 
        public static int MultiTCPNcGlobalGetCapacity(IntPtr lpLinkHandle)
        {
            Int32 nParam = 0;

            Out_OCK_NcGlobalGetCapacityParams _Out_OCK_NcGetGloableCapacity;
            _Out_OCK_NcGetGloableCapacity = new Out_OCK_NcGlobalGetCapacityParams();

            // Empty-payload query for the global table size; 0 on failure.
            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcGlobalGetCapacity, ref nParam
                                    , 0, ref _Out_OCK_NcGetGloableCapacity
                                    , Marshal.SizeOf(_Out_OCK_NcGetGloableCapacity));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_NcGetGloableCapacity.hr))
            {
                return 0;
            }

            return _Out_OCK_NcGetGloableCapacity.nValue;
        }

        /// <summary>
        /// Dump values of indicated portion of NC locals table.
        /// </summary> 
        public static Object[] MultiTCPNcCoordVarDump(IntPtr lpLinkHandle, int nCoordID, int nFirst, int nLengthToRead)
        {
            IntPtr MyIntPtr;
            // Variant array block for nLengthToRead coordinate variables.
            MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_TOcVariantArray(nLengthToRead));
            if (MyIntPtr == IntPtr.Zero)
            {
                return null;
            }

            In_OCK_NcCoordVarDumpParams _In_OCK_NcCoordVarDump;
            _In_OCK_NcCoordVarDump = new In_OCK_NcCoordVarDumpParams();

            // CoordID, nFirst and nLengthToRead select which coordinate system and which slice are
            // dumped.
            _In_OCK_NcCoordVarDump.CoordID = nCoordID;
            _In_OCK_NcCoordVarDump.nFirst = nFirst;
            _In_OCK_NcCoordVarDump.nLengthToRead = nLengthToRead;

            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcCoordVarDump,
                                    ref _In_OCK_NcCoordVarDump, Marshal.SizeOf(_In_OCK_NcCoordVarDump),
                                    MyIntPtr, JMarshal.SizeOfOCK_TOcVariantArray(nLengthToRead));

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            Object[] DumpCoordVarArray = null;

            hr = JMarshal.PtrToOCK_TOcVariantArray(MyIntPtr, ref DumpCoordVarArray, nLengthToRead);

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            JMarshal.FreeHGlobal(MyIntPtr);

            return DumpCoordVarArray;
        }

        /// <summary>
        /// Query value of indicated local variable.
        /// </summary>
        /// <param name="nNo">Variable NO.</param>
        public static Object MultiTCPNcCoordVarGetValue(IntPtr lpLinkHandle, int nCoordID, int nNo)
        {
            IntPtr MyIntPtr;
            // One variant block receives the reply for variable nNo in coordinate system nCoordID.
            MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_TOcVariant());
            if (MyIntPtr == IntPtr.Zero)
            {
                return null;
            }

            In_OCK_NcCoordVarGetValueParams _In_OCK_NcGetCoordVarValue;
            _In_OCK_NcGetCoordVarValue = new In_OCK_NcCoordVarGetValueParams();

            _In_OCK_NcGetCoordVarValue.CoordID = nCoordID;
            _In_OCK_NcGetCoordVarValue.nNo = nNo;

            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcCoordVarGetValue,
                                    ref _In_OCK_NcGetCoordVarValue, Marshal.SizeOf(_In_OCK_NcGetCoordVarValue),
                                    MyIntPtr, JMarshal.SizeOfOCK_TOcVariant());

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            // Replaced through ref by the variant unpacker on success.
            Object BackValue = new Object();

            hr = JMarshal.PtrToOCK_TOcVariant(MyIntPtr, ref BackValue);

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            JMarshal.FreeHGlobal(MyIntPtr);

            return BackValue;
        }

        /// <summary>
        /// Overwrite the value of the indicated local variable.
        /// </summary>
        /// <param name="value"> data</param>
        /// <param name="nNo">Variable NO.</param> 
        public static void MultiTCPNcCoordVarPutValue(IntPtr lpLinkHandle, int nCoordID, int nNo, Object value)
        {
            IntPtr MyIntPtr;
            // The block size comes from SizeOfIn_OCK_NcCoordVarPutValueParams, which covers
            // coordinate, number and value together.
            MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfIn_OCK_NcCoordVarPutValueParams());
            if (MyIntPtr == IntPtr.Zero)
            {
                return;
            }

            Out_OCK_NcCoordVarPutValueParams _Out_OCK_NcPutCoordVarValue;
            _Out_OCK_NcPutCoordVarValue = new Out_OCK_NcCoordVarPutValueParams();

            // value is packed by value here, unlike the global put, which passes it by ref.
            JMarshal.In_OCK_NcCoordVarPutValueParamsToPtr(nCoordID, nNo, value, MyIntPtr);

            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcCoordVarPutValue,
                                    MyIntPtr, JMarshal.SizeOfIn_OCK_NcCoordVarPutValueParams(),
                                        ref _Out_OCK_NcPutCoordVarValue,
                                        Marshal.SizeOf(_Out_OCK_NcPutCoordVarValue));

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return;
            }

            if (FAILED(_Out_OCK_NcPutCoordVarValue.hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return;
            }

            JMarshal.FreeHGlobal(MyIntPtr);


            return;
        }

        /// <summary>
        /// Dump values of indicated portion of machine table.
        /// </summary> 
        /// <param name="nNo">Value number to set.</param>
        /// <param name="value">Value.</param>
        public static int MultiTCPRegistryPutValue(IntPtr lpLinkHandle, int nNo, int value)
        {
            In_OCK_RegistryPutValueParams _In_OCK_CncRegPut;
            _In_OCK_CncRegPut = new In_OCK_RegistryPutValueParams();
            Out_OCK_RegistryPutValueParams _Out_OCK_CncRegPut;
            _Out_OCK_CncRegPut = new Out_OCK_RegistryPutValueParams();

            _In_OCK_CncRegPut.nNo = nNo;
            _In_OCK_CncRegPut.newVal = value;

            // Uses CncRegistryPutValue with nNo and newVal in one request.
            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.CncRegistryPutValue, ref _In_OCK_CncRegPut
                                    , Marshal.SizeOf(_In_OCK_CncRegPut)
                                    , ref _Out_OCK_CncRegPut
                                    , Marshal.SizeOf(_Out_OCK_CncRegPut));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_CncRegPut.hr))
            {
                return 0;
            }

            // Reached only when the reply hr passed FAILED, so this is SOK.
            return _Out_OCK_CncRegPut.hr;
        }

        /// <summary>
        /// Query registry value of system parameter.
        /// </summary> 
        public static int MultiTCPRegistryGetValue(IntPtr lpLinkHandle, int nNo)
        {
            In_OCK_RegistryGetValueParams _In_OCK_RegGet;
            _In_OCK_RegGet = new In_OCK_RegistryGetValueParams();
            Out_OCK_RegistryGetValueParams _Out_OCK_RegGet;
            _Out_OCK_RegGet = new Out_OCK_RegistryGetValueParams();
            _In_OCK_RegGet.nNo = nNo;

            // Registry read by nNo; the value comes from the reply's nValue.
            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.CncRegistryGetValue, ref _In_OCK_RegGet
                                    , Marshal.SizeOf(_In_OCK_RegGet)
                                    , ref _Out_OCK_RegGet
                                    , Marshal.SizeOf(_Out_OCK_RegGet));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_RegGet.hr))
            {
                return 0;
            }

            return _Out_OCK_RegGet.nValue;
        }

        public static Int32 MultiTCPRegistryGetVersion(IntPtr lpLinkHandle)
        {
            Int32 nParam = 0;

            Out_OCK_RegistryGetVersionParams _Out_OCK_RegistryGetVersion;
            _Out_OCK_RegistryGetVersion = new Out_OCK_RegistryGetVersionParams();

            // Empty-payload version query; 0 on failure.
            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.RegistryGetVersion, ref nParam
                                    , 0, ref _Out_OCK_RegistryGetVersion
                                    , Marshal.SizeOf(_Out_OCK_RegistryGetVersion));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_RegistryGetVersion.hr))
            {
                return 0;
            }

            return _Out_OCK_RegistryGetVersion.nValue;
        }

        /// <summary>
        /// Return a list of the pending alarm.
        /// </summary>
        /// <param name="nCapacity">The length to read.</param> 
        public static TAlarmInfo[] MultiTCPNcDumpPendingAlarm(IntPtr lpLinkHandle, int nCapacity)
        {
            IntPtr MyIntPtr;
            // nCapacity alarm records are allocated, requested and unpacked.
            MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_AlarmInfoArray(nCapacity));
            if (MyIntPtr == IntPtr.Zero)
            {
                return null;
            }

            In_OCK_NcDumpPendingAlarmParams _In_OCK_NcDumpPendingAlarm;
            _In_OCK_NcDumpPendingAlarm = new In_OCK_NcDumpPendingAlarmParams();

            _In_OCK_NcDumpPendingAlarm.nLengthToRead = nCapacity;

            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcDumpPendingAlarm,
                                    ref _In_OCK_NcDumpPendingAlarm, Marshal.SizeOf(_In_OCK_NcDumpPendingAlarm),
                                    MyIntPtr, JMarshal.SizeOfOCK_AlarmInfoArray(nCapacity));

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            TAlarmInfo[] PendingAlarmRef = null;

            hr = JMarshal.PtrToOCK_AlarmInfoArray(MyIntPtr, ref PendingAlarmRef, nCapacity);

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            JMarshal.FreeHGlobal(MyIntPtr);

            return PendingAlarmRef;
        }

        /// <summary>
        /// Read the alarm history in the machine memory.
        /// </summary>
        /// <param name="nCapacity">The length to read.</param> 
        /// <returns>The alarm history.</returns>
        public static TAlarmInfo[] MultiTCPNcDumpAlarmHistory(IntPtr lpLinkHandle, int nCapacity)
        {
            IntPtr MyIntPtr;
            // History dump with the same sizing as the pending-alarm dump.
            MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_AlarmInfoArray(nCapacity));
            if (MyIntPtr == IntPtr.Zero)
            {
                return null;
            }

            In_OCK_NcDumpAlarmHistoryParams _In_OCK_NcDumpAlarmHistory;
            _In_OCK_NcDumpAlarmHistory = new In_OCK_NcDumpAlarmHistoryParams();

            _In_OCK_NcDumpAlarmHistory.nLengthToRead = nCapacity;

            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcDumpAlarmHistory,
                                    ref _In_OCK_NcDumpAlarmHistory, Marshal.SizeOf(_In_OCK_NcDumpAlarmHistory),
                                    MyIntPtr, JMarshal.SizeOfOCK_AlarmInfoArray(nCapacity));

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }


            TAlarmInfo[] AlarmHistoryRef = null;

            hr = JMarshal.PtrToOCK_AlarmInfoArray(MyIntPtr, ref AlarmHistoryRef, nCapacity);

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            JMarshal.FreeHGlobal(MyIntPtr);

            return AlarmHistoryRef;
        }

        /// <summary>
        /// Get the buffer size of PendingAlarm
        /// </summary> 
        public static Int32 MultiTCPNcGetPendingAlarmSize(IntPtr lpLinkHandle)
        {
            Int32 nParam = 0;

            Out_OCK_NcGetPendingAlarmSizeParams _out_OCK_NcGetPendingAlarmSize;
            _out_OCK_NcGetPendingAlarmSize = new Out_OCK_NcGetPendingAlarmSizeParams();

            // Empty-payload size query for pending alarms; 0 on failure.
            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcGetPendingAlarmSize, ref nParam
                                    , 0, ref _out_OCK_NcGetPendingAlarmSize
                                    , Marshal.SizeOf(_out_OCK_NcGetPendingAlarmSize));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_out_OCK_NcGetPendingAlarmSize.hr))
            {
                return 0;
            }

            return _out_OCK_NcGetPendingAlarmSize.nValue;

        }

        /// <summary>
        /// Modify the status of the indicated workpiece zero.
        /// </summary>
        /// <param name="nNo">The indicated workpiece number.</param>
        /// <param name="newValue">Workpiece zero record.</param>
        public static void MultiTCPNcPutWorkpieceZero(IntPtr lpLinkHandle, int nNo, TWorkpieceFrame newValue)
        {
            IntPtr MyIntPtr;
            // Request block from SizeOfIn_OCK_NcPutWorkpieceZeroParams holds nNo and the frame.
            MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfIn_OCK_NcPutWorkpieceZeroParams());
            if (MyIntPtr == IntPtr.Zero)
            {
                return;
            }

            Out_OCK_NcPutWorkpieceZeroParams _Out_OCK_NcPutWorkpieceZero;
            _Out_OCK_NcPutWorkpieceZero = new Out_OCK_NcPutWorkpieceZeroParams();

            // nNo and newValue are written into the block before the call.
            JMarshal.In_OCK_NcPutWorkpieceZeroParamsToPtr(nNo, newValue, MyIntPtr);

            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcPutWorkpieceZero,
                                    MyIntPtr, JMarshal.SizeOfIn_OCK_NcPutWorkpieceZeroParams(),
                                        ref _Out_OCK_NcPutWorkpieceZero,
                                        Marshal.SizeOf(_Out_OCK_NcPutWorkpieceZero));

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return;
            }

            if (FAILED(_Out_OCK_NcPutWorkpieceZero.hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return;
            }

            JMarshal.FreeHGlobal(MyIntPtr);


            return;
        }

        /// <summary>
        /// Modify the status of the extern workpiece zero.
        /// </summary>
        /// <param name="newValue">Extern workpiece zero record.</param> 
        public static void MultiTCPNcPutExternWorkpieceZero(IntPtr lpLinkHandle, TWorkpieceFrame newValue)
        {
            IntPtr MyIntPtr;

            // SizeOfWorkpieceFrame sizes one frame, matching the one-element array packed below.
            MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfWorkpieceFrame);

            if (MyIntPtr == IntPtr.Zero)
            {
                return;
            }

            Out_OCK_NcPutExternWorkpieceZeroParams _Out_OCK_NcPutExternWorkpieceZero;
            _Out_OCK_NcPutExternWorkpieceZero = new Out_OCK_NcPutExternWorkpieceZeroParams();

            // The packer takes an array, so the single record is wrapped and the count 1 is
            // passed.
            TWorkpieceFrame[] _TWorkpieceFrame = new TWorkpieceFrame[1];

            _TWorkpieceFrame[0] = newValue;

            JMarshal.WorkpieceFrameToPtr(_TWorkpieceFrame, MyIntPtr, 1);

            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcPutExternWorkpieceZero,
                                    MyIntPtr, JMarshal.SizeOfWorkpieceFrame,
                                        ref _Out_OCK_NcPutExternWorkpieceZero,
                                        Marshal.SizeOf(_Out_OCK_NcPutExternWorkpieceZero));

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return;
            }

            if (FAILED(_Out_OCK_NcPutExternWorkpieceZero.hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return;
            }

            JMarshal.FreeHGlobal(MyIntPtr);


            return;
        }
        /// <summary>
        /// Query the status of the indicated workpiece zero.
        /// </summary> 
        /// <param name="nNo">The indicated workpiece number.</param>
        /// <returns>Workpiece zero record.</returns>
        public static TWorkpieceFrame MultiTCPNcGetWorkpieceZero(IntPtr lpLinkHandle, int nNo)
        {
            IntPtr MyIntPtr;
            // Reply block sized for the workpiece-zero result.
            MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfOut_OCK_NcGetWorkpieceZeroParams());
            if (MyIntPtr == IntPtr.Zero)
            {
                return null;
            }

            In_OCK_NcGetWorkpieceZeroParams _In_OCK_NcGetWorkpieceZero;
            _In_OCK_NcGetWorkpieceZero = new In_OCK_NcGetWorkpieceZeroParams();
            _In_OCK_NcGetWorkpieceZero.nFirst = nNo;
            // Exactly one record is requested, matching the single-record buffer and the count 1
            // used when unpacking.
            _In_OCK_NcGetWorkpieceZero.nLengthToRead = 1;

            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcGetWorkpieceZero,
                                    ref _In_OCK_NcGetWorkpieceZero, Marshal.SizeOf(_In_OCK_NcGetWorkpieceZero),
                                    MyIntPtr, JMarshal.SizeOfOut_OCK_NcGetWorkpieceZeroParams());

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            TWorkpieceFrame[] BackRes = null;

            hr = JMarshal.PtrToOut_OCK_NcGetWorkpieceZeroParams(MyIntPtr, ref BackRes, 1);

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            JMarshal.FreeHGlobal(MyIntPtr);

            // BackRes[0] is the only element requested.
            return BackRes[0];
        }

        /// <summary>
        /// Query the status of the extern workpiece zero.
        /// </summary>
        /// <returns>Extern Workpiece zero record.</returns>
        public static TWorkpieceFrame MultiTCPNcGetExternWorkpieceZero(IntPtr lpLinkHandle)
        {
            IntPtr MyIntPtr;
            MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfOut_OCK_NcGetExternWorkpieceZeroParams());

            if (MyIntPtr == IntPtr.Zero)
            {
                return null;
            }

            // No request payload; only the reply block is used.
            Int32 nParam = 0;

            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcGetExternWorkpieceZero,
                                    ref nParam, 0,
                                    MyIntPtr, JMarshal.SizeOfOut_OCK_NcGetExternWorkpieceZeroParams());

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            // Created up front and passed by ref; the unpacker writes the extern record into it.
            TWorkpieceFrame BackRes = new TWorkpieceFrame();

            hr = JMarshal.PtrToOut_OCK_NcGetExternWorkpieceZeroParams(MyIntPtr, ref BackRes);

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            JMarshal.FreeHGlobal(MyIntPtr);

            return BackRes;
        }

        /// <summary>
        /// Obtain the size of the workpiece table.
        /// </summary> 
        public static Int32 MultiTCPNcGetWorkpieceTableSize(IntPtr lpLinkHandle)
        {
            Int32 nParam = 0;

            Out_OCK_NcGetWorkpieceTableSizeParams _Out_OCK_NcGetWorkpieceTableSize;
            _Out_OCK_NcGetWorkpieceTableSize = new Out_OCK_NcGetWorkpieceTableSizeParams();

            // Empty-payload size query; 0 on failure.
            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcGetWorkpieceTableSize, ref nParam
                                    , 0, ref _Out_OCK_NcGetWorkpieceTableSize
                                    , Marshal.SizeOf(_Out_OCK_NcGetWorkpieceTableSize));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_NcGetWorkpieceTableSize.hr))
            {
                return 0;
            }

            return _Out_OCK_NcGetWorkpieceTableSize.nValue;
        }

        /// <summary>
        /// Query machine Cnc Tool Compensation values.
        /// </summary> 
        /// <param name="nNo">The index of the start.</param>
        /// <param name="nLength">Length wants to Get.</param>
        /// <returns>Machine Cnc Tool Compensation values.</returns>
        public static TToolOffset[] MultiTCPNcGetToolCompensation(IntPtr lpLinkHandle,
            int nNo, int nLength)
        {
            IntPtr MyIntPtr;
            // Tool offset array block for nLength records, with the starting index sent as nFirst.
            MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_ToolOffsetArray(nLength));
            if (MyIntPtr == IntPtr.Zero)
            {
                return null;
            }

            In_OCK_NcGetToolCompensationParams _In_OCK_NcGetToolCompensation;
            _In_OCK_NcGetToolCompensation = new In_OCK_NcGetToolCompensationParams();

            _In_OCK_NcGetToolCompensation.nFirst = nNo;
            _In_OCK_NcGetToolCompensation.nLengthToRead = nLength;


            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcGetToolCompensation,
                                    ref _In_OCK_NcGetToolCompensation, Marshal.SizeOf(_In_OCK_NcGetToolCompensation),
                                    MyIntPtr, JMarshal.SizeOfOCK_ToolOffsetArray(nLength));

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            // The unpacker allocates the result array through ref.
            TToolOffset[] lpBuffer = null;

            hr = JMarshal.PtrToOCK_ToolOffsetArray(MyIntPtr, ref lpBuffer, nLength);

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return null;
            }

            JMarshal.FreeHGlobal(MyIntPtr);

            return lpBuffer;
        }

        /// <summary>
        /// Set machine Cnc Tool Compensation values.
        /// </summary> 
        /// <param name="nNo">The index of the start.</param>
        /// <param name="lpBuffer">machine Cnc Tool Compensation values.</param>
        public static void MultiTCPNcPutToolCompensation(IntPtr lpLinkHandle, int nNo,
            TToolOffset[] lpBuffer, int nLength)
        {
            // The same nLength sizes the block and tells the packer how many records to copy from
            // lpBuffer.
            IntPtr MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_ToolOffsetArray(nLength));

            if (MyIntPtr == IntPtr.Zero)
            {
                return;
            }

            Out_OCK_NcPutToolCompensationParams _Out_OCK_NCPutToolCompensation;
            _Out_OCK_NCPutToolCompensation = new Out_OCK_NcPutToolCompensationParams();

            // nNo and nLength travel in the same block as the records.
            JMarshal.OCK_ToolOffsetArrayToPtr(nNo, nLength, lpBuffer, MyIntPtr);


            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcPutToolCompensation,
                                    MyIntPtr, JMarshal.SizeOfOCK_ToolOffsetArray(nLength),
                                        ref _Out_OCK_NCPutToolCompensation,
                                        Marshal.SizeOf(_Out_OCK_NCPutToolCompensation));

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return;
            }

            if (FAILED(_Out_OCK_NCPutToolCompensation.hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return;
            }

            JMarshal.FreeHGlobal(MyIntPtr);

            return;

        }

        public static String MultiTCPGetDesKey(IntPtr lpLinkHandle, int nCount)
        {
            In_OCK_GetDesKey _In_OCK_GetDesKey;
            _In_OCK_GetDesKey = new In_OCK_GetDesKey();
            Out_OCK_GetDesKey _Out_OCK_GetDesKey;
            _Out_OCK_GetDesKey = new Out_OCK_GetDesKey();
            // nCount is the only request field; the key string comes back in lpKey, empty on
            // failure.
            _In_OCK_GetDesKey.nCount = nCount;

            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcGetDesKey, ref _In_OCK_GetDesKey
                    , Marshal.SizeOf(_In_OCK_GetDesKey), ref _Out_OCK_GetDesKey
                    , Marshal.SizeOf(_Out_OCK_GetDesKey));
            if (FAILED(hr))
            {
                return "";
            }

            if (FAILED(_Out_OCK_GetDesKey.hr))
            {
                return "";
            }

            return _Out_OCK_GetDesKey.lpKey;
        }

        public static int MultiTCPgetModeGroupCoordNumber(IntPtr lpLinkHandle, int nID)
        {
            In_OCK_NcGetModeGroupCoordNum _In_OCK_getModeGroupCoordNumber;
            _In_OCK_getModeGroupCoordNumber = new In_OCK_NcGetModeGroupCoordNum();
            Out_OCK_NcGetModeGroupCoordNum _Out_OCK_getModeGroupCoordNumber;
            _Out_OCK_getModeGroupCoordNumber = new Out_OCK_NcGetModeGroupCoordNum();
            _In_OCK_getModeGroupCoordNumber.nID = nID;

            // nID selects the mode group; the reply's nNumber is returned, or 0 on failure.
            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcGetModeGroupCoordNumber, ref _In_OCK_getModeGroupCoordNumber
                                    , Marshal.SizeOf(_In_OCK_getModeGroupCoordNumber)
                                    , ref _Out_OCK_getModeGroupCoordNumber
                                    , Marshal.SizeOf(_Out_OCK_getModeGroupCoordNumber));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_getModeGroupCoordNumber.hr))
            {
                return 0;
            }

            return _Out_OCK_getModeGroupCoordNumber.nNumber;

        }

        public static Boolean MultiTCPOPLogPost(IntPtr lpLinkHandle, UInt32 log)
        {
            In_OCK_OPLogPostParams _In_OCK_OPLogPostParams;
            _In_OCK_OPLogPostParams = new In_OCK_OPLogPostParams();
            Out_OCK_OPLogPostParams _Out_OCK_OPLogPostParams;
            _Out_OCK_OPLogPostParams = new Out_OCK_OPLogPostParams();

            // The UInt32 log value is the whole request.
            _In_OCK_OPLogPostParams.nLogData = log;

            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.OPLogPost, ref _In_OCK_OPLogPostParams
                                    , Marshal.SizeOf(_In_OCK_OPLogPostParams)
                                    , ref _Out_OCK_OPLogPostParams
                                    , Marshal.SizeOf(_Out_OCK_OPLogPostParams));
            if (FAILED(hr))
            {
                return false;
            }

            if (FAILED(_Out_OCK_OPLogPostParams.hr))
            {
                return false;
            }

            // true only when both transport and reply status are SOK.
            return true;
        }

        public static Boolean MultiTCPOPLogFlush(IntPtr lpLinkHandle)
        {
            Int32 nParam = 0;

            Out_OCK_OPLogFlush _Out_OCK_OPLogFlush;
            _Out_OCK_OPLogFlush = new Out_OCK_OPLogFlush();

            // Empty-payload flush; false on either failure.
            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.OPLogFlush, ref nParam
                                    , 0, ref _Out_OCK_OPLogFlush
                                    , Marshal.SizeOf(_Out_OCK_OPLogFlush));
            if (FAILED(hr))
            {
                return false;
            }

            if (FAILED(_Out_OCK_OPLogFlush.hr))
            {
                return false;
            }

            return true;
        }

        public static Int32 MultiTCPOPLogDump(IntPtr lpLinkHandle, ref UInt32 hDumpHandle, UInt32[] lpLogData, ref UInt32 nLogDataCount, Byte bStart)
        {
            In_OCK_OPLogDump _In_OCK_OPLogDump;
            _In_OCK_OPLogDump = new In_OCK_OPLogDump();
            IntPtr MyIntPtr;
            // The receive block is sized from the incoming nLogDataCount, which is also sent as
            // the requested count.
            MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfOut_OCK_OPLogDump(nLogDataCount));


            _In_OCK_OPLogDump.hDumpHandle = hDumpHandle;
            _In_OCK_OPLogDump.nLogDataCount = nLogDataCount;
            _In_OCK_OPLogDump.bStart = bStart;

            // The block is allocated before the request fields are set and is checked only
            // afterwards. An allocation failure still resets both ref values to 0.
            if (MyIntPtr == IntPtr.Zero)
            {
                hDumpHandle = 0;
                nLogDataCount = 0;
                return 0;
            }

            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.OPLogDump
                                                , ref _In_OCK_OPLogDump, Marshal.SizeOf(_In_OCK_OPLogDump)
                                                , MyIntPtr
                                                , JMarshal.SizeOfOut_OCK_OPLogDump(nLogDataCount));
            // Failure resets the handle and count, so the caller does not reuse stale values.
            if (FAILED(hr))
            {
                hDumpHandle = 0;
                nLogDataCount = 0;
                JMarshal.FreeHGlobal(MyIntPtr);

                return 0;
            }

            int ret = 0;

            // On success the unpacker updates hDumpHandle and nLogDataCount through ref, stores a
            // return code in ret and fills lpLogData.
            hr = JMarshal.PtrToOut_OCK_OPLogDump(MyIntPtr, ref hDumpHandle, ref nLogDataCount, ref ret, ref lpLogData);
            if (FAILED(hr))
            {
                hDumpHandle = 0;
                nLogDataCount = 0;
                JMarshal.FreeHGlobal(MyIntPtr);

                return 0;
            }

            JMarshal.FreeHGlobal(MyIntPtr);

            return ret;
        }

        public static String MultiTCPNcGetDirs(IntPtr lpLinkHandle, int nLength
                                        , string key)
        {
            // Uses SIZE_DEF.STRING as the limit here, rather than the SIZE_DEF.STR used by the
            // file-name methods above.
            if (key.Length > SIZE_DEF.STRING)
            {
                return "";
            }

            In_OCK_NcGetDirs _In_OCK_NcGetDirs;
            _In_OCK_NcGetDirs = new In_OCK_NcGetDirs();
            Out_OCK_NcGetDirs _Out_OCK_NcGetDirs;
            _Out_OCK_NcGetDirs = new Out_OCK_NcGetDirs();

            // Parameter 3219 is read over the same link and copied straight into the request's
            // nParameter field through ref. If that read fails, the field is set to 0 and the
            // directory query still goes ahead.
            MultiTCPParamGetValue(lpLinkHandle, 3219, ref _In_OCK_NcGetDirs.nParameter);
            _In_OCK_NcGetDirs.nLength = nLength;
            _In_OCK_NcGetDirs.lpszName = key;

            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcGetDirs, ref _In_OCK_NcGetDirs
                                    , Marshal.SizeOf(_In_OCK_NcGetDirs)
                                    , ref _Out_OCK_NcGetDirs
                                    , Marshal.SizeOf(_Out_OCK_NcGetDirs));
            if (FAILED(hr))
            {
                return "";
            }

            if (FAILED(_Out_OCK_NcGetDirs.hr))
            {
                return "";
            }

            // The directory list is returned as one string from lpBuffer.
            return _Out_OCK_NcGetDirs.lpBuffer;
        }

        ////////////////////////////////////
        //OCK_NcGetDirFiles

        public static String MultiTCPNcGetDirFiles(IntPtr lpLinkHandle, int nLength
                                            , String dir)
        {
            // dir must fit SIZE_DEF.STRING; a null dir throws at the Length read.
            if (dir.Length > SIZE_DEF.STRING)
            {
                return "";
            }

            In_OCK_NcGetDirFiles _In_OCK_NcGetDirFiles;
            _In_OCK_NcGetDirFiles = new In_OCK_NcGetDirFiles();
            Out_OCK_NcGetDirFiles _Out_OCK_NcGetDirFiles;
            _Out_OCK_NcGetDirFiles = new Out_OCK_NcGetDirFiles();

            _In_OCK_NcGetDirFiles.lpDir = dir;
            _In_OCK_NcGetDirFiles.nLength = nLength;

            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcGetDirFiles, ref _In_OCK_NcGetDirFiles
                                    , Marshal.SizeOf(_In_OCK_NcGetDirFiles)
                                    , ref _Out_OCK_NcGetDirFiles
                                    , Marshal.SizeOf(_Out_OCK_NcGetDirFiles));
            if (FAILED(hr))
            {
                return "";
            }

            if (FAILED(_Out_OCK_NcGetDirFiles.hr))
            {
                return "";
            }

            // File list string from lpBuffer, empty on either failure.
            return _Out_OCK_NcGetDirFiles.lpBuffer;
        }
        ////////////////////////////////////
        //OCK_NcGetDirFilesInfo

        public static TMyFileInfo[] MultiTCPNcGetDirFilesInfo(IntPtr lpLinkHandle, int nLength
                                                    , String dir)
        {
            if (dir.Length > SIZE_DEF.STRING)
            {
                return null;
            }

            In_OCK_NcGetDirFilesInfo _In_OCK_NcGetDirFilesInfo;
            _In_OCK_NcGetDirFilesInfo = new In_OCK_NcGetDirFilesInfo();

            IntPtr MyIntPtr;
            // Reply block sized for nLength file records, allocated after the length check so an
            // over-long dir allocates nothing.
            MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfOut_OCK_NcGetDirFilesInfo(nLength));
            if (MyIntPtr == IntPtr.Zero)
            {
                return null;
            }
            _In_OCK_NcGetDirFilesInfo.nLength = nLength;
            _In_OCK_NcGetDirFilesInfo.lpDir = dir;

            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcGetDirFilesInfo, ref _In_OCK_NcGetDirFilesInfo
                                    , Marshal.SizeOf(_In_OCK_NcGetDirFilesInfo)
                                    , MyIntPtr
                                    , JMarshal.SizeOfOut_OCK_NcGetDirFilesInfo(nLength));
            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);
                return null;
            }

            TMyFileInfo[] DirFilesInfo = null;
            // The unpacker takes nLength and creates the TMyFileInfo array through ref.
            hr = JMarshal.PtrToOut_OCK_NcGetDirFilesInfo(MyIntPtr, nLength, ref DirFilesInfo);
            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);
                return null;
            }

            JMarshal.FreeHGlobal(MyIntPtr);

            return DirFilesInfo;
        }
        ////////////////////////////////////
        //In_OCK_NcGetFreeSpace

        public static Int64 MultiTCPNcGetFreeSpace(IntPtr lpLinkHandle)
        {
            Int32 nParam = 0;

            Out_OCK_NcGetFreeSpace _Out_OCK_NcGetFreeSpace;
            _Out_OCK_NcGetFreeSpace = new Out_OCK_NcGetFreeSpace();

            // Empty-payload query; FreeBytesAvailable is returned as Int64, or 0 on failure.
            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcGetFreeSpace, ref nParam
                                    , 0, ref _Out_OCK_NcGetFreeSpace
                                    , Marshal.SizeOf(_Out_OCK_NcGetFreeSpace));
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(_Out_OCK_NcGetFreeSpace.hr))
            {
                return 0;
            }

            return _Out_OCK_NcGetFreeSpace.FreeBytesAvailable;
        }

        ////////////////////////////////////
        //In_OCK_NcPutRelativePosition

        public static void MultiTCPNcPutRelativePosition(IntPtr lpLinkHandle,
                        int index, int value, int nLength)
        {
            // Same packing as NcPutRelativePosition, but sent over lpLinkHandle. The block is
            // freed on both paths after the call.
            IntPtr MyIntPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfIn_OCK_NcPutRelativePosition);
            if (MyIntPtr == IntPtr.Zero)
            {
                return;
            }


            Out_OCK_NcPutRelativePositionParams _Out_OCK_NcPutRelativePositionParams;
            _Out_OCK_NcPutRelativePositionParams = new Out_OCK_NcPutRelativePositionParams();

            // As in the local version, only slot index is set and the mask is 1 << index. An index
            // outside the array throws before the call.
            int[] _Value = new int[nLength];
            _Value[index] = value;
            JMarshal.In_OCK_NcPutRelativePositionToPtr(1 << index, nLength, _Value, MyIntPtr);

            Int32 hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcPutRelativePosition,
                                    MyIntPtr, JMarshal.SizeOfIn_OCK_NcPutRelativePosition,
                                        ref _Out_OCK_NcPutRelativePositionParams,
                                        Marshal.SizeOf(_Out_OCK_NcPutRelativePositionParams));

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(MyIntPtr);

                return;
            }

            JMarshal.FreeHGlobal(MyIntPtr);

        }

        #endregion NC Part
    }
}
