/*
 * Collects fixed numbers for calling the CNC interface. SIZE_DEF holds buffer and array sizes, and
 * OCK_CODE holds one integer function code per operation. The private CODE helper builds each code
 * once, when the type initializes: it puts an interface group from the private EOCK_API enum above
 * bit 9 and the function number in the low ten bits. Callers see only the resulting ints, so the
 * group is code >> 10 and the function is code & 1023. Both classes are static and have no access
 * modifier, so they are internal to this assembly.
 */
using System;

namespace Calleno.OpenCNC
{
    /// <summary>
    /// 定義所需 輸入、輸出緩衝區 等的大小
    /// 本常數定義 對於所有介面的設計者均有效，不過 與介面維護者無關
    /// </summary>
    static class SIZE_DEF
    {
        /// <summary>
        /// These sizes are static readonly, not const. They are read from the type at run time, so
        /// they cannot appear in case labels, attribute arguments or default parameter values. A
        /// changed value reaches callers in other assemblies without recompiling them. STR is the
        /// small string size, 256.
        /// </summary>
        public static readonly int STR = 256;
        /// <summary>
        /// The larger string size, 1024, is four times STR.
        /// </summary>
        public static readonly int STRING = 1024;
        /// <summary>
        /// Pass seed size of 20; by name it pairs with the UT_getPassSeed and SWOP_getPassSeed
        /// codes in OCK_CODE.
        /// </summary>
        public static readonly int PassSeed = 20;
        /// <summary>
        /// Platform name size of 80; by name it pairs with HW_GetPlatformName.
        /// </summary>
        public static readonly int PlatForm = 80;
        /// <summary>
        /// Written as a product: 1024 * 20 = 20480, twenty times STRING.
        /// </summary>
        public static readonly int ParseBuffer = 1024 * 20;
        /// <summary>
        /// Cycle data buffer size of 8192, half of XMLDB_XLDevice.
        /// </summary>
        public static readonly int CycleDataBuffer = 8192;

        // for DNC options
        public static readonly int MDIBLOCKS = 1024;
        /// <summary>
        /// ExeBlocks is 256, a quarter of the 1024 in MDIBLOCKS.
        /// </summary>
        public static readonly int ExeBlocks = 256;

        // 為了同時符合 XMLDB_GetTableList & XMLDB_GetXLDevice..
        // 所以只能將大小定義為：128 * 1024 + 3414 * 4 = 130172
        public static readonly int XMLDB_TableList = 128 * 1024 + 3414 * 4;
        /// <summary>
        /// Size for XMLDB_GetXLDevice results, 16384, twice CycleDataBuffer.
        /// </summary>
        public static readonly int XMLDB_XLDevice = 16384;
        /// <summary>
        /// A size of 128. OCK_CODE has a field with the same name that holds the function code, so
        /// the class prefix decides which one a caller gets.
        /// </summary>
        public static readonly int XMLDB_PutCycleData = 128;

        // for DES 
        public static readonly int DESKey = 10;
    }

    /// <summary>
    /// 本檔案用來對應到 統一的 FOCAS Code
    /// </summary>
    static class OCK_CODE
    {
        /// <summary>
        /// The member values become the upper bits of every code. Renumbering a member changes
        /// every code built from it. Two members with the same value would give their groups
        /// identical codes. The enum is nested with no modifier, so it is private to OCK_CODE.
        /// </summary>
        enum EOCK_API
        {
            /// <summary>
            /// CNC = 1 puts its codes at 1 &lt;&lt; 10 = 1024 and up. For example,
            /// CncParamGetCapacity = 1024 | 1 = 1025.
            /// </summary>
            CNC         = 1,
            /// <summary>
            /// SERVO_DATA = 2 starts at 2048, so ServoReadData = 2049.
            /// </summary>
            SERVO_DATA = 2,
            DQ = 3,
            /// <summary>
            /// XMLDB = 4 starts at 4096, so XMLDB_PutCycleData = 4096 | 11 = 4107.
            /// </summary>
            XMLDB = 4,
            /// <summary>
            /// SIMU = 5 would start at 5120; no field in this class is built from it.
            /// </summary>
            SIMU = 5,

