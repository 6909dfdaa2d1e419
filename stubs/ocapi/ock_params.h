/* Mirrors src/KrnlParams.cs for the native stand-in: KrnlAPI codes and parameter blocks. */
#ifndef OCAPI_OCK_PARAMS_H
#define OCAPI_OCK_PARAMS_H

#include <stdint.h>

/*
 * Layout is what Mono marshals on x86_64: sequential, natural alignment. C# int -> int32_t,
 * uint -> uint32_t, long -> int64_t, byte -> uint8_t, bool -> int32_t (4-byte BOOL, nonzero
 * true), string -> uint16_t[N] (UTF-16, N counts the NUL). Every Out block starts with hr, which
 * the wrapper checks besides the return value of KrnlAPI. Codes without an input block pass a
 * dummy int with sizeIn = 0.
 */

/* Kernel codes (src/Constants.cs OCK_CODE): CODE(group, fn) = (group << 10) | fn. */
/* CNC = 1 */
#define OCK_CncParamGetCapacity            1025
#define OCK_CncParamDump                   1026
#define OCK_CncParamPutValue               1027
#define OCK_CncParamGetValue               1028
#define OCK_NcStateDump                    1029
#define OCK_NcDebugDump                    1030
#define OCK_NcStateGetValue                1031
#define OCK_NcStateGetCapacity             1032
#define OCK_NcDebugGetCapacity             1033
#define OCK_PlcDumpIBits                   1034
#define OCK_PlcDumpOBits                   1035
#define OCK_PlcDumpCBits                   1036
#define OCK_PlcDumpSBits                   1037
#define OCK_PlcDumpABits                   1038
#define OCK_PlcDumpRRegister               1039
#define OCK_PlcDumpTimer                   1040
#define OCK_PlcDumpCounter                 1041
#define OCK_PlcGetIBit                     1042
#define OCK_PlcPutIBit                     1043
#define OCK_PlcGetOBit                     1044
#define OCK_PlcGetCBit                     1045
#define OCK_PlcPutCBit                     1046
#define OCK_PlcGetSBit                     1047
#define OCK_PlcPutSBit                     1048
#define OCK_PlcGetABit                     1049
#define OCK_PlcGetRRegister                1050
#define OCK_PlcPutRRegister                1051
#define OCK_PlcGetTimer                    1052
#define OCK_PlcGetCounter                  1053
#define OCK_PlcGetCapacity                 1054
#define OCK_NcPutMainProgramName           1055
#define OCK_NcGlobalDump                   1056
#define OCK_NcGlobalGetValue               1057
#define OCK_NcGlobalPutValue               1058
#define OCK_NcGlobalGetCapacity            1059
#define OCK_NcGetMainProgramName           1060
#define OCK_NcGetExeMainProgramName        1061
#define OCK_NcGetExeSubProgramName         1062
#define OCK_NcCycleStart                   1063
#define OCK_NcDumpPendingAlarm             1064
#define OCK_NcDumpAlarmHistory             1065
#define OCK_NcDownloadMDIBlocks            1066
#define OCK_NcGetMDIBlocks                 1067
#define OCK_NcCoordVarDump                 1068
#define OCK_NcExecuteBlocks                1069
#define OCK_NcPutPrecisionParameter        1070
#define OCK_NcGetPrecisionParameter        1071
#define OCK_NcPutWorkpieceZero             1072
#define OCK_NcPutExternWorkpieceZero       1073
#define OCK_NcGetWorkpieceZero             1074
#define OCK_NcGetExternWorkpieceZero       1075
#define OCK_NcGetWorkpieceTableSize        1076
#define OCK_NcCoordVarGetValue             1077
#define OCK_NcCoordVarPutValue             1078
#define OCK_CncRegistryPutValue            1079
#define OCK_CncRegistryGetValue            1080
#define OCK_FramPutValueArray              1081
#define OCK_FramGetValueArray              1082
#define OCK_GetCRC32                       1083
#define OCK_IsCRCCorrect                   1084
#define OCK_CncSaveString                  1085
#define OCK_CncLoadString                  1086
#define OCK_NcGetToolCompensation          1087
#define OCK_NcPutToolCompensation          1088
#define OCK_ParseMacro                     1089
#define OCK_NcPutRelativePosition          1090
#define OCK_NcFeedhold                     1091
#define OCK_NcReset                        1092
#define OCK_NcShutdown                     1093
#define OCK_ParamImport                    1094
#define OCK_ParamExport                    1095
#define OCK_RegistryImport                 1096
#define OCK_RegistryExport                 1097
#define OCK_NcGetPendingAlarmSize          1098
#define OCK_NcClearHint                    1099
#define OCK_NcClearHistory                 1100
#define OCK_NcSetCryptologyKey             1101
#define OCK_NcAssignMainProgram            1102
#define OCK_NcGetVersionInfo               1103
#define OCK_UT_getStatus                   1104
#define OCK_UT_getPassSeed                 1105
#define OCK_UT_getTimeStart                1106
#define OCK_UT_getTimeSet                  1107
#define OCK_UT_getTimeRemain               1108
#define OCK_UT_putUserID                   1109
#define OCK_UT_putPassKey                  1110
#define OCK_UT_putInnerKey                 1111
#define OCK_HW_GetPlatformName             1112
#define OCK_HW_GetCPUTemperature           1113
#define OCK_HW_GetSystemTemperature        1114
#define OCK_HW_OnPanelBacklight            1115
#define OCK_HW_OffPanelBacklight           1116
#define OCK_SWOP_getStatus                 1117
#define OCK_SWOP_getTimeRemain             1118
#define OCK_SWOP_getPassSeed               1119
#define OCK_SWOP_getModel                  1120
#define OCK_SWOP_getSerialNo               1121
#define OCK_SWOP_putPassKey                1122
#define OCK_SWOP_isOptionEnabled           1123
#define OCK_UT_getFactoryID                1124
#define OCK_UT_putFactoryID                1125
#define OCK_SWOP_isFunctionEnabled         1126
#define OCK_SWOP_getEnabledAxes            1127
#define OCK_SWOP_getMachine                1128
#define OCK_RegistryGetVersion             1129
#define OCK_NcStartControlSystem           1130
#define OCK_NcPutStartSequenceNo           1131
#define OCK_NcPutQuickParamSetting         1132
#define OCK_NcGetQuickParamSetting         1133
#define OCK_NcRestoreQuickParamDefault     1134
#define OCK_NcPutQuickParamLv              1135
#define OCK_NcGetQuickParamLv              1136
#define OCK_NcRestorePrecisionParamDefault 1137
#define OCK_NcSetCheckRegister             1138
#define OCK_NcCheckRegisterMaxCount        1139
#define OCK_NcGetExeSubProgramNameEx       1140
#define OCK_NcSetMachinePosition           1141
#define OCK_NcGetDesKey                    1142
#define OCK_NcGetModeGroupCoordNumber      1150
#define OCK_NcGetOSInfo                    1151
#define OCK_NcGetDirs                      1152
#define OCK_NcGetDirFiles                  1153
#define OCK_NcGetDirFilesInfo              1154
#define OCK_NcGetFreeSpace                 1155
#define OCK_NcGetAxisLoad                  1156

/* SERVO_DATA = 2 */
#define OCK_ServoReadData                  2049
#define OCK_ServoWriteData                 2050

/* DQ = 3 */
#define OCK_DQ_Init                        3073
#define OCK_DQ_IsBusy                      3074
#define OCK_DQ_GetProgressPercentage       3075
#define OCK_DQ_GetTimeBase                 3076
#define OCK_DQ_Start                       3077
#define OCK_DQ_Abort                       3078
#define OCK_DQ_GetData                     3079
#define OCK_DQ_GetDataDouble               3080

/* XMLDB = 4 */
#define OCK_XMLDB_SetDatabaseLocation      4097
#define OCK_XMLDB_SetSchemaLocation        4098
#define OCK_XMLDB_SaveCycleData            4099
#define OCK_XMLDB_LoadCycleData            4100
#define OCK_XMLDB_NewCycleData             4101
#define OCK_XMLDB_DeleteTable              4102
#define OCK_XMLDB_GetTableList             4103
#define OCK_XMLDB_GetXLDevice              4104
#define OCK_XMLDB_PutXLDevice              4105
#define OCK_XMLDB_GetCycleData             4106
#define OCK_XMLDB_PutCycleData             4107

/* DNC = 6 */
#define OCK_DNC_GetBufferSize              6145
#define OCK_DNC_PutBlocks                  6146
#define OCK_DNC_IsStreamEmpty              6147
#define OCK_DNC_Reset                      6148
#define OCK_DNC_IsStreamReady              6149
#define OCK_DNC_MaxCmdSizeInChar           6150

/* OPLOG = 7 */
#define OCK_OPLogPost                      7169
#define OCK_OPLogFlush                     7170
#define OCK_OPLogDump                      7171

/* EVENT_TRIGGER = 8 */
#define OCK_ETMgr_CreateDevice             8193
#define OCK_ETMgr_CreateDeviceEx           8194
#define OCK_ETMgr_FreeDevice               8195
#define OCK_ETMgr_RegisterPollingEvent     8196
#define OCK_ETMgr_RegisterEvent            8197
#define OCK_ETMgr_UnregisterPollingEvent   8198
#define OCK_ETMgr_UnregisterEvent          8199
#define OCK_ETMgr_DumpRecords              8200
#define OCK_ETMgr_isAlive                  8201
#define OCK_ETMgr_RegisterPollingEventEx   8202
#define OCK_ETMgr_RegisterEventEx          8203

/* Records embedded by value; mirror src/Types.cs. */
typedef struct {
    int16_t State;
    int16_t Type;
    int32_t Setting;
    int32_t Elapse;
} TPlcTimer;

typedef struct {
    int16_t State;
    int16_t Type;
    int32_t Setting;
    int32_t Count;
} TPlcCounter;

typedef struct {
    int32_t IBits;
    int32_t OBits;
    int32_t CBits;
    int32_t SBits;
    int32_t ABits;
    int32_t RRegister;
    int32_t Timer;
    int32_t Counter;
} TPlcCapacity;

/* ---- Param ---- */

/* CncParamGetCapacity: no input. */
typedef struct {
    int32_t hr;
    int32_t nValue;
} Out_OCK_ParamGetCapacityParams;

