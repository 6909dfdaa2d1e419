/*
 * Exposes controller kernel storage as small accessor classes: registry, global, debug and system
 * variables, parameters, work frames, precision records, PLC bits and registers, state words,
 * alarms, option and hardware info, tool tables, servo access, the operation log and the DNC
 * stream. Almost every member passes straight through to CKrnlAPI or OcApi, so reads and writes
 * reach the kernel on each call; only two zones cache a string. The tool tables turn tool numbers
 * into compensation record numbers, and their Put methods also post an operation-log event that
 * OPLogReader later reads back as 32-bit records.
 */
using System;

namespace Calleno.OpenCNC
{
	public partial class Cnc
	{

		#region Registry and Parameter

		#region Registry Variable

		/// <summary>
		/// Integer registry values go through CKrnlAPI, while registry strings go through OcApi
		/// with the registry source selector. The global-variable and R-register zones use the same
		/// string calls with a different selector, so only that selector decides which store is
		/// touched.
		/// </summary>
		public class TRegistryVariableZone
		{
			/// <summary>
			/// Internal constructor: outside code reaches this zone only through the single
			/// instance that Cnc.RegistryVar returns.
			/// </summary>
			internal TRegistryVariableZone() { }

			public string GetString(int nNo)
			{
				return OcApi.CncLoadStringExt((int)eOperateSrc.OPERATE_REGISTRY, nNo);
			}

			public void PutString(int nNo, string newVal)
			{
				OcApi.CncSaveStringExt((int)eOperateSrc.OPERATE_REGISTRY, nNo, newVal);
			}

			/// <summary>
			/// Queried from the kernel on every read; nothing is cached here.
			/// </summary>
			public int RegistryVersion
			{
				get
				{
					return CKrnlAPI.RegistryGetVersion();
				}
			}

			/// <summary>
			/// Reads and writes one integer slot by index, and this wrapper does no range check
			/// before the call.
			/// </summary>
			public int this[int index]
			{
				get
				{
					return CKrnlAPI.RegistryGetValue(index);
				}
				set
				{
					CKrnlAPI.RegistryPutValue(index, value);
				}
			}
		}

		#endregion

		#region Global Variable

		/// <summary>
		/// Global variables are exchanged as object, so callers must cast indexer results and Dump
		/// elements to the type the kernel hands back.
		/// </summary>
		public class TGlobalVariableZone
		{
			internal TGlobalVariableZone() { }

			/// <summary>
			/// Capacity is asked for again on every access, so a loop written as i &lt; Length
			/// makes one kernel call per iteration.
			/// </summary>
			public int Length
			{
				get { return CKrnlAPI.NcGlobalGetCapacity(); }
			}

			public string GetString(int nNo)
			{
				return OcApi.CncLoadStringExt((int)eOperateSrc.OPERATE_MACRO, nNo);
			}

			public void PutString(int nNo, string newVal)
			{
				OcApi.CncSaveStringExt((int)eOperateSrc.OPERATE_MACRO, nNo, newVal);
			}

			/// <summary>
			/// Private helpers behind the indexer, which is the only public path for single values.
			/// </summary>
			private object GetValue(int nNo)
			{
				return CKrnlAPI.NcGlobalGetValue(nNo);
			}

			private void PutValue(int nNo, object newVal)
			{
				CKrnlAPI.NcGlobalPutValue(nNo, newVal);
			}

			/// <summary>
			/// Reads nLengthToRead values starting at nFirst in one kernel call. For example,
			/// Dump(100, 5) asks for slots 100 to 104 instead of making five indexer calls.
			/// </summary>
			public object[] Dump(int nFirst, int nLengthToRead)
			{
				return CKrnlAPI.NcGlobalDump(nFirst, nLengthToRead);
			}

			public object this[int index]
			{
				get { return GetValue(index); }
				set { PutValue(index, value); }
			}
		}

		#endregion

		#region Debug Variable

		/// <summary>
		/// Debug variables are read-only here: the class offers only capacity and block dumps of
		/// integers, with no indexer or setter.
		/// </summary>
		[Serializable]
		public class TDebugVariableZone
		{
			internal TDebugVariableZone() { }

			public int Length
			{
				get { return CKrnlAPI.NcDebugGetCapacity(); }
			}

			public int[] Dump(int nFirst, int nLengthToRead)
			{
				return CKrnlAPI.NcDebugDump(nFirst, nLengthToRead);
			}
		}

		#endregion

		#region System Variable

		/// <summary>
		/// System variables are addressed by two keys, an ID and an index, both for single values
		/// and for dumps; Dump(ID, first, n) reads n values under one ID.
		/// </summary>
		public class TSystemVariableZone
		{
			internal TSystemVariableZone() { }

			public object[] Dump(int ID, int nFirst, int nLengthToRead)
			{
				return CKrnlAPI.NcCoordVarDump(ID, nFirst, nLengthToRead);
			}

			/// <summary>
			/// Two-key indexer: Cnc.SystemVar[id, i] reads a slot, and assigning to it writes the
			/// same slot through the matching put call.
			/// </summary>
			public object this[int ID, int index]
			{
				get { return CKrnlAPI.NcCoordVarGetValue(ID, index); }
				set
				{
					CKrnlAPI.NcCoordVarPutValue(ID, index, value);
				}
			}
		}
		#endregion

		#region System Parameter

		/// <summary>
		/// Parameters are read and written as int by index, and the schema dump describes them as
		/// TParamSpec records.
		/// </summary>
		public class TSystemParameterZone
		{
			internal TSystemParameterZone() { }