            /// <summary>
            /// DNC = 6 gives a base of 6144, so DNC_MaxCmdSizeInChar = 6144 | 6 = 6150.
            /// </summary>
            DNC = 6,
            OPLOG = 7,
            /// <summary>
            /// EVENT_TRIGGER = 8 is the highest group, with base 8192. ETMgr_RegisterEventEx = 8192
            /// | 11 = 8203.
            /// </summary>
            EVENT_TRIGGER = 8
        }

        /// <summary>
        /// Shifts the group left ten bits and ORs in the function number. The groups stay apart
        /// only while Function is in 0..1023. At 1024 or more, its bits land on the group bits:
        /// CODE(CNC, 1024) gives 1024, the same as CODE(CNC, 0). A negative Function sets all upper
        /// bits, so any group with -1 gives -1. CODE does not check for duplicate numbers.
        /// </summary>
        private static int CODE(EOCK_API InterfaceType, int Function)
        {
            // The cast to int is required because C# defines no shift operator on enum types.
            return ((((int)InterfaceType) << 10) | Function);
        }

        // CNC 所屬功能       
        public static readonly int CncParamGetCapacity = CODE(EOCK_API.CNC, 1);
        /// <summary>
        /// All fields here are set by CODE in textual order during type initialization. That order
        /// does not matter, since CODE reads no other field.
        /// </summary>
        public static readonly int CncParamDump = CODE(EOCK_API.CNC, 2);
        public static readonly int CncParamPutValue = CODE(EOCK_API.CNC, 3);
        public static readonly int CncParamGetValue = CODE(EOCK_API.CNC, 4);

        /// <summary>
        /// NC state and debug codes use 5–9; NcStateDump = 1024 | 5 = 1029.
        /// </summary>
        public static readonly int NcStateDump = CODE(EOCK_API.CNC, 5);
        public static readonly int NcDebugDump = CODE(EOCK_API.CNC, 6);
        public static readonly int NcStateGetValue = CODE(EOCK_API.CNC, 7);
        public static readonly int NcStateGetCapacity = CODE(EOCK_API.CNC, 8);
        public static readonly int NcDebugGetCapacity = CODE(EOCK_API.CNC, 9);

        /// <summary>
        /// PLC dump codes 10–17 cover one area each. Single-item get and put codes start at 18.
        /// </summary>
        public static readonly int PlcDumpIBits = CODE(EOCK_API.CNC, 10);
        public static readonly int PlcDumpOBits = CODE(EOCK_API.CNC, 11);
        public static readonly int PlcDumpCBits = CODE(EOCK_API.CNC, 12);
        public static readonly int PlcDumpSBits = CODE(EOCK_API.CNC, 13);
        public static readonly int PlcDumpABits = CODE(EOCK_API.CNC, 14);
        public static readonly int PlcDumpRRegister = CODE(EOCK_API.CNC, 15);
        public static readonly int PlcDumpTimer = CODE(EOCK_API.CNC, 16);
        public static readonly int PlcDumpCounter = CODE(EOCK_API.CNC, 17);
        public static readonly int PlcGetIBit = CODE(EOCK_API.CNC, 18);
        public static readonly int PlcPutIBit = CODE(EOCK_API.CNC, 19);

        public static readonly int PlcGetOBit = CODE(EOCK_API.CNC, 20);
        public static readonly int PlcGetCBit = CODE(EOCK_API.CNC, 21);
        public static readonly int PlcPutCBit = CODE(EOCK_API.CNC, 22);
        public static readonly int PlcGetSBit = CODE(EOCK_API.CNC, 23);
        public static readonly int PlcPutSBit = CODE(EOCK_API.CNC, 24);
        public static readonly int PlcGetABit = CODE(EOCK_API.CNC, 25);
        public static readonly int PlcGetRRegister = CODE(EOCK_API.CNC, 26);
        public static readonly int PlcPutRRegister = CODE(EOCK_API.CNC, 27);
        public static readonly int PlcGetTimer = CODE(EOCK_API.CNC, 28);
        public static readonly int PlcGetCounter = CODE(EOCK_API.CNC, 29);

