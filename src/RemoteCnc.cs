/*
 * Exposes a remote CNC controller, reached through a TCP link handle, as a set of static "zone"
 * objects whose methods each forward to one CKrnlAPI, RemoteOcApi or OcUser call. Every method
 * takes the link handle as an argument, so the shared zone instances hold no connection state and
 * the caller must supply a valid handle on each call. The tool table writers pack the tool number
 * and compensation type into a 16-bit value and post it as operation-log event 50 through
 * OPLogPost. OPLogReader reads those packed log words back in pages by carrying a dump handle from
 * one call to the next.
 */
using System;
using Calleno.OpenCNC;
using System.Text;

namespace Calleno.OpenCNC
{
    public class RemoteCnc
    {
        /// <summary>
        /// Each zone object is created once, when RemoteCnc is first used, and is shared by every
        /// caller. None of the shown zones stores a link handle, so one instance serves any number
        /// of connections.
        /// </summary>
        static TOptionProtectZone m_OptionProtect = new TOptionProtectZone();
        static TStateZone m_State = new TStateZone();
        static TPLCZone m_PLC = new TPLCZone();
        static TGlobalVariableZone m_GlobalVariable = new TGlobalVariableZone();
        static TDebugVariableZone m_DebugVariable = new TDebugVariableZone();
        static TSystemVariableZone m_SystemVariable = new TSystemVariableZone();
        static TRegistryVariableZone m_RegistryVariable = new TRegistryVariableZone();
        static TSystemParameterZone m_SystemParameter = new TSystemParameterZone();
        static TCncAlarmZone m_CncAlarm = new TCncAlarmZone();
        static TWorkpieceFrameZone m_WorkpieceFrame = new TWorkpieceFrameZone();
        static TToolTableZone m_ToolTable = new TToolTableZone();


        /// <summary>
        /// The accessors return the shared instances. The zone constructors are internal, so code
        /// in other assemblies can reach a zone only through these properties.
        /// </summary>
        public static TOptionProtectZone OptionProtect
        {
            get { return m_OptionProtect; }
        }
        public static TStateZone State
        {
            get { return m_State; }
        }
        public static TPLCZone PLC
        {
            get { return m_PLC; }
        }
        public static TGlobalVariableZone GlobalVar
        {
            get { return m_GlobalVariable; }
        }
        public static TDebugVariableZone DebugVar
        {
            get { return m_DebugVariable; }
        }
        public static TSystemVariableZone SystemVar
        {
            get { return m_SystemVariable; }
        }
        public static TRegistryVariableZone RegistryVar
        {
            get { return m_RegistryVariable; }
        }
        public static TSystemParameterZone Param
        {
            get { return m_SystemParameter; }
        }
        public static TCncAlarmZone Alarm
        {
            get { return m_CncAlarm; }
        }
        public static TWorkpieceFrameZone WorkpieceFrame
        {
            get { return m_WorkpieceFrame; }
        }
        public static TToolTableZone ToolTable
        {
            get { return m_ToolTable; }
        }

        /// <summary>
        /// The flag starts as false, so if the call leaves it untouched the link reads as
        /// disconnected. The call's return value is not examined.
        /// </summary>
        public static bool isConntected(IntPtr lpLinkHandle)
        {
            bool connected = false;
            RemoteOcApi.MultiTCPIsConnected(lpLinkHandle, ref connected);
            return connected;
        }

        /// <summary>
        /// Passes 256 as the size argument and returns whatever string CKrnlAPI hands back, with no
        /// check in this method.
        /// </summary>
        public static string LookupCncDirs(IntPtr lpLinkHandle, string key)
        {
            return CKrnlAPI.MultiTCPNcGetDirs(lpLinkHandle, 256, key);
        }

        public static string GetCncDirFiles(IntPtr lpLinkHandle, string dir)
        {
            return CKrnlAPI.MultiTCPNcGetDirFiles(lpLinkHandle, 256, dir);
        }