			/// NOTE: Schema is scrolled horizontally.
			/// Use CoordId as the sub-index to tease out desire coordinate.
			public TParamSpec[] GetSchema()
			{
				return CKrnlAPI.ParamDump();
			}

			/// <summary>
			/// The getter starts from 0 and returns whatever the kernel call leaves in the ref
			/// argument. Only that ref value is used.
			/// </summary>
			public int this[int index]
			{
				get
				{
					int nValue = 0;
					CKrnlAPI.ParamGetValue(index, ref nValue);
					return nValue;
				}
				set
				{
					CKrnlAPI.ParamPutValue(index, value);
				}
			}

			/// <summary>
			/// SpeedLevel and SmoothLevel share one pair of quick-level calls and differ only in
			/// selector 0 versus 1.
			/// </summary>
			public int SpeedLevel
			{
				get { return CKrnlAPI.NcGetQuickParamLv(0); }
				set { CKrnlAPI.NcPutQuickParamLv(0, value); }
			}

			public int SmoothLevel
			{
				get { return CKrnlAPI.NcGetQuickParamLv(1); }
				set { CKrnlAPI.NcPutQuickParamLv(1, value); }
			}
		}

		#endregion

		#region Workpiece Frame

		public class TWorkpieceFrameZone
		{
			internal TWorkpieceFrameZone() { }

			/// <summary>
			/// Number 0 goes to the extern workpiece zero calls and every other number to the
			/// numbered workpiece zero calls. The getter and the setter branch the same way, so
			/// frame 0 is a separate record, not the first of the numbered set.
			/// </summary>
			public TWorkpieceFrame this[int nNo]
			{
				get
				{
					return (nNo == 0) ? CKrnlAPI.NcGetExternWorkpieceZero() : CKrnlAPI.NcGetWorkpieceZero(nNo);
				}
				set
				{
					if (nNo == 0)
						CKrnlAPI.NcPutExternWorkpieceZero(value);
					else
						CKrnlAPI.NcPutWorkpieceZero(nNo, value);
				}
			}
		}
		#endregion

		#region  Precision Parameter Record

		public class TPrecisionRecordZone
		{
			internal TPrecisionRecordZone() { }

			/// <summary>
			/// QuickLV1 and QuickLV9 use selectors 0 and 1 of the same quick-setting calls. The
			/// names carry 1 and 9, but the selectors passed are 0 and 1.
			/// </summary>
			public TPrecisionRecord QuickLV1
			{
				get { return CKrnlAPI.NcGetQuickParamSetting(0); }
				set
				{
					CKrnlAPI.NcPutQuickParamSetting(0, value);
				}
			}

			public TPrecisionRecord QuickLV9
			{
				get { return CKrnlAPI.NcGetQuickParamSetting(1); }
				set
				{
					CKrnlAPI.NcPutQuickParamSetting(1, value);
				}
			}

			/// <summary>
			/// Numbered precision records go through separate calls from the two quick settings
			/// above.
			/// </summary>
			public TPrecisionRecord this[int nNo]
			{
				get { return CKrnlAPI.NcGetPrecisionParameter(nNo); }
				set { CKrnlAPI.NcPutPrecisionParameter(nNo, value); }
			}
		}
		#endregion
		#endregion // @ Registry and Parameter

		#region LGC-LOG

		/// <summary>
		/// Each bit, register, timer and counter zone is created once when TPLCZone is built. The
		/// properties return those same instances, so callers may keep references to them.
		/// </summary>
		[Serializable]
		public class TPLCZone
		{
			private TPlcIBitZone m_PlcIBit = new TPlcIBitZone();
			private TPlcOBitZone m_PlcOBit = new TPlcOBitZone();
			private TPlcCBitZone m_PlcCBit = new TPlcCBitZone();
			private TPlcSBitZone m_PlcSBit = new TPlcSBitZone();
			private TPlcABitZone m_PlcABit = new TPlcABitZone();
			private TPlcRRegisterZone m_PlcRRegister = new TPlcRRegisterZone();
			private TPlcTimerZone m_PlcTimer = new TPlcTimerZone();
			private TPlcCounterZone m_PlcCounter = new TPlcCounterZone();

			internal TPLCZone()
			{
			}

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

			public int Length
			{
				get { return CKrnlAPI.LgcGetCapacity().IBits; }
			}

			public byte[] Dump(int nFirst, int nLengthToRead)
			{
				return CKrnlAPI.LgcDumpIBits(nFirst, nLengthToRead);
			}

			public byte this[int index]
			{
				get { return CKrnlAPI.LgcGetIBit(index); }
				set { CKrnlAPI.LgcPutIBit(index,value); }
			}
		}

		/// <summary>
		/// O bits are read-only here: the indexer has only a getter, so this class cannot write an
		/// output bit.
		/// </summary>
		[Serializable]
		public class TPlcOBitZone
		{
			internal TPlcOBitZone() { }

			public int Length
			{
				get { return CKrnlAPI.LgcGetCapacity().OBits; }
			}

			public byte[] Dump(int nFirst, int nLengthToRead)
			{
				return CKrnlAPI.LgcDumpOBits(nFirst, nLengthToRead);
			}

			public byte this[int index]
			{
				get { return CKrnlAPI.LgcGetOBit(index); }
			}
		}

		[Serializable]
		public class TPlcCBitZone 
		{
			internal TPlcCBitZone() { }

			public int Length
			{
				get { return CKrnlAPI.LgcGetCapacity().CBits; }
			}