/* CncParamDump: the output is a raw block read by JMarshal.PtrToOut_OCK_ParamDumpParams. */
typedef struct {
    int32_t nLength;
} In_OCK_ParamDumpParams;

/* CncParamPutValue. */
typedef struct {
    int32_t nNo;
    int32_t newVal;
} In_OCK_ParamPutValueParams;

typedef struct {
    int32_t hr;
} Out_OCK_ParamPutValueParams;

/* CncParamGetValue. */
typedef struct {
    int32_t nNo;
} In_OCK_ParamGetValueParams;

typedef struct {
    int32_t hr;
    int32_t nValue;
} Out_OCK_ParamGetValueParams;

/* ---- NC State ---- */

/* NcStateDump and NcDebugDump: the output is an int array block (JMarshal.PtrToOCK_IntArrayOut). */
typedef struct {
    int32_t nFirst;
    int32_t nLengthToRead;
} In_OCK_NcStateDumpParams;

typedef struct {
    int32_t nFirst;
    int32_t nLengthToRead;
} In_OCK_NcDebugDumpParams;

/* NcStateGetValue. */
typedef struct {
    int32_t nNo;
} In_OCK_NcStateGetValueParams;

typedef struct {
    int32_t hr;
    int32_t nValue;
} Out_OCK_NcStateGetValueParams;

/* NcStateGetCapacity and NcDebugGetCapacity: no input. */
typedef struct {
    int32_t hr;
    int32_t nValue;
} Out_OCK_NcStateGetCapacityParams;

typedef struct {
    int32_t hr;
    int32_t nValue;
} Out_OCK_NcDebugGetCapacityParams;

/* ---- Plc Part ---- */

/* PlcDumpIBits, OBits, CBits, SBits and ABits share one input; the output is a byte array block. */
typedef struct {
    int32_t nFirst;
    int32_t nLengthToRead;
} In_OCK_LgcDumpBitsParams;

/* PlcDumpRRegister, PlcDumpTimer and PlcDumpCounter: the outputs are array blocks read by
 * JMarshal. */
typedef struct {
    int32_t nFirst;
    int32_t nLengthToRead;
} In_OCK_LgcDumpRRegisterParams;

typedef struct {
    int32_t nFirst;
    int32_t nLengthToRead;
} In_OCK_LgcDumpTimerParams;

typedef struct {
    int32_t nFirst;
    int32_t nLengthToRead;
} In_OCK_LgcDumpCounterParams;

/* PlcGetIBit. */
typedef struct {
    int32_t nNo;
} In_OCK_LgcGetIBitParams;

typedef struct {
    int32_t hr;
    uint8_t Value;
} Out_OCK_LgcGetIBitParams;

/* PlcPutIBit. */
typedef struct {
    int32_t nNo;
    uint8_t newVal;
} In_OCK_LgcPutIBitParams;

typedef struct {
    int32_t hr;
} Out_OCK_LgcPutIBitParams;

/* PlcGetOBit. */
typedef struct {
    int32_t nNo;
} In_OCK_LgcGetOBitParams;

typedef struct {
    int32_t hr;
    uint8_t Value;
} Out_OCK_LgcGetOBitParams;

/* PlcGetCBit. */
typedef struct {
    int32_t nNo;
} In_OCK_LgcGetCBitParams;

typedef struct {
    int32_t hr;
    uint8_t Value;
} Out_OCK_LgcGetCBitParams;

/* PlcPutCBit. */
typedef struct {
    int32_t nNo;
    uint8_t newVal;
} In_OCK_LgcPutCBitParams;

typedef struct {
    int32_t hr;
} Out_OCK_LgcPutCBitParams;

/* PlcGetSBit. */
typedef struct {
    int32_t nNo;
} In_OCK_LgcGetSBitParams;

typedef struct {
    int32_t hr;
    uint8_t Value;
} Out_OCK_LgcGetSBitParams;

/* PlcPutSBit. */
typedef struct {
    int32_t nNo;
    uint8_t newVal;
} In_OCK_LgcPutSBitParams;

typedef struct {
    int32_t hr;
} Out_OCK_LgcPutSBitParams;

/* PlcGetABit. */
typedef struct {
    int32_t nNo;
} In_OCK_LgcGetABitParams;

typedef struct {
    int32_t hr;
    uint8_t Value;
} Out_OCK_LgcGetABitParams;

/* PlcGetRRegister. */
typedef struct {
    int32_t nNo;
} In_OCK_LgcGetRRegisterParams;

typedef struct {
    int32_t hr;
    int32_t nValue;
} Out_OCK_LgcGetRRegisterParams;

/* PlcPutRRegister. */
typedef struct {
    int32_t nNo;
    int32_t newVal;
} In_OCK_LgcPutRRegisterParams;

typedef struct {
    int32_t hr;
} Out_OCK_LgcPutRRegisterParams;

/* PlcGetTimer: the record is embedded by value (TPlcTimer, 12 bytes). */
typedef struct {
    int32_t nNo;
} In_OCK_LgcGetTimerParams;

typedef struct {
    int32_t hr;
    TPlcTimer Value;
} Out_OCK_LgcGetTimerParams;

/* PlcGetCounter: the record is embedded by value (TPlcCounter, 12 bytes). */
typedef struct {
    int32_t nNo;
} In_OCK_LgcGetCounterParams;

typedef struct {
    int32_t hr;
    TPlcCounter Value;
} Out_OCK_LgcGetCounterParams;

/* PlcGetCapacity: no input; the capacities are embedded by value (TPlcCapacity). */
typedef struct {
    int32_t hr;
    TPlcCapacity Value;
} Out_OCK_LgcGetCapacityParams;

/* ---- Assignment ---- */

/* NcPutMainProgramName: the wrapper refuses names longer than SIZE_DEF.STR. */
typedef struct {
    uint16_t lpszFileName[257]; /* SIZE_DEF.STR + 1 */
} In_OCK_NcPutMainProgramNameParams;

typedef struct {
    int32_t hr;
} Out_OCK_NcPutMainProgramNameParams;

/* NcGlobalDump and NcGlobalGetValue: the outputs are TOcVariant blocks read by JMarshal. */
typedef struct {
    int32_t nFirst;
    int32_t nLengthToRead;
} In_OCK_NcGlobalDumpParams;

typedef struct {
    int32_t nNo;
} In_OCK_NcGlobalGetValueParams;

/* NcGlobalPutValue: the input is a raw block written by JMarshal.OCK_TOcVariantToPtr. */
typedef struct {
    int32_t hr;
} Out_OCK_NcGlobalPutValueParams;

/* NcGlobalGetCapacity: no input. */
typedef struct {
    int32_t hr;
    int32_t nValue;
} Out_OCK_NcGlobalGetCapacityParams;

/* NcGetMainProgramName: callers ask for 80 characters (Cnc.cs). */
typedef struct {
    int32_t nLength;
} In_OCK_NcGetMainProgramNameParams;

typedef struct {
    int32_t hr;
    uint16_t lpBuffer[80]; /* capacity callers ask for */
} Out_OCK_NcGetMainProgramNameParams;

/* NcGetExeMainProgramName and NcGetExeSubProgramName: callers ask for 80 characters. */
typedef struct {
    int32_t nLength;
} In_OCK_NcGetExeMainProgramNameParams;

typedef struct {
    int32_t hr;
    uint16_t lpBuffer[80]; /* capacity callers ask for */
} Out_OCK_NcGetExeMainProgramNameParams;

typedef struct {
    int32_t nLength;
} In_OCK_NcGetExeSubProgramNameParams;

typedef struct {
    int32_t hr;
    uint16_t lpBuffer[80]; /* capacity callers ask for */
} Out_OCK_NcGetExeSubProgramNameParams;

/* ---- Cycle, alarms, MDI and blocks ---- */

/* NcCycleStart: no input. */
typedef struct {
    int32_t hr;
} Out_OCK_NcCycleStartParams;

/* NcDumpPendingAlarm and NcDumpAlarmHistory: the output is an alarm array block read by
 * JMarshal. */
typedef struct {
    int32_t nLengthToRead;
} In_OCK_NcDumpPendingAlarmParams;

typedef struct {
    int32_t nLengthToRead;
} In_OCK_NcDumpAlarmHistoryParams;

/* NcDownloadMDIBlocks: the wrapper refuses text longer than SIZE_DEF.MDIBLOCKS. */
typedef struct {
    uint16_t lpszBlocks[1025]; /* SIZE_DEF.MDIBLOCKS + 1 */
} In_OCK_NcDownloadMDIBlocksParams;

typedef struct {
    int32_t hr;
} Out_OCK_NcDownloadMDIBlocksParams;

/* NcGetMDIBlocks: callers ask for 1024 characters (Cnc.cs). */
typedef struct {
    int32_t nLength;
} In_OCK_NcGetMDIBlocksParams;

typedef struct {
    int32_t hr;
    uint16_t lpBuffer[1024]; /* capacity callers ask for */
} Out_OCK_NcGetMDIBlocksParams;

/* NcCoordVarDump: the output is a TOcVariant array block read by JMarshal. */
typedef struct {
    int32_t CoordID;
    int32_t nFirst;
    int32_t nLengthToRead;
} In_OCK_NcCoordVarDumpParams;

/* NcExecuteBlocks: the wrapper refuses text longer than SIZE_DEF.ExeBlocks. */
typedef struct {
    uint16_t lpszBlocks[257]; /* SIZE_DEF.ExeBlocks + 1 */
} In_OCK_NcExecuteBlocksParams;

typedef struct {
    int32_t hr;
} Out_OCK_NcExecuteBlocksParams;

/* ---- Workpiece, coordinate variables, registry and tool compensation ---- */

/* NcPutWorkpieceZero and NcPutExternWorkpieceZero: the inputs are raw blocks written by
 * JMarshal. */
typedef struct {
    int32_t hr;
} Out_OCK_NcPutWorkpieceZeroParams;

typedef struct {
    int32_t hr;
} Out_OCK_NcPutExternWorkpieceZeroParams;

/* NcGetWorkpieceZero: the output is a raw block read by JMarshal. */
typedef struct {
    int32_t nFirst;
    int32_t nLengthToRead;
} In_OCK_NcGetWorkpieceZeroParams;