        /// <summary>
        /// Fills a 256-character StringBuilder and passes its capacity as the length. Any nonzero
        /// result yields null rather than partial text, so callers must check for null.
        /// </summary>
        public static string RemoteLookup(IntPtr lpLinkHandle, string key)
        {
            StringBuilder buf = new StringBuilder(256);
            int Ret = RemoteOcApi.MultiTCPResMgr_RemoteLookup(lpLinkHandle, key, buf, buf.Capacity);
            if (Ret != 0)
            {
                return null;
            }
            return buf.ToString();
        }
        /// <summary>
        /// Uses 200 as its size argument, not the 256 used by the two directory listings above.
        /// </summary>
        public static TMyFileInfo[] GetCncDirFilesInfo(IntPtr lpLinkHandle, string dir)
        {
            return CKrnlAPI.MultiTCPNcGetDirFilesInfo(lpLinkHandle, 200, dir);
        }
        public static long GetCncFreeSpace(IntPtr lpLinkHandle)
        {
            return CKrnlAPI.MultiTCPNcGetFreeSpace(lpLinkHandle);
        }
        /// <summary>
        /// Asks for the program name, block number and block text together but returns only the
        /// block text; the name and the number are discarded. Any nonzero error gives an empty
        /// string, not null as in RemoteLookup.
        /// </summary>
        public static String GetCncCurBlock(IntPtr lpLinkHandle)
        {
            StringBuilder progName = new StringBuilder(128);
            StringBuilder gcodeBlockStr = new StringBuilder(256);
            int gcodeBlockNum = 0;

            int err = OcUser.MultiTCPGetCncCurBlock(lpLinkHandle,
                               progName, progName.Capacity,
                              ref gcodeBlockNum,
                               gcodeBlockStr, gcodeBlockStr.Capacity);

            if (err != 0)
            {
                return "";
            }
            return Convert.ToString(gcodeBlockStr);
        }
        public static TVersionInfo[] GetVersionInfo(IntPtr lpLinkHandle)
        {
            return CKrnlAPI.MultiTCPNcGetVersionInfo(lpLinkHandle, 16);
        }
        /// <summary>
        /// Packs the event into one 32-bit word, with the ID in the upper 16 bits and the data in
        /// the lower 16. For ID 50 and data 0x0503 the word is 0x00320503. OPLogReader.ReadNext
        /// splits words back in the same way.
        /// </summary>
        public static bool OPLogPost(IntPtr lpLinkHandle, Cnc.TOPLog log)
        {
            return CKrnlAPI.MultiTCPOPLogPost(lpLinkHandle, ((uint)log.ID << 16) | log.Data);
        }
        /// <summary>
        /// Uses the same packing for callers that hold raw values. The tool table writers below
        /// call this overload with event 50.
        /// </summary>
        public static bool OPLogPost(IntPtr lpLinkHandle, ushort eventID, ushort data)
        {
            return CKrnlAPI.MultiTCPOPLogPost(lpLinkHandle, ((uint)eventID << 16) | data);
        }
        public static bool OPLogFlush(IntPtr lpLinkHandle)
        {
            return CKrnlAPI.MultiTCPOPLogFlush(lpLinkHandle);
        }
        /// <summary>
        /// Read-only queries. The three string getters pass 20 as the size argument, and
        /// getModeGroupCoordNumber passes a fixed 1.
        /// </summary>
        public class TOptionProtectZone
        {
            internal TOptionProtectZone() { }