        /// <summary>
        /// PlcGetCapacity = 1024 | 30 = 1054.
        /// </summary>
        public static readonly int PlcGetCapacity = CODE(EOCK_API.CNC, 30);

        public static readonly int NcPutMainProgramName = CODE(EOCK_API.CNC, 31);

        public static readonly int NcGlobalDump = CODE(EOCK_API.CNC, 32);
        public static readonly int NcGlobalGetValue = CODE(EOCK_API.CNC, 33);
        public static readonly int NcGlobalPutValue = CODE(EOCK_API.CNC, 34);
        public static readonly int NcGlobalGetCapacity = CODE(EOCK_API.CNC, 35);
        public static readonly int NcGetMainProgramName = CODE(EOCK_API.CNC, 36);
        public static readonly int NcGetExeMainProgramName = CODE(EOCK_API.CNC, 37);
        public static readonly int NcGetExeSubProgramName = CODE(EOCK_API.CNC, 38);
        /// <summary>
        /// NcCycleStart = 1024 | 39 = 1063.
        /// </summary>
        public static readonly int NcCycleStart = CODE(EOCK_API.CNC, 39);
        public static readonly int NcDumpPendingAlarm = CODE(EOCK_API.CNC, 40);
        public static readonly int NcDumpAlarmHistory = CODE(EOCK_API.CNC, 41);
        public static readonly int NcDownloadMDIBlocks = CODE(EOCK_API.CNC, 42);
        public static readonly int NcGetMDIBlocks = CODE(EOCK_API.CNC, 43);
        public static readonly int NcCoordVarDump = CODE(EOCK_API.CNC, 44);
        public static readonly int NcExecuteBlocks = CODE(EOCK_API.CNC, 45);
        public static readonly int NcPutPrecisionParameter = CODE(EOCK_API.CNC, 46);
        public static readonly int NcGetPrecisionParameter = CODE(EOCK_API.CNC, 47);
        public static readonly int NcPutWorkpieceZero = CODE(EOCK_API.CNC, 48);
        public static readonly int NcPutExternWorkpieceZero = CODE(EOCK_API.CNC, 49);
        public static readonly int NcGetWorkpieceZero = CODE(EOCK_API.CNC, 50);
        public static readonly int NcGetExternWorkpieceZero = CODE(EOCK_API.CNC, 51);
        public static readonly int NcGetWorkpieceTableSize = CODE(EOCK_API.CNC, 52);
        public static readonly int NcCoordVarGetValue = CODE(EOCK_API.CNC, 53);
        public static readonly int NcCoordVarPutValue = CODE(EOCK_API.CNC, 54);


        /// <summary>
        /// Numbering runs straight from 54 to 55 across the blank lines, so blank lines in this
        /// list do not mean skipped numbers.
        /// </summary>
        public static readonly int CncRegistryPutValue = CODE(EOCK_API.CNC, 55);
        public static readonly int CncRegistryGetValue = CODE(EOCK_API.CNC, 56);
        public static readonly int FramPutValueArray = CODE(EOCK_API.CNC, 57);
        public static readonly int FramGetValueArray = CODE(EOCK_API.CNC, 58);

        /// <summary>
        /// GetCRC32 = 1024 | 59 = 1083.
        /// </summary>
        public static readonly int GetCRC32 = CODE(EOCK_API.CNC, 59);
        public static readonly int IsCRCCorrect = CODE(EOCK_API.CNC, 60);
        public static readonly int CncSaveString = CODE(EOCK_API.CNC, 61);
        public static readonly int CncLoadString = CODE(EOCK_API.CNC, 62);
        public static readonly int NcGetToolCompensation = CODE(EOCK_API.CNC, 63);
        public static readonly int NcPutToolCompensation = CODE(EOCK_API.CNC, 64);
        public static readonly int ParseMacro = CODE(EOCK_API.CNC, 65);
        public static readonly int NcPutRelativePosition = CODE(EOCK_API.CNC, 66);
        public static readonly int NcFeedhold = CODE(EOCK_API.CNC, 67);
        /// <summary>
        /// NcReset = 1024 | 68 = 1092.
        /// </summary>
        public static readonly int NcReset = CODE(EOCK_API.CNC, 68);
        public static readonly int NcShutdown = CODE(EOCK_API.CNC, 69);
        public static readonly int ParamImport = CODE(EOCK_API.CNC, 70);
        public static readonly int ParamExport = CODE(EOCK_API.CNC, 71);
        public static readonly int RegistryImport = CODE(EOCK_API.CNC, 72);
        public static readonly int RegistryExport = CODE(EOCK_API.CNC, 73);
        public static readonly int NcGetPendingAlarmSize = CODE(EOCK_API.CNC, 74);