/* NcGetWorkpieceTableSize: no input. */
typedef struct {
    int32_t hr;
    int32_t nValue;
} Out_OCK_NcGetWorkpieceTableSizeParams;

/* NcCoordVarGetValue: the output is a TOcVariant block read by JMarshal. */
typedef struct {
    int32_t CoordID;
    int32_t nNo;
} In_OCK_NcCoordVarGetValueParams;

/* NcCoordVarPutValue: the input is a raw block written by JMarshal. */
typedef struct {
    int32_t hr;
} Out_OCK_NcCoordVarPutValueParams;

/* CncRegistryPutValue. */
typedef struct {
    int32_t nNo;
    int32_t newVal;
} In_OCK_RegistryPutValueParams;

typedef struct {
    int32_t hr;
} Out_OCK_RegistryPutValueParams;

/* CncRegistryGetValue. */
typedef struct {
    int32_t nNo;
} In_OCK_RegistryGetValueParams;

typedef struct {
    int32_t hr;
    int32_t nValue;
} Out_OCK_RegistryGetValueParams;

/* NcGetToolCompensation and NcPutToolCompensation: the array blocks are handled by JMarshal. */
typedef struct {
    int32_t nFirst;
    int32_t nLengthToRead;
} In_OCK_NcGetToolCompensationParams;

typedef struct {
    int32_t hr;
} Out_OCK_NcPutToolCompensationParams;

/* ---- Macro, relative position, feedhold and reset ---- */

/* ParseMacro: the wrapper refuses text longer than SIZE_DEF.ParseBuffer; callers ask for 20480
 * characters. */
typedef struct {
    uint16_t lpszVal[20481]; /* SIZE_DEF.ParseBuffer + 1 */
    int32_t nLength;
    int32_t NShift;
} In_OCK_ParseMacroParams;

typedef struct {
    int32_t hr;
    uint16_t lpBuffer[20480]; /* capacity callers ask for */
} Out_OCK_ParseMacroParams;

/* NcPutRelativePosition: the input is a raw block written by JMarshal. */
typedef struct {
    int32_t hr;
} Out_OCK_NcPutRelativePositionParams;

/* NcFeedhold and NcReset: no input. */
typedef struct {
    int32_t hr;
} Out_OCK_NcFeedholdParams;

typedef struct {
    int32_t hr;
} Out_OCK_NcResetParams;

/* ---- Import and export ---- */

/* ParamImport, ParamExport, RegistryImport and RegistryExport: the wrappers refuse names longer
 * than SIZE_DEF.STR. */
typedef struct {
    uint16_t lpszFilename[257]; /* SIZE_DEF.STR + 1 */
} In_OCK_ParamImportParams;

typedef struct {
    int32_t hr;
} Out_OCK_ParamImportParams;

typedef struct {
    uint16_t lpszFilename[257]; /* SIZE_DEF.STR + 1 */
} In_OCK_ParamExportParams;

typedef struct {
    int32_t hr;
} Out_OCK_ParamExportParams;

typedef struct {
    uint16_t lpszFilename[257]; /* SIZE_DEF.STR + 1 */
} In_OCK_RegistryImportParams;

typedef struct {
    int32_t hr;
} Out_OCK_RegistryImportParams;

typedef struct {
    uint16_t lpszFilename[257]; /* SIZE_DEF.STR + 1 */
} In_OCK_RegistryExportParams;

typedef struct {
    int32_t hr;
} Out_OCK_RegistryExportParams;

/* ---- Pending alarms, hint, history, key and main program ---- */

/* NcGetPendingAlarmSize, NcClearHint and NcClearHistory: no input. */
typedef struct {
    int32_t hr;
    int32_t nValue;
} Out_OCK_NcGetPendingAlarmSizeParams;

typedef struct {
    int32_t hr;
} Out_OCK_NcClearHintParams;

typedef struct {
    int32_t hr;
} Out_OCK_NcClearHistoryParams;

/* NcSetCryptologyKey: the wrapper refuses keys longer than SIZE_DEF.STR. */
typedef struct {
    uint16_t lpszKeyValue[257]; /* SIZE_DEF.STR + 1 */
} In_OCK_NcSetCryptologyKeyParams;

typedef struct {
    int32_t hr;
} Out_OCK_NcSetCryptologyKeyParams;

/* NcAssignMainProgram: the local wrapper refuses names longer than SIZE_DEF.STR. */
typedef struct {
    uint16_t lpszProgramName[257]; /* SIZE_DEF.STR + 1 */
    int32_t nSequenceNumber;
    int32_t nLineNumber;
} In_OCK_NcAssignMainProgramParams;

typedef struct {
    int32_t hr;
} Out_OCK_NcAssignMainProgramParams;

/* ---- Precision and version ---- */

/* NcPutPrecisionParameter: the input is a raw block written by
 * JMarshal.OCK_PrecisionRecordToPtr. */
typedef struct {
    int32_t hr;
} Out_OCK_NcPutPrecisionParameter;

/* NcGetPrecisionParameter: the output is a raw block read by JMarshal.PtrToOCK_PrecisionRecord. */
typedef struct {
    int32_t nNo;
} In_OCK_NcGetPrecisionParameter;

/* NcGetVersionInfo: the output is a raw block read by JMarshal.PtrToOCK_CncVersion. */
typedef struct {
    int32_t nLengthToRead;
} In_OCK_NcGetVersionInfo;

/* ---- UT ---- */

/* UT_getStatus, UT_getTimeStart, UT_getTimeSet and UT_getTimeRemain: no input. */
typedef struct {
    int32_t hr;
    int32_t nValue;
} Out_OCK_UT_getStatusParams;

typedef struct {
    int32_t hr;
    int32_t nValue;
} Out_OCK_UT_getTimeStartParams;

typedef struct {
    int32_t hr;
    int32_t nValue;
} Out_OCK_UT_getTimeSetParams;

typedef struct {
    int32_t hr;
    int32_t nValue;
} Out_OCK_UT_getTimeRemainParams;

/* UT_getPassSeed: callers ask for CKrnlAPI.OC_STRING_20 characters. */
typedef struct {
    int32_t nLength;
} In_OCK_UT_getPassSeedParams;

typedef struct {
    int32_t hr;
    uint16_t lpPassSeed[20]; /* CKrnlAPI.OC_STRING_20 */
} Out_OCK_UT_getPassSeedParams;

/* UT_putUserID, UT_putPassKey and UT_putInnerKey: the wrappers refuse text longer than
 * SIZE_DEF.STR. */
typedef struct {
    uint16_t lpUserID[257]; /* SIZE_DEF.STR + 1 */
} In_OCK_UT_putUserIDParams;

typedef struct {
    int32_t hr;
} Out_OCK_UT_putUserIDParams;

typedef struct {
    uint16_t lpPassKey[257]; /* SIZE_DEF.STR + 1 */
} In_OCK_UT_putPassKeyParams;

typedef struct {
    int32_t hr;
    int32_t nValue;
} Out_OCK_UT_putPassKeyParams;

typedef struct {
    uint16_t lpInnerKey[257]; /* SIZE_DEF.STR + 1 */
} In_OCK_UT_putInnerKeyParams;

typedef struct {
    int32_t hr;
} Out_OCK_UT_putInnerKeyParams;

/* UT_getFactoryID: callers ask for CKrnlAPI.OC_STRING_20 characters. */
typedef struct {
    int32_t nLength;
} In_OCK_UT_getFactoryIDParams;

typedef struct {
    int32_t hr;
    uint16_t lpFactoryID[20]; /* CKrnlAPI.OC_STRING_20 */
} Out_OCK_UT_getFactoryIDParams;

/* UT_putFactoryID: the wrapper refuses text longer than SIZE_DEF.STR. */
typedef struct {
    uint16_t lpFactoryID[257]; /* SIZE_DEF.STR + 1 */
} In_OCK_UT_putFactoryIDParams;

typedef struct {
    int32_t hr;
} Out_OCK_UT_putFactoryIDParams;

/* ---- HW ---- */

/* HW_GetPlatformName: callers ask for CKrnlAPI.OC_STRING_80 characters. */
typedef struct {
    int32_t nLength;
} In_OCK_HW_GetPlatformNameParams;

typedef struct {
    int32_t hr;
    uint16_t lpBuffer[80]; /* CKrnlAPI.OC_STRING_80 */
} Out_OCK_HW_GetPlatformNameParams;

/* HW_GetCPUTemperature, HW_GetSystemTemperature and the backlight switches: no input. */
typedef struct {
    int32_t hr;
    int32_t nValue;
} Out_OCK_HW_GetCPUTemperatureParams;

typedef struct {
    int32_t hr;
    int32_t nValue;
} Out_OCK_HW_GetSystemTemperatureParams;

typedef struct {
    int32_t hr;
} Out_OCK_HW_OnPanelBacklightParams;

typedef struct {
    int32_t hr;
} Out_OCK_HW_OffPanelBacklightParams;

/* ---- SWOP ---- */

/* SWOP_getStatus and SWOP_getTimeRemain: no input. */
typedef struct {
    int32_t hr;
    int32_t nValue;
} Out_OCK_SWOP_getStatusParams;

typedef struct {
    int32_t hr;
    int32_t nValue;
} Out_OCK_SWOP_getTimeRemainParams;

/* SWOP_getPassSeed, SWOP_getModel and SWOP_getSerialNo: callers ask for 20 characters. */
typedef struct {
    int32_t nLength;
} In_OCK_SWOP_getPassSeedParams;

typedef struct {
    int32_t hr;
    uint16_t lpPassSeed[20]; /* CKrnlAPI.OC_STRING_20 */
} Out_OCK_SWOP_getPassSeedParams;

typedef struct {
    int32_t nLength;
} In_OCK_SWOP_getModelParams;

typedef struct {
    int32_t hr;
    uint16_t lpModel[20]; /* CKrnlAPI.OC_STRING_20 */
} Out_OCK_SWOP_getModelParams;

typedef struct {
    int32_t nLength;
} In_OCK_SWOP_getSerialNoParams;

typedef struct {
    int32_t hr;
    uint16_t lpSerialNo[20]; /* CKrnlAPI.OC_STRING_20 */
} Out_OCK_SWOP_getSerialNoParams;

/* SWOP_putPassKey: the wrapper refuses keys longer than SIZE_DEF.STR. */
typedef struct {
    uint16_t lpPassKey[257]; /* SIZE_DEF.STR + 1 */
} In_OCK_SWOP_putPassKeyParams;