            public String Model(IntPtr lpLinkHandle)
            {
                return CKrnlAPI.MultiTCPSWOP_getModel(lpLinkHandle, 20);
            }
            public Int32 getEnabledAxes(IntPtr lpLinkHandle)
            {
                return CKrnlAPI.MultiTCPSWOP_getEnabledAxes(lpLinkHandle);
            }
            public String Machine(IntPtr lpLinkHandle)
            {
                return CKrnlAPI.MultiTCPSWOP_getMachine(lpLinkHandle, 20);
            }
            public String SerialNo(IntPtr lpLinkHandle)
            {
                return CKrnlAPI.MultiTCPSWOP_getSerialNo(lpLinkHandle, 20);
            }
            public Int32 getModeGroupCoordNumber(IntPtr lpLinkHandle)
            {
                return CKrnlAPI.MultiTCPgetModeGroupCoordNumber(lpLinkHandle, 1);
            }
        }
        /// <summary>
        /// Indices and ranges are passed through without any check, so keeping nFirst and index
        /// within Length is up to the caller.
        /// </summary>
        public class TStateZone
        {
            internal TStateZone() { }
            public int Length(IntPtr lpLinkHandle)
            {
                return CKrnlAPI.MultiTCPNcStateGetCapacity(lpLinkHandle);
            }
            public int[] Dump(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
            {
                return CKrnlAPI.MultiTCPNcStateDump(lpLinkHandle, nFirst, nLengthToRead);
            }

            public string CurrentMainProgram(IntPtr lpLinkHandle)
            {
                return CKrnlAPI.MultiTCPNcGetExeMainProgramName(lpLinkHandle, 80);
            }
            public string CurrentProgram(IntPtr lpLinkHandle)
            {
                return CKrnlAPI.MultiTCPNcGetExeSubProgramName(lpLinkHandle, 80);
            }

            public int GetValue(IntPtr lpLinkHandle, int index)
            {
                return CKrnlAPI.MultiTCPNcStateGetValue(lpLinkHandle, index);
            }
            /// <summary>
            /// The results of the assign call and the relative-position call are not returned, so
            /// failures stay silent at this level.
            /// </summary>
            public void AssignMainProgram(IntPtr lpLinkHandle, string ProgramName, int nSequenceNumber, int nLineNumber)
            {
                CKrnlAPI.MultiTCPNcAssignMainProgram(lpLinkHandle, ProgramName, nSequenceNumber, nLineNumber);
            }
            public void NcPutRelativePosition(IntPtr lpLinkHandle, int index, int RelValue)
            {
                CKrnlAPI.MultiTCPNcPutRelativePosition(lpLinkHandle, index, RelValue, 16);//no matter ch0/ch1
            }
        }
        /// <summary>
        /// Holds one instance of each PLC area zone and no connection state. I, C and S bits and R
        /// registers offer PutValue; O and A bits, timers and counters are read-only through these
        /// classes.
        /// </summary>
        [Serializable]
        public class TPLCZone
        {
            TPlcIBitZone m_PlcIBit = new TPlcIBitZone();
            TPlcOBitZone m_PlcOBit = new TPlcOBitZone();
            TPlcCBitZone m_PlcCBit = new TPlcCBitZone();
            TPlcSBitZone m_PlcSBit = new TPlcSBitZone();
            TPlcABitZone m_PlcABit = new TPlcABitZone();
            TPlcRRegisterZone m_PlcRRegister = new TPlcRRegisterZone();
            TPlcTimerZone m_PlcTimer = new TPlcTimerZone();
            TPlcCounterZone m_PlcCounter = new TPlcCounterZone();
            internal TPLCZone() { }
            public TPlcIBitZone IBit
            {
                get { return m_PlcIBit; }
            }
            public TPlcOBitZone OBit
            {
                get { return m_PlcOBit; }
            }
            public TPlcCBitZone CBit
            {
                get { return m_PlcCBit; }
            }
            public TPlcSBitZone SBit
            {
                get { return m_PlcSBit; }
            }
            public TPlcABitZone ABit
            {
                get { return m_PlcABit; }
            }
            public TPlcRRegisterZone RRegister
            {
                get { return m_PlcRRegister; }
            }
            public TPlcTimerZone Timer
            {
                get { return m_PlcTimer; }
            }
            public TPlcCounterZone Counter
            {
                get { return m_PlcCounter; }
            }
        }
        [Serializable]
        public class TPlcIBitZone
        {
            internal TPlcIBitZone() { }
            /// <summary>
            /// Each Length call makes a full capacity query and keeps only one field of the result.
            /// A loop that tests Length on every pass therefore queries the controller each time.
            /// </summary>
            public int Length(IntPtr lpLinkHandle)
            {
                return CKrnlAPI.MultiTCPLgcGetCapacity(lpLinkHandle).IBits;
            }
            public byte[] Dump(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
            {
                return CKrnlAPI.MultiTCPLgcDumpIBits(lpLinkHandle, nFirst, nLengthToRead);
            }
            public byte GetValue(IntPtr lpLinkHandle, int index)
            {
                return CKrnlAPI.MultiTCPLgcGetIBit(lpLinkHandle, index);
            }
            /// <summary>
            /// Returns CKrnlAPI's int result unchanged, and index is not checked against Length.
            /// </summary>
            public int PutValue(IntPtr lpLinkHandle, int index, byte newVal)
            {
                return CKrnlAPI.MultiTCPLgcPutIBit(lpLinkHandle, index, newVal);
            }
        }
        [Serializable]
        public class TPlcOBitZone
        {
            internal TPlcOBitZone() { }
            public int Length(IntPtr lpLinkHandle)
            {
                return CKrnlAPI.MultiTCPLgcGetCapacity(lpLinkHandle).OBits;
            }
            public byte[] Dump(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
            {
                return CKrnlAPI.MultiTCPLgcDumpOBits(lpLinkHandle, nFirst, nLengthToRead);
            }
            public byte GetValue(IntPtr lpLinkHandle, int index)
            {
                return CKrnlAPI.MultiTCPLgcGetOBit(lpLinkHandle, index);
            }
        }
        [Serializable]
        public class TPlcCBitZone
        {
            internal TPlcCBitZone() { }
            public int Length(IntPtr lpLinkHandle)
            {
                return CKrnlAPI.MultiTCPLgcGetCapacity(lpLinkHandle).CBits;
            }
            public byte[] Dump(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
            {
                return CKrnlAPI.MultiTCPLgcDumpCBits(lpLinkHandle, nFirst, nLengthToRead);
            }
            public byte GetValue(IntPtr lpLinkHandle, int index)
            {
                return CKrnlAPI.MultiTCPLgcGetCBit(lpLinkHandle, index);
            }
            public int PutValue(IntPtr lpLinkHandle, int index, byte newVal)
            {
                return CKrnlAPI.MultiTCPLgcPutCBit(lpLinkHandle, index, newVal);
            }
        }
        [Serializable]
        public class TPlcSBitZone
        {
            internal TPlcSBitZone() { }
            public int Length(IntPtr lpLinkHandle)
            {
                return CKrnlAPI.MultiTCPLgcGetCapacity(lpLinkHandle).SBits;
            }
            public byte[] Dump(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
            {
                return CKrnlAPI.MultiTCPLgcDumpSBits(lpLinkHandle, nFirst, nLengthToRead);
            }
            public byte GetValue(IntPtr lpLinkHandle, int index)
            {
                return CKrnlAPI.MultiTCPLgcGetSBit(lpLinkHandle, index);
            }
            public int PutValue(IntPtr lpLinkHandle, int index, byte newVal)
            {
                return CKrnlAPI.MultiTCPLgcPutSBit(lpLinkHandle, index, newVal);
            }
        }
        [Serializable]
        public class TPlcABitZone
        {
            internal TPlcABitZone() { }
            public int Length(IntPtr lpLinkHandle)
            {
                return CKrnlAPI.MultiTCPLgcGetCapacity(lpLinkHandle).ABits;
            }
            public byte[] Dump(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
            {
                return CKrnlAPI.MultiTCPLgcDumpABits(lpLinkHandle, nFirst, nLengthToRead);
            }
            public byte GetValue(IntPtr lpLinkHandle, int index)
            {
                return CKrnlAPI.MultiTCPLgcGetABit(lpLinkHandle, index);
            }
        }
        [Serializable]
        public class TPlcRRegisterZone
        {
            internal TPlcRRegisterZone() { }
            public int Length(IntPtr lpLinkHandle)
            {
                // The timer, counter and register capacities are int fields and are returned
                // unchanged.
                return CKrnlAPI.MultiTCPLgcGetCapacity(lpLinkHandle).RRegister;
            }
            /// <summary>
            /// Unlike the rest of this class, this uses RemoteOcApi's string loader with the
            /// OPERATE_KERNEL source and passes nNo straight through.
            /// </summary>
            public String GetString(IntPtr lpLinkHandle, int nNo)
            {
                return RemoteOcApi.MultiTCPCncLoadStringExt(lpLinkHandle, (int)eOperateSrc.OPERATE_KERNEL, nNo);
            }
            public int[] Dump(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
            {
                return CKrnlAPI.MultiTCPLgcDumpRRegister(lpLinkHandle, nFirst, nLengthToRead);
            }
            public int GetValue(IntPtr lpLinkHandle, int index)
            {
                return CKrnlAPI.MultiTCPLgcGetRRegister(lpLinkHandle, index);
            }
            public int PutValue(IntPtr lpLinkHandle, int index, int newVal)
            {
                return CKrnlAPI.MultiTCPLgcPutRRegister(lpLinkHandle, index, newVal);
            }
        }
        [Serializable]
        public class TPlcTimerZone
        {
            internal TPlcTimerZone() { }
            public int Length(IntPtr lpLinkHandle)
            {
                return CKrnlAPI.MultiTCPLgcGetCapacity(lpLinkHandle).Timer;
            }
            /// <summary>
            /// Timer and counter dumps return TPlcTimer and TPlcCounter structs rather than raw
            /// ints.
            /// </summary>
            public TPlcTimer[] Dump(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
            {
                return CKrnlAPI.MultiTCPLgcDumpTimer(lpLinkHandle, nFirst, nLengthToRead);
            }
            public TPlcTimer GetValue(IntPtr lpLinkHandle, int index)
            {
                return CKrnlAPI.MultiTCPLgcGetTimer(lpLinkHandle, index);
            }
        }
        [Serializable]
        public class TPlcCounterZone
        {
            internal TPlcCounterZone() { }
            public int Length(IntPtr lpLinkHandle)
            {
                return CKrnlAPI.MultiTCPLgcGetCapacity(lpLinkHandle).Counter;
            }
            public TPlcCounter[] Dump(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
            {
                return CKrnlAPI.MultiTCPLgcDumpCounter(lpLinkHandle, nFirst, nLengthToRead);
            }
            public TPlcCounter GetValue(IntPtr lpLinkHandle, int index)
            {
                return CKrnlAPI.MultiTCPLgcGetCounter(lpLinkHandle, index);
            }
        }


