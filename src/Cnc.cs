/*
 * Static front of the controller library. It holds one shared instance of each zone, forwards
 * commands such as cycle start, reset and restart to the kernel, and turns kernel callbacks into
 * .NET events. A CNCStartup object created during Cnc's static initialization registers
 * RawCncEventHandler with OcApi.NcAdvise, and each callback's event ID selects which static
 * handler is raised. Program names are kept in registry strings reached through RegistryVar, and
 * the checked-register list is kept here so it can be read back after it is sent.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;

namespace Calleno.OpenCNC
{
	public partial class Cnc
	{
		//
		//Events
		//
		public static event EventHandler OnAlarmChanged
		{
			// The custom add and remove accessors use MethodImplOptions.Synchronized, which on
			// static members locks the Cnc type, so concurrent subscriptions do not lose handlers.
			// The same pattern repeats for every event below.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { OnAlarmChanged_Internal = (EventHandler)System.Delegate.Combine(OnAlarmChanged_Internal, value); }

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { OnAlarmChanged_Internal = (EventHandler)System.Delegate.Remove(OnAlarmChanged_Internal, value); }
		}
		public static event EventHandler OnParamChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { OnParamChanged_Internal = (EventHandler)System.Delegate.Combine(OnParamChanged_Internal, value); }

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { OnParamChanged_Internal = (EventHandler)System.Delegate.Remove(OnParamChanged_Internal, value); }
		}
		public static event EventHandler OnCncShutdown
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { OnCncShutdown_Internal = (EventHandler)System.Delegate.Combine(OnCncShutdown_Internal, value); }

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { OnCncShutdown_Internal = (EventHandler)System.Delegate.Remove(OnCncShutdown_Internal, value); }
		}
		public static event EventHandler OnResetHappen
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { OnResetHappen_Internal = (EventHandler)System.Delegate.Combine(OnResetHappen_Internal, value); }

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { OnResetHappen_Internal = (EventHandler)System.Delegate.Remove(OnResetHappen_Internal, value); }
		}
		public static event EventHandler OnCncModeChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { OnCncModeChanged_Internal = (EventHandler)System.Delegate.Combine(OnCncModeChanged_Internal, value); }

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { OnCncModeChanged_Internal = (EventHandler)System.Delegate.Remove(OnCncModeChanged_Internal, value); }
		}
		public static event EventHandler OnCncStatusChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { OnCncStatusChanged_Internal = (EventHandler)System.Delegate.Combine(OnCncStatusChanged_Internal, value); }

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { OnCncStatusChanged_Internal = (EventHandler)System.Delegate.Remove(OnCncStatusChanged_Internal, value); }
		}
		public static event EventHandler OnEventTriggerHappen
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { OnEventTriggerHappen_Internal = (EventHandler)System.Delegate.Combine(OnEventTriggerHappen_Internal, value); }

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { OnEventTriggerHappen_Internal = (EventHandler)System.Delegate.Remove(OnEventTriggerHappen_Internal, value); }
		}
		/// <summary>
		/// This event uses CheckedRegisterEventHandler and receives a RegisterValueChangeArgs built
		/// from the callback parameter. The other events get a null sender and EventArgs.Empty.
		/// </summary>
		public static event CheckedRegisterEventHandler OnCheckedRegisterValueChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { OnCheckedRegisterValueChanged_Internal = (CheckedRegisterEventHandler)System.Delegate.Combine(OnCheckedRegisterValueChanged_Internal, value); }

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { OnCheckedRegisterValueChanged_Internal = (CheckedRegisterEventHandler)System.Delegate.Remove(OnCheckedRegisterValueChanged_Internal, value); }
		}

		//===========event hanlder===========//
		private static EventHandler OnAlarmChanged_Internal = null;
		private static EventHandler OnParamChanged_Internal = null;
		private static EventHandler OnCncShutdown_Internal = null;
		private static EventHandler OnResetHappen_Internal = null;
		private static EventHandler OnCncModeChanged_Internal = null;
		private static EventHandler OnCncStatusChanged_Internal = null;
		private static CheckedRegisterEventHandler OnCheckedRegisterValueChanged_Internal = null;
		private static EventHandler OnEventTriggerHappen_Internal = null;
		/// <summary>
		/// Each event ID is a single bit, but the dispatcher matches the ID exactly. A callback
		/// whose ID combines bits, such as 0x03, matches no case and raises nothing.
		/// </summary>
		private const int NCEVENT_OnAlarmChanged = 0x01;
		private const int NCEVENT_OnParamChanged = 0x02;
		private const int NCEVENT_OnCncShutdown = 0x04;
		private const int NCEVENT_OnResetHappen = 0x08;
		private const int NCEVENT_OnCncModeChanged = 0x10;
		private const int NCEVENT_OnCncStatusChanged = 0x20;
		private const int NCEVENT_OnCheckedRegisterValueChanged = 0x40;
		private const int NCEVENT_OnEventTrgHappen = 0x80;

		/// <summary>
		/// Called back with an event ID and one integer parameter; only the checked-register and
		/// event-trigger cases use dwParam. Handlers run on the callback's thread, and an exception
		/// thrown by a handler propagates out of this method.
		/// </summary>
		private static void RawCncEventHandler(IntPtr objLink, int EventID, int dwParam)
		{
			switch (EventID)
			{
				case NCEVENT_OnAlarmChanged:
					if (OnAlarmChanged_Internal != null) OnAlarmChanged_Internal(null, EventArgs.Empty);
					break;
				case NCEVENT_OnParamChanged:
					if (OnParamChanged_Internal != null) OnParamChanged_Internal(null, EventArgs.Empty);
					break;
				case NCEVENT_OnCncShutdown:
					if (OnCncShutdown_Internal != null) OnCncShutdown_Internal(null, EventArgs.Empty);
					break;
				case NCEVENT_OnResetHappen:
					if (OnResetHappen_Internal != null) OnResetHappen_Internal(null, EventArgs.Empty);
					break;
				case NCEVENT_OnCncModeChanged:
					if (OnCncModeChanged_Internal != null) OnCncModeChanged_Internal(null, EventArgs.Empty);
					break;
				case NCEVENT_OnCncStatusChanged:
					if (OnCncStatusChanged_Internal != null) OnCncStatusChanged_Internal(null, EventArgs.Empty);
					break;
				case NCEVENT_OnCheckedRegisterValueChanged:
					if (OnCheckedRegisterValueChanged_Internal != null) OnCheckedRegisterValueChanged_Internal(new RegisterValueChangeArgs(dwParam));
					break;
				case NCEVENT_OnEventTrgHappen:
					// dwParam is read as a per-device bit mask, and the trigger event is raised
					// only when bit m_nCurDeviceId is set. With device 3, 2^3 = 8, so dwParam 0x0A
					// raises the event and 0x05 does not. After the device ID is reset to 0, the
					// test looks at bit 0.
					if ((int)System.Math.Pow(2, m_nCurDeviceId) == (dwParam & (int)System.Math.Pow(2, m_nCurDeviceId)))
						if (OnEventTriggerHappen_Internal != null)
							OnEventTriggerHappen_Internal(null, EventArgs.Empty);
					break;
				default: break;
			}
		}

		/// <summary>
		/// Built by Cnc's static initializer, so the callback is registered when the Cnc type is
		/// first initialized.
		/// </summary>
		private static CNCStartup m_Startup = new CNCStartup();
		class CNCStartup
		{
			private Int32 m_Cookie;
			/// <summary>
			/// Keeps the delegate referenced for this object's lifetime, so the registered callback
			/// target is not collected while it is advised.
			/// </summary>
			private RawCncEventHandler m_RawCncEventHandler;

			public CNCStartup()
			{
				m_RawCncEventHandler = new RawCncEventHandler(RawCncEventHandler);
				OcApi.NcAdvise(m_RawCncEventHandler, IntPtr.Zero, ref m_Cookie);
			}

			/// <summary>
			/// The finalizer unregisters only when NcAdvise set a non-zero cookie.
			/// </summary>
			~CNCStartup()
			{
				if (m_Cookie != 0) OcApi.NcUnadvise(m_Cookie);
			}

			public RegisterValueChangeArgs m_RegisterValueChangeArgs;
		}

		//
		//Properties
		//
		private static TGlobalVariableZone m_GlobalVariable = new TGlobalVariableZone();
		/// <summary>
		/// Every zone here is a single static instance built at type initialization, and each
		/// property returns that same object every time.
		/// </summary>
		public static TGlobalVariableZone GlobalVar { get { return m_GlobalVariable; } }

		private static TDebugVariableZone m_DebugVariable = new TDebugVariableZone();
		public static TDebugVariableZone DebugVar { get { return m_DebugVariable; } }

		private static TSystemVariableZone m_SystemVariable = new TSystemVariableZone();
		public static TSystemVariableZone SystemVar { get { return m_SystemVariable; } }

		private static TRegistryVariableZone m_RegistryVariable = new TRegistryVariableZone();
		public static TRegistryVariableZone RegistryVar { get { return m_RegistryVariable; } }

		private static TSystemParameterZone m_SystemParameter = new TSystemParameterZone();
		public static TSystemParameterZone Param { get { return m_SystemParameter; } }

		private static TWorkpieceFrameZone m_WorkpieceFrame = new TWorkpieceFrameZone();
		public static TWorkpieceFrameZone WorkpieceFrame { get { return m_WorkpieceFrame; } }

		private static TPrecisionRecordZone m_PrecisionRecord = new TPrecisionRecordZone();
		public static TPrecisionRecordZone PrecisionRecord { get { return m_PrecisionRecord; } }

		private static TCncAlarmZone m_CncAlarm = new TCncAlarmZone();
		public static TCncAlarmZone Alarm { get { return m_CncAlarm; } }

		private static TStateZone m_State = new TStateZone();
		public static TStateZone State { get { return m_State; } }

		private static TUseTimeZone m_UseTime = new TUseTimeZone();
		public static TUseTimeZone UseTime { get { return m_UseTime; } }

		private static TOptionProtectZone m_OptionProtect = new TOptionProtectZone();
		public static TOptionProtectZone OptionProtect { get { return m_OptionProtect; } }

		private static THardwareZone m_Hardware = new THardwareZone();
		public static THardwareZone Hardware { get { return m_Hardware; } }

		////////////////////////////////////////////////////////////////////////////////////////
		public static string MDIBlocks
		{
			// Reads with the SIZE_DEF.MDIBLOCKS capacity; the setter downloads the whole text as
			// given.
			get { return CKrnlAPI.NcGetMDIBlocks(SIZE_DEF.MDIBLOCKS); }
			set { CKrnlAPI.NcDownloadMDIBlocks(value); }
		}
		///////////////////////////////////////////////////////////////////////////////////////

		public string MainProgram
		{
			// MainProgram is an instance property, unlike the static members around it, so it
			// needs a Cnc object.
			get { return CKrnlAPI.NcGetMainProgramName(CKrnlAPI.OC_STRING_80); }
			set {
				// Only the part after the last / or \ is sent, so "D:\NC\O1000" becomes "O1000". A
				// name without a separator is sent unchanged because LastIndexOfAny returns -1 and
				// Substring(0) keeps it all. A null value throws.
				int nLastSeparator = value.LastIndexOfAny("\\/".ToCharArray());
				CKrnlAPI.NcPutMainProgramName(value.Substring(nLastSeparator + 1));
			}
		}
		////////////////////////////////////////////////////////////////////////////////////////

		private static TPLCZone m_PLC = new TPLCZone();
		public static TPLCZone PLC { get { return m_PLC; } }

		private static TToolTableZone m_ToolTable = new TToolTableZone();
		public static TToolTableZone ToolTable { get { return m_ToolTable; } }

		private static TVersionInfo[] m_Version = null;
		public static TVersionInfo[] Version
		{
			get
			{
				// Fetched once and cached. A null result is not cached, so the kernel is asked
				// again on the next read.
				if (m_Version != null) return m_Version;

				m_Version =  CKrnlAPI.NcGetVersionInfo(16);

				return m_Version;
			}
		}

		///////////////////////////////////////////////////////////////////////////////////////
		public static string CryptologyKey
		{
			set
			{
				CKrnlAPI.NcSetCryptologyKey(value);
			}
		}
		/////////////////////////////////////////////////////////////////////////////////////////////////////////
		private static TServoNetZone m_ServoNet = new TServoNetZone();
		public static TServoNetZone ServoNet { get { return m_ServoNet; } }

		///////////////////////////////////////////////////////////////////////////////////////
		private static string m_EditProgram;

		public static string AutoProgramName
		{
			// The getter returns only the file-name part of registry string 4070, while the setter
			// stores the value as passed, so a full path written here reads back without its
			// directories.
			get { return System.IO.Path.GetFileName(RegistryVar.GetString(4070)); }
			set { RegistryVar.PutString(4070, value); }
		}

		public static string EditProgramName
		{
			get
			{
				// m_EditProgram is refreshed from registry string 4040 on every read, so the
				// registry, not the field, decides what is returned.
				m_EditProgram = RegistryVar.GetString(4040);
				return m_EditProgram;
			}
			set
			{
				m_EditProgram = value;
				RegistryVar.PutString(4040, value);
			}
		}

		///////////////////////////////////////////////////////////////////////////////////////
		private static TDNCZone m_DNC = new TDNCZone();
		public static TDNCZone DNC { get { return m_DNC; } }

		///////////////////////////////////////////////////////////////////////////////////////
		public static void NcStartControlSystem()
		{
			OcApi.NcStartControlSystem();
		}
		///////////////////////////////////////////////////////////////////////////////////////

		///////////////////////////////////////////////////////////////////////////////////////
		public static void NcSetMachinePosition(int nAxisID, long nPosition)
		{
			CKrnlAPI.NcSetMachinePosition(nAxisID, nPosition);
		}
		///////////////////////////////////////////////////////////////////////////////////////

		//////////////////////////////////////////////////////////////////////////////////
		public static bool Restart()
		{
			try
			{
				string ip = "";
				// IsTCPMode picks between the two argument sets. Any exception from either path is
				// caught and reported as false, and a non-negative kernel result counts as
				// success.
				if (!OcApiTCP.IsTCPMode(ref ip))//Local運作
					return (OcApi.NcRestartCNC(0, 5000, false, false) >= 0);//dwDelayTimeMilliseconds = 0; dwTimeOutMilliseconds = 5s

				//8055i TCP/IP運作
				return (OcApi.NcRestartCNC(60000, 5000, true, true) >= 0);//bForceRestartClient=true
			}
			catch
			{
				return false;
			}
		}
		/////////////////////////////////////////////////////////////////////////////////////////////////////////
		public static bool Restart(int dwDelayTimeMilliseconds, int dwTimeOutMilliseconds, bool bForce)
		{
			try
			{
				// Same as the four-argument overload with bForceRestartClient set to false.
				return (OcApi.NcRestartCNC(dwDelayTimeMilliseconds, dwTimeOutMilliseconds, bForce, false) >= 0);
			}
			catch
			{
				return false;
			}
		}
		///////////////////////////////////////////////////////////////////////////////////////
		public static bool Restart(int dwDelayTimeMilliseconds, int dwTimeOutMilliseconds, bool bForce, bool bForceRestartClient)
		{
			try
			{
				return (OcApi.NcRestartCNC(dwDelayTimeMilliseconds, dwTimeOutMilliseconds, bForce, bForceRestartClient) >= 0);
			}
			catch
			{
				return false;
			}
		}
		///////////////////////////////////////////////////////////////////////////////////////
		public static void CycleStart()
		{
			// CycleStart, Feedhold and ResetCNC only send the command and return nothing. The
			// resulting status can be read from State.CncStatus or through OnCncStatusChanged.
			CKrnlAPI.NcCycleStart();
		}
		///////////////////////////////////////////////////////////////////////////////////////
		public static void Feedhold()
		{
			CKrnlAPI.NcFeedhold();
		}
		///////////////////////////////////////////////////////////////////////////////////////
		public static void ResetCNC()
		{
			CKrnlAPI.NcReset();
		}
		///////////////////////////////////////////////////////////////////////////////////////
		public static void ClearHistory()
		{
			CKrnlAPI.NcClearHistory();
		}
		///////////////////////////////////////////////////////////////////////////////////////

		public static void ClearHint()
		{
			CKrnlAPI.NcClearHint();
		}
		///////////////////////////////////////////////////////////////////////////////////////

		///////////////////////////////////////////////////////////////////////////////////////
		public static void ExecuteBlocks(string blocks)
		{
			CKrnlAPI.NcExecuteBlocks(blocks);
		}
		///////////////////////////////////////////////////////////////////////////////////////
		public static string ParseMacro(string source, int NShift)
		{
			// The parsed output is bounded by SIZE_DEF.ParseBuffer; NShift is passed through
			// unchanged.
			return CKrnlAPI.ParseMacro(source, SIZE_DEF.ParseBuffer, NShift);
		}

		public static byte[] DesFileToBuff(string FileName,string key,ref UInt64 Length)
		{
			// The buffer is sized from the file's length on disk, and ulen goes in as that size.
			// Length reports whatever ulen holds after the call, while the returned array keeps
			// the full file size, so callers should use Length for the byte count. FileInfo.Length
			// throws FileNotFoundException when the file does not exist.
			string TransKey=CKrnlAPI.GetDesKey(10);
			
			System.IO.FileInfo fi=new System.IO.FileInfo(FileName);
			UInt64 ulen=Convert.ToUInt64(fi.Length);
			byte[] buff=new byte[ulen];
			OcUser.OCUser_DesFileToBuff(FileName, buff, ref ulen, key, TransKey);
			Length=ulen;
			return buff;
		}
		///////////////////////////////////////////////////////////////////////////////////////
		public static void ExportParamToFile(string filename)
		{
			// Export and import take a file path and report no result here.
			CKrnlAPI.ParamExport(filename);
		}
		///////////////////////////////////////////////////////////////////////////////////////
		public static void ExportRegistryToFile(string filename)
		{
			CKrnlAPI.RegistryExport(filename);
		}
		///////////////////////////////////////////////////////////////////////////////////////
		public static void ImportParamFromFile(string filename)
		{
			CKrnlAPI.ParamImport(filename);
		}
		///////////////////////////////////////////////////////////////////////////////////////
		public static void ImportRegistryFromFile(string filename)
		{
			CKrnlAPI.RegistryImport(filename);
		}
		///////////////////////////////////////////////////////////////////////////////////////

		public static string LookupDirs(string key) // dev mode: key as search string
		{
			// Parameter 3219 is read first and passed as the last argument of NcGetDirs into a
			// 256-character buffer. Any non-zero return code yields null.
			int UIC = 0;
			CKrnlAPI.ParamGetValue(3219, ref UIC);

			StringBuilder buff = new StringBuilder(256);
			int rccode = OcUser.NcGetDirs(key, buff, buff.Capacity, UIC);
			if (rccode != 0)
				return null;
			
			return buff.ToString(); // comma separated string !
		}

		public static string LookupCncDirs(string key) // user mode: key as object index
		{
			// These lookups pass fixed sizes as their first argument: 256 for directories and file
			// lists, 200 for file info records.
			return CKrnlAPI.NcGetDirs(256, key);
		}

		public static string GetCncDirFiles(string dir)
		{
			return CKrnlAPI.NcGetDirFiles(256, dir);
		}
		public static TMyFileInfo[] GetCncDirFilesInfo(string dir)
		{
			return CKrnlAPI.NcGetDirFilesInfo(200, dir);
		}

		public static long GetCncFreeSpace()
		{
			return CKrnlAPI.NcGetFreeSpace();
		}
		

		
		///////////////////////////////////////////////////////////////////////////////////

		public static string GetCncCurBlock()
		{
			StringBuilder sbCurProcIP = new StringBuilder(128);
			StringBuilder sbCurBlock = new StringBuilder(256);
			Int32 curLineNo = 0;
			// Only the block text is returned. The processor IP and the line number that the call
			// also fills are discarded, and any non-zero return code yields an empty string.
			int nReturnValue = OcUser.MultiTCPGetCncCurBlock(System.IntPtr.Zero, sbCurProcIP,
					   sbCurProcIP.Capacity, ref curLineNo, sbCurBlock, sbCurBlock.Capacity);
			if (nReturnValue != 0)
				return "";

			return Convert.ToString(sbCurBlock);
		}

		///////////////////////////////////////////////////////////////////////////////////
		public static void AssignMainProgram(string ProgramName, int nSequenceNumber, int nLineNumber)
		{
			// Outside MDI mode, the name is first stored as AutoProgramName in the registry and
			// then assigned; in MDI mode only the assignment happens. The mode is read live from
			// State just before.
			if (Cnc.State.CncMode != ECncMode.CNCMODE_MDI)
				AutoProgramName = ProgramName;			
			CKrnlAPI.NcAssignMainProgram(ProgramName,nSequenceNumber,nLineNumber);			
		}

		///////////////////////////////////////////////////////////////////////////////////
		public static void PutStartSequenceNo(int nSequenceNumber, int nLineNumber)
		{
			// Always targets coordinate 1; PutStartSequenceNoEx takes the coordinate from the
			// caller.
			CKrnlAPI.NcPutStartSequenceNo(1, nSequenceNumber, nLineNumber);
		}

		///////////////////////////////////////////////////////////////////////////////////
		public static void PutStartSequenceNoEx(int CoordID, int nSequenceNumber, int nLineNumber)
		{
			CKrnlAPI.NcPutStartSequenceNo(CoordID, nSequenceNumber, nLineNumber);
		}
		///////////////////////////////////////////////////////////////////////////////////

		public static string GetDeviceValueString(string szDeviceName, string szFormat)
		{
			// Returns whatever the call writes into the 1024-character builder; the call's return
			// value is not checked.
			StringBuilder sbValues = new StringBuilder(1024);

			OcUser.CncDevice_GetString(szDeviceName, szFormat,
				 sbValues, sbValues.Capacity);
			
			return sbValues.ToString();
		}
		///////////////////////////////////////////////////////////////////////////////////
		public static void PutDeviceValueString(string szDeviceName, string szFormat, string szNewValue)
		{			
			OcUser.CncDevice_PutString(szDeviceName, szFormat, szNewValue);
		}
		///////////////////////////////////////////////////////////////////////////////////
		public static bool GetOSInformation(out int MajorVersion, out int MinorVersion, out string OSName)
		{
			return CKrnlAPI.NcGetOSInfo(CKrnlAPI.OC_STRING_80, out MajorVersion, out MinorVersion, out OSName);
		}
		///////////////////////////////////////////////////////////////////////////////////
		//restore to default values
		public static void RestoreQuickParamDefault()
		{
			CKrnlAPI.NcRestoreQuickParamDefault();
		}
		///////////////////////////////////////////////////////////////////////////////////
		//restore to default values
		public static void RestorePrecisionParamDefault()
		{
			CKrnlAPI.NcRestorePrecisionParamDefault();
		}
		///////////////////////////////////////////////////////////////////////////////////
		static int m_CheckedRegisterSize = 0;
		/// <summary>
		/// Holds the filtered list sent to the kernel. Only the first m_CheckedRegisterSize entries
		/// are valid, and the rest of the array stays zero.
		/// </summary>
		static int[] m_CheckedRegister = null;

		/// <summary>
		/// Truncates the input to CheckRegisterMaxCount, keeps only entries from 0 to 39999 in
		/// their original order, and sends that list with its count. With a maximum of 8, { 5, -1,
		/// 40000, 12 } gives an array of length 4 holding 5 and 12, with size 2. A null array
		/// throws before anything is sent, but the stored size has already been reset to 0.
		/// </summary>
		public static void SetCheckRegister(int[] CheckRegister)
		{
			m_CheckedRegisterSize = 0;
			int nCount = CheckRegister.Length;

			//篩入的容量過大
			if (nCount > CheckRegisterMaxCount)
				nCount = CheckRegisterMaxCount;

			if (m_CheckedRegister != null)
				m_CheckedRegister = null;

			//創立新的暫存器
			m_CheckedRegister = new int[nCount];

			//填入暫存器
			for (int j = 0; j < nCount; j++)
			{
				if ((CheckRegister[j] <= 39999) &&
					(CheckRegister[j] >= 0))
				{
					m_CheckedRegister[m_CheckedRegisterSize] = CheckRegister[j];
					++m_CheckedRegisterSize;
				}
			}
			CKrnlAPI.NcSetCheckRegister(m_CheckedRegister, m_CheckedRegisterSize);
		}
		/////////////////////////////////////////////////////////////////////////////////////////////////////////
		public static int CheckRegisterMaxCount
		{
			// Queried from the kernel on every read, so SetCheckRegister makes two calls when it
			// truncates.
			get
			{
				return CKrnlAPI.NcCheckRegisterMaxCount();
			}
		}

		public static int[] CheckedRegister
		{
			get
			{
				// Returns a copy of the valid entries, so changing that array does not affect the
				// stored list. Returns null when nothing is stored.
				if (m_CheckedRegisterSize == 0)
					return null;
				
				int[] buf = new int[m_CheckedRegisterSize];
				for (int i = 0; i < m_CheckedRegisterSize; i++)
				{
					buf[i] = m_CheckedRegister[i];
				}

				return buf;
			}
		}
		///////////////////////////////////////////////////////////////////////////////////
		public static int GetAxisLoad(int nAxisID)
		{
			// The axis ID is forwarded unchanged, and the load is returned as the kernel reports
			// it.
			return CKrnlAPI.GetAxisLoad(nAxisID);
		}

	} // class Cnc

} // namespace