typedef struct {
    int32_t hr;
    int32_t nValue;
} Out_OCK_SWOP_putPassKeyParams;

/* SWOP_isOptionEnabled and SWOP_isFunctionEnabled: the flag comes back as an int. */
typedef struct {
    int32_t nOptionID;
} In_OCK_SWOP_isOptionEnabledParams;

typedef struct {
    int32_t hr;
    int32_t bIsEnabled;
} Out_OCK_SWOP_isOptionEnabledParams;

typedef struct {
    int32_t nFunctionID;
} In_OCK_SWOP_isFunctionEnabledParams;

typedef struct {
    int32_t hr;
    int32_t bIsEnabled;
} Out_OCK_SWOP_isFunctionEnabledParams;

/* SWOP_getEnabledAxes: no input. */
typedef struct {
    int32_t hr;
    int32_t EnabledAxes;
} Out_OCK_SWOP_getEnabledAxesParams;

/* SWOP_getMachine: callers ask for 20 characters. */
typedef struct {
    int32_t nLength;
} In_OCK_SWOP_getMachineParams;

typedef struct {
    int32_t hr;
    uint16_t lpMachine[20]; /* CKrnlAPI.OC_STRING_20 */
} Out_OCK_SWOP_getMachineParams;

/* ---- Sub program, sequence, position and quick parameters ---- */

/* NcGetExeSubProgramNameEx: callers ask for 80 characters. */
typedef struct {
    int32_t nCoordId;
    int32_t nLength;
} In_OCK_NcGetExeSubProgramNameParamsEx;

typedef struct {
    int32_t hr;
    uint16_t lpBuffer[80]; /* capacity callers ask for */
} Out_OCK_NcGetExeSubProgramNameParamsEx;

/* RegistryGetVersion: no input. */
typedef struct {
    int32_t hr;
    int32_t nValue;
} Out_OCK_RegistryGetVersionParams;

/* NcPutStartSequenceNo. */
typedef struct {
    int32_t CoordID;
    int32_t nSequenceNumber;
    int32_t nLineNumber;
} In_OCK_NcPutStartSequenceNoParams;

typedef struct {
    int32_t hr;
} Out_OCK_NcPutStartSequenceNoParams;

/* NcSetMachinePosition: the position is 64-bit. */
typedef struct {
    int32_t nAxisID;
    int64_t nPosition;
} In_OCK_NcSetMachinePositionParams;

typedef struct {
    int32_t hr;
} Out_OCK_NcSetMachinePositionParams;

/* NcGetQuickParamSetting: the output is a raw block read by JMarshal.PtrToOCK_PrecisionRecord. */
typedef struct {
    int32_t nLv9Param;
} In_OCK_NcGetQuickParamSetting;

/* NcPutQuickParamSetting: the input is a raw block written by JMarshal.OCK_PrecisionRecordToPtr. */
typedef struct {
    int32_t hr;
} Out_OCK_NcPutQuickParamSetting;

/* NcRestoreQuickParamDefault: no input. */
typedef struct {
    int32_t hr;
} Out_OCK_NcRestoreQuickParamDefault;

/* NcGetQuickParamLv. */
typedef struct {
    int32_t nSmoothLv;
} In_OCK_NcGetQuickParamLv;

typedef struct {
    int32_t hr;
    int32_t nValue;
} Out_OCK_NcGetQuickParamLv;

/* NcPutQuickParamLv. */
typedef struct {
    int32_t nSmoothLv;
    int32_t nValue;
} In_OCK_NcPutQuickParamLv;

typedef struct {
    int32_t hr;
} Out_OCK_NcPutQuickParamLv;

/* NcRestorePrecisionParamDefault: no input. */
typedef struct {
    int32_t hr;
} Out_OCK_NcRestorePrecisionParamDefault;

/* NcSetCheckRegister: the input is an int array block written by JMarshal.OCK_IntArrayInToPtr. */
typedef struct {
    int32_t hr;
} Out_OCK_NcSetCheckRegister;

/* NcCheckRegisterMaxCount: no input. */
typedef struct {
    int32_t hr;
    int32_t nMaxCount;
} Out_OCK_NcCheckRegisterMaxCount;

/* ---- DES key, mode group, OS and files ---- */

/* NcGetDesKey: callers ask for SIZE_DEF.DESKey (10) characters, plus room for the terminator. */
typedef struct {
    int32_t nCount;
} In_OCK_GetDesKey;

typedef struct {
    int32_t hr;
    uint16_t lpKey[11]; /* SIZE_DEF.DESKey + 1 */
} Out_OCK_GetDesKey;

/* NcGetModeGroupCoordNumber. */
typedef struct {
    int32_t nID;
} In_OCK_NcGetModeGroupCoordNum;

typedef struct {
    int32_t hr;
    int32_t nNumber;
} Out_OCK_NcGetModeGroupCoordNum;

/* NcGetOSInfo: callers ask for 80 characters of name (Cnc.cs). */
typedef struct {
    int32_t nNameLength;
} In_OCK_NcGetOSInfo;

typedef struct {
    int32_t hr;
    int32_t dwMajorVersion;
    int32_t dwMinorVersion;
    uint16_t lpName[80]; /* capacity callers ask for */
} Out_OCK_NcGetOSInfo;

/* NcGetDirs and NcGetDirFiles: the wrappers refuse text longer than SIZE_DEF.STRING; callers ask
 * for 256 characters. */
typedef struct {
    int32_t nParameter;
    int32_t nLength;
    uint16_t lpszName[1025]; /* SIZE_DEF.STRING + 1 */
} In_OCK_NcGetDirs;

typedef struct {
    int32_t hr;
    uint16_t lpBuffer[256]; /* capacity callers ask for */
} Out_OCK_NcGetDirs;

typedef struct {
    int32_t nLength;
    uint16_t lpDir[1025]; /* SIZE_DEF.STRING + 1 */
} In_OCK_NcGetDirFiles;

typedef struct {
    int32_t hr;
    uint16_t lpBuffer[256]; /* capacity callers ask for */
} Out_OCK_NcGetDirFiles;

/* NcGetDirFilesInfo: the output is a raw block read by JMarshal.PtrToOut_OCK_NcGetDirFilesInfo. */
typedef struct {
    int32_t nLength;
    uint16_t lpDir[1025]; /* SIZE_DEF.STRING + 1 */
} In_OCK_NcGetDirFilesInfo;

/* NcGetFreeSpace: no input; the free space is 64-bit. */
typedef struct {
    int32_t hr;
    int64_t FreeBytesAvailable;
} Out_OCK_NcGetFreeSpace;

/* ---- Axis load and servo data ---- */

/* NcGetAxisLoad. */
typedef struct {
    int32_t nAxisID;
} In_OCK_NcGetAxisLoad;

typedef struct {
    int32_t hr;
    int32_t nValue;
} Out_OCK_NcGetAxisLoad;

/* ServoReadData. */
typedef struct {
    int32_t nAxisId;
    int32_t nIndex;
    int32_t nSubIndex;
} In_OCK_ServoReadDataParams;

typedef struct {
    int32_t hr;
    int32_t nValue;
    int32_t nStatus;
} Out_OCK_ServoReadDataParams;

/* ServoWriteData. */
typedef struct {
    int32_t nAxisId;
    int32_t nIndex;
    int32_t nSubIndex;
    int32_t nValue;
} In_OCK_ServoWriteDataParams;

typedef struct {
    int32_t hr;
    int32_t nStatus;
} Out_OCK_ServoWriteDataParams;

/* ---- DataQuery ---- */

/* DQ_Init: the input is a raw block written by JMarshal.In_OCK_DQ_InitToPtr. */
typedef struct {
    int32_t hr;
} Out_OCK_DQ_InitParams;

/* DQ_IsBusy, DQ_GetProgressPercentage, DQ_GetTimeBase, DQ_Start and DQ_Abort: no input. */
typedef struct {
    int32_t hr;
    int32_t bIsBusy;
} Out_OCK_DQ_IsBusyParams;

typedef struct {
    int32_t hr;
    int32_t nPercentage;
} Out_OCK_DQ_GetProgressPercentageParams;

typedef struct {
    int32_t hr;
    int32_t nTimebase;
} Out_OCK_DQ_GetTimeBaseParams;

typedef struct {
    int32_t hr;
} Out_OCK_DQ_StartParams;

typedef struct {
    int32_t hr;
} Out_OCK_DQ_AbortParams;

/* DQ_GetData and DQ_GetDataDouble: the outputs are array blocks read by JMarshal. */
typedef struct {
    int32_t nLengthToRead;
} In_OCK_DQ_GetDataParams;

typedef struct {
    int32_t nLengthToRead;
} In_OCK_DQ_GetDataDoubleParams;

/* ---- XMLDB ---- */

/* XMLDB_SetDatabaseLocation and XMLDB_SetSchemaLocation: the wrappers refuse paths longer than
 * SIZE_DEF.STR. */
typedef struct {
    uint16_t lpszLocation[257]; /* SIZE_DEF.STR + 1 */
} In_OCK_XMLDB_SetDatabaseLocationParams;

typedef struct {
    int32_t hr;
} Out_OCK_XMLDB_SetDatabaseLocationParams;

typedef struct {
    uint16_t lpszLocation[257]; /* SIZE_DEF.STR + 1 */
} In_OCK_XMLDB_SetSchemaLocationParams;

typedef struct {
    int32_t hr;
} Out_OCK_XMLDB_SetSchemaLocationParams;

/* XMLDB_SaveCycleData: both names are limited to SIZE_DEF.STR. */
typedef struct {
    uint16_t lpszTableName[257]; /* SIZE_DEF.STR + 1 */
    uint16_t lpszCycleName[257]; /* SIZE_DEF.STR + 1 */
} In_OCK_XMLDB_SaveCycleDataParams;

typedef struct {
    int32_t hr;
} Out_OCK_XMLDB_SaveCycleDataParams;

/* XMLDB_LoadCycleData: callers ask for 128 characters (JaltaTix.cs). */
typedef struct {
    uint16_t lpszTableName[257]; /* SIZE_DEF.STR + 1 */
    int32_t nLength;
} In_OCK_XMLDB_LoadCycleDataParams;