        /// <summary>
        /// Global variables are untyped Objects, so CKrnlAPI decides which value types PutValue
        /// accepts and GetValue returns. PutValue returns nothing, so this method does not report a
        /// failed write.
        /// </summary>
        public class TGlobalVariableZone
        {
            internal TGlobalVariableZone()
            {
            }

            public int Length(IntPtr lpLinkHandle)
            {
                return CKrnlAPI.MultiTCPNcGlobalGetCapacity(lpLinkHandle);
            }

            public Object GetValue(IntPtr lpLinkHandle, int nNo)
            {
                return CKrnlAPI.MultiTCPNcGlobalGetValue(lpLinkHandle, nNo);
            }

            public void PutValue(IntPtr lpLinkHandle, int nNo, Object newVal)
            {
                CKrnlAPI.MultiTCPNcGlobalPutValue(lpLinkHandle, nNo, newVal);
            }

            public Object[] Dump(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
            {
                return CKrnlAPI.MultiTCPNcGlobalDump(lpLinkHandle, nFirst, nLengthToRead);
            }
        }

        /// <summary>
        /// Variables are addressed by an ID plus a number. There is no Length here, so this class
        /// offers no way to learn the valid nNo range for an ID.
        /// </summary>
        public class TSystemVariableZone
        {
            internal TSystemVariableZone()
            {
            }

            public Object[] Dump(IntPtr lpLinkHandle, int ID, int nFirst, int nLengthToRead)
            {
                return CKrnlAPI.MultiTCPNcCoordVarDump(lpLinkHandle, ID, nFirst, nLengthToRead);
            }

            public Object GetValue(IntPtr lpLinkHandle, int ID, int nNo)
            {
                return CKrnlAPI.MultiTCPNcCoordVarGetValue(lpLinkHandle, ID, nNo);
            }