        // for NcClearHint clean Buffer
        public static readonly int NcClearHint = CODE(EOCK_API.CNC, 75);
        /// <summary>
        /// NcClearHistory takes 76, right after NcClearHint's 75.
        /// </summary>
        public static readonly int NcClearHistory = CODE(EOCK_API.CNC, 76);

        public static readonly int NcSetCryptologyKey = CODE(EOCK_API.CNC, 77);
        public static readonly int NcAssignMainProgram = CODE(EOCK_API.CNC, 78);

        public static readonly int NcGetVersionInfo = CODE(EOCK_API.CNC, 79);

        // for NExT UT
        public static readonly int UT_getStatus = CODE(EOCK_API.CNC, 80);
        /// <summary>
        /// The UT_ codes 80–87 sit together here. UT_getFactoryID and UT_putFactoryID come later at
        /// 100 and 101, so codes with the same prefix are not always next to each other.
        /// </summary>
        public static readonly int UT_getPassSeed = CODE(EOCK_API.CNC, 81);
        public static readonly int UT_getTimeStart = CODE(EOCK_API.CNC, 82);
        public static readonly int UT_getTimeSet = CODE(EOCK_API.CNC, 83);
        public static readonly int UT_getTimeRemain = CODE(EOCK_API.CNC, 84);
        public static readonly int UT_putUserID = CODE(EOCK_API.CNC, 85);
        public static readonly int UT_putPassKey = CODE(EOCK_API.CNC, 86);
        public static readonly int UT_putInnerKey = CODE(EOCK_API.CNC, 87);

        // for NExT HW
        public static readonly int HW_GetPlatformName = CODE(EOCK_API.CNC, 88);
        public static readonly int HW_GetCPUTemperature = CODE(EOCK_API.CNC, 89);
        public static readonly int HW_GetSystemTemperature = CODE(EOCK_API.CNC, 90);
        public static readonly int HW_OnPanelBacklight = CODE(EOCK_API.CNC, 91);
        public static readonly int HW_OffPanelBacklight = CODE(EOCK_API.CNC, 92);

        // for NExT SWOP
        public static readonly int SWOP_getStatus = CODE(EOCK_API.CNC, 93);
        public static readonly int SWOP_getTimeRemain = CODE(EOCK_API.CNC, 94);
        public static readonly int SWOP_getPassSeed = CODE(EOCK_API.CNC, 95);
        public static readonly int SWOP_getModel = CODE(EOCK_API.CNC, 96);
        public static readonly int SWOP_getSerialNo = CODE(EOCK_API.CNC, 97);
        public static readonly int SWOP_putPassKey = CODE(EOCK_API.CNC, 98);
        public static readonly int SWOP_isOptionEnabled = CODE(EOCK_API.CNC, 99);

        /// <summary>
        /// These two UT_ codes sit between SWOP_isOptionEnabled at 99 and SWOP_isFunctionEnabled at
        /// 102.
        /// </summary>
        public static readonly int UT_getFactoryID = CODE(EOCK_API.CNC, 100);
        public static readonly int UT_putFactoryID = CODE(EOCK_API.CNC, 101);
        public static readonly int SWOP_isFunctionEnabled = CODE(EOCK_API.CNC, 102);

        public static readonly int SWOP_getEnabledAxes = CODE(EOCK_API.CNC, 103);
        public static readonly int SWOP_getMachine = CODE(EOCK_API.CNC, 104);

        public static readonly int RegistryGetVersion = CODE(EOCK_API.CNC, 105);

        public static readonly int NcStartControlSystem = CODE(EOCK_API.CNC, 106);