typedef struct {
    int32_t hr;
    uint16_t lpBuffer[128]; /* capacity callers ask for */
} Out_OCK_XMLDB_LoadCycleDataParams;

/* XMLDB_NewCycleData and XMLDB_DeleteTable: the wrappers refuse names longer than SIZE_DEF.STR. */
typedef struct {
    uint16_t lpszCycleName[257]; /* SIZE_DEF.STR + 1 */
} In_OCK_XMLDB_NewCycleDataParams;

typedef struct {
    int32_t hr;
} Out_OCK_XMLDB_NewCycleDataParams;

typedef struct {
    uint16_t lpszTableName[257]; /* SIZE_DEF.STR + 1 */
} In_OCK_XMLDB_DeleteTableParams;

typedef struct {
    int32_t hr;
} Out_OCK_XMLDB_DeleteTableParams;

/* XMLDB_GetTableList: the output is a character array block read by JMarshal.PtrToOCK_CharArray. */
typedef struct {
    uint16_t lpszTableDir[257]; /* SIZE_DEF.STR + 1 */
    int32_t nLength;
} In_OCK_XMLDB_GetTableListParams;

/* XMLDB_GetXLDevice: callers ask for 128 * 128 characters (SIZE_DEF.XMLDB_XLDevice). */
typedef struct {
    int32_t nNo;
    int32_t nLength;
} In_OCK_XMLDB_GetXLDeviceParams;

typedef struct {
    int32_t hr;
    uint16_t lpBuffer[16384]; /* SIZE_DEF.XMLDB_XLDevice */
} Out_OCK_XMLDB_GetXLDeviceParams;

/* XMLDB_PutXLDevice: the wrapper refuses values longer than SIZE_DEF.XMLDB_XLDevice. */
typedef struct {
    int32_t nNo;
    uint16_t lpszNewValue[16385]; /* SIZE_DEF.XMLDB_XLDevice + 1 */
} In_OCK_XMLDB_PutXLDeviceParams;

typedef struct {
    int32_t hr;
} Out_OCK_XMLDB_PutXLDeviceParams;

/* XMLDB_GetCycleData: callers ask for 128 * 64 characters (SIZE_DEF.CycleDataBuffer). */
typedef struct {
    uint16_t lpszCycleName[257]; /* SIZE_DEF.STR + 1 */
    int32_t nLength;
} In_OCK_XMLDB_GetCycleDataParams;

typedef struct {
    int32_t hr;
    uint16_t lpBuffer[8192]; /* SIZE_DEF.CycleDataBuffer */
} Out_OCK_XMLDB_GetCycleDataParams;

/* XMLDB_PutCycleData: the wrapper refuses XML longer than SIZE_DEF.CycleDataBuffer; callers ask
 * for 128 characters back. */
typedef struct {
    uint16_t lpszCycleXml[8193]; /* SIZE_DEF.CycleDataBuffer + 1 */
    int32_t nLength;
} In_OCK_XMLDB_PutCycleDataParams;

typedef struct {
    int32_t hr;
    uint16_t lpBuffer[128]; /* SIZE_DEF.XMLDB_PutCycleData */
} Out_OCK_XMLDB_PutCycleDataParams;

/* ---- DNC ---- */

/* DNC_GetBufferSize: no input. */
typedef struct {
    int32_t hr;
    int32_t nBufferSize;
} Out_OCK_DNC_GetBufferSizeParams;

/* DNC_PutBlocks: the wrapper checks the length against DNC_MaxCmdSizeInChar() at run time; the
 * buffer holds SIZE_DEF.MDIBLOCKS characters. */
typedef struct {
    uint16_t lpszBlocks[1025]; /* SIZE_DEF.MDIBLOCKS + 1 */
} In_OCK_DNC_PutBlocksParams;

typedef struct {
    int32_t hr;
} Out_OCK_DNC_PutBlocksParams;

/* DNC_IsStreamEmpty, DNC_Reset, DNC_IsStreamReady and DNC_MaxCmdSizeInChar: no input. */
typedef struct {
    int32_t hr;
} Out_OCK_DNC_IsStreamEmptyParams;

typedef struct {
    int32_t hr;
} Out_OCK_DNC_ResetParams;

typedef struct {
    int32_t hr;
    int32_t isReady; /* C# bool */
} Out_OCK_DNC_IsStreamReadyParams;

typedef struct {
    int32_t hr;
    int32_t nSize;
} Out_OCK_DNC_MaxCmdSizeInCharParams;

/* ---- OPLog ---- */

/* OPLogPost. */
typedef struct {
    uint32_t nLogData;
} In_OCK_OPLogPostParams;

typedef struct {
    int32_t hr;
} Out_OCK_OPLogPostParams;

/* OPLogFlush: no input. */
typedef struct {
    int32_t hr;
} Out_OCK_OPLogFlush;

/* OPLogDump: the output is a raw block read by JMarshal.PtrToOut_OCK_OPLogDump. */
typedef struct {
    uint32_t hDumpHandle;
    uint32_t nLogDataCount;
    uint8_t bStart;
} In_OCK_OPLogDump;

/* ---- Event trigger ---- */

/* ETMgr_CreateDevice: no input. */
typedef struct {
    int32_t hr;
    int32_t nLogDeviceId;
} Out_OCK_ETMgr_CreateDeviceParams;

/* ETMgr_CreateDeviceEx. */
typedef struct {
    int32_t nBufferSize;
} In_OCK_ETMgr_CreateDeviceExParams;

typedef struct {
    int32_t hr;
    int32_t nLogDeviceId;
} Out_OCK_ETMgr_CreateDeviceExParams;

/* ETMgr_FreeDevice. */
typedef struct {
    int32_t nLogDeviceId;
} In_OCK_ETMgr_FreeDeviceParams;

typedef struct {
    int32_t hr;
    int32_t isSuccess; /* C# bool */
} Out_OCK_ETMgr_FreeDeviceParams;

/* ETMgr_RegisterPollingEvent and ETMgr_RegisterEvent: the inputs are raw blocks written by
 * JMarshal. */
typedef struct {
    int32_t hr;
    uint32_t hEvent;
} Out_OCK_ETMgr_RegisterPollingEventParams;

typedef struct {
    int32_t hr;
    uint32_t hEvent;
} Out_OCK_ETMgr_RegisterEventParams;

/* ETMgr_UnregisterPollingEvent and ETMgr_UnregisterEvent. */
typedef struct {
    int32_t nLogDeviceId;
    uint32_t hEvent;
} In_OCK_ETMgr_UnregisterPollingEventParams;

typedef struct {
    int32_t hr;
    int32_t isSuccess; /* C# bool */
} Out_OCK_ETMgr_UnregisterPollingEventParams;

typedef struct {
    int32_t nLogDeviceId;
    uint32_t hEvent;
} In_OCK_ETMgr_UnregisterEventParams;

typedef struct {
    int32_t hr;
    int32_t isSuccess; /* C# bool */
} Out_OCK_ETMgr_UnregisterEventParams;

/* ETMgr_DumpRecords: the output is a raw block read by JMarshal.PtrToOut_OCK_ETMgr_DumpRecords. */
typedef struct {
    int32_t nLogDeviceId;
    int32_t nBufferSize;
} In_OCK_ETMgr_DumpRecordsParams;

/* ETMgr_isAlive. */
typedef struct {
    int32_t nLogDeviceId;
} In_OCK_ETMgr_isAliveParams;

typedef struct {
    int32_t hr;
} Out_OCK_ETMgr_isAliveParams;

/* ETMgr_RegisterPollingEventEx and ETMgr_RegisterEventEx: the inputs are raw blocks written by
 * JMarshal. */
typedef struct {
    int32_t hr;
    uint32_t hEvent;
} Out_OCK_ETMgr_RegisterPollingEventEx;

typedef struct {
    int32_t hr;
    uint32_t hEvent;
} Out_OCK_ETMgr_RegisterEventEx;