            public void PutValue(IntPtr lpLinkHandle, int ID, int nNo, Object newVal)
            {
                CKrnlAPI.MultiTCPNcCoordVarPutValue(lpLinkHandle, ID, nNo, newVal);
            }
        }

        /// <summary>
        /// There is no Length or Dump here, so registry entries are reached only one index at a
        /// time.
        /// </summary>
        public class TRegistryVariableZone
        {
            internal TRegistryVariableZone()
            {
            }
            public int RegistryVersion(IntPtr lpLinkHandle)
            {
                return CKrnlAPI.MultiTCPRegistryGetVersion(lpLinkHandle);
            }
            public int GetValue(IntPtr lpLinkHandle, int index)
            {
                return CKrnlAPI.MultiTCPRegistryGetValue(lpLinkHandle, index);
            }
            public int PutValue(IntPtr lpLinkHandle, int index, int newVal)
            {
                return CKrnlAPI.MultiTCPRegistryPutValue(lpLinkHandle, index, newVal);
            }
        }
        /// <summary>
        /// Debug variables are read-only here: only the capacity query and block dumps are offered.
        /// </summary>
        [Serializable]
        public class TDebugVariableZone
        {
            internal TDebugVariableZone() { }
            public int Length(IntPtr lpLinkHandle)
            {
                return CKrnlAPI.MultiTCPNcDebugGetCapacity(lpLinkHandle);

            }
            public int[] Dump(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
            {
                return CKrnlAPI.MultiTCPNcDebugDump(lpLinkHandle, nFirst, nLengthToRead);
            }
        }

        public class TSystemParameterZone
        {
            internal TSystemParameterZone()
            {
            }
            /// <summary>
            /// Returns the parameter descriptions from MultiTCPParamDump. GetValue and PutValue
            /// address parameters by index.
            /// </summary>
            public TParamSpec[] GetSchema(IntPtr lpLinkHandle)
            {
                return CKrnlAPI.MultiTCPParamDump(lpLinkHandle);
            }
            public int GetValue(IntPtr lpLinkHandle, int index)
            {
                // The value starts at 0 and the call's result is ignored, so a failed read cannot
                // be told apart from a parameter whose value is 0.
                Int32 nValue = 0;
                CKrnlAPI.MultiTCPParamGetValue(lpLinkHandle, index, ref nValue);
                return nValue;
            }
            public int PutValue(IntPtr lpLinkHandle, int index, int newVal)
            {
                return CKrnlAPI.MultiTCPParamPutValue(lpLinkHandle, index, newVal);
            }
        }

        /// <summary>
        /// PendingCount is a separate query, so its number can differ from the length of a later
        /// GetPending result if alarms change between the two calls. GetHistory and GetPending pass
        /// fixed sizes of 400 and 40.
        /// </summary>
        public class TCncAlarmZone
        {
            internal TCncAlarmZone() { }

            public int PendingCount(IntPtr lpLinkHandle)
            {
                return CKrnlAPI.MultiTCPNcGetPendingAlarmSize(lpLinkHandle);
            }

            public TAlarmInfo[] GetHistory(IntPtr lpLinkHandle)
            {
                return CKrnlAPI.MultiTCPNcDumpAlarmHistory(lpLinkHandle, 400);
            }

            public TAlarmInfo[] GetPending(IntPtr lpLinkHandle)
            {
                return CKrnlAPI.MultiTCPNcDumpPendingAlarm(lpLinkHandle, 40);
            }
        }

        public class TWorkpieceFrameZone
        {
            internal TWorkpieceFrameZone() { }

            /// <summary>
            /// Frame number 0 selects the external workpiece zero through its own API. Any other
            /// number, including a negative one, goes unchanged to the numbered-frame call.
            /// </summary>
            public TWorkpieceFrame GetWorkpieceFrame(IntPtr lpLinkHandle, int nNo)
            {
                if (nNo == 0)
                    return CKrnlAPI.MultiTCPNcGetExternWorkpieceZero(lpLinkHandle);
                else
                    return CKrnlAPI.MultiTCPNcGetWorkpieceZero(lpLinkHandle, nNo);
            }

            /// <summary>
            /// Uses the same split between 0 and nonzero as GetWorkpieceFrame, so a frame read with
            /// a number is written back to the same place.
            /// </summary>
            public void PutWorkpieceFrame(IntPtr lpLinkHandle, int nNo, TWorkpieceFrame newVal)
            {
                if (nNo == 0)
                    CKrnlAPI.MultiTCPNcPutExternWorkpieceZero(lpLinkHandle, newVal);
                else
                    CKrnlAPI.MultiTCPNcPutWorkpieceZero(lpLinkHandle, nNo, newVal);
            }
        }

        /// <summary>
        /// Both tables use the same tool compensation API and differ only in how tool numbers map
        /// to slots: one slot per mill tool, six per lathe tool.
        /// </summary>
        public class TToolTableZone
        {
            TMillToolTable m_MillToolTable = new TMillToolTable();
            TLatheToolTable m_LatheToolTable = new TLatheToolTable();
            internal TToolTableZone() { }

