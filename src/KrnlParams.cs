using System;
using System.Runtime.InteropServices;

// Parameter blocks that CKrnlAPI passes by ref to OcApi.KrnlAPI and OcApi.MultiTCPKrnlAPI.
// Every Out block starts with the hr the kernel writes. Strings are fixed UTF-16 buffers whose
// sizes count characters including the terminator. Blocks of variable length are built and read
// by JMarshal instead (CS2001.Lang.cs). stubs/ocapi/ock_params.h mirrors this file for the
// native stand-in, so a change here must be made there too.
namespace Calleno.OpenCNC
{
    #region Param

    /// <summary>
    /// CncParamGetCapacity: no input.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_ParamGetCapacityParams
    {
        public int hr;
        public int nValue;
    }

    /// <summary>
    /// CncParamDump: the output is a raw block read by JMarshal.PtrToOut_OCK_ParamDumpParams.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_ParamDumpParams
    {
        public int nLength;
    }

    /// <summary>
    /// CncParamPutValue.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_ParamPutValueParams
    {
        public int nNo;
        public int newVal;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_ParamPutValueParams
    {
        public int hr;
    }

    /// <summary>
    /// CncParamGetValue.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_ParamGetValueParams
    {
        public int nNo;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_ParamGetValueParams
    {
        public int hr;
        public int nValue;
    }

    #endregion Param

    #region NC State

    /// <summary>
    /// NcStateDump and NcDebugDump: the output is an int array block
    /// (JMarshal.PtrToOCK_IntArrayOut).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_NcStateDumpParams
    {
        public int nFirst;
        public int nLengthToRead;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_NcDebugDumpParams
    {
        /// <summary>
        /// Same layout as NcStateDump but a separate type. Each has its own native counterpart to
        /// keep in step.
        /// </summary>
        public int nFirst;
        public int nLengthToRead;
    }

    /// <summary>
    /// NcStateGetValue.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_NcStateGetValueParams
    {
        public int nNo;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcStateGetValueParams
    {
        public int hr;
        public int nValue;
    }

    /// <summary>
    /// NcStateGetCapacity and NcDebugGetCapacity: no input.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcStateGetCapacityParams
    {
        public int hr;
        public int nValue;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcDebugGetCapacityParams
    {
        public int hr;
        public int nValue;
    }

    #endregion NC State

    #region Plc Part

    /// <summary>
    /// PlcDumpIBits, OBits, CBits, SBits and ABits share one input; the output is a byte array
    /// block.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_LgcDumpBitsParams
    {
        public int nFirst;
        public int nLengthToRead;
    }

    /// <summary>
    /// PlcDumpRRegister, PlcDumpTimer and PlcDumpCounter: the outputs are array blocks read by
    /// JMarshal.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_LgcDumpRRegisterParams
    {
        public int nFirst;
        public int nLengthToRead;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_LgcDumpTimerParams
    {
        public int nFirst;
        /// <summary>
        /// The timer and counter dump inputs share the register layout, but each type is mirrored
        /// on its own.
        /// </summary>
        public int nLengthToRead;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_LgcDumpCounterParams
    {
        public int nFirst;
        public int nLengthToRead;
    }

    /// <summary>
    /// PlcGetIBit.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_LgcGetIBitParams
    {
        public int nNo;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_LgcGetIBitParams
    {
        public int hr;
        /// <summary>
        /// One byte at offset 4. The marshalled block rounds up to 8 bytes, and the native struct
        /// must hold a single byte here too.
        /// </summary>
        public byte Value;
    }

    /// <summary>
    /// PlcPutIBit.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_LgcPutIBitParams
    {
        public int nNo;
        /// <summary>
        /// newVal is one byte at offset 4, followed by 3 bytes of padding, for an 8-byte block.
        /// </summary>
        public byte newVal;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_LgcPutIBitParams
    {
        public int hr;
    }

    /// <summary>
    /// PlcGetOBit.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_LgcGetOBitParams
    {
        public int nNo;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_LgcGetOBitParams
    {
        public int hr;
        /// <summary>
        /// One byte at offset 4, as in PlcGetIBit.
        /// </summary>
        public byte Value;
    }

    /// <summary>
    /// PlcGetCBit.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_LgcGetCBitParams
    {
        public int nNo;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_LgcGetCBitParams
    {
        public int hr;
        /// <summary>
        /// One byte at offset 4, as in PlcGetIBit.
        /// </summary>
        public byte Value;
    }

    /// <summary>
    /// PlcPutCBit.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_LgcPutCBitParams
    {
        public int nNo;
        /// <summary>
        /// One byte at offset 4, padded to an 8-byte block.
        /// </summary>
        public byte newVal;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_LgcPutCBitParams
    {
        public int hr;
    }

    /// <summary>
    /// PlcGetSBit.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_LgcGetSBitParams
    {
        public int nNo;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_LgcGetSBitParams
    {
        public int hr;
        /// <summary>
        /// One byte at offset 4, as in PlcGetIBit.
        /// </summary>
        public byte Value;
    }

    /// <summary>
    /// PlcPutSBit.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_LgcPutSBitParams
    {
        public int nNo;
        /// <summary>
        /// One byte at offset 4, padded to an 8-byte block.
        /// </summary>
        public byte newVal;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_LgcPutSBitParams
    {
        public int hr;
    }

    /// <summary>
    /// PlcGetABit.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_LgcGetABitParams
    {
        public int nNo;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_LgcGetABitParams
    {
        public int hr;
        /// <summary>
        /// One byte at offset 4, as in PlcGetIBit.
        /// </summary>
        public byte Value;
    }

    /// <summary>
    /// PlcGetRRegister.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_LgcGetRRegisterParams
    {
        public int nNo;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_LgcGetRRegisterParams
    {
        public int hr;
        public int nValue;
    }

    /// <summary>
    /// PlcPutRRegister.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_LgcPutRRegisterParams
    {
        public int nNo;
        public int newVal;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_LgcPutRRegisterParams
    {
        public int hr;
    }

    /// <summary>
    /// PlcGetTimer: the record is embedded by value (TPlcTimer, 12 bytes).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_LgcGetTimerParams
    {
        public int nNo;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_LgcGetTimerParams
    {
        public int hr;
        /// <summary>
        /// TPlcTimer is embedded in place, not by pointer. At 12 bytes its alignment is at most 4,
        /// so it starts at offset 4 and the block is 16 bytes. Any change to TPlcTimer's layout
        /// changes this block and the native one together.
        /// </summary>
        public TPlcTimer Value;
    }

    /// <summary>
    /// PlcGetCounter: the record is embedded by value (TPlcCounter, 12 bytes).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_LgcGetCounterParams
    {
        public int nNo;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_LgcGetCounterParams
    {
        public int hr;
        /// <summary>
        /// TPlcCounter is embedded in place at offset 4. At 12 bytes the block is 16 bytes, and it
        /// follows every change to TPlcCounter's layout.
        /// </summary>
        public TPlcCounter Value;
    }

    /// <summary>
    /// PlcGetCapacity: no input; the capacities are embedded by value (TPlcCapacity).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_LgcGetCapacityParams
    {
        public int hr;
        /// <summary>
        /// The capacities are embedded in place behind hr. This block's size follows TPlcCapacity,
        /// so a field added there must also be added on the native side.
        /// </summary>
        public TPlcCapacity Value;
    }

    #endregion Plc Part

    #region NC Part
    #region Assignment

    /// <summary>
    /// NcPutMainProgramName: the wrapper refuses names longer than SIZE_DEF.STR.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_NcPutMainProgramNameParams
    {
        /// <summary>
        /// 257 = SIZE_DEF.STR (256) + the terminator, 514 bytes in place. A longer name would be
        /// cut to 256 characters by the marshaller, so the length check in the wrapper matters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257 /* SIZE_DEF.STR + 1 */)]
        public string lpszFileName;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcPutMainProgramNameParams
    {
        public int hr;
    }

    /// <summary>
    /// NcGlobalDump and NcGlobalGetValue: the outputs are TOcVariant blocks read by JMarshal.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_NcGlobalDumpParams
    {
        public int nFirst;
        public int nLengthToRead;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_NcGlobalGetValueParams
    {
        public int nNo;
    }

    /// <summary>
    /// NcGlobalPutValue: the input is a raw block written by JMarshal.OCK_TOcVariantToPtr.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcGlobalPutValueParams
    {
        public int hr;
    }

    /// <summary>
    /// NcGlobalGetCapacity: no input.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcGlobalGetCapacityParams
    {
        public int hr;
        public int nValue;
    }

    /// <summary>
    /// NcGetMainProgramName: callers ask for 80 characters (Cnc.cs).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_NcGetMainProgramNameParams
    {
        /// <summary>
        /// This count, terminator included, is what the kernel may write into the Out block's
        /// 80-character buffer. Asking for more than 80 would go past it.
        /// </summary>
        public int nLength;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcGetMainProgramNameParams
    {
        public int hr;
        /// <summary>
        /// 80 characters take 160 bytes at offset 4, so the block is 164 bytes. With the terminator
        /// counted, 79 characters of name fit.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80 /* capacity callers ask for */)]
        public string lpBuffer;
    }

    /// <summary>
    /// NcGetExeMainProgramName and NcGetExeSubProgramName: callers ask for 80 characters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_NcGetExeMainProgramNameParams
    {
        /// <summary>
        /// Keep this at or below the 80 characters of the matching Out buffer.
        /// </summary>
        public int nLength;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcGetExeMainProgramNameParams
    {
        public int hr;
        /// <summary>
        /// 160 bytes at offset 4. Up to 79 characters plus the terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80 /* capacity callers ask for */)]
        public string lpBuffer;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_NcGetExeSubProgramNameParams
    {
        /// <summary>
        /// Keep this at or below the 80 characters of the matching Out buffer.
        /// </summary>
        public int nLength;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcGetExeSubProgramNameParams
    {
        public int hr;
        /// <summary>
        /// 160 bytes at offset 4. Up to 79 characters plus the terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80 /* capacity callers ask for */)]
        public string lpBuffer;
    }

    #endregion Assignment

    #region Cycle, alarms, MDI and blocks

    /// <summary>
    /// NcCycleStart: no input.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcCycleStartParams
    {
        public int hr;
    }

    /// <summary>
    /// NcDumpPendingAlarm and NcDumpAlarmHistory: the output is an alarm array block read by
    /// JMarshal.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_NcDumpPendingAlarmParams
    {
        public int nLengthToRead;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_NcDumpAlarmHistoryParams
    {
        public int nLengthToRead;
    }

    /// <summary>
    /// NcDownloadMDIBlocks: the wrapper refuses text longer than SIZE_DEF.MDIBLOCKS.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_NcDownloadMDIBlocksParams
    {
        /// <summary>
        /// 1025 = SIZE_DEF.MDIBLOCKS (1024) + the terminator, 2050 bytes in place. The marshaller
        /// would cut a longer string to 1024 characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1025 /* SIZE_DEF.MDIBLOCKS + 1 */)]
        public string lpszBlocks;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcDownloadMDIBlocksParams
    {
        public int hr;
    }

    /// <summary>
    /// NcGetMDIBlocks: callers ask for 1024 characters (Cnc.cs).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_NcGetMDIBlocksParams
    {
        /// <summary>
        /// Keep this at or below the 1024 characters of the Out buffer.
        /// </summary>
        public int nLength;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcGetMDIBlocksParams
    {
        public int hr;
        /// <summary>
        /// 1024 characters, terminator included, so 1023 characters come back. This is one less
        /// than NcDownloadMDIBlocks can send in its 1025-character buffer.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024 /* capacity callers ask for */)]
        public string lpBuffer;
    }

    /// <summary>
    /// NcCoordVarDump: the output is a TOcVariant array block read by JMarshal.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_NcCoordVarDumpParams
    {
        /// <summary>
        /// CoordID comes first, ahead of the range, so the range fields sit at offsets 4 and 8.
        /// </summary>
        public int CoordID;
        public int nFirst;
        public int nLengthToRead;
    }

    /// <summary>
    /// NcExecuteBlocks: the wrapper refuses text longer than SIZE_DEF.ExeBlocks.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_NcExecuteBlocksParams
    {
        /// <summary>
        /// 257 = SIZE_DEF.ExeBlocks (256) + the terminator. This is far smaller than the MDI
        /// download buffer, so text that fits there may not fit here.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257 /* SIZE_DEF.ExeBlocks + 1 */)]
        public string lpszBlocks;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcExecuteBlocksParams
    {
        public int hr;
    }

    #endregion Cycle, alarms, MDI and blocks

    #region Workpiece, coordinate variables, registry and tool compensation

    /// <summary>
    /// NcPutWorkpieceZero and NcPutExternWorkpieceZero: the inputs are raw blocks written by
    /// JMarshal.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcPutWorkpieceZeroParams
    {
        public int hr;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcPutExternWorkpieceZeroParams
    {
        public int hr;
    }

    /// <summary>
    /// NcGetWorkpieceZero: the output is a raw block read by JMarshal.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_NcGetWorkpieceZeroParams
    {
        public int nFirst;
        public int nLengthToRead;
    }

    /// <summary>
    /// NcGetWorkpieceTableSize: no input.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcGetWorkpieceTableSizeParams
    {
        public int hr;
        public int nValue;
    }

    /// <summary>
    /// NcCoordVarGetValue: the output is a TOcVariant block read by JMarshal.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_NcCoordVarGetValueParams
    {
        /// <summary>
        /// CoordID comes first, so nNo sits at offset 4.
        /// </summary>
        public int CoordID;
        public int nNo;
    }

    /// <summary>
    /// NcCoordVarPutValue: the input is a raw block written by JMarshal.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcCoordVarPutValueParams
    {
        public int hr;
    }

    /// <summary>
    /// CncRegistryPutValue.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_RegistryPutValueParams
    {
        public int nNo;
        public int newVal;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_RegistryPutValueParams
    {
        public int hr;
    }

    /// <summary>
    /// CncRegistryGetValue.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_RegistryGetValueParams
    {
        public int nNo;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_RegistryGetValueParams
    {
        public int hr;
        public int nValue;
    }

    /// <summary>
    /// NcGetToolCompensation and NcPutToolCompensation: the array blocks are handled by JMarshal.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_NcGetToolCompensationParams
    {
        public int nFirst;
        public int nLengthToRead;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcPutToolCompensationParams
    {
        public int hr;
    }

    #endregion Workpiece, coordinate variables, registry and tool compensation

    #region Macro, relative position, feedhold and reset

    /// <summary>
    /// ParseMacro: the wrapper refuses text longer than SIZE_DEF.ParseBuffer; callers ask for 20480
    /// characters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_ParseMacroParams
    {
        /// <summary>
        /// ByValTStr copies the text into the block itself, 2 bytes per character under
        /// CharSet.Unicode. The marshaller cuts a longer string to 20480 characters, which is why
        /// the wrapper checks the length before it gets here.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20481 /* SIZE_DEF.ParseBuffer + 1 */)]
        public string lpszVal;
        /// <summary>
        /// The 20481-character buffer takes 40962 bytes. To keep this int 4-byte aligned, the
        /// layout adds 2 bytes of padding, so nLength sits at offset 40964, NShift at 40968, and
        /// the block is 40972 bytes.
        /// </summary>
        public int nLength;
        public int NShift;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_ParseMacroParams
    {
        public int hr;
        /// <summary>
        /// The buffer takes 40960 bytes at offset 4, behind hr. The size counts the terminator, so
        /// 20479 characters of text fit. With an in-place string the struct is not blittable, so
        /// each by-ref call copies the whole block in and back out.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20480 /* capacity callers ask for */)]
        public string lpBuffer;
    }

    /// <summary>
    /// NcPutRelativePosition: the input is a raw block written by JMarshal.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcPutRelativePositionParams
    {
        public int hr;
    }

    /// <summary>
    /// NcFeedhold and NcReset: no input.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcFeedholdParams
    {
        public int hr;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcResetParams
    {
        public int hr;
    }

    #endregion Macro, relative position, feedhold and reset

    #region Import and export

    /// <summary>
    /// ParamImport, ParamExport, RegistryImport and RegistryExport: the wrappers refuse names
    /// longer than SIZE_DEF.STR.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_ParamImportParams
    {
        /// <summary>
        /// 256 characters plus terminator, 514 bytes in place. The import and export blocks share
        /// this size.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257 /* SIZE_DEF.STR + 1 */)]
        public string lpszFilename;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_ParamImportParams
    {
        public int hr;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_ParamExportParams
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257 /* SIZE_DEF.STR + 1 */)]
        public string lpszFilename;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_ParamExportParams
    {
        public int hr;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_RegistryImportParams
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257 /* SIZE_DEF.STR + 1 */)]
        public string lpszFilename;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_RegistryImportParams
    {
        public int hr;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_RegistryExportParams
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257 /* SIZE_DEF.STR + 1 */)]
        public string lpszFilename;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_RegistryExportParams
    {
        public int hr;
    }

    #endregion Import and export

    #region Pending alarms, hint, history, key and main program

    /// <summary>
    /// NcGetPendingAlarmSize, NcClearHint and NcClearHistory: no input.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcGetPendingAlarmSizeParams
    {
        public int hr;
        public int nValue;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcClearHintParams
    {
        public int hr;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcClearHistoryParams
    {
        public int hr;
    }

    /// <summary>
    /// NcSetCryptologyKey: the wrapper refuses keys longer than SIZE_DEF.STR.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_NcSetCryptologyKeyParams
    {
        /// <summary>
        /// 256 characters plus terminator. The marshaller would silently cut a longer key, hence
        /// the check in the wrapper.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257 /* SIZE_DEF.STR + 1 */)]
        public string lpszKeyValue;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcSetCryptologyKeyParams
    {
        public int hr;
    }

    /// <summary>
    /// NcAssignMainProgram: the local wrapper refuses names longer than SIZE_DEF.STR.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_NcAssignMainProgramParams
    {
        /// <summary>
        /// 256 characters plus terminator, stored ahead of the two ints.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257 /* SIZE_DEF.STR + 1 */)]
        public string lpszProgramName;
        /// <summary>
        /// The 257-character name takes 514 bytes. Two bytes of padding then align the ints:
        /// nSequenceNumber is at offset 516, nLineNumber at 520, and the block is 524 bytes.
        /// </summary>
        public int nSequenceNumber;
        public int nLineNumber;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcAssignMainProgramParams
    {
        public int hr;
    }

    #endregion Pending alarms, hint, history, key and main program

    #region Precision and version

    /// <summary>
    /// NcPutPrecisionParameter: the input is a raw block written by
    /// JMarshal.OCK_PrecisionRecordToPtr.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcPutPrecisionParameter
    {
        public int hr;
    }

    /// <summary>
    /// NcGetPrecisionParameter: the output is a raw block read by
    /// JMarshal.PtrToOCK_PrecisionRecord.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_NcGetPrecisionParameter
    {
        public int nNo;
    }

    /// <summary>
    /// NcGetVersionInfo: the output is a raw block read by JMarshal.PtrToOCK_CncVersion.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_NcGetVersionInfo
    {
        public int nLengthToRead;
    }

    #endregion Precision and version

    #region UT

    /// <summary>
    /// UT_getStatus, UT_getTimeStart, UT_getTimeSet and UT_getTimeRemain: no input.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_UT_getStatusParams
    {
        public int hr;
        public int nValue;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_UT_getTimeStartParams
    {
        public int hr;
        public int nValue;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_UT_getTimeSetParams
    {
        public int hr;
        public int nValue;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_UT_getTimeRemainParams
    {
        public int hr;
        public int nValue;
    }

    /// <summary>
    /// UT_getPassSeed: callers ask for CKrnlAPI.OC_STRING_20 characters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_UT_getPassSeedParams
    {
        /// <summary>
        /// Keep this at or below CKrnlAPI.OC_STRING_20, the size of the Out buffer.
        /// </summary>
        public int nLength;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_UT_getPassSeedParams
    {
        public int hr;
        /// <summary>
        /// 20 characters take 40 bytes at offset 4. With the terminator counted, 19 characters of
        /// seed fit.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20 /* CKrnlAPI.OC_STRING_20 */)]
        public string lpPassSeed;
    }

    /// <summary>
    /// UT_putUserID, UT_putPassKey and UT_putInnerKey: the wrappers refuse text longer than
    /// SIZE_DEF.STR.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_UT_putUserIDParams
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257 /* SIZE_DEF.STR + 1 */)]
        public string lpUserID;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_UT_putUserIDParams
    {
        public int hr;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_UT_putPassKeyParams
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257 /* SIZE_DEF.STR + 1 */)]
        public string lpPassKey;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_UT_putPassKeyParams
    {
        public int hr;
        /// <summary>
        /// Unlike UT_putUserID and UT_putInnerKey, this block returns nValue after hr, so it is 8
        /// bytes rather than 4.
        /// </summary>
        public int nValue;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_UT_putInnerKeyParams
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257 /* SIZE_DEF.STR + 1 */)]
        public string lpInnerKey;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_UT_putInnerKeyParams
    {
        public int hr;
    }

    /// <summary>
    /// UT_getFactoryID: callers ask for CKrnlAPI.OC_STRING_20 characters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_UT_getFactoryIDParams
    {
        /// <summary>
        /// Keep this at or below the 20 characters of the Out buffer.
        /// </summary>
        public int nLength;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_UT_getFactoryIDParams
    {
        public int hr;
        /// <summary>
        /// 40 bytes at offset 4. Up to 19 characters plus the terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20 /* CKrnlAPI.OC_STRING_20 */)]
        public string lpFactoryID;
    }

    /// <summary>
    /// UT_putFactoryID: the wrapper refuses text longer than SIZE_DEF.STR.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_UT_putFactoryIDParams
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257 /* SIZE_DEF.STR + 1 */)]
        public string lpFactoryID;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_UT_putFactoryIDParams
    {
        public int hr;
    }

    #endregion UT

    #region HW

    /// <summary>
    /// HW_GetPlatformName: callers ask for CKrnlAPI.OC_STRING_80 characters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_HW_GetPlatformNameParams
    {
        /// <summary>
        /// The count passed here should not exceed CKrnlAPI.OC_STRING_80, the size of the buffer
        /// the kernel fills in the Out block.
        /// </summary>
        public int nLength;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_HW_GetPlatformNameParams
    {
        public int hr;
        /// <summary>
        /// The size comes straight from CKrnlAPI.OC_STRING_80. Changing that constant resizes this
        /// block by 2 bytes per character, and the native header must follow.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CKrnlAPI.OC_STRING_80)]
        public string lpBuffer;
    }

    /// <summary>
    /// HW_GetCPUTemperature, HW_GetSystemTemperature and the backlight switches: no input.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_HW_GetCPUTemperatureParams
    {
        public int hr;
        public int nValue;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_HW_GetSystemTemperatureParams
    {
        public int hr;
        public int nValue;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_HW_OnPanelBacklightParams
    {
        public int hr;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_HW_OffPanelBacklightParams
    {
        public int hr;
    }

    #endregion HW

    #region SWOP

    /// <summary>
    /// SWOP_getStatus and SWOP_getTimeRemain: no input.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_SWOP_getStatusParams
    {
        public int hr;
        public int nValue;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_SWOP_getTimeRemainParams
    {
        public int hr;
        public int nValue;
    }

    /// <summary>
    /// SWOP_getPassSeed, SWOP_getModel and SWOP_getSerialNo: callers ask for 20 characters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_SWOP_getPassSeedParams
    {
        /// <summary>
        /// Keep this at or below the 20 characters of the Out buffer.
        /// </summary>
        public int nLength;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_SWOP_getPassSeedParams
    {
        public int hr;
        /// <summary>
        /// 40 bytes at offset 4. Up to 19 characters plus the terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20 /* CKrnlAPI.OC_STRING_20 */)]
        public string lpPassSeed;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_SWOP_getModelParams
    {
        /// <summary>
        /// Keep this at or below the 20 characters of the Out buffer.
        /// </summary>
        public int nLength;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_SWOP_getModelParams
    {
        public int hr;
        /// <summary>
        /// 40 bytes at offset 4. Up to 19 characters plus the terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20 /* CKrnlAPI.OC_STRING_20 */)]
        public string lpModel;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_SWOP_getSerialNoParams
    {
        /// <summary>
        /// Keep this at or below the 20 characters of the Out buffer.
        /// </summary>
        public int nLength;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_SWOP_getSerialNoParams
    {
        public int hr;
        /// <summary>
        /// 40 bytes at offset 4. Up to 19 characters plus the terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20 /* CKrnlAPI.OC_STRING_20 */)]
        public string lpSerialNo;
    }

    /// <summary>
    /// SWOP_putPassKey: the wrapper refuses keys longer than SIZE_DEF.STR.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_SWOP_putPassKeyParams
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257 /* SIZE_DEF.STR + 1 */)]
        public string lpPassKey;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_SWOP_putPassKeyParams
    {
        public int hr;
        /// <summary>
        /// Returns nValue after hr, as UT_putPassKey does.
        /// </summary>
        public int nValue;
    }

    /// <summary>
    /// SWOP_isOptionEnabled and SWOP_isFunctionEnabled: the flag comes back as an int.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_SWOP_isOptionEnabledParams
    {
        public int nOptionID;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_SWOP_isOptionEnabledParams
    {
        public int hr;
        /// <summary>
        /// Declared int rather than bool. Both marshal as 4 bytes, but the int keeps the raw value
        /// the kernel wrote.
        /// </summary>
        public int bIsEnabled;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_SWOP_isFunctionEnabledParams
    {
        public int nFunctionID;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_SWOP_isFunctionEnabledParams
    {
        public int hr;
        /// <summary>
        /// Same 4-byte int as SWOP_isOptionEnabled.
        /// </summary>
        public int bIsEnabled;
    }

    /// <summary>
    /// SWOP_getEnabledAxes: no input.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_SWOP_getEnabledAxesParams
    {
        public int hr;
        public int EnabledAxes;
    }

    /// <summary>
    /// SWOP_getMachine: callers ask for 20 characters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_SWOP_getMachineParams
    {
        /// <summary>
        /// Keep this at or below the 20 characters of the Out buffer.
        /// </summary>
        public int nLength;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_SWOP_getMachineParams
    {
        public int hr;
        /// <summary>
        /// 40 bytes at offset 4. Up to 19 characters plus the terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20 /* CKrnlAPI.OC_STRING_20 */)]
        public string lpMachine;
    }

    #endregion SWOP

    #region Sub program, sequence, position and quick parameters

    /// <summary>
    /// NcGetExeSubProgramNameEx: callers ask for 80 characters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_NcGetExeSubProgramNameParamsEx
    {
        public int nCoordId;
        /// <summary>
        /// Keep this at or below the 80 characters of the matching Out buffer. nCoordId comes
        /// first, so the count sits at offset 4.
        /// </summary>
        public int nLength;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcGetExeSubProgramNameParamsEx
    {
        public int hr;
        /// <summary>
        /// 160 bytes at offset 4. Up to 79 characters plus the terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80 /* capacity callers ask for */)]
        public string lpBuffer;
    }

    /// <summary>
    /// RegistryGetVersion: no input.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_RegistryGetVersionParams
    {
        public int hr;
        public int nValue;
    }

    /// <summary>
    /// NcPutStartSequenceNo.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_NcPutStartSequenceNoParams
    {
        /// <summary>
        /// CoordID comes first, so the sequence and line numbers sit at offsets 4 and 8, not 0 and
        /// 4 as in NcAssignMainProgram's ints.
        /// </summary>
        public int CoordID;
        public int nSequenceNumber;
        public int nLineNumber;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcPutStartSequenceNoParams
    {
        public int hr;
    }

    /// <summary>
    /// NcSetMachinePosition: the position is 64-bit.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_NcSetMachinePositionParams
    {
        public int nAxisID;
        /// <summary>
        /// Sequential layout aligns this 64-bit field to 8 bytes, so 4 bytes of padding follow
        /// nAxisID. nPosition therefore sits at offset 8 and the block is 16 bytes, not 12. The
        /// native block must use the same packing, or the kernel reads the position from the
        /// padding.
        /// </summary>
        public long nPosition;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcSetMachinePositionParams
    {
        public int hr;
    }

    /// <summary>
    /// NcGetQuickParamSetting: the output is a raw block read by JMarshal.PtrToOCK_PrecisionRecord.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_NcGetQuickParamSetting
    {
        public int nLv9Param;
    }

    /// <summary>
    /// NcPutQuickParamSetting: the input is a raw block written by
    /// JMarshal.OCK_PrecisionRecordToPtr.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcPutQuickParamSetting
    {
        public int hr;
    }

    /// <summary>
    /// NcRestoreQuickParamDefault: no input.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcRestoreQuickParamDefault
    {
        public int hr;
    }

    /// <summary>
    /// NcGetQuickParamLv.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_NcGetQuickParamLv
    {
        public int nSmoothLv;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcGetQuickParamLv
    {
        public int hr;
        public int nValue;
    }

    /// <summary>
    /// NcPutQuickParamLv.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_NcPutQuickParamLv
    {
        public int nSmoothLv;
        public int nValue;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcPutQuickParamLv
    {
        public int hr;
    }

    /// <summary>
    /// NcRestorePrecisionParamDefault: no input.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcRestorePrecisionParamDefault
    {
        public int hr;
    }

    /// <summary>
    /// NcSetCheckRegister: the input is an int array block written by JMarshal.OCK_IntArrayInToPtr.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcSetCheckRegister
    {
        public int hr;
    }

    /// <summary>
    /// NcCheckRegisterMaxCount: no input.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcCheckRegisterMaxCount
    {
        public int hr;
        public int nMaxCount;
    }

    #endregion Sub program, sequence, position and quick parameters

    #region DES key, mode group, OS and files

    /// <summary>
    /// NcGetDesKey: callers ask for SIZE_DEF.DESKey (10) characters, plus room for the terminator.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_GetDesKey
    {
        /// <summary>
        /// Asks for the 10 key characters. The Out buffer holds 11, so the terminator still fits.
        /// </summary>
        public int nCount;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_GetDesKey
    {
        public int hr;
        /// <summary>
        /// 11 characters take 22 bytes at offset 4, and the block pads to 28 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11 /* SIZE_DEF.DESKey + 1 */)]
        public string lpKey;
    }

    /// <summary>
    /// NcGetModeGroupCoordNumber.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_NcGetModeGroupCoordNum
    {
        public int nID;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcGetModeGroupCoordNum
    {
        public int hr;
        public int nNumber;
    }

    /// <summary>
    /// NcGetOSInfo: callers ask for 80 characters of name (Cnc.cs).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_NcGetOSInfo
    {
        /// <summary>
        /// Keep this at or below the 80 characters of lpName in the Out block.
        /// </summary>
        public int nNameLength;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcGetOSInfo
    {
        public int hr;
        public int dwMajorVersion;
        public int dwMinorVersion;
        /// <summary>
        /// lpName starts at offset 12, behind hr and the two version ints, and takes 160 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80 /* capacity callers ask for */)]
        public string lpName;
    }

    /// <summary>
    /// NcGetDirs and NcGetDirFiles: the wrappers refuse text longer than SIZE_DEF.STRING; callers
    /// ask for 256 characters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_NcGetDirs
    {
        public int nParameter;
        public int nLength;
        /// <summary>
        /// The two ints occupy offsets 0 and 4, so lpszName starts at offset 8 and takes 2050
        /// bytes. The block pads to 2060.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1025 /* SIZE_DEF.STRING + 1 */)]
        public string lpszName;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcGetDirs
    {
        public int hr;
        /// <summary>
        /// Up to 1024 characters can be sent in the request, but only 256 characters, terminator
        /// included, come back here.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256 /* capacity callers ask for */)]
        public string lpBuffer;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_NcGetDirFiles
    {
        public int nLength;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1025 /* SIZE_DEF.STRING + 1 */)]
        public string lpDir;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcGetDirFiles
    {
        public int hr;
        /// <summary>
        /// Same 256-character limit as NcGetDirs, terminator included, although the directory sent
        /// in may be 1024 characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256 /* capacity callers ask for */)]
        public string lpBuffer;
    }

    /// <summary>
    /// NcGetDirFilesInfo: the output is a raw block read by
    /// JMarshal.PtrToOut_OCK_NcGetDirFilesInfo.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_NcGetDirFilesInfo
    {
        public int nLength;
        /// <summary>
        /// lpDir starts at offset 4 behind nLength and takes 2050 bytes. The block pads to 2056.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1025 /* SIZE_DEF.STRING + 1 */)]
        public string lpDir;
    }

    /// <summary>
    /// NcGetFreeSpace: no input; the free space is 64-bit.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcGetFreeSpace
    {
        public int hr;
        /// <summary>
        /// As in NcSetMachinePosition, this 64-bit field is aligned to offset 8, with 4 bytes of
        /// padding behind hr, so the block is 16 bytes. A native struct packed to 4 would put the
        /// value at offset 4 and disagree.
        /// </summary>
        public long FreeBytesAvailable;
    }

    #endregion DES key, mode group, OS and files

    #region Axis load and servo data

    /// <summary>
    /// NcGetAxisLoad.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_NcGetAxisLoad
    {
        public int nAxisID;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_NcGetAxisLoad
    {
        public int hr;
        public int nValue;
    }

    /// <summary>
    /// ServoReadData.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_ServoReadDataParams
    {
        public int nAxisId;
        public int nIndex;
        public int nSubIndex;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_ServoReadDataParams
    {
        public int hr;
        public int nValue;
        /// <summary>
        /// nStatus is a separate result from hr, so both need checking.
        /// </summary>
        public int nStatus;
    }

    /// <summary>
    /// ServoWriteData.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_ServoWriteDataParams
    {
        public int nAxisId;
        public int nIndex;
        public int nSubIndex;
        /// <summary>
        /// The value is written last, after the three address fields. The block is 16 bytes.
        /// </summary>
        public int nValue;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_ServoWriteDataParams
    {
        public int hr;
        /// <summary>
        /// nStatus is a separate result from hr, as in ServoReadData.
        /// </summary>
        public int nStatus;
    }

    #endregion Axis load and servo data

    #region DataQuery

    /// <summary>
    /// DQ_Init: the input is a raw block written by JMarshal.In_OCK_DQ_InitToPtr.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_DQ_InitParams
    {
        public int hr;
    }

    /// <summary>
    /// DQ_IsBusy, DQ_GetProgressPercentage, DQ_GetTimeBase, DQ_Start and DQ_Abort: no input.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_DQ_IsBusyParams
    {
        public int hr;
        public int bIsBusy;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_DQ_GetProgressPercentageParams
    {
        public int hr;
        public int nPercentage;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_DQ_GetTimeBaseParams
    {
        public int hr;
        public int nTimebase;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_DQ_StartParams
    {
        public int hr;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_DQ_AbortParams
    {
        public int hr;
    }

    /// <summary>
    /// DQ_GetData and DQ_GetDataDouble: the outputs are array blocks read by JMarshal.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_DQ_GetDataParams
    {
        public int nLengthToRead;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_DQ_GetDataDoubleParams
    {
        public int nLengthToRead;
    }

    #endregion DataQuery

    #region XMLDB

    /// <summary>
    /// XMLDB_SetDatabaseLocation and XMLDB_SetSchemaLocation: the wrappers refuse paths longer than
    /// SIZE_DEF.STR.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_XMLDB_SetDatabaseLocationParams
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257 /* SIZE_DEF.STR + 1 */)]
        public string lpszLocation;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_XMLDB_SetDatabaseLocationParams
    {
        public int hr;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_XMLDB_SetSchemaLocationParams
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257 /* SIZE_DEF.STR + 1 */)]
        public string lpszLocation;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_XMLDB_SetSchemaLocationParams
    {
        public int hr;
    }

    /// <summary>
    /// XMLDB_SaveCycleData: both names are limited to SIZE_DEF.STR.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_XMLDB_SaveCycleDataParams
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257 /* SIZE_DEF.STR + 1 */)]
        public string lpszTableName;
        /// <summary>
        /// Both names are stored in place. Characters need only 2-byte alignment, so the cycle name
        /// starts right after the table name at offset 514, and the block is 1028 bytes. Swapping
        /// the two fields swaps which name the kernel takes as the table.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257 /* SIZE_DEF.STR + 1 */)]
        public string lpszCycleName;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_XMLDB_SaveCycleDataParams
    {
        public int hr;
    }

    /// <summary>
    /// XMLDB_LoadCycleData: callers ask for 128 characters (JaltaTix.cs).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_XMLDB_LoadCycleDataParams
    {
        /// <summary>
        /// Keep nLength at or below the 128 characters of the Out buffer.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257 /* SIZE_DEF.STR + 1 */)]
        public string lpszTableName;
        /// <summary>
        /// After the 514-byte table name, 2 bytes of padding put nLength at offset 516. The block
        /// is 520 bytes.
        /// </summary>
        public int nLength;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_XMLDB_LoadCycleDataParams
    {
        public int hr;
        /// <summary>
        /// 128 characters take 256 bytes at offset 4. With the terminator counted, 127 characters
        /// come back.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128 /* capacity callers ask for */)]
        public string lpBuffer;
    }

    /// <summary>
    /// XMLDB_NewCycleData and XMLDB_DeleteTable: the wrappers refuse names longer than
    /// SIZE_DEF.STR.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_XMLDB_NewCycleDataParams
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257 /* SIZE_DEF.STR + 1 */)]
        public string lpszCycleName;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_XMLDB_NewCycleDataParams
    {
        public int hr;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_XMLDB_DeleteTableParams
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257 /* SIZE_DEF.STR + 1 */)]
        public string lpszTableName;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_XMLDB_DeleteTableParams
    {
        public int hr;
    }

    /// <summary>
    /// XMLDB_GetTableList: the output is a character array block read by
    /// JMarshal.PtrToOCK_CharArray.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_XMLDB_GetTableListParams
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257 /* SIZE_DEF.STR + 1 */)]
        public string lpszTableDir;
        /// <summary>
        /// After the 514-byte directory, 2 bytes of padding put nLength at offset 516.
        /// </summary>
        public int nLength;
    }

    /// <summary>
    /// XMLDB_GetXLDevice: callers ask for 128 * 128 characters (SIZE_DEF.XMLDB_XLDevice).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_XMLDB_GetXLDeviceParams
    {
        public int nNo;
        public int nLength;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_XMLDB_GetXLDeviceParams
    {
        public int hr;
        /// <summary>
        /// 16384 = 128 * 128 characters, or 32768 bytes behind hr, so the block is 32772 bytes.
        /// With the terminator counted, 16383 characters come back.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16384 /* SIZE_DEF.XMLDB_XLDevice */)]
        public string lpBuffer;
    }

    /// <summary>
    /// XMLDB_PutXLDevice: the wrapper refuses values longer than SIZE_DEF.XMLDB_XLDevice.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_XMLDB_PutXLDeviceParams
    {
        public int nNo;
        /// <summary>
        /// The value follows nNo at offset 4 and takes 32770 bytes. The block pads to 32776. It
        /// carries a full 16384-character value plus terminator, one character more than the Get
        /// block can return.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16385 /* SIZE_DEF.XMLDB_XLDevice + 1 */)]
        public string lpszNewValue;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_XMLDB_PutXLDeviceParams
    {
        public int hr;
    }

    /// <summary>
    /// XMLDB_GetCycleData: callers ask for 128 * 64 characters (SIZE_DEF.CycleDataBuffer).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_XMLDB_GetCycleDataParams
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257 /* SIZE_DEF.STR + 1 */)]
        public string lpszCycleName;
        /// <summary>
        /// After the 514-byte cycle name, 2 bytes of padding put nLength at offset 516.
        /// </summary>
        public int nLength;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_XMLDB_GetCycleDataParams
    {
        public int hr;
        /// <summary>
        /// 8192 = 128 * 64 characters, or 16384 bytes at offset 4. With the terminator counted,
        /// 8191 characters of cycle data fit.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8192 /* SIZE_DEF.CycleDataBuffer */)]
        public string lpBuffer;
    }

    /// <summary>
    /// XMLDB_PutCycleData: the wrapper refuses XML longer than SIZE_DEF.CycleDataBuffer; callers
    /// ask for 128 characters back.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_XMLDB_PutCycleDataParams
    {
        /// <summary>
        /// 8193 characters leave room for a full 8192-character XML text plus its terminator. The
        /// matching Get block holds only 8192 including the terminator, so at most 8191 characters
        /// come back.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8193 /* SIZE_DEF.CycleDataBuffer + 1 */)]
        public string lpszCycleXml;
        /// <summary>
        /// 8193 characters take 16386 bytes, so 2 bytes of padding put nLength at offset 16388.
        /// </summary>
        public int nLength;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_XMLDB_PutCycleDataParams
    {
        public int hr;
        /// <summary>
        /// 128 characters take 256 bytes at offset 4. 127 characters plus the terminator come back.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128 /* SIZE_DEF.XMLDB_PutCycleData */)]
        public string lpBuffer;
    }

    #endregion XMLDB

    #region DNC

    /// <summary>
    /// DNC_GetBufferSize: no input.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_DNC_GetBufferSizeParams
    {
        public int hr;
        public int nBufferSize;
    }

    /// <summary>
    /// DNC_PutBlocks: the wrapper checks the length against DNC_MaxCmdSizeInChar() at run time; the
    /// buffer holds SIZE_DEF.MDIBLOCKS characters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_DNC_PutBlocksParams
    {
        /// <summary>
        /// The buffer is sized for SIZE_DEF.MDIBLOCKS whatever DNC_MaxCmdSizeInChar reports. A
        /// run-time limit above 1024 still cannot pass more than 1024 characters through this
        /// field.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1025 /* SIZE_DEF.MDIBLOCKS + 1 */)]
        public string lpszBlocks;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_DNC_PutBlocksParams
    {
        public int hr;
    }

    /// <summary>
    /// DNC_IsStreamEmpty, DNC_Reset, DNC_IsStreamReady and DNC_MaxCmdSizeInChar: no input.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_DNC_IsStreamEmptyParams
    {
        public int hr;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_DNC_ResetParams
    {
        public int hr;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_DNC_IsStreamReadyParams
    {
        public int hr;
        /// <summary>
        /// A bool field in a struct marshals by default as a 4-byte Win32 BOOL. isReady therefore
        /// takes offsets 4 to 7, and any non-zero value the kernel writes reads as true. Changing
        /// it to byte or adding a MarshalAs would shrink the field and break the match with the
        /// native block.
        /// </summary>
        public bool isReady;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_DNC_MaxCmdSizeInCharParams
    {
        public int hr;
        public int nSize;
    }

    #endregion DNC

    #region OPLog

    /// <summary>
    /// OPLogPost.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_OPLogPostParams
    {
        /// <summary>
        /// Unsigned, so all 32 bits of the log data pass as written.
        /// </summary>
        public uint nLogData;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_OPLogPostParams
    {
        public int hr;
    }

    /// <summary>
    /// OPLogFlush: no input.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_OPLogFlush
    {
        public int hr;
    }

    /// <summary>
    /// OPLogDump: the output is a raw block read by JMarshal.PtrToOut_OCK_OPLogDump.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_OPLogDump
    {
        /// <summary>
        /// Both fields are unsigned, so the full 32-bit pattern passes unchanged.
        /// </summary>
        public uint hDumpHandle;
        public uint nLogDataCount;
        /// <summary>
        /// bStart is one byte at offset 8, behind the two 32-bit fields. The block rounds up to 12
        /// bytes.
        /// </summary>
        public byte bStart;
    }

    #endregion OPLog

    #region Event trigger

    /// <summary>
    /// ETMgr_CreateDevice: no input.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_ETMgr_CreateDeviceParams
    {
        public int hr;
        /// <summary>
        /// This id is the key for every later ETMgr call on the device, until ETMgr_FreeDevice.
        /// </summary>
        public int nLogDeviceId;
    }

    /// <summary>
    /// ETMgr_CreateDeviceEx.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_ETMgr_CreateDeviceExParams
    {
        public int nBufferSize;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_ETMgr_CreateDeviceExParams
    {
        public int hr;
        public int nLogDeviceId;
    }

    /// <summary>
    /// ETMgr_FreeDevice.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_ETMgr_FreeDeviceParams
    {
        /// <summary>
        /// The id returned by ETMgr_CreateDevice or ETMgr_CreateDeviceEx.
        /// </summary>
        public int nLogDeviceId;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_ETMgr_FreeDeviceParams
    {
        public int hr;
        /// <summary>
        /// Marshals as a 4-byte BOOL at offset 4, as in DNC_IsStreamReady. Any non-zero value reads
        /// as true.
        /// </summary>
        public bool isSuccess;
    }

    /// <summary>
    /// ETMgr_RegisterPollingEvent and ETMgr_RegisterEvent: the inputs are raw blocks written by
    /// JMarshal.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_ETMgr_RegisterPollingEventParams
    {
        public int hr;
        /// <summary>
        /// The handle returned here is what ETMgr_UnregisterPollingEvent takes, together with the
        /// same nLogDeviceId.
        /// </summary>
        public uint hEvent;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_ETMgr_RegisterEventParams
    {
        public int hr;
        /// <summary>
        /// The handle returned here is what ETMgr_UnregisterEvent takes.
        /// </summary>
        public uint hEvent;
    }

    /// <summary>
    /// ETMgr_UnregisterPollingEvent and ETMgr_UnregisterEvent.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_ETMgr_UnregisterPollingEventParams
    {
        public int nLogDeviceId;
        /// <summary>
        /// Pass the handle from the matching register call and the device id it was registered on.
        /// </summary>
        public uint hEvent;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_ETMgr_UnregisterPollingEventParams
    {
        public int hr;
        /// <summary>
        /// Same 4-byte BOOL marshalling as ETMgr_FreeDevice. The block is 8 bytes.
        /// </summary>
        public bool isSuccess;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_ETMgr_UnregisterEventParams
    {
        public int nLogDeviceId;
        /// <summary>
        /// Pass the handle from ETMgr_RegisterEvent and the device id it was registered on.
        /// </summary>
        public uint hEvent;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_ETMgr_UnregisterEventParams
    {
        public int hr;
        /// <summary>
        /// Same 4-byte BOOL marshalling as ETMgr_FreeDevice. The block is 8 bytes.
        /// </summary>
        public bool isSuccess;
    }

    /// <summary>
    /// ETMgr_DumpRecords: the output is a raw block read by
    /// JMarshal.PtrToOut_OCK_ETMgr_DumpRecords.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_ETMgr_DumpRecordsParams
    {
        public int nLogDeviceId;
        /// <summary>
        /// Tells the kernel how large a record block to fill. JMarshal reads the block back by the
        /// same layout.
        /// </summary>
        public int nBufferSize;
    }

    /// <summary>
    /// ETMgr_isAlive.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct In_OCK_ETMgr_isAliveParams
    {
        public int nLogDeviceId;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_ETMgr_isAliveParams
    {
        public int hr;
    }

    /// <summary>
    /// ETMgr_RegisterPollingEventEx and ETMgr_RegisterEventEx: the inputs are raw blocks written by
    /// JMarshal.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_ETMgr_RegisterPollingEventEx
    {
        public int hr;
        public uint hEvent;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Out_OCK_ETMgr_RegisterEventEx
    {
        public int hr;
        public uint hEvent;
    }

    #endregion Event trigger

    #endregion NC Part
}