/*
 * Raw blocks. Some codes do not pass a struct on one side: the C# side hands over a block it
 * builds or reads itself with JMarshal (src/CS2001.Lang.cs), at the byte offsets below. All
 * numbers are little-endian; "int" is int32_t, "short" is int16_t. JMarshal's blocks come zero-
 * filled from LocalAlloc, so whatever the stand-in leaves unwritten reads back as 0. Offsets
 * inside a block are not always aligned (a double at offset 4 or 12): use memcpy for those.
 *
 * CH = Marshal.SystemDefaultCharSize, which JMarshal uses to size text fields: it is 1 under
 * Mono on Linux (what runs against the stand-in) and 2 on Windows. The text in such a field is
 * still UTF-16 (read with PtrToStringUni, NUL-terminated), so under Mono a field of "n*CH bytes"
 * holds n/2 UTF-16 units including the NUL. Offsets below give the Mono value first.
 *
 * Most readers share one "array out" shape:
 *     +0  int hr      returned as the call's result; nonzero fails the wrapper
 *     +4  int n       number of items written; the reader fails (returns 1) unless
 *                     1 <= n <= the nLength/nLengthToRead of the request, so an empty
 *                     result cannot be reported as success
 *     +8  n items
 * sizeOut is the size of the whole block the C# side allocated for the largest n.
 *
 * OCK_CncParamDump out (PtrToOut_OCK_ParamDumpParams): int hr at +0, then exactly
 *     In.nLength records from +4 (no count field), stride 12 + 128*CH (140 under Mono, 268 on
 *     Windows): +0 int No, +4 UTF-16 Title NUL-terminated (128*CH bytes: 64 units under Mono),
 *     +4+128*CH int UBound, +8+128*CH int LBound. sizeOut = 4 + nLength*stride.
 *
 * OCK_NcStateDump, OCK_NcDebugDump, OCK_PlcDumpRRegister, OCK_DQ_GetData out
 *     (PtrToOCK_IntArrayOut): array out of n int. sizeOut = 4*(nLengthToRead + 2).
 * OCK_DQ_GetDataDouble out (PtrToOCK_DoubleArray): array out of n double from +8.
 *     sizeOut = 8 + 8*nLengthToRead.
 * OCK_PlcDumpIBits/OBits/CBits/SBits/ABits out (PtrToOCK_ByteArray): array out of n bytes,
 *     one byte per bit (0 or 1). sizeOut = 8 + nLengthToRead.
 * OCK_PlcDumpTimer out (PtrToOCK_PlcTimerArray): array out of n TPlcTimer, stride 12:
 *     +0 short State, +2 short Type, +4 int Setting, +8 int Elapse.
 * OCK_PlcDumpCounter out (PtrToOCK_PlcCounterArray): the same with +8 int Count.
 *
 * TOcVariant (16 bytes): +0 short tag (0 empty, 1 int, 2 double; any other tag reads as
 *     empty), +8 the value: int (4 bytes) for tag 1, double for tag 2.
 * OCK_NcGlobalDump, OCK_NcCoordVarDump out (PtrToOCK_TOcVariantArray): array out of n
 *     TOcVariant. sizeOut = 8 + 16*nLengthToRead.
 * OCK_NcGlobalGetValue, OCK_NcCoordVarGetValue out (PtrToOCK_TOcVariant): +0 int hr,
 *     +4 one TOcVariant (tag at +4, value at +12). No count. sizeOut = 20.
 * OCK_NcGlobalPutValue in (OCK_TOcVariantToPtr): +0 int nNo, +4 TOcVariant (tag +4,
 *     value +12). sizeIn = 20. For an empty value only the tag is written.
 * OCK_NcCoordVarPutValue in (In_OCK_NcCoordVarPutValueParamsToPtr): +0 int CoordID,
 *     +4 int nNo, +8 TOcVariant (tag +8, value +16). sizeIn = 24.
 *
 * OCK_NcDumpPendingAlarm, OCK_NcDumpAlarmHistory out (PtrToOCK_AlarmInfoArray): array out of
 *     n records, stride 22 + 80*CH (102 under Mono, 182 on Windows): +0 short ClassID,
 *     +2 short ObjectID, +4 short AlarmID, +6 SYSTEMTIME (8 shorts: wYear, wMonth, wDayOfWeek,
 *     wDay, wHour, wMinute, wSecond, wMilliseconds; taken as UTC), +22 UTF-16 HintText
 *     NUL-terminated (80*CH bytes: 40 units under Mono). sizeOut = 8 + n_max*stride.
 *
 * Workpiece frame (328 bytes): +0 double Origin[16], +128 int bMirror[16] (0 or 1),
 *     +192 double Angle[16], +320 int Exchange, +324 int unused.
 * OCK_NcGetWorkpieceZero out (PtrToOut_OCK_NcGetWorkpieceZeroParams): array out, n must be 1
 *     (the request asks for one frame), frame at +8. sizeOut = 336.
 * OCK_NcGetExternWorkpieceZero out (no input): +0 int hr, +4 one frame, no count.
 *     sizeOut = 332.
 * OCK_NcPutWorkpieceZero in: +0 int nNo, +4 frame. sizeIn = 332.
 * OCK_NcPutExternWorkpieceZero in: the frame alone at +0. sizeIn = 328.
 *
 * OCK_NcPutRelativePosition in (In_OCK_NcPutRelativePositionToPtr), 72 bytes: +0 int mask
 *     (1 << index: the one entry to set), +4 int nLength, +8 int value[16] (only the first
 *     nLength written, the rest 0).
 * OCK_NcSetCheckRegister in (OCK_IntArrayInToPtr): +0 int n, +4 n int. sizeIn = 4*(n + 1).
 *
 * Tool offset (48 bytes): +0 short ToolNose (+2..+7 unused), +8 double RadiusGeometry,
 *     +16 RadiusWear, +24 LengthGeometry, +32 LengthWear, +40 ToolAngle.
 * OCK_NcGetToolCompensation out (PtrToOCK_ToolOffsetArray): array out of n tool offsets.
 *     sizeOut = 8 + 48*nLengthToRead.
 * OCK_NcPutToolCompensation in (OCK_ToolOffsetArrayToPtr): +0 int nNo, +4 int nLength,
 *     +8 nLength tool offsets. sizeIn = 8 + 48*nLength.
 *
 * Precision record (80 bytes = 20 int; only the first 8 are used): PostTA, CornerFeedrate,
 *     ArcRefFeedrate, CuttingTA, BellShapeTA, CuttingTOL, RadialCmpsEnable, ChordErrTol.
 * OCK_NcGetPrecisionParameter, OCK_NcGetQuickParamSetting out (PtrToOCK_PrecisionRecord):
 *     +0 int hr, +4 record. sizeOut = 84.
 * OCK_NcPutPrecisionParameter, OCK_NcPutQuickParamSetting in (OCK_PrecisionRecordToPtr):
 *     +0 int nNo (nLv9Param), +4 record. sizeIn = 84.
 *
 * OCK_NcGetVersionInfo out (PtrToOCK_CncVersion): array out of n records of 72 bytes:
 *     +0 UTF-16 ModuleName[32] NUL-terminated (64 bytes whatever CH is), +64 short
 *     FileMajorPart, +66 FileMinorPart, +68 FileBuildPart, +70 FilePrivatePart.
 *     sizeOut = 80: room for ONE record only, although callers ask nLengthToRead = 16, so
 *     write n = 1.
 *
 * OCK_XMLDB_GetTableList out (PtrToOCK_CharArray): array out of n UTF-16 units from +8;
 *     exactly n units are taken (no NUL search). sizeOut = 8 + nLength*CH, so under Mono at
 *     most nLength/2 units fit although the reader accepts n up to nLength.
 *
 * OCK_OPLogDump out (PtrToOut_OCK_OPLogDump): +0 int hr, +4 uint hDumpHandle, +8 uint
 *     nLogDataCount (entries written), +12 int nRestCount (what OPLogDump returns; -1 means
 *     the log is empty), +16 uint log[nLogDataCount]. sizeOut = 4*(In.nLogDataCount + 4).
 *     Callers that only ask for the rest count pass In.nLogDataCount = 0 and no array:
 *     nLogDataCount must then come back 0.
 *
 * OCK_ETMgr_DumpRecords out (PtrToOut_OCK_ETMgr_DumpRecords): +0 int hr, +4 int nReadSize,
 *     +8 uint record handle / error code (what ETMgr_DumpRecords returns), +12 nReadSize bytes.
 *     sizeOut = 12 + In.nBufferSize; nReadSize must not exceed In.nBufferSize.
 * OCK_ETMgr_RegisterPollingEvent in: +0 int nLogDeviceId, +4 int nTrigger_Type, +8 int nNum,
 *     +12 int nTabLen, +16 int nRuleVaue, +20 int nRuleParam, +24 uint catch[nTabLen].
 *     sizeIn = 4*(6 + nTabLen).
 * OCK_ETMgr_RegisterEvent in: +0 int nLogDeviceId, +4 int nTrigger_Type, +8 int nTabLen,
 *     +12 int nRuleVaue, +16 int nRuleParam, +20 uint catch[nTabLen]. sizeIn = 4*(5 + nTabLen).
 * OCK_ETMgr_RegisterPollingEventEx in: +0 int nLogDeviceId, +4 int nPollingTgr_Type,
 *     +8 int nNum, +12 int nTableLen, +16 int nStartRuleVaue, +20 int nStartRuleParam,
 *     +24 int nEndRuleVaue, +28 int nEndRuleParam, +32 nTableLen pairs {int nCatchVaue,
 *     int nCatchParam}. sizeIn = 4*(8 + 2*nTableLen).
 * OCK_ETMgr_RegisterEventEx in: +0 int nLogDeviceId, +4 int nTgr_Type, +8 int nTableLen,
 *     +12 int nStartRuleVaue, +16 int nStartRuleParam, +20 int nEndRuleVaue, +24 int
 *     nEndRuleParam, +28 nTableLen pairs {int nCatchVaue, int nCatchParam}.
 *     sizeIn = 4*(7 + 2*nTableLen).
 * OCK_DQ_Init in (In_OCK_DQ_InitToPtr): +0 int NumOfChannel, +4 int nDataLength,
 *     +8 int nSampleTime, +12 int nBufferLength, +16 int FuncID[NumOfChannel], then
 *     int nArgument[NumOfChannel] (not interleaved). sizeIn = 4*(2*NumOfChannel + 4).
 *
 * OCK_NcGetDirFilesInfo out (PtrToOut_OCK_NcGetDirFilesInfo): array out of n records, stride
 *     20 + 260*CH (280 under Mono, 540 on Windows): +0 uint dwFileAttributes, +4 int
 *     ftLastWriteTime.dwLowDateTime, +8 int dwHighDateTime (a Win32 FILETIME, low word first),
 *     +12 uint nFileSizeHigh, +16 uint nFileSizeLow, +20 UTF-16 cFileName
 *     NUL-terminated (260*CH bytes: 130 units under Mono). sizeOut = 8 + In.nLength*stride.
 */