            public TMillToolTable Mill { get { return m_MillToolTable; } }
            public TLatheToolTable Lathe { get { return m_LatheToolTable; } }
        }

        public class TMillToolTable
        {
            internal TMillToolTable() { }

            /// <summary>
            /// Fixed at 800 rather than queried from the controller.
            /// </summary>
            public int Length
            {
                get { return 800; }
            }

            public Cnc.TMillTool GetMillTool(IntPtr lpLinkHandle, int index)
            {
                // Reads exactly one slot. A failed read or an empty array leads to null here.
                TToolOffset[] ToolOffset = CKrnlAPI.MultiTCPNcGetToolCompensation(lpLinkHandle, index, 1);

                if ((null != ToolOffset) && (ToolOffset.Length > 0))
                {
                    // Only the length and radius geometry and wear values are copied, and the
                    // slot's ToolNose and ToolAngle are dropped. PutMillTool writes those two
                    // fields as 0.
                    Cnc.TMillTool MillTool = new Cnc.TMillTool();

                    MillTool.LengthGeometry = ToolOffset[0].LengthGeometry;
                    MillTool.LengthWear = ToolOffset[0].LengthWear;
                    MillTool.RadiusGeometry = ToolOffset[0].RadiusGeometry;
                    MillTool.RadiusWear = ToolOffset[0].RadiusWear;
                    return MillTool;
                }
                else
                {
                    return null;
                }
            }
            /// <summary>
            /// Writes the single slot at ToolNo, the same index GetMillTool reads, then logs event
            /// 50. The write's result is not checked before the log is posted.
            /// </summary>
            public void PutMillTool(IntPtr lpLinkHandle, Cnc.TMillTool ToolData, int ToolNo, Cnc.ToolCompenstation ToolComType)
            {
                TToolOffset[] ToolOffset = new TToolOffset[1];

                ToolOffset[0].ToolNose = 0;
                ToolOffset[0].ToolAngle = 0;
                ToolOffset[0].LengthGeometry = ToolData.LengthGeometry;
                ToolOffset[0].LengthWear = ToolData.LengthWear;
                ToolOffset[0].RadiusGeometry = ToolData.RadiusGeometry;
                ToolOffset[0].RadiusWear = ToolData.RadiusWear;

                CKrnlAPI.MultiTCPNcPutToolCompensation(lpLinkHandle, ToolNo, ToolOffset, 1);


                // Puts ToolNo in the high byte and the compensation type in the low bits: ToolNo 3
                // with a type value of 2 gives 0x0302. The ushort cast keeps only 16 bits, so a
                // ToolNo above 255 loses its top bits.
                ushort evtSubData = (ushort)((ToolNo << 8) | (ushort)ToolComType);
                RemoteCnc.OPLogPost(lpLinkHandle, 50, evtSubData);
            }
        }

        /// <summary>
        /// Each lathe tool spans six slots: three consecutive slots starting at ToolNo*3-2, and
        /// three more at the same positions plus 400.
        /// </summary>
        public class TLatheToolTable
        {
            internal TLatheToolTable() { }