			public byte[] Dump(int nFirst, int nLengthToRead)
			{
				return CKrnlAPI.LgcDumpCBits(nFirst, nLengthToRead);
			}

			public byte this[int index]
			{
				get { return CKrnlAPI.LgcGetCBit(index); }
				set { CKrnlAPI.LgcPutCBit(index, value); }
			}
		}

		[Serializable]
		public class TPlcSBitZone
		{
			internal TPlcSBitZone() { }

			public int Length
			{
				get { return CKrnlAPI.LgcGetCapacity().SBits; }
			}

			public byte[] Dump(int nFirst, int nLengthToRead)
			{
				return CKrnlAPI.LgcDumpSBits(nFirst, nLengthToRead);
			}

			public byte this[int index]
			{
				get { return CKrnlAPI.LgcGetSBit(index); }
				set { CKrnlAPI.LgcPutSBit(index, value); }
			}
		}
		/// <summary>
		/// A bits, like O bits, expose no setter.
		/// </summary>
		[Serializable]
		public class TPlcABitZone
		{
			internal TPlcABitZone() { }

			public int Length
			{
				get { return CKrnlAPI.LgcGetCapacity().ABits; }
			}

			public byte[] Dump(int nFirst, int nLengthToRead)
			{
				return CKrnlAPI.LgcDumpABits(nFirst, nLengthToRead);
			}

			public byte this[int index]
			{
				get { return CKrnlAPI.LgcGetABit(index); }
			}
		}

		/// <summary>
		/// R registers are ints. Their string form uses the kernel source selector of the shared
		/// string calls, so GetString and PutString here do not touch registry or macro strings.
		/// </summary>
		[Serializable]
		public class TPlcRRegisterZone 
		{
			internal TPlcRRegisterZone() { }

			public int Length
			{
				get { return CKrnlAPI.LgcGetCapacity().RRegister; }
			}

			public string GetString(int nNo)
			{
				return OcApi.CncLoadStringExt((int)eOperateSrc.OPERATE_KERNEL, nNo);
			}

			public void PutString(int nNo, string newVal)
			{
				OcApi.CncSaveStringExt((int)eOperateSrc.OPERATE_KERNEL, nNo, newVal);
			}

			public int[] Dump(int nFirst, int nLengthToRead)
			{
				return CKrnlAPI.LgcDumpRRegister(nFirst, nLengthToRead);
			}

			public int this[int index]
			{
				get { return CKrnlAPI.LgcGetRRegister(index); }
				set { CKrnlAPI.LgcPutRRegister(index, value); }
			}
		}

		/// <summary>
		/// Timers and counters come back as TPlcTimer and TPlcCounter records and are read-only
		/// through these indexers.
		/// </summary>
		[Serializable]
		public class TPlcTimerZone 
		{
			internal TPlcTimerZone() { }

			public int Length
			{
				get { return CKrnlAPI.LgcGetCapacity().Timer; }
			}

			public TPlcTimer[] Dump(int nFirst, int nLengthToRead)
			{
				return CKrnlAPI.LgcDumpTimer(nFirst, nLengthToRead);
			}

			public TPlcTimer this[int index]
			{
				get { return CKrnlAPI.LgcGetTimer(index); }
			}
		}

		[Serializable]
		public class TPlcCounterZone 
		{
			internal TPlcCounterZone() { }

			public int Length
			{
				get { return CKrnlAPI.LgcGetCapacity().Counter; }
			}

			public TPlcCounter[] Dump(int nFirst, int nLengthToRead)
			{
				return CKrnlAPI.LgcDumpCounter(nFirst, nLengthToRead);
			}

			public TPlcCounter this[int index]
			{
				get { return CKrnlAPI.LgcGetCounter(index); }
			}
		}
		#endregion
	} // class Cnc
	
	public partial class Cnc
	{
		/// <summary>
		/// Reads controller state words by fixed index. The convenience properties below are plain
		/// indexer reads at indexes 10, 11, 5 and 4, so any change to the state layout has to be
		/// made in these numbers.
		/// </summary>
		public class TStateZone
		{
			internal TStateZone() { }

			public int Length
			{
				get { return CKrnlAPI.NcStateGetCapacity(); }
			}

			public int[] Dump(int nFirst, int nLengthToRead)
			{
				return CKrnlAPI.NcStateDump(nFirst, nLengthToRead);
			}

			/// <summary>
			/// CurrentMainProgram and CurrentProgram call separate main and sub-program name
			/// queries with the same OC_STRING_80 size constant.
			/// </summary>
			public string CurrentMainProgram
			{
				get { return CKrnlAPI.NcGetExeMainProgramName(CKrnlAPI.OC_STRING_80); }
			}

			public string CurrentProgram
			{
				get { return CKrnlAPI.NcGetExeSubProgramName(CKrnlAPI.OC_STRING_80); }
			}

			/// <summary>
			/// Created with the zone and shared for its lifetime.
			/// </summary>
			private TCurrentProgramEx m_CurrentProgramEx = new TCurrentProgramEx();
			public TCurrentProgramEx CurrentProgramEx { get { return m_CurrentProgramEx; } }

			public int CurrentLineno
			{
				get { return this[ECncStateInteger.CNCSTATEINT_L_CURLINE_NO]; }
			}

			public int CurrentSequenceNo
			{
				get { return this[11]; }
			}

			/// <summary>
			/// The raw state word is cast straight to ECncMode with no check. A value outside the
			/// enum comes back as an unnamed ECncMode value, not an error, so compare only against
			/// the named members.
			/// </summary>
			public ECncMode CncMode
			{
				get { return (ECncMode)this[5]; }
			}

