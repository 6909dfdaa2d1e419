using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Calleno.OpenCNC
{
	public partial class Cnc
	{
		#region TriggerType
		public enum ETriggerType
		{
			/// <summary>
			/// Values 0 to 0x2E are trigger indexes below Tgr_SIZE. The Polling values at 0xBB8 and
			/// above sit outside that range on purpose.
			/// </summary>
			Tgr_1ms = 0X00,      //將1ms的頻率, 256以內
			Tgr_2ms = 0X01,      //將2ms的頻率, 256以內
			Tgr_5ms = 0X02,      //將5ms的頻率
			Tgr_10ms = 0X03,     //將10ms的頻率
			Tgr_50ms = 0X04,     //將50ms的頻率
			Tgr_100ms = 0X05,    //將100ms的頻率
			Tgr_1000ms = 0X06,   //將1000ms的頻率
			//TIMER：Index 0 ~ 6

			//I, O, C, S, A, R
			Tgr_I_Rise = 0X07,   //Index 7 I點rising edge
			Tgr_I_Fall = 0X08,   //Index 8 I點falling edge
			Tgr_O_Rise = 0X09,   //Index 9 O點rising edge
			Tgr_O_Fall = 0X0A,   //Index 10 O點falling edge
			Tgr_C_Rise = 0X0B,   //Index 11 C點rising edge
			Tgr_C_Fall = 0X0C,   //Index 12 C點falling edge
			Tgr_S_Rise = 0X0D,   //Index 13 S點rising edge
			Tgr_S_Fall = 0X0E,   //Index 14 S點falling edge
			Tgr_A_Rise = 0X0F,   //Index 15 A點rising edge
			Tgr_A_Fall = 0X10,   //Index 16 A點falling edge
			Tgr_R_Rise = 0X11,   //Index 17 R點rising edge
			Tgr_R_Fall = 0X12,   //Index 18 R點falling edge

			Tgr_OnLineNo = 0X13,					//Index 19 Line Number
			Tgr_OnReady = 0X014,					//Index 20 NC Machine Ready
			Tgr_OnReadyToCStart = 0X15,			//Index 21
			Tgr_OnFHold = 0X16,					//Index 22 Feedhold
			Tgr_OnFHoldToCStart = 0X17,			//Index 23
			Tgr_OnBStop = 0X18,					//Index 24 Blockstop
			Tgr_OnBStopToCStart = 0X19,			//Index 25

			Tgr_OnAxisAlarm = 0X1A,				//Index 26 Axis Alarm發生
			Tgr_OnHoming = 0X1B,					//Index 27 Homing

			Tgr_OnG54_Change = 0X1C,				//Index 28 從G54Change到G59 (需要額外註冊)
		   Tgr_OnG54_Setting = 0X1D,				//Index 29 執行G10 L2軟體命令(G54~G59)
		   Tgr_OnG92_Setting = 0X1E,				//Index 30 執行G92.1軟體命令
		   Tgr_OnExtOffset_Setting = 0X1F,  //Index 31 執行G10 L2軟體命令(外部工作座標)
		   Tgr_OnToolLen_Setting = 0X20,		 //Index 32 執行G10 L11軟體命令
		   Tgr_OnToolNum_Change = 0X21,		 //Index 33 執行T00XX指令 (工具編號)
		   Tgr_OnEnableHCS = 0X22,			    //Index 34 執行G68.2軟體命令
		   Tgr_OnDisableHCS = 0X23,			    //Index 35 執行G69軟體命令
		   Tgr_OnSetHCS = 0X24,					    //Index 36 執行G10 L50 P1~16 Xx Yy Zz命令

			Tgr_OnPLCAxisExe = 0X25,			    //Index 37 PLC呼叫G00 XxxYyy...Zz...SSS進行動作
		   Tgr_OnPLCAxisMoveTo = 0X26,		    //Index 38 PLC呼叫G810 G0 XxxxYyyy...作動
		   Tgr_OnFullCouple = 0X27,			    //Index 39 Full Closed Couple Result (pass(true) or not(false)), Full Couple完成座標同步
		   Tgr_OnAlarm = 0X28,						 //Index 40 何種Alarm發生時
		   Tgr_OnSeqNo = 0X29,					    //Index 41 SeqNo
		   Tgr_OnMCodeNo = 0X2A,                //Index 42 M code No
		   Tgr_GCodeStatus = 0X2B,           //Index 43 GCode Status Change

		   Tgr_GlobalVar = 0X2C,             //Index 44, 平台變數
		   Tgr_SystemVar = 0X2D, 			       //Index 45, 系統變數
		   Tgr_DebugVar = 0X2E, 			       //Index 46, DEBUG變數

			/// <summary>
			/// Count of indexed triggers, not a trigger in itself. Any new indexed value must go
			/// before it, and this value must be bumped.
			/// </summary>
			Tgr_SIZE = 0X2F,  // index: from 0x00 to index Tgr_SIZE-1

			//以下為特殊頻率，不需要註冊於object`Schema_TriggerType`中.
			Tgr_Polling1ms = 0xBB8,   //將1ms的頻率.搭配ETRepoter的事件使用
			Tgr_Polling2ms = 0xBB9,   //將2ms的頻率
			Tgr_Polling5ms = 0xBBA,   //將5ms的頻率
			Tgr_Polling10ms = 0xBBB,  //將10ms的頻率
			Tgr_Polling50ms = 0xBBC,  //將50ms的頻率
			Tgr_Polling100ms = 0xBBD,  //將100ms的頻率
			Tgr_Polling1000ms = 0xBBE, //將1000ms的頻率
		}
		#endregion

		#region DumpError
		public enum EDumpError
		{
			DE_SUCCESS = 0x00,  //正常執行
			DE_NOTEXIST = 0x01, //buffer 指標錯誤
			DE_UNKNOWN=0x02,    //未知的執行狀態
		}
		#endregion

		#region DataType
		public enum EDataType
		{
			// Operation modes
			DT_MACHINEPOS = 0x00,       // args(int axisId)             returns long abs machine position
			DT_SETTABLESET = 0x01,      // args(int axisId,int setId)   returns long G54-59 offset
			DT_BASICOFFSET = 0x02,      // args(int axisId)             returns long basic offset [G92 + not(G54-59) + Current - machine]
			DT_G92OFFSET = 0x03,        // args(int axisId)             returns long G92 offset
			DT_HCSOFFSET = 0x04,        // args(int axisId)             returns long HCS offset
			DT_HCSCHANGE = 0x05,        // args(int axisId,int coordId) returns long HCS change (not yet implemented)
			DT_SYSTIME = 0x06,          // returns long system tick (precision 1ms)
			DT_FEEDBACK = 0x07,         // args(int axisId)             returns long feedback
			DT_HOMING = 0x08,           // args(int axisId)             returns int homing status
			DT_AXESALRM = 0x09,         // args(int axisId)             returns int axis has alarmed

			//(update by demand) =============================================================================================================
			DT_TOOLINFO = 0x0A,         // args(int toolId)             returns TToolOffset[] offset tuple
			DT_COORD = 0x0B,            // args(int infoId, int axisId) returns float internal (hidden) prog-coord variables
			DT_SERVOCMD = 0x0C,         // args(int axisId)             returns int position loops command pulse command (8192 per revolution)
			DT_DUALFEEDBACK = 0x0D,     // args(int axisId)             returns long dual feedback info
			DT_GLOBALVAR = 0x0E,		// args(int varId)				returns double global register value
			DT_SYSTEMVAR = 0x0F,		// args(int varId, int coordId) returns double system variable value
			DT_DEBUGVAR = 0x10,			// args(int varId)				returns double debug variable value
			DT_GCODESTATUS = 0x11,		// args(null)					returns TModalGCode G Code Modal Status
			DT_NCPROGNAME = 0x12,		// args(null)					returns String  Current Program Name
			DT_LINENO = 0x13,			// args(null)					returns int 	Current Line No.
			DT_SEQNO = 0x14,			// args(null)					returns int 	Current Sequence No.
			DT_ALARMNO = 0x15,          // args(null)                   returns int `Current Alarm No.
			/// <summary>
			/// Reported when the dump buffer overflowed, which means the data read back cannot be
			/// relied on.
			/// </summary>
			DT_BUFFEROVERFLOW = 0x1F4,  // returns int event dump buffer overflow, received stream corrupted
		}
		#endregion

		#region CatchRule
		public enum ECatchRule
		{
			/// <summary>不檢查</summary>
			CR_NONE = 0,
			/// <summary>檢查 G01</summary>
			CR_CS = 0x01,
			/// <summary>檢查非 G01</summary>
			CR_NOTCS = 0x02,
			/// <summary>檢查 G code</summary>
			CR_NCODE = 0x03,
			/// <summary>檢查 M code</summary>
			CR_MCODE = 0x04,
			/// <summary>檢查Seq No.</summary>
			CR_LINENO = 0x05,
			/// <summary>檢查上緣 I.O變化 Digital In (rising)	I001.6</summary>
			CR_I_ON = 0x06,
			/// <summary>檢查下緣 I.O變化 Digital In (falling)</summary>
			CR_I_OFF = 0x07,

			/// <summary>檢查上緣 O.O變化 Digital Out (rising)</summary>
			CR_O_ON = 0x08,
			/// <summary>檢查下緣 O.O變化 Digital Out (falling)</summary>
			CR_O_OFF = 0x09,

			/// <summary>檢查上緣 C.O變化 Coordination Out (rising)</summary>
			CR_C_ON = 0x0A,
			/// <summary>檢查下緣 C.O變化 Coordination Out (falling)</summary>
			CR_C_OFF = 0x0B,

			/// <summary>檢查上緣 S.O變化 Spindle Out (rising)</summary>
			CR_S_ON = 0x0C,
			/// <summary>檢查下緣 S.O變化 Spindle Out (falling)</summary>
			CR_S_OFF = 0x0D,

			/// <summary> 檢查上緣 A.O變化 Axis Out (rising)</summary>
			CR_A_ON = 0x0E,
			/// <summary>檢查下緣 A.O變化 Axis Out (falling)</summary>
			CR_A_OFF = 0x0F,

			/// <summary>檢查上緣 R變化 Internal Register (rising)</summary>
			CR_R_ON = 0x10,
			/// <summary>檢查下緣 R變化 Internal Register (falling)</summary>
			CR_R_OFF = 0x11,

			/// <summary>檢查 Alarm 上緣</summary>
			CR_ALARM_ON = 0x12,
			/// <summary>檢查 Alarm 下緣</summary>
			CR_ALARM_OFF = 0x13,
		}

		#endregion

		#region ETRepoter Event Functions
		//
		//Event Triffer Function
		//
		/// <summary>
		/// 建立Device
		/// </summary>
		/// <returns>int LogDevice ID</returns>
		static int m_nCurDeviceId = 0;
		/// <summary>
		/// The new id is stored as the current device, and RawCncEventHandler uses it to filter
		/// trigger events. Creating a second device moves that filter to the newer one.
		/// </summary>
		public static int ETMgr_CreateDevice()
		{
			m_nCurDeviceId = CKrnlAPI.ETMgr_CreateDevice();
			return m_nCurDeviceId;
		}
		/// <summary>
		/// 建立Device
		/// </summary>
		/// <param name="nBufferSize">Buffer Size</param>
		/// <returns>int LogDevice ID</returns>
		public static int ETMgr_CreateDeviceEx(int nBufferSize)
		{
			m_nCurDeviceId = CKrnlAPI.ETMgr_CreateDeviceEx(nBufferSize);
			return m_nCurDeviceId;
		}
		/// <summary>
		/// 釋放Device
		/// </summary>
		/// <param name="nLogDeviceId">LogDevice ID</param>
		/// <returns>true = Success, false = Failed</returns>
		public static bool ETMgr_FreeDevice(int nLogDeviceId)
		{
			// The current id is reset to 0 on success, whatever device was freed.
			bool result = CKrnlAPI.ETMgr_FreeDevice(nLogDeviceId);
			if (result)
				m_nCurDeviceId = 0;
			return result;
		}

		///////////////////////////////////////////////////////////////////////////////
		// Event trigger by polling (polling by thread)
		// New rule will start to count from the returning time. 
		// So, you may not catch the rising when conditionType = rising  at first thread waiting time
		/// <summary>
		/// 註冊一個新的polling Event 到Device 中
		/// 以毫秒為間隔進行polling
		/// 適合PLC相關的訊號
		/// </summary>
		/// <param name="nLogDeviceId">Event 紀錄Device</param>
		/// <param name="nTrigger_Type">
		/// 1.一般Trigger-Rule
		///		eConditionType_1 = 0，一般Trigger-Rule
		///		eConditionType_2 = 0，adds only the condition to check G01 or non-G01
		/// 2.進階Trigger_Mask-Rule。
		///		eConditionType_1 or eConditionType_2 > 0, set sub-conditions in conjunction with mask
		/// </param>
		/// <param name="nNum">在時間Num次達到條件後事件才會觸發</param>
		/// <param name="lpCatchTable"></param>
		/// <param name="nTableLen"></param>
		/// <param name="tRuleDef">Rule的定義</param>
		/// <returns>Event Handle</returns>
		public static uint ETMgr_RegisterPollingEvent(int nLogDeviceId, int nTrigger_Type, int nNum,
			uint[] lpCatchTable, int nTableLen, ref TCatchRule tRuleDef)
		{
			return CKrnlAPI.ETMgr_RegisterPollingEvent(nLogDeviceId, nTrigger_Type, nNum,
				lpCatchTable, nTableLen, ref tRuleDef);
		}

		///////////////////////////////////////////////////////////////////////////////
		// Event trigger correctly 
		// check every ms, level base
		/// <summary>
		/// 註冊一個新的Event 到Device 中
		/// </summary>
		/// <param name="nLogDeviceId">Event 紀錄Device</param>
		/// <param name="nTrigger_Type">
		/// 1.一般Trigger-Rule
		///		eConditionType_1 = 0，一般Trigger-Rule
		///		eConditionType_2 = 0，adds only the condition to check G01 or non-G01
		/// 2.進階Trigger_Mask-Rule。
		///		eConditionType_1 or eConditionType_2 > 0, set sub-conditions in conjunction with mask
		/// </param>
		/// <param name="lpCatchTable"></param>
		/// <param name="nTableLen"></param>
		/// <param name="tRuleDef">Rule的定義</param>
		/// <returns>Event Handle</returns>
		public static uint ETMgr_RegisterEvent(int nLogDeviceId, int nTrigger_Type, uint[] lpCatchTable,
		   int nTableLen, ref TCatchRule tRuleDef)
		{
			return CKrnlAPI.ETMgr_RegisterEvent(nLogDeviceId, nTrigger_Type, lpCatchTable, nTableLen, ref tRuleDef);
		}
		///////////////////////////////////////////////////////////////////////////////
		// Event trigger by polling (polling by thread)
		// New rule will start to count from the returning time. 
		// So, you may not catch the rising when conditionType = rising  at first thread waiting time
		/// <summary>
		/// 註冊一個新的polling Event 到Device 中
		/// 以毫秒為間隔進行polling
		/// 適合PLC相關的訊號
		/// </summary>
		/// <param name="nLogDeviceId">Event 紀錄Device</param>
		/// <param name="nTrigger_Type">
		/// 1.一般Trigger-Rule
		///		eConditionType_1 = 0，一般Trigger-Rule
		///		eConditionType_2 = 0，adds only the condition to check G01 or non-G01
		/// 2.進階Trigger_Mask-Rule。
		///		eConditionType_1 or eConditionType_2 > 0, set sub-conditions in conjunction with mask
		/// </param>
		/// <param name="nNum">在時間Num次達到條件後事件才會觸發</param>
		/// <param name="lpCatchTable"></param>
		/// <param name="nTableLen"></param>
		/// <param name="tRuleDef">Rule的定義</param>
		/// <returns>Event Handle</returns>
		public static uint ETMgr_RegisterPollingEventEx(int nLogDeviceId, int nTrigger_Type, int nNum,
			TCatchData[] lpCatchTable, int nTableLen, ref TCatchRuleEx tRuleDef)
		{
			return CKrnlAPI.ETMgr_RegisterPollingEventEx(nLogDeviceId, nTrigger_Type, nNum,
				lpCatchTable, nTableLen, ref tRuleDef);
		}

		///////////////////////////////////////////////////////////////////////////////
		// Event trigger correctly 
		// check every ms, level base
		/// <summary>
		/// 註冊一個新的Event 到Device 中
		/// </summary>
		/// <param name="nLogDeviceId">Event 紀錄Device</param>
		/// <param name="nTrigger_Type">
		/// 1.一般Trigger-Rule
		///		eConditionType_1 = 0，一般Trigger-Rule
		///		eConditionType_2 = 0，adds only the condition to check G01 or non-G01
		/// 2.進階Trigger_Mask-Rule。
		///		eConditionType_1 or eConditionType_2 > 0, set sub-conditions in conjunction with mask
		/// </param>
		/// <param name="lpCatchTable"></param>
		/// <param name="nTableLen"></param>
		/// <param name="tRuleDef">Rule的定義</param>
		/// <returns>Event Handle</returns>
		public static uint ETMgr_RegisterEventEx(int nLogDeviceId, int nTrigger_Type, TCatchData[] lpCatchTable,
		   int nTableLen, ref TCatchRuleEx tRuleDef)
		{
			return CKrnlAPI.ETMgr_RegisterEventEx(nLogDeviceId, nTrigger_Type, lpCatchTable, nTableLen, ref tRuleDef);
		}

		/// <summary>
		/// 註銷 polling Event 
		/// </summary>
		/// <param name="nLogDeviceId">Event 紀錄Device</param>
		/// <param name="hEvent">Event Handle</param>
		/// <returns>true = Success, false = Failed</returns>
		public static bool ETMgr_UnregisterPollingEvent(int nLogDeviceId, uint hEvent)
		{
			return CKrnlAPI.ETMgr_UnregisterPollingEvent(nLogDeviceId, hEvent);
		}
		/// <summary>
		/// 註銷 Event 
		/// </summary>
		/// <param name="nLogDeviceId">Event 紀錄Device</param>
		/// <param name="hEvent">Event Handle</param>
		/// <returns>true = Success, false = Failed</returns>
		public static bool ETMgr_UnregisterEvent(int nLogDeviceId, ref uint hEvent)
		{
			// hEvent is passed by ref, but the kernel receives it by value, so it is never
			// changed.
			return CKrnlAPI.ETMgr_UnregisterEvent(nLogDeviceId, hEvent);
		}

		/// <summary>
		/// 將Event Device記錄Buffer中的資料讀進來
		/// </summary>
		/// <param name="nLogDeviceId">Event Log Device</param>
		/// <param name="lpDumpBuffer">讀取的記錄存放的Buffer</param>
		/// <param name="nBufferSize">記錄存放的Buffer的大小</param>
		/// <param name="nReadSize">記錄讀出Record數量</param>
		/// <returns>>0 有下一組要Dump, ==0 完成, ==DumpErrorCode</returns>
		public static uint ETMgr_DumpRecords(int nLogDeviceId, byte[] lpDumpBuffer,
			int nBufferSize, ref int nReadSize)
		{
			return CKrnlAPI.ETMgr_DumpRecords(nLogDeviceId, lpDumpBuffer, nBufferSize, ref nReadSize);
		}

		public static void ETMgr_isAlive(int nLogDeviceId)
		{
			CKrnlAPI.ETMgr_isAlive(nLogDeviceId);
		}

		#endregion
	}
}