            /// <summary>
            /// Fixed at 96. With three slots per tool, the first block reaches slot 288 and stays
            /// below the second block, which starts at 401 for tool 1.
            /// </summary>
            public int Length
            {
                get { return 96; }
            }
            public Cnc.TLatheTool GetLatheTool(IntPtr lpLinkHandle, int index)
            {
                Cnc.TLatheTool LatheTool = new Cnc.TLatheTool();
                // For index 1 this reads slots 1 to 3, and for index 2 it reads slots 4 to 6. The
                // first two slots supply only length values; the third also supplies nose, angle
                // and radius.
                TToolOffset[] ToolOffset = CKrnlAPI.MultiTCPNcGetToolCompensation(lpLinkHandle, ((index * 3) - 2), 3);
                // A failed or short read is skipped, not reported. The tool is still returned, and
                // the skipped fields keep whatever values the new object holds.
                if ((null != ToolOffset) && (ToolOffset.Length >= 3))
                {
                    LatheTool.LengthGeometry[0] = ToolOffset[0].LengthGeometry;
                    LatheTool.LengthWear[0] = ToolOffset[0].LengthWear;
                    LatheTool.LengthGeometry[1] = ToolOffset[1].LengthGeometry;
                    LatheTool.LengthWear[1] = ToolOffset[1].LengthWear;
                    LatheTool.ToolNose = ToolOffset[2].ToolNose;
                    LatheTool.ToolAngle = ToolOffset[2].ToolAngle;
                    LatheTool.LengthGeometry[2] = ToolOffset[2].LengthGeometry;
                    LatheTool.LengthWear[2] = ToolOffset[2].LengthWear;
                    LatheTool.RadiusGeometry = ToolOffset[2].RadiusGeometry;
                    LatheTool.RadiusWear = ToolOffset[2].RadiusWear;
                }
                // Reads the second block: index 1 reads slots 401 to 403 and fills length entries
                // 3 to 5.
                ToolOffset = CKrnlAPI.MultiTCPNcGetToolCompensation(lpLinkHandle, ((index * 3) - 2 + 400), 3);
                if ((null != ToolOffset) && (ToolOffset.Length >= 3))
                {
                    LatheTool.LengthGeometry[3] = ToolOffset[0].LengthGeometry;
                    LatheTool.LengthWear[3] = ToolOffset[0].LengthWear;
                    LatheTool.LengthGeometry[4] = ToolOffset[1].LengthGeometry;
                    LatheTool.LengthWear[4] = ToolOffset[1].LengthWear;
                    LatheTool.LengthGeometry[5] = ToolOffset[2].LengthGeometry;
                    LatheTool.LengthWear[5] = ToolOffset[2].LengthWear;
                }

                return LatheTool;
            }
            /// <summary>
            /// Writes only the one slot chosen by ToolComType and AxisNo, not the whole tool, and
            /// then logs event 50.
            /// </summary>
            public void PutLatheTool(IntPtr lpLinkHandle, Cnc.TLatheTool ToolData, int ToolNo, int AxisNo, Cnc.ToolCompenstation ToolComType)
            {
                TToolOffset[] ToolOffset = new TToolOffset[1];

                switch (ToolComType)
                {
                    case Cnc.ToolCompenstation.LatheLengthGeometry:
                    case Cnc.ToolCompenstation.LatheLengthWear:
                        // AxisNo 0, 1 and 2 map to slots ToolNo*3-2, ToolNo*3-1 and ToolNo*3;
                        // AxisNo 3, 4 and 5 map to those slots plus 400. These are the slots
                        // GetLatheTool reads. An AxisNo outside 0 to 5 writes nothing but is still
                        // logged.
                        switch (AxisNo)
                        {
                            case 0:
                                // Every slot except the third gets nose, angle and radius written
                                // as 0, so writing an axis length also zeroes those fields in that
                                // slot.
                                ToolOffset[0].ToolNose = 0;
                                ToolOffset[0].ToolAngle = 0;
                                ToolOffset[0].LengthGeometry = ToolData.LengthGeometry[0];
                                ToolOffset[0].LengthWear = ToolData.LengthWear[0];
                                ToolOffset[0].RadiusGeometry = 0;
                                ToolOffset[0].RadiusWear = 0;
                                CKrnlAPI.MultiTCPNcPutToolCompensation(lpLinkHandle, ((ToolNo * 3) - 2), ToolOffset, 1);
                                break;
                            case 1:
                                ToolOffset[0].ToolNose = 0;
                                ToolOffset[0].ToolAngle = 0;
                                ToolOffset[0].LengthGeometry = ToolData.LengthGeometry[1];
                                ToolOffset[0].LengthWear = ToolData.LengthWear[1];
                                ToolOffset[0].RadiusGeometry = 0;
                                ToolOffset[0].RadiusWear = 0;
                                CKrnlAPI.MultiTCPNcPutToolCompensation(lpLinkHandle, ((ToolNo * 3) - 1), ToolOffset, 1);
                                break;
                            // Axis 2 shares its slot with the nose, angle and radius data, so
                            // writing it also writes ToolData's nose, angle and radius values.
                            case 2:
                                ToolOffset[0].ToolNose = ToolData.ToolNose;
                                ToolOffset[0].ToolAngle = ToolData.ToolAngle;
                                ToolOffset[0].LengthGeometry = ToolData.LengthGeometry[2];
                                ToolOffset[0].LengthWear = ToolData.LengthWear[2];
                                ToolOffset[0].RadiusGeometry = ToolData.RadiusGeometry;
                                ToolOffset[0].RadiusWear = ToolData.RadiusWear;
                                CKrnlAPI.MultiTCPNcPutToolCompensation(lpLinkHandle, ((ToolNo * 3)), ToolOffset, 1);
                                break;
                            case 3:
                                ToolOffset[0].ToolNose = 0;
                                ToolOffset[0].ToolAngle = 0;
                                ToolOffset[0].LengthGeometry = ToolData.LengthGeometry[3];
                                ToolOffset[0].LengthWear = ToolData.LengthWear[3];
                                ToolOffset[0].RadiusGeometry = 0;
                                ToolOffset[0].RadiusWear = 0;
                                CKrnlAPI.MultiTCPNcPutToolCompensation(lpLinkHandle, ((ToolNo * 3) - 2 + 400), ToolOffset, 1);
                                break;
                            case 4:
                                ToolOffset[0].ToolNose = 0;
                                ToolOffset[0].ToolAngle = 0;
                                ToolOffset[0].LengthGeometry = ToolData.LengthGeometry[4];
                                ToolOffset[0].LengthWear = ToolData.LengthWear[4];
                                ToolOffset[0].RadiusGeometry = 0;
                                ToolOffset[0].RadiusWear = 0;
                                CKrnlAPI.MultiTCPNcPutToolCompensation(lpLinkHandle, ((ToolNo * 3) - 1 + 400), ToolOffset, 1);
                                break;
                            case 5:
                                ToolOffset[0].ToolNose = 0;
                                ToolOffset[0].ToolAngle = 0;
                                ToolOffset[0].LengthGeometry = ToolData.LengthGeometry[5];
                                ToolOffset[0].LengthWear = ToolData.LengthWear[5];
                                ToolOffset[0].RadiusGeometry = 0;
                                ToolOffset[0].RadiusWear = 0;
                                CKrnlAPI.MultiTCPNcPutToolCompensation(lpLinkHandle, ((ToolNo * 3) + 400), ToolOffset, 1);
                                break;
                        }
                        // The increment runs after the write. In the length cases the logged axis
                        // field is therefore AxisNo + 1: AxisNo 0 logs 1, and AxisNo 5 logs 6.
                        AxisNo++;
                        break;
                    // Nose, angle and radius all live in the third slot, ToolNo*3, so each of
                    // these types rewrites that whole slot from ToolData, including length entry
                    // 2. AxisNo is not used for the write and is logged unchanged.
                    case Cnc.ToolCompenstation.LatheToolNose:
                    case Cnc.ToolCompenstation.LatheToolAngle:
                    case Cnc.ToolCompenstation.LatheRadiusGeometry:
                    case Cnc.ToolCompenstation.LatheRadiusWear:
                        ToolOffset[0].ToolNose = ToolData.ToolNose;
                        ToolOffset[0].ToolAngle = ToolData.ToolAngle;
                        ToolOffset[0].LengthGeometry = ToolData.LengthGeometry[2];
                        ToolOffset[0].LengthWear = ToolData.LengthWear[2];
                        ToolOffset[0].RadiusGeometry = ToolData.RadiusGeometry;
                        ToolOffset[0].RadiusWear = ToolData.RadiusWear;
                        CKrnlAPI.MultiTCPNcPutToolCompensation(lpLinkHandle, ((ToolNo * 3)), ToolOffset, 1);
                        break;
                }
                // Puts ToolNo in the high byte, the axis in bits 4 to 7 and the type in the low
                // bits. ToolNo 2, an axis value of 1 and a type value of 3 give 0x0213.
                ushort evtSubData = (ushort)((ToolNo << 8) | (ushort)(AxisNo << 4) | (ushort)ToolComType);
                RemoteCnc.OPLogPost(lpLinkHandle, 50, evtSubData);
            }
        }
        /// <summary>
        /// Reads the controller's operation log in pages. _DumpHandle, _ReadCount and
        /// _EstimateRemainingCount are inherited from the base class. The handle returned by each
        /// dump call is stored and passed into the next call.
        /// </summary>
        public class OPLogReader : Cnc.OPLogReader
        {
            IntPtr _lpLinkHandle = new IntPtr(0);