			/// <summary>
			/// Same unchecked cast as CncMode: a state word outside ECncStatus yields an unnamed
			/// enum value.
			/// </summary>
			public ECncStatus CncStatus
			{
				get { return (ECncStatus)this[4]; }
			}

			private TRelativePositionZone m_RelativePosition=new  TRelativePositionZone();
			public TRelativePositionZone RelativePosition { get { return m_RelativePosition; } }

			public int this[int index]
			{
				get { return CKrnlAPI.NcStateGetValue(index); }
			}
		}

		/// <summary>
		/// Reading and writing take different paths. The getter reads state word 141 + index, so
		/// index 2 reads word 143. The setter calls NcPutRelativePosition with the index, the value
		/// and a fixed 16.
		/// </summary>
		public class TRelativePositionZone
		{
			internal TRelativePositionZone() { }

			public int this[int index]
			{
				get { return CKrnlAPI.NcStateGetValue(141 + index); }
				set
				{
					// forward to the underlying API
					CKrnlAPI.NcPutRelativePosition(index, value, 16);
				}
			}
		}

		public class TCurrentProgramEx
		{
			internal TCurrentProgramEx(){}

			/// <summary>
			/// Cnc.State.CurrentProgramEx[0] queries entry 1 and [1] queries entry 2; each read
			/// makes a fresh kernel call.
			/// </summary>
			public string this[int index]
			{
				//first spindle start from 1
				get { return CKrnlAPI.NcGetExeSubProgramNameEx(index + 1, CKrnlAPI.OC_STRING_80); }
			}
		}

		/// <summary>
		/// PendingCount is a live count. GetHistory and GetPending pass fixed sizes 400 and 40 to
		/// their dump calls, whatever PendingCount is, and return the arrays the kernel gives back.
		/// </summary>
		public class TCncAlarmZone
		{
			internal TCncAlarmZone() { }

			public int PendingCount
			{
				get { return CKrnlAPI.NcGetPendingAlarmSize(); }
			}

			public TAlarmInfo[] GetHistory()
			{
				return CKrnlAPI.NcDumpAlarmHistory(400);
			}

			public TAlarmInfo[] GetPending()
			{
				return CKrnlAPI.NcDumpPendingAlarm(40);
			}
		}

		//
		//Use time define
		//
		public class TUseTimeZone
		{
			internal TUseTimeZone() { }

			/// <summary>
			/// Every property here is a live kernel read. The put... methods set values; putPassKey
			/// returns the kernel's int result and the other puts return nothing.
			/// </summary>
			public int Status
			{
				get
				{
					return CKrnlAPI.UT_getStatus();
				}
			}

			public string PassSeed
			{
				get { return CKrnlAPI.UT_getPassSeed(CKrnlAPI.OC_STRING_20); }
			}

			public int TimeStart
			{
				get { return CKrnlAPI.UT_getTimeStart(); }
			}

			public int TimeSet
			{
				get { return CKrnlAPI.UT_getTimeSet(); }
			}

			public int TimeRemain
			{
				get { return CKrnlAPI.UT_getTimeRemain(); }
			}

			public void putUserID(string UserID)
			{
				CKrnlAPI.UT_putUserID(UserID);
			}

			public int putPassKey(string PassKey)
			{
				return CKrnlAPI.UT_putPassKey(PassKey);
			}

			public void putInnerKey(string InnerKey)
			{
				CKrnlAPI.UT_putInnerKey(InnerKey);
			}

			public string FactoryID
			{
				get { return CKrnlAPI.UT_getFactoryID(CKrnlAPI.OC_STRING_20); }
			}

			public void putFactoryID(string FactoryID)
			{
				CKrnlAPI.UT_putFactoryID(FactoryID);
			}
		}

		//
		//SWOP SoftWare for Option Protect
		//
		public class TOptionProtectZone
		{
			/// <summary>
			/// Cache for Machine. An empty string means not fetched yet, so an empty kernel answer
			/// is asked for again on the next read, while any non-empty answer is kept for the
			/// object's lifetime.
			/// </summary>
			private string m_MachineName = "";//avoid multi-call

			internal TOptionProtectZone() { }
			
			public int Status
			{
				get { return CKrnlAPI.SWOP_getStatus(); }

			}

			public int TimeRemain
			{
				get { return CKrnlAPI.SWOP_getTimeRemain(); }
			}

			public string PassSeed
			{
				get { return CKrnlAPI.SWOP_getPassSeed(CKrnlAPI.OC_STRING_20); }
			}

			public string Model
			{
				get { return CKrnlAPI.SWOP_getModel(CKrnlAPI.OC_STRING_20); }
			}

			public string Machine
			{	
				get
				{	
					//avoid multi-call
					if(m_MachineName.Length == 0)
						m_MachineName = CKrnlAPI.SWOP_getMachine(CKrnlAPI.OC_STRING_20); 
					
					return m_MachineName;
				}
			}

			public string SerialNo
			{ 
				get { return CKrnlAPI.SWOP_getSerialNo(CKrnlAPI.OC_STRING_20); } 
			}

			/// <summary>
			/// The put, is... and get... methods return the kernel's raw int without converting it
			/// to bool.
			/// </summary>
			public int putPassKey(string PassKey)
			{
				return CKrnlAPI.SWOP_putPassKey(PassKey);
			}

			public int isOptionEnabled(int nOptionID)
			{
				return CKrnlAPI.SWOP_isOptionEnabled(nOptionID);
			}

			public int isFunctionEnabled(int nFunctionID)
			{				
				return CKrnlAPI.SWOP_isFunctionEnabled(nFunctionID);
			} 