        public static readonly int NcPutStartSequenceNo = CODE(EOCK_API.CNC, 107);
        //NMA003 - Move Machine Function
        public static readonly int NcPutQuickParamSetting = CODE(EOCK_API.CNC, 108);
        public static readonly int NcGetQuickParamSetting = CODE(EOCK_API.CNC, 109);
        public static readonly int NcRestoreQuickParamDefault = CODE(EOCK_API.CNC, 110);
        //NMA031 - Shift Precision Adjustment
        public static readonly int NcPutQuickParamLv = CODE(EOCK_API.CNC, 111);
        public static readonly int NcGetQuickParamLv = CODE(EOCK_API.CNC, 112);
        public static readonly int NcRestorePrecisionParamDefault = CODE(EOCK_API.CNC, 113);
        //NMA033 - Check Register Setting
        public static readonly int NcSetCheckRegister = CODE(EOCK_API.CNC, 114);
        public static readonly int NcCheckRegisterMaxCount = CODE(EOCK_API.CNC, 115);

        //NMA056 - Display Machining sequence number and file name
        public static readonly int NcGetExeSubProgramNameEx = CODE(EOCK_API.CNC, 116);
        //NMA059 - Move Machine Position Function
        public static readonly int NcSetMachinePosition = CODE(EOCK_API.CNC, 117);
        //NMA067 - Crypt Machine Option
        public static readonly int NcGetDesKey = CODE(EOCK_API.CNC, 118);
        //NMA052 - Clear all Workpiece Coordinate Offset
        public static readonly int NcGetModeGroupCoordNumber = CODE(EOCK_API.CNC, 126);
        //NDF05 OS、档案控制功能
        public static readonly int NcGetOSInfo = CODE(EOCK_API.CNC, 127);
        /// <summary>
        /// NcGetDirs = 1024 | 128 = 1152. No field in this class uses CNC numbers 119–125:
        /// NcGetDesKey at 118 is followed by 126. A new entry must take a number not already used
        /// here.
        /// </summary>
        public static readonly int NcGetDirs = CODE(EOCK_API.CNC, 128);
        public static readonly int NcGetDirFiles = CODE(EOCK_API.CNC, 129);
        public static readonly int NcGetDirFilesInfo = CODE(EOCK_API.CNC, 130);
        /// <summary>
        /// NcGetFreeSpace = 1155. NcGetAxisLoad below, at 132, is the highest CNC function number,
        /// well under the 1023 limit of CODE.
        /// </summary>
        public static readonly int NcGetFreeSpace = CODE(EOCK_API.CNC, 131);

        //SRVC_0020
        public static readonly int NcGetAxisLoad = CODE(EOCK_API.CNC, 132);

        // 伺服玻璃尺數據 所屬功能
        public static readonly int ServoReadData                 = CODE(EOCK_API.SERVO_DATA, 1);
        /// <summary>
        /// ServoWriteData = 2050. Servo numbering starts again at 1 because the group bits already
        /// keep it apart from CNC.
        /// </summary>
        public static readonly int ServoWriteData                 = CODE(EOCK_API.SERVO_DATA, 2);

        // DataQuery 所屬功能
        public static readonly int DQ_Init                       = CODE(EOCK_API.DQ, 1);
        /// <summary>
        /// DQ = 3 gives base 3072, so DQ_IsBusy = 3074.
        /// </summary>
        public static readonly int DQ_IsBusy                     = CODE(EOCK_API.DQ, 2);
        public static readonly int DQ_GetProgressPercentage      = CODE(EOCK_API.DQ, 3);
        public static readonly int DQ_GetTimeBase                = CODE(EOCK_API.DQ, 4);
        public static readonly int DQ_Start                      = CODE(EOCK_API.DQ, 5);
        public static readonly int DQ_Abort                      = CODE(EOCK_API.DQ, 6);
        public static readonly int DQ_GetData                    = CODE(EOCK_API.DQ, 7);
        /// <summary>
        /// DQ_GetDataDouble = 3072 | 8 = 3080, the last DQ code.
        /// </summary>
        public static readonly int DQ_GetDataDouble              = CODE(EOCK_API.DQ, 8);

