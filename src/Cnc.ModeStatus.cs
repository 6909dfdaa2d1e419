namespace Calleno.OpenCNC
{
	#region TCncRunningMode
	public partial class Cnc// This part is for Calleno CNC Running Mode
	{
		#region TCncModes
		public enum ECncMode
		{
			/// <summary>
			/// These values are cast from state index 5, so they must match the controller's
			/// numbering.
			/// </summary>
			CNCMODE_NULL = 0,
			CNCMODE_EDIT = 0x01,
			CNCMODE_AUTO = 0x02,
			CNCMODE_MDI = 0x03,
			CNCMODE_JOG = 0x04,
			CNCMODE_INCJOG = 0x05,
			CNCMODE_MPG = 0x06,
			CNCMODE_HOME = 0x07
		}
		#endregion
	}
	#endregion
        
	#region TStreamState_Device

	public partial class Cnc
	{
		#region TCNCStatus

		public enum ECncStatus
		{
			/// <summary>
			/// These values are cast from state index 4, so they must match the controller's
			/// numbering.
			/// </summary>
			CNCSTATUS_NOT_READY = 0, //NC 未啟動
			CNCSTATUS_M_READY = 0x01, //NC READY(待機)
			CNCSTATUS_C_START = 0x02, //NC cycle start
			CNCSTATUS_FEEDHOLD = 0x03, //NC feed hold
			CNCSTATUS_B_STOP = 0x04 //NC Block stop
		}

		#endregion

		/// <summary>
		/// State indexes read as integers: index 10 holds the line number.
		/// </summary>
		public static class ECncStateInteger
		{
			public const int CNCSTATEINT_L_CURLINE_NO = 10;
		}
	}
	#endregion // TStreamState_Device
}