			public int getEnabledAxes()
			{
				return CKrnlAPI.SWOP_getEnabledAxes();
			} 

			public int getModeGroupCoordNumber()
			{
				return CKrnlAPI.getModeGroupCoordNumber(1);//This function is for C only
			}
		}

		//
		//HW
		//
		public class THardwareZone
		{
			/// <summary>
			/// Same cache rule as the option machine name: a non-empty name is fetched once and
			/// kept, and an empty one is queried again.
			/// </summary>
			private string m_MainBoardPlatformName="";

			internal THardwareZone() { }

			public string MainBoardPlatformName
			{
				get { return getPlatformName(); }
			}

			private string getPlatformName()
			{
				if (m_MainBoardPlatformName.Length == 0){
					m_MainBoardPlatformName=CKrnlAPI.HW_GetPlatformName(CKrnlAPI.OC_STRING_80);
				}
				return m_MainBoardPlatformName;
			}

			public int CPUTemperature
			{
				get { return CKrnlAPI.HW_GetCPUTemperature(); }
			}

			public int SystemTemperature
			{
				get { return CKrnlAPI.HW_GetSystemTemperature(); }
			}

			public void OnPanelBacklight()
			{
				CKrnlAPI.HW_OnPanelBacklight();
			}

			public void OffPanelBacklight()
			{
				CKrnlAPI.HW_OffPanelBacklight();
			}
		}

		/// <summary>
		/// Holds one mill table and one lathe table for the zone's life. This class does not check
		/// which one fits the machine; both write through the same NcPutToolCompensation call.
		/// </summary>
		public class TToolTableZone
		{
			private TMillToolTable m_MillToolTable = new TMillToolTable();
			private TLatheToolTable m_LatheToolTable = new TLatheToolTable();

			internal TToolTableZone() { }

			public TMillToolTable Mill { get { return m_MillToolTable; } }
			public TLatheToolTable Lathe { get { return m_LatheToolTable; } }
		}

		public class TMillToolTable
		{
			internal TMillToolTable() { }

			/// <summary>
			/// Fixed count of 800, not queried from the kernel.
			/// </summary>
			public int Length
			{
				get { return 800; }
			}

			public TMillTool this[int index] 
			{
				// Maps one TMillTool onto a single compensation record at number index, with
				// ToolNose and ToolAngle forced to zero. Unlike PutMillTool, it posts no
				// operation-log event.
				set 
				{
					TToolOffset[] tOffsets=new TToolOffset[1];
				
					//----
					tOffsets[0].ToolNose=0;
					tOffsets[0].ToolAngle=0.0;
					tOffsets[0].LengthGeometry=value.LengthGeometry;
					tOffsets[0].LengthWear=value.LengthWear;
					tOffsets[0].RadiusGeometry=value.RadiusGeometry;
					tOffsets[0].RadiusWear=value.RadiusWear;

					CKrnlAPI.NcPutToolCompensation(index, tOffsets, 1);
				}

				// Returns a fresh TMillTool copy, so changing its fields has no effect until it is
				// assigned back through this indexer.
				get 
				{
					TToolOffset[] tOffsets=CKrnlAPI.NcGetToolCompensation(index,1);

					// Returns null when the read fails or the kernel gives back no record.
					if ((tOffsets != null) && (tOffsets.Length > 0))
					{
						TMillTool toolData = new TMillTool();

						toolData.LengthGeometry = tOffsets[0].LengthGeometry;
						toolData.LengthWear = tOffsets[0].LengthWear;
						toolData.RadiusGeometry = tOffsets[0].RadiusGeometry;
						toolData.RadiusWear = tOffsets[0].RadiusWear;
						return toolData;
					}

					return null;
				}
			}

			/// <summary>
			/// Writes the same single record as the indexer setter, then posts operation-log event
			/// 50. The event data packs ToolNo into the high byte and the compensation type into
			/// the low bits, so ToolNo 3 with MillRadiusWear (0x0003) gives 0x0303. The packed
			/// value is cast to ushort, so tool numbers above 255 lose their upper bits in the
			/// event, while the record write still uses the full number.
			/// </summary>
			public void PutMillTool(TMillTool ToolData, int ToolNo, ToolCompenstation ToolComType)
			{
				TToolOffset[] tOffsets = new TToolOffset[1];
				
				//----
				tOffsets[0].ToolNose=0;
				tOffsets[0].ToolAngle=0.0;
				tOffsets[0].LengthGeometry=ToolData.LengthGeometry;
				tOffsets[0].LengthWear=ToolData.LengthWear;
				tOffsets[0].RadiusGeometry=ToolData.RadiusGeometry;
				tOffsets[0].RadiusWear=ToolData.RadiusWear;

				CKrnlAPI.NcPutToolCompensation(ToolNo, tOffsets, 1);

				ushort eventData = (ushort)((ToolNo << 8) | (ushort)(ToolComType));

				OPLogPost(50, eventData);		
			}
		}

		/// <summary>
		/// Plain field holder used to carry one mill compensation record.
		/// </summary>
		public class TMillTool
		{
			public double RadiusGeometry;
			public double RadiusWear;
			public double LengthGeometry;
			public double LengthWear;
		}

		/// <summary>
		/// Each lathe tool spans six compensation records in two blocks of three: numbers index*3-2
		/// to index*3, and the same numbers plus 400. For tool 2 these are 4, 5, 6 and 404, 405,
		/// 406. LengthGeometry and LengthWear entries 0 to 5 map onto those records in order, and
		/// only the third record of the first block carries ToolNose, ToolAngle and the radius
		/// values.
		/// </summary>
		public class TLatheToolTable
		{
			internal TLatheToolTable() { }