        // XMLDB function list
        public static readonly int XMLDB_SetDatabaseLocation     = CODE(EOCK_API.XMLDB, 1);
        public static readonly int XMLDB_SetSchemaLocation       = CODE(EOCK_API.XMLDB, 2);
        public static readonly int XMLDB_SaveCycleData           = CODE(EOCK_API.XMLDB, 3);
        public static readonly int XMLDB_LoadCycleData           = CODE(EOCK_API.XMLDB, 4);
        public static readonly int XMLDB_NewCycleData            = CODE(EOCK_API.XMLDB, 5);
        public static readonly int XMLDB_DeleteTable             = CODE(EOCK_API.XMLDB, 6);
        /// <summary>
        /// XMLDB_GetTableList = 4103. By name its result size is SIZE_DEF.XMLDB_TableList.
        /// </summary>
        public static readonly int XMLDB_GetTableList            = CODE(EOCK_API.XMLDB, 7);
        public static readonly int XMLDB_GetXLDevice             = CODE(EOCK_API.XMLDB, 8);
        public static readonly int XMLDB_PutXLDevice             = CODE(EOCK_API.XMLDB, 9);
        public static readonly int XMLDB_GetCycleData            = CODE(EOCK_API.XMLDB, 10);
        public static readonly int XMLDB_PutCycleData            = CODE(EOCK_API.XMLDB, 11);

        // for DNC option
        public static readonly int DNC_GetBufferSize             = CODE(EOCK_API.DNC, 1);
        /// <summary>
        /// DNC_PutBlocks = 6144 | 2 = 6146.
        /// </summary>
        public static readonly int DNC_PutBlocks                 = CODE(EOCK_API.DNC, 2);
        public static readonly int DNC_IsStreamEmpty             = CODE(EOCK_API.DNC, 3);
        public static readonly int DNC_Reset                     = CODE(EOCK_API.DNC, 4);
        public static readonly int DNC_IsStreamReady             = CODE(EOCK_API.DNC, 5);
        public static readonly int DNC_MaxCmdSizeInChar          = CODE(EOCK_API.DNC, 6);

        // for 操作日志
        public static readonly int OPLogPost                     = CODE(EOCK_API.OPLOG, 1);
        /// <summary>
        /// OPLOG = 7 gives base 7168, so OPLogFlush = 7170.
        /// </summary>
        public static readonly int OPLogFlush                    = CODE(EOCK_API.OPLOG, 2);
        public static readonly int OPLogDump                     = CODE(EOCK_API.OPLOG, 3);

        // for PLC事件转发
        public static readonly int ETMgr_CreateDevice            = CODE(EOCK_API.EVENT_TRIGGER, 1);
        /// <summary>
        /// ETMgr_CreateDeviceEx = 8192 | 2 = 8194.
        /// </summary>
        public static readonly int ETMgr_CreateDeviceEx          = CODE(EOCK_API.EVENT_TRIGGER, 2);
        public static readonly int ETMgr_FreeDevice              = CODE(EOCK_API.EVENT_TRIGGER, 3);
        public static readonly int ETMgr_RegisterPollingEvent    = CODE(EOCK_API.EVENT_TRIGGER, 4);
        public static readonly int ETMgr_RegisterEvent           = CODE(EOCK_API.EVENT_TRIGGER, 5);
        public static readonly int ETMgr_UnregisterPollingEvent  = CODE(EOCK_API.EVENT_TRIGGER, 6);
        public static readonly int ETMgr_UnregisterEvent         = CODE(EOCK_API.EVENT_TRIGGER, 7);
        public static readonly int ETMgr_DumpRecords             = CODE(EOCK_API.EVENT_TRIGGER, 8);
        public static readonly int ETMgr_isAlive                 = CODE(EOCK_API.EVENT_TRIGGER, 9);
        /// <summary>
        /// The Ex registration codes are 10 and 11, after ETMgr_isAlive at 9, not next to their
        /// base forms at 4 and 5.
        /// </summary>
        public static readonly int ETMgr_RegisterPollingEventEx  = CODE(EOCK_API.EVENT_TRIGGER, 10);
        public static readonly int ETMgr_RegisterEventEx         = CODE(EOCK_API.EVENT_TRIGGER, 11);
    }
}