/* Sizes as Mono marshals them (Marshal.SizeOf). */
#define OCK_ASSERT_SIZE(t, n) _Static_assert(sizeof(t) == (n), #t)
OCK_ASSERT_SIZE(TPlcTimer, 12);
OCK_ASSERT_SIZE(TPlcCounter, 12);
OCK_ASSERT_SIZE(TPlcCapacity, 32);
OCK_ASSERT_SIZE(Out_OCK_ParamGetCapacityParams, 8);
OCK_ASSERT_SIZE(In_OCK_ParamDumpParams, 4);
OCK_ASSERT_SIZE(In_OCK_ParamPutValueParams, 8);
OCK_ASSERT_SIZE(Out_OCK_ParamPutValueParams, 4);
OCK_ASSERT_SIZE(In_OCK_ParamGetValueParams, 4);
OCK_ASSERT_SIZE(Out_OCK_ParamGetValueParams, 8);
OCK_ASSERT_SIZE(In_OCK_NcStateDumpParams, 8);
OCK_ASSERT_SIZE(In_OCK_NcDebugDumpParams, 8);
OCK_ASSERT_SIZE(In_OCK_NcStateGetValueParams, 4);
OCK_ASSERT_SIZE(Out_OCK_NcStateGetValueParams, 8);
OCK_ASSERT_SIZE(Out_OCK_NcStateGetCapacityParams, 8);
OCK_ASSERT_SIZE(Out_OCK_NcDebugGetCapacityParams, 8);
OCK_ASSERT_SIZE(In_OCK_LgcDumpBitsParams, 8);
OCK_ASSERT_SIZE(In_OCK_LgcDumpRRegisterParams, 8);
OCK_ASSERT_SIZE(In_OCK_LgcDumpTimerParams, 8);
OCK_ASSERT_SIZE(In_OCK_LgcDumpCounterParams, 8);
OCK_ASSERT_SIZE(In_OCK_LgcGetIBitParams, 4);
OCK_ASSERT_SIZE(Out_OCK_LgcGetIBitParams, 8);
OCK_ASSERT_SIZE(In_OCK_LgcPutIBitParams, 8);
OCK_ASSERT_SIZE(Out_OCK_LgcPutIBitParams, 4);
OCK_ASSERT_SIZE(In_OCK_LgcGetOBitParams, 4);
OCK_ASSERT_SIZE(Out_OCK_LgcGetOBitParams, 8);
OCK_ASSERT_SIZE(In_OCK_LgcGetCBitParams, 4);
OCK_ASSERT_SIZE(Out_OCK_LgcGetCBitParams, 8);
OCK_ASSERT_SIZE(In_OCK_LgcPutCBitParams, 8);
OCK_ASSERT_SIZE(Out_OCK_LgcPutCBitParams, 4);
OCK_ASSERT_SIZE(In_OCK_LgcGetSBitParams, 4);
OCK_ASSERT_SIZE(Out_OCK_LgcGetSBitParams, 8);
OCK_ASSERT_SIZE(In_OCK_LgcPutSBitParams, 8);
OCK_ASSERT_SIZE(Out_OCK_LgcPutSBitParams, 4);
OCK_ASSERT_SIZE(In_OCK_LgcGetABitParams, 4);
OCK_ASSERT_SIZE(Out_OCK_LgcGetABitParams, 8);
OCK_ASSERT_SIZE(In_OCK_LgcGetRRegisterParams, 4);
OCK_ASSERT_SIZE(Out_OCK_LgcGetRRegisterParams, 8);
OCK_ASSERT_SIZE(In_OCK_LgcPutRRegisterParams, 8);
OCK_ASSERT_SIZE(Out_OCK_LgcPutRRegisterParams, 4);
OCK_ASSERT_SIZE(In_OCK_LgcGetTimerParams, 4);
OCK_ASSERT_SIZE(Out_OCK_LgcGetTimerParams, 16);
OCK_ASSERT_SIZE(In_OCK_LgcGetCounterParams, 4);
OCK_ASSERT_SIZE(Out_OCK_LgcGetCounterParams, 16);
OCK_ASSERT_SIZE(Out_OCK_LgcGetCapacityParams, 36);
OCK_ASSERT_SIZE(In_OCK_NcPutMainProgramNameParams, 514);
OCK_ASSERT_SIZE(Out_OCK_NcPutMainProgramNameParams, 4);
OCK_ASSERT_SIZE(In_OCK_NcGlobalDumpParams, 8);
OCK_ASSERT_SIZE(In_OCK_NcGlobalGetValueParams, 4);
OCK_ASSERT_SIZE(Out_OCK_NcGlobalPutValueParams, 4);
OCK_ASSERT_SIZE(Out_OCK_NcGlobalGetCapacityParams, 8);
OCK_ASSERT_SIZE(In_OCK_NcGetMainProgramNameParams, 4);
OCK_ASSERT_SIZE(Out_OCK_NcGetMainProgramNameParams, 164);
OCK_ASSERT_SIZE(In_OCK_NcGetExeMainProgramNameParams, 4);
OCK_ASSERT_SIZE(Out_OCK_NcGetExeMainProgramNameParams, 164);
OCK_ASSERT_SIZE(In_OCK_NcGetExeSubProgramNameParams, 4);
OCK_ASSERT_SIZE(Out_OCK_NcGetExeSubProgramNameParams, 164);
OCK_ASSERT_SIZE(Out_OCK_NcCycleStartParams, 4);
OCK_ASSERT_SIZE(In_OCK_NcDumpPendingAlarmParams, 4);
OCK_ASSERT_SIZE(In_OCK_NcDumpAlarmHistoryParams, 4);
OCK_ASSERT_SIZE(In_OCK_NcDownloadMDIBlocksParams, 2050);
OCK_ASSERT_SIZE(Out_OCK_NcDownloadMDIBlocksParams, 4);
OCK_ASSERT_SIZE(In_OCK_NcGetMDIBlocksParams, 4);
OCK_ASSERT_SIZE(Out_OCK_NcGetMDIBlocksParams, 2052);
OCK_ASSERT_SIZE(In_OCK_NcCoordVarDumpParams, 12);
OCK_ASSERT_SIZE(In_OCK_NcExecuteBlocksParams, 514);
OCK_ASSERT_SIZE(Out_OCK_NcExecuteBlocksParams, 4);
OCK_ASSERT_SIZE(Out_OCK_NcPutWorkpieceZeroParams, 4);
OCK_ASSERT_SIZE(Out_OCK_NcPutExternWorkpieceZeroParams, 4);
OCK_ASSERT_SIZE(In_OCK_NcGetWorkpieceZeroParams, 8);
OCK_ASSERT_SIZE(Out_OCK_NcGetWorkpieceTableSizeParams, 8);
OCK_ASSERT_SIZE(In_OCK_NcCoordVarGetValueParams, 8);
OCK_ASSERT_SIZE(Out_OCK_NcCoordVarPutValueParams, 4);
OCK_ASSERT_SIZE(In_OCK_RegistryPutValueParams, 8);
OCK_ASSERT_SIZE(Out_OCK_RegistryPutValueParams, 4);
OCK_ASSERT_SIZE(In_OCK_RegistryGetValueParams, 4);
OCK_ASSERT_SIZE(Out_OCK_RegistryGetValueParams, 8);
OCK_ASSERT_SIZE(In_OCK_NcGetToolCompensationParams, 8);
OCK_ASSERT_SIZE(Out_OCK_NcPutToolCompensationParams, 4);
OCK_ASSERT_SIZE(In_OCK_ParseMacroParams, 40972);
OCK_ASSERT_SIZE(Out_OCK_ParseMacroParams, 40964);
OCK_ASSERT_SIZE(Out_OCK_NcPutRelativePositionParams, 4);
OCK_ASSERT_SIZE(Out_OCK_NcFeedholdParams, 4);
OCK_ASSERT_SIZE(Out_OCK_NcResetParams, 4);
OCK_ASSERT_SIZE(In_OCK_ParamImportParams, 514);
OCK_ASSERT_SIZE(Out_OCK_ParamImportParams, 4);
OCK_ASSERT_SIZE(In_OCK_ParamExportParams, 514);
OCK_ASSERT_SIZE(Out_OCK_ParamExportParams, 4);
OCK_ASSERT_SIZE(In_OCK_RegistryImportParams, 514);
OCK_ASSERT_SIZE(Out_OCK_RegistryImportParams, 4);
OCK_ASSERT_SIZE(In_OCK_RegistryExportParams, 514);
OCK_ASSERT_SIZE(Out_OCK_RegistryExportParams, 4);
OCK_ASSERT_SIZE(Out_OCK_NcGetPendingAlarmSizeParams, 8);
OCK_ASSERT_SIZE(Out_OCK_NcClearHintParams, 4);
OCK_ASSERT_SIZE(Out_OCK_NcClearHistoryParams, 4);
OCK_ASSERT_SIZE(In_OCK_NcSetCryptologyKeyParams, 514);
OCK_ASSERT_SIZE(Out_OCK_NcSetCryptologyKeyParams, 4);
OCK_ASSERT_SIZE(In_OCK_NcAssignMainProgramParams, 524);
OCK_ASSERT_SIZE(Out_OCK_NcAssignMainProgramParams, 4);
OCK_ASSERT_SIZE(Out_OCK_NcPutPrecisionParameter, 4);
OCK_ASSERT_SIZE(In_OCK_NcGetPrecisionParameter, 4);
OCK_ASSERT_SIZE(In_OCK_NcGetVersionInfo, 4);
OCK_ASSERT_SIZE(Out_OCK_UT_getStatusParams, 8);
OCK_ASSERT_SIZE(Out_OCK_UT_getTimeStartParams, 8);
OCK_ASSERT_SIZE(Out_OCK_UT_getTimeSetParams, 8);
OCK_ASSERT_SIZE(Out_OCK_UT_getTimeRemainParams, 8);
OCK_ASSERT_SIZE(In_OCK_UT_getPassSeedParams, 4);
OCK_ASSERT_SIZE(Out_OCK_UT_getPassSeedParams, 44);
OCK_ASSERT_SIZE(In_OCK_UT_putUserIDParams, 514);
OCK_ASSERT_SIZE(Out_OCK_UT_putUserIDParams, 4);
OCK_ASSERT_SIZE(In_OCK_UT_putPassKeyParams, 514);
OCK_ASSERT_SIZE(Out_OCK_UT_putPassKeyParams, 8);
OCK_ASSERT_SIZE(In_OCK_UT_putInnerKeyParams, 514);
OCK_ASSERT_SIZE(Out_OCK_UT_putInnerKeyParams, 4);
OCK_ASSERT_SIZE(In_OCK_UT_getFactoryIDParams, 4);
OCK_ASSERT_SIZE(Out_OCK_UT_getFactoryIDParams, 44);
OCK_ASSERT_SIZE(In_OCK_UT_putFactoryIDParams, 514);
OCK_ASSERT_SIZE(Out_OCK_UT_putFactoryIDParams, 4);
OCK_ASSERT_SIZE(In_OCK_HW_GetPlatformNameParams, 4);
OCK_ASSERT_SIZE(Out_OCK_HW_GetPlatformNameParams, 164);
OCK_ASSERT_SIZE(Out_OCK_HW_GetCPUTemperatureParams, 8);
OCK_ASSERT_SIZE(Out_OCK_HW_GetSystemTemperatureParams, 8);
OCK_ASSERT_SIZE(Out_OCK_HW_OnPanelBacklightParams, 4);
OCK_ASSERT_SIZE(Out_OCK_HW_OffPanelBacklightParams, 4);
OCK_ASSERT_SIZE(Out_OCK_SWOP_getStatusParams, 8);
OCK_ASSERT_SIZE(Out_OCK_SWOP_getTimeRemainParams, 8);
OCK_ASSERT_SIZE(In_OCK_SWOP_getPassSeedParams, 4);
OCK_ASSERT_SIZE(Out_OCK_SWOP_getPassSeedParams, 44);
OCK_ASSERT_SIZE(In_OCK_SWOP_getModelParams, 4);
OCK_ASSERT_SIZE(Out_OCK_SWOP_getModelParams, 44);
OCK_ASSERT_SIZE(In_OCK_SWOP_getSerialNoParams, 4);
OCK_ASSERT_SIZE(Out_OCK_SWOP_getSerialNoParams, 44);
OCK_ASSERT_SIZE(In_OCK_SWOP_putPassKeyParams, 514);
OCK_ASSERT_SIZE(Out_OCK_SWOP_putPassKeyParams, 8);
OCK_ASSERT_SIZE(In_OCK_SWOP_isOptionEnabledParams, 4);
OCK_ASSERT_SIZE(Out_OCK_SWOP_isOptionEnabledParams, 8);
OCK_ASSERT_SIZE(In_OCK_SWOP_isFunctionEnabledParams, 4);
OCK_ASSERT_SIZE(Out_OCK_SWOP_isFunctionEnabledParams, 8);
OCK_ASSERT_SIZE(Out_OCK_SWOP_getEnabledAxesParams, 8);
OCK_ASSERT_SIZE(In_OCK_SWOP_getMachineParams, 4);
OCK_ASSERT_SIZE(Out_OCK_SWOP_getMachineParams, 44);
OCK_ASSERT_SIZE(In_OCK_NcGetExeSubProgramNameParamsEx, 8);
OCK_ASSERT_SIZE(Out_OCK_NcGetExeSubProgramNameParamsEx, 164);
OCK_ASSERT_SIZE(Out_OCK_RegistryGetVersionParams, 8);
OCK_ASSERT_SIZE(In_OCK_NcPutStartSequenceNoParams, 12);
OCK_ASSERT_SIZE(Out_OCK_NcPutStartSequenceNoParams, 4);
OCK_ASSERT_SIZE(In_OCK_NcSetMachinePositionParams, 16);
OCK_ASSERT_SIZE(Out_OCK_NcSetMachinePositionParams, 4);
OCK_ASSERT_SIZE(In_OCK_NcGetQuickParamSetting, 4);
OCK_ASSERT_SIZE(Out_OCK_NcPutQuickParamSetting, 4);
OCK_ASSERT_SIZE(Out_OCK_NcRestoreQuickParamDefault, 4);
OCK_ASSERT_SIZE(In_OCK_NcGetQuickParamLv, 4);
OCK_ASSERT_SIZE(Out_OCK_NcGetQuickParamLv, 8);
OCK_ASSERT_SIZE(In_OCK_NcPutQuickParamLv, 8);
OCK_ASSERT_SIZE(Out_OCK_NcPutQuickParamLv, 4);
OCK_ASSERT_SIZE(Out_OCK_NcRestorePrecisionParamDefault, 4);
OCK_ASSERT_SIZE(Out_OCK_NcSetCheckRegister, 4);
OCK_ASSERT_SIZE(Out_OCK_NcCheckRegisterMaxCount, 8);
OCK_ASSERT_SIZE(In_OCK_GetDesKey, 4);
OCK_ASSERT_SIZE(Out_OCK_GetDesKey, 28);
OCK_ASSERT_SIZE(In_OCK_NcGetModeGroupCoordNum, 4);
OCK_ASSERT_SIZE(Out_OCK_NcGetModeGroupCoordNum, 8);
OCK_ASSERT_SIZE(In_OCK_NcGetOSInfo, 4);
OCK_ASSERT_SIZE(Out_OCK_NcGetOSInfo, 172);
OCK_ASSERT_SIZE(In_OCK_NcGetDirs, 2060);
OCK_ASSERT_SIZE(Out_OCK_NcGetDirs, 516);
OCK_ASSERT_SIZE(In_OCK_NcGetDirFiles, 2056);
OCK_ASSERT_SIZE(Out_OCK_NcGetDirFiles, 516);
OCK_ASSERT_SIZE(In_OCK_NcGetDirFilesInfo, 2056);
OCK_ASSERT_SIZE(Out_OCK_NcGetFreeSpace, 16);
OCK_ASSERT_SIZE(In_OCK_NcGetAxisLoad, 4);
OCK_ASSERT_SIZE(Out_OCK_NcGetAxisLoad, 8);
OCK_ASSERT_SIZE(In_OCK_ServoReadDataParams, 12);
OCK_ASSERT_SIZE(Out_OCK_ServoReadDataParams, 12);
OCK_ASSERT_SIZE(In_OCK_ServoWriteDataParams, 16);
OCK_ASSERT_SIZE(Out_OCK_ServoWriteDataParams, 8);
OCK_ASSERT_SIZE(Out_OCK_DQ_InitParams, 4);
OCK_ASSERT_SIZE(Out_OCK_DQ_IsBusyParams, 8);
OCK_ASSERT_SIZE(Out_OCK_DQ_GetProgressPercentageParams, 8);
OCK_ASSERT_SIZE(Out_OCK_DQ_GetTimeBaseParams, 8);
OCK_ASSERT_SIZE(Out_OCK_DQ_StartParams, 4);
OCK_ASSERT_SIZE(Out_OCK_DQ_AbortParams, 4);
OCK_ASSERT_SIZE(In_OCK_DQ_GetDataParams, 4);
OCK_ASSERT_SIZE(In_OCK_DQ_GetDataDoubleParams, 4);
OCK_ASSERT_SIZE(In_OCK_XMLDB_SetDatabaseLocationParams, 514);
OCK_ASSERT_SIZE(Out_OCK_XMLDB_SetDatabaseLocationParams, 4);
OCK_ASSERT_SIZE(In_OCK_XMLDB_SetSchemaLocationParams, 514);
OCK_ASSERT_SIZE(Out_OCK_XMLDB_SetSchemaLocationParams, 4);
OCK_ASSERT_SIZE(In_OCK_XMLDB_SaveCycleDataParams, 1028);
OCK_ASSERT_SIZE(Out_OCK_XMLDB_SaveCycleDataParams, 4);
OCK_ASSERT_SIZE(In_OCK_XMLDB_LoadCycleDataParams, 520);
OCK_ASSERT_SIZE(Out_OCK_XMLDB_LoadCycleDataParams, 260);
OCK_ASSERT_SIZE(In_OCK_XMLDB_NewCycleDataParams, 514);
OCK_ASSERT_SIZE(Out_OCK_XMLDB_NewCycleDataParams, 4);
OCK_ASSERT_SIZE(In_OCK_XMLDB_DeleteTableParams, 514);
OCK_ASSERT_SIZE(Out_OCK_XMLDB_DeleteTableParams, 4);
OCK_ASSERT_SIZE(In_OCK_XMLDB_GetTableListParams, 520);
OCK_ASSERT_SIZE(In_OCK_XMLDB_GetXLDeviceParams, 8);
OCK_ASSERT_SIZE(Out_OCK_XMLDB_GetXLDeviceParams, 32772);
OCK_ASSERT_SIZE(In_OCK_XMLDB_PutXLDeviceParams, 32776);
OCK_ASSERT_SIZE(Out_OCK_XMLDB_PutXLDeviceParams, 4);
OCK_ASSERT_SIZE(In_OCK_XMLDB_GetCycleDataParams, 520);
OCK_ASSERT_SIZE(Out_OCK_XMLDB_GetCycleDataParams, 16388);
OCK_ASSERT_SIZE(In_OCK_XMLDB_PutCycleDataParams, 16392);
OCK_ASSERT_SIZE(Out_OCK_XMLDB_PutCycleDataParams, 260);
OCK_ASSERT_SIZE(Out_OCK_DNC_GetBufferSizeParams, 8);
OCK_ASSERT_SIZE(In_OCK_DNC_PutBlocksParams, 2050);
OCK_ASSERT_SIZE(Out_OCK_DNC_PutBlocksParams, 4);
OCK_ASSERT_SIZE(Out_OCK_DNC_IsStreamEmptyParams, 4);
OCK_ASSERT_SIZE(Out_OCK_DNC_ResetParams, 4);
OCK_ASSERT_SIZE(Out_OCK_DNC_IsStreamReadyParams, 8);
OCK_ASSERT_SIZE(Out_OCK_DNC_MaxCmdSizeInCharParams, 8);
OCK_ASSERT_SIZE(In_OCK_OPLogPostParams, 4);
OCK_ASSERT_SIZE(Out_OCK_OPLogPostParams, 4);
OCK_ASSERT_SIZE(Out_OCK_OPLogFlush, 4);
OCK_ASSERT_SIZE(In_OCK_OPLogDump, 12);
OCK_ASSERT_SIZE(Out_OCK_ETMgr_CreateDeviceParams, 8);
OCK_ASSERT_SIZE(In_OCK_ETMgr_CreateDeviceExParams, 4);
OCK_ASSERT_SIZE(Out_OCK_ETMgr_CreateDeviceExParams, 8);
OCK_ASSERT_SIZE(In_OCK_ETMgr_FreeDeviceParams, 4);
OCK_ASSERT_SIZE(Out_OCK_ETMgr_FreeDeviceParams, 8);
OCK_ASSERT_SIZE(Out_OCK_ETMgr_RegisterPollingEventParams, 8);
OCK_ASSERT_SIZE(Out_OCK_ETMgr_RegisterEventParams, 8);
OCK_ASSERT_SIZE(In_OCK_ETMgr_UnregisterPollingEventParams, 8);
OCK_ASSERT_SIZE(Out_OCK_ETMgr_UnregisterPollingEventParams, 8);
OCK_ASSERT_SIZE(In_OCK_ETMgr_UnregisterEventParams, 8);
OCK_ASSERT_SIZE(Out_OCK_ETMgr_UnregisterEventParams, 8);
OCK_ASSERT_SIZE(In_OCK_ETMgr_DumpRecordsParams, 8);
OCK_ASSERT_SIZE(In_OCK_ETMgr_isAliveParams, 4);
OCK_ASSERT_SIZE(Out_OCK_ETMgr_isAliveParams, 4);
OCK_ASSERT_SIZE(Out_OCK_ETMgr_RegisterPollingEventEx, 8);
OCK_ASSERT_SIZE(Out_OCK_ETMgr_RegisterEventEx, 8);
#undef OCK_ASSERT_SIZE

#endif