			public int Length
			{
				// Fixed count of 96, not queried from the kernel.
				get { return 96; }
			}

			public TLatheTool this[int index] 
			{
				// Writes the two three-record blocks in two calls and reuses the same array. Every
				// field of every element is set again before the second call, so nothing from the
				// first block carries over. The value must have six-entry length arrays, or the
				// indexing throws.
				set 
				{
					TToolOffset[] tOffsets=new TToolOffset[3];

					//----------------------------------
					tOffsets[0].ToolNose=0;
					tOffsets[0].ToolAngle=0.0;
					tOffsets[0].LengthGeometry=value.LengthGeometry[0];
					tOffsets[0].LengthWear=value.LengthWear[0];
					tOffsets[0].RadiusGeometry=0.0;
					tOffsets[0].RadiusWear=0.0;

					tOffsets[1].ToolNose=0;
					tOffsets[1].ToolAngle=0.0;
					tOffsets[1].LengthGeometry=value.LengthGeometry[1];
					tOffsets[1].LengthWear=value.LengthWear[1];
					tOffsets[1].RadiusGeometry=0.0;
					tOffsets[1].RadiusWear=0.0;

					tOffsets[2].ToolNose=value.ToolNose;
					tOffsets[2].ToolAngle=value.ToolAngle;
					tOffsets[2].LengthGeometry=value.LengthGeometry[2];
					tOffsets[2].LengthWear=value.LengthWear[2];
					tOffsets[2].RadiusGeometry=value.RadiusGeometry;
					tOffsets[2].RadiusWear=value.RadiusWear;

					CKrnlAPI.NcPutToolCompensation(index*3-2, tOffsets, 3);

					//----------------------------------
					tOffsets[0].ToolNose=0;
					tOffsets[0].ToolAngle=0.0;
					tOffsets[0].LengthGeometry=value.LengthGeometry[3];
					tOffsets[0].LengthWear=value.LengthWear[3];
					tOffsets[0].RadiusGeometry=0.0;
					tOffsets[0].RadiusWear=0.0;

					tOffsets[1].ToolNose=0;
					tOffsets[1].ToolAngle=0.0;
					tOffsets[1].LengthGeometry=value.LengthGeometry[4];
					tOffsets[1].LengthWear=value.LengthWear[4];
					tOffsets[1].RadiusGeometry=0.0;
					tOffsets[1].RadiusWear=0.0;

					tOffsets[2].ToolNose=0;
					tOffsets[2].ToolAngle=0.0;
					tOffsets[2].LengthGeometry=value.LengthGeometry[5];
					tOffsets[2].LengthWear=value.LengthWear[5];
					tOffsets[2].RadiusGeometry=0.0;
					tOffsets[2].RadiusWear=0.0;

					CKrnlAPI.NcPutToolCompensation(index*3-2+400, tOffsets, 3);
				}

				// Always returns a TLatheTool, never null. If a block read is null or shorter than
				// three, the fields from that block keep their zero defaults, so a failed read
				// looks like an all-zero tool.
				get 
				{
					TLatheTool toolData = new TLatheTool();

				    	TToolOffset[] tOffsets = CKrnlAPI.NcGetToolCompensation(index * 3 - 2, 3);

					if ((tOffsets != null) && (tOffsets.Length >=3))
					{
						toolData.LengthGeometry[0] = tOffsets[0].LengthGeometry;
						toolData.LengthWear[0] = tOffsets[0].LengthWear;
						toolData.LengthGeometry[1] = tOffsets[1].LengthGeometry;
						toolData.LengthWear[1] = tOffsets[1].LengthWear;
						toolData.ToolNose = tOffsets[2].ToolNose;
						toolData.ToolAngle = tOffsets[2].ToolAngle;
						toolData.LengthGeometry[2] = tOffsets[2].LengthGeometry;
						toolData.LengthWear[2] = tOffsets[2].LengthWear;
						toolData.RadiusGeometry = tOffsets[2].RadiusGeometry;
						toolData.RadiusWear = tOffsets[2].RadiusWear;
					}

					// The second read reuses tOffsets for the +400 block and fills length entries
					// 3 to 5.
					tOffsets = CKrnlAPI.NcGetToolCompensation(index * 3 - 2 + 400, 3);

					if ((tOffsets != null) && (tOffsets.Length >= 3))
					{
						toolData.LengthGeometry[3] = tOffsets[0].LengthGeometry;
						toolData.LengthWear[3] = tOffsets[0].LengthWear;
						toolData.LengthGeometry[4] = tOffsets[1].LengthGeometry;
						toolData.LengthWear[4] = tOffsets[1].LengthWear;
						toolData.LengthGeometry[5] = tOffsets[2].LengthGeometry;
						toolData.LengthWear[5] = tOffsets[2].LengthWear;
					}

					return toolData;
				}
			}