            public OPLogReader(IntPtr lpLinkHandle)
            {
                _lpLinkHandle = lpLinkHandle;
                // _ReadCount is 0 at this point, so the first ReadNext sends the first-read flag.
                // The estimate call passes no buffer, so it reads no entries.
                _ReadCount = 0;
                _EstimateRemainingCount = EstimateRemaininfCountOnly();
                _DumpHandle = 0;
            }

            public override Cnc.TOPLog[] ReadNext(uint count)
            {
                // A -1 from an earlier dump ends the reader: every later call returns null without
                // contacting the controller. The constructor never stores -1, because
                // EstimateRemaininfCountOnly turns it into 0.
                if (_EstimateRemainingCount == -1) return null;

                // The handle goes through a local so that the value the call writes back can then
                // be stored in _DumpHandle.
                uint LocalDumpHandle = _DumpHandle;
                uint[] logBuffer = new uint[count];
                // count is passed by ref, and the value the call writes back becomes the number of
                // words decoded below. The last argument is 1 only while _ReadCount is 0 and is 0
                // after that.
                _EstimateRemainingCount = CKrnlAPI.MultiTCPOPLogDump(_lpLinkHandle, ref LocalDumpHandle, logBuffer, ref count, (_ReadCount == 0) ? ((byte)1) : ((byte)0));
                _DumpHandle = LocalDumpHandle;
                if (_EstimateRemainingCount == -1) return null;

                _ReadCount += count;

                Cnc.TOPLog[] retval = new Cnc.TOPLog[count];
                for (int i = 0; i < count; ++i)
                {
                    // Casting to int makes >> an arithmetic shift, but the ushort cast keeps only
                    // the low 16 bits, so the ID is the upper half of the word either way. For
                    // example, 0x00320503 gives ID 0x32 and Data 0x0503.
                    int logWord = (int)logBuffer[i];
                    retval[i].ID = (ushort)(logWord >> 16);
                    retval[i].Data = (ushort)(logWord & 0x0000FFFF);
                }
                return retval;
            }

            /// <summary>
            /// Calls the dump with a null buffer, a count of 0, a fresh handle of 0 and the
            /// first-read flag, so only the remaining count comes back. A result of -1 is reported
            /// as 0.
            /// </summary>
            protected override Int32 EstimateRemaininfCountOnly()
            {
                uint count = 0;
                uint dumpHandle = 0;
                Int32 remaining = CKrnlAPI.MultiTCPOPLogDump(_lpLinkHandle, ref dumpHandle, null, ref count, 1);
                if (remaining == -1) remaining = 0;
                return remaining;
            }
        }
    }

}