			/// <summary>
			/// Writes one record chosen by ToolComType and AxisNo, not the whole tool. It then
			/// always posts operation-log event 50, even when no case matched and nothing was
			/// written.
			/// </summary>
			public void PutLatheTool(TLatheTool ToolData, int ToolNo, int AxisNo, ToolCompenstation ToolComType)
			{
				TToolOffset[] tLatheToolData = new TToolOffset[1];
				switch (ToolComType)
				{
					case ToolCompenstation.LatheLengthGeometry:
					case ToolCompenstation.LatheLengthWear:
						{
							// AxisNo picks one of six records: 0, 1 and 2 give ToolNo*3-2,
							// ToolNo*3-1 and ToolNo*3; 3, 4 and 5 give the same numbers plus 400.
							// For ToolNo 2 and AxisNo 4 that is 405. Any other AxisNo writes
							// nothing.
							switch (AxisNo)
							{
								case 0:
									{
										tLatheToolData[0].ToolNose = 0;
										tLatheToolData[0].ToolAngle = 0.0;
										tLatheToolData[0].LengthGeometry = ToolData.LengthGeometry[0];
										tLatheToolData[0].LengthWear = ToolData.LengthWear[0];
										tLatheToolData[0].RadiusGeometry = 0.0;
										tLatheToolData[0].RadiusWear = 0.0;

										CKrnlAPI.NcPutToolCompensation(ToolNo*3 - 2, tLatheToolData, 1);
									}
									break;
								case 1:
									{
										tLatheToolData[0].ToolNose = 0;
										tLatheToolData[0].ToolAngle = 0.0;
										tLatheToolData[0].LengthGeometry = ToolData.LengthGeometry[1];
										tLatheToolData[0].LengthWear = ToolData.LengthWear[1];
										tLatheToolData[0].RadiusGeometry = 0.0;
										tLatheToolData[0].RadiusWear = 0.0;

										CKrnlAPI.NcPutToolCompensation(ToolNo*3 - 1, tLatheToolData, 1);
									}
									break;
								// Record ToolNo*3 also carries nose, angle and radius, so a length
								// write on axis 2 rewrites those from ToolData as well.
								case 2:
									{
										tLatheToolData[0].ToolNose = ToolData.ToolNose;
										tLatheToolData[0].ToolAngle = ToolData.ToolAngle;
										tLatheToolData[0].LengthGeometry = ToolData.LengthGeometry[2];
										tLatheToolData[0].LengthWear = ToolData.LengthWear[2];
										tLatheToolData[0].RadiusGeometry = ToolData.RadiusGeometry;
										tLatheToolData[0].RadiusWear = ToolData.RadiusWear;

										CKrnlAPI.NcPutToolCompensation(ToolNo*3, tLatheToolData, 1);
									}
									break;
								case 3:
									{
										tLatheToolData[0].ToolNose = 0;
										tLatheToolData[0].ToolAngle = 0.0;
										tLatheToolData[0].LengthGeometry = ToolData.LengthGeometry[3];
										tLatheToolData[0].LengthWear = ToolData.LengthWear[3];
										tLatheToolData[0].RadiusGeometry = 0.0;
										tLatheToolData[0].RadiusWear = 0.0;

										CKrnlAPI.NcPutToolCompensation(ToolNo*3 - 2 + 400, tLatheToolData, 1);
									}
									break;
								case 4:
									{
										tLatheToolData[0].ToolNose = 0;
										tLatheToolData[0].ToolAngle = 0.0;
										tLatheToolData[0].LengthGeometry = ToolData.LengthGeometry[4];
										tLatheToolData[0].LengthWear = ToolData.LengthWear[4];
										tLatheToolData[0].RadiusGeometry = 0.0;
										tLatheToolData[0].RadiusWear = 0.0;

										CKrnlAPI.NcPutToolCompensation(ToolNo * 3 - 1 + 400, tLatheToolData, 1);
									}
									break;
								case 5:
									{
										tLatheToolData[0].ToolNose = 0;
										tLatheToolData[0].ToolAngle = 0.0;
										tLatheToolData[0].LengthGeometry = ToolData.LengthGeometry[5];
										tLatheToolData[0].LengthWear = ToolData.LengthWear[5];
										tLatheToolData[0].RadiusGeometry = 0.0;
										tLatheToolData[0].RadiusWear = 0.0;

										CKrnlAPI.NcPutToolCompensation(ToolNo*3 + 400, tLatheToolData, 1);
									}
									break;
							}
							// Only length-type calls increment AxisNo before it is packed into the
							// event. For these types the logged axis field is the argument plus
							// one; for the other types it is the argument itself.
							AxisNo += 1;
						}
						break;
					// Nose, angle and radius types all rewrite the whole record ToolNo*3 from
					// ToolData, including length entry 2, whatever AxisNo was passed.
					case ToolCompenstation.LatheToolNose:
					case ToolCompenstation.LatheToolAngle:
					case ToolCompenstation.LatheRadiusGeometry:
					case ToolCompenstation.LatheRadiusWear:
						{
							tLatheToolData[0].ToolNose = ToolData.ToolNose;
							tLatheToolData[0].ToolAngle = ToolData.ToolAngle;
							tLatheToolData[0].LengthGeometry = ToolData.LengthGeometry[2];
							tLatheToolData[0].LengthWear = ToolData.LengthWear[2];
							tLatheToolData[0].RadiusGeometry = ToolData.RadiusGeometry;
							tLatheToolData[0].RadiusWear = ToolData.RadiusWear;

							CKrnlAPI.NcPutToolCompensation(ToolNo*3, tLatheToolData, 1);
						}
						break;
				}

				// Packs ToolNo into bits 8 and up, AxisNo into bits 4 to 7 and the type into bits
				// 0 to 3. For example, ToolNo 2, AxisNo 1 (2 after the increment) and
				// LatheLengthWear 0x0F give 0x0200 | 0x20 | 0x0F = 0x022F. The ushort cast drops
				// ToolNo bits above 255, and an AxisNo above 15 spills into the ToolNo byte.
				ushort eventData = (ushort)((ToolNo << 8) | (AxisNo << 4) | (ushort)(ToolComType));

				OPLogPost(50, eventData);		
			}
		}

		/// <summary>
		/// Both length arrays are allocated with six entries on construction, one per record the
		/// lathe table reads and writes.
		/// </summary>
		public class TLatheTool
		{
			public short ToolNose;
			public double RadiusGeometry;
			public double RadiusWear;
			public double ToolAngle;
			public double[] LengthGeometry = new double[6];
			public double[] LengthWear = new double[6];
		}

		//
		//Servo Net State
		//
		public class TServoNetZone
		{
			internal TServoNetZone() { }

			/// <summary>
			/// Both calls return the kernel status code unchanged; ReadData hands back the value
			/// through the ref argument.
			/// </summary>
			public int ReadData(int node_id, int index, int sub_index, ref int value)
			{
				return CKrnlAPI.ServoReadData(node_id, index, sub_index, ref value);
			}

			public int WriteData(int node_id, int index, int sub_index, int value)
			{
				return CKrnlAPI.ServoWriteData(node_id, index, sub_index, value);
			}
		}
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////////
	#region Operation Log
	public partial class Cnc
	{
		/// <summary>
		/// Pages through the operation log. _DumpHandle carries the kernel's position between
		/// ReadNext calls, _ReadCount totals the records returned, and _EstimateRemainingCount
		/// holds the kernel's last remaining-count answer, where -1 stops further reads until
		/// Restart.
		/// </summary>
		public class OPLogReader
		{
			protected uint _DumpHandle;
			protected int _EstimateRemainingCount;
			protected uint _ReadCount;

			public OPLogReader()
			{
				_ReadCount = 0;
				// The constructor already asks the kernel for an estimate using its own zero
				// handle. It leaves _DumpHandle at 0, so the first ReadNext passes a zero handle
				// together with flag 1.
				_EstimateRemainingCount = EstimateRemaininfCountOnly();
				_DumpHandle = 0;
			}

			/// <summary>
			/// Same reset as the constructor, so a reader can be reused from the beginning.
			/// </summary>
			public void Restart()
			{
				_ReadCount = 0;
				_EstimateRemainingCount = EstimateRemaininfCountOnly();
				_DumpHandle = 0;
			}

			public int EstimateTotalCount
			{
				// While the estimate is -1, only records already read are counted; otherwise the
				// total is remaining plus read, so 120 remaining after 30 read gives 150.
				get { return ((_EstimateRemainingCount == -1) ? (int)_ReadCount : _EstimateRemainingCount + (int)_ReadCount); }
			}

			public int ReadCount
			{
				get { return (int)_ReadCount; }
			}

			public virtual Cnc.TOPLog[] ReadNext(uint count)
			{
				// Once a dump call has answered -1, every later call returns null without reaching
				// the kernel, until Restart.
				if (_EstimateRemainingCount == -1)
					return null;

				uint dumpHandle = _DumpHandle;
				// count goes in as the requested size and comes back as the number of entries
				// filled. The last argument is 1 only while _ReadCount is 0 and 0 on later reads.
				uint[] logBuffer = new uint[count];
				// this is intentionall asymetrical between in/out directions
				_EstimateRemainingCount = CKrnlAPI.OPLogDump(ref dumpHandle, logBuffer, ref count, ((_ReadCount == 0) ? (byte)1 : (byte)0));
				_DumpHandle = dumpHandle;

				if (_EstimateRemainingCount == -1)
					return null;
				
				// The output array is sized by the returned count. Each 32-bit record splits into
				// ID in the upper half and Data in the lower half, so 0x00320303 gives ID 0x0032
				// (50) and Data 0x0303, matching the packing OPLogPost uses.
				_ReadCount += count;
				TOPLog[] logOut = new TOPLog[count];

				for (int k = 0; k < count; ++k)
				{
					int Record = (int)logBuffer[k];
					logOut[k].ID = (ushort)(Record >> 16);
					logOut[k].Data = (ushort)(Record & 0xFFFF);
				}
				
				return logOut;
			}

			/// <summary>
			/// Asks with no buffer and a size of 0. A -1 answer becomes 0 here, so a new reader on
			/// an empty log still makes its first ReadNext call instead of returning null at once.
			/// </summary>
			protected virtual int EstimateRemaininfCountOnly()
			{
				uint sizeToRead = 0;
				uint dumpHandle = 0;
				int outcome = CKrnlAPI.OPLogDump(ref dumpHandle, null, ref sizeToRead, 1);

				if (outcome == -1)
					return 0; // first time (flash) database empty

				return outcome;
			}
		}
	}
	#endregion
	//
	// for DNC
	//
	#region TStreamState_DNC
	public partial class Cnc
	{
		/// <summary>
		/// Thin pass-throughs to the DNC stream calls. PutBlocks returns the kernel's bool, so
		/// callers need to check it; GetBufferSize and IsStreamEmpty let them pace their writes.
		/// </summary>
		[Serializable]
		public class TDNCZone
		{
			internal TDNCZone() { }

			public int GetBufferSize()
			{
				return CKrnlAPI.DNC_GetBufferSize();
			}

			public bool PutBlocks(string blocksdata)            // send NC code into NC interpreter
			{
				return CKrnlAPI.DNC_PutBlocks(blocksdata);
			}

			public bool IsStreamEmpty()
			{
				return CKrnlAPI.DNC_IsStreamEmpty();
			}

			public void Reset()
			{
				CKrnlAPI.DNC_Reset();
			}
		}
	}
	#endregion // TStreamState_DNC
}
