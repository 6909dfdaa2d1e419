using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Calleno.OpenCNC
{
	public class CallenoSIP
	{		
		/// <summary>
		/// Single shared SIPINFO buffer reused by every SetIMPos call; it is not guarded, so
		/// concurrent callers would overwrite each other's fields.
		/// </summary>
		private static CallenoSIP.SIPINFO CallenoSI = new SIPINFO();

		#region SIP Functon

		/// <summary>
		/// Field order and int widths must match the native RECT layout, because SIPINFO embeds two
		/// of these by value.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private struct RECT 
		{
			public int left;
			public int top;
			public int right;
			public int bottom;
		}

		/// <summary>
		/// Sequential layout is required so SipGetInfo and SipSetInfo read and write the fields at
		/// the offsets the native side expects; do not reorder or retype fields.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct SIPINFO
		{
			public int cbSize;
			public int fdwFlags;
			public RECT rcVisibleDesktop;
			public RECT rcSipRect;
			public int dwImDataSize;
			public int pvImData;
		}

		enum SIPStatus
		{
			SIPF_OFF = 0x00000000,  
			SIPF_ON = 0X00000001,
		}


		/// <summary>
		/// These entry points are imported from coredll.dll, so the calls only resolve where that
		/// library exists.
		/// </summary>
		[DllImport("coredll.dll", SetLastError=true, CharSet=CharSet.Unicode)] 
		private static extern int SipShowIM(SIPStatus i);
		[DllImport("coredll.dll", SetLastError=true, CharSet=CharSet.Unicode)]
		private static extern int SipSetCurrentIM(byte[] ClsID);
		[DllImport("coredll.dll", SetLastError=true, CharSet=CharSet.Unicode)]
		private static extern bool SipGetInfo(ref SIPINFO pSipInfo);
		[DllImport("coredll.dll", SetLastError=true, CharSet=CharSet.Unicode)]
		private static extern bool SipSetInfo(ref SIPINFO pSipInfo);
		#endregion

		public static void ShowIM(bool ShowStatus)
		{
			if (ShowStatus)
				SipShowIM(SIPStatus.SIPF_ON);
			else
				SipShowIM(SIPStatus.SIPF_OFF);			
		}

		/// <summary>
		/// Selects the input method identified by this fixed GUID; the GUID is passed as its
		/// 16-byte array form.
		/// </summary>
		public static void SetCurrentIMToCalleno()
		{
			Guid id = new Guid("C8311F61-12DF-4107-B5EA-B0B0D55CEC50");
			SipSetCurrentIM(id.ToByteArray());			
		}

		/// <summary>
		/// Moves the on-screen keyboard by reading the current SIP info first, so the panel keeps its
		/// size and the other fields keep their current values.
		/// </summary>
		public static void SetIMPos(int left, int top)
		{			
			// cbSize must be set before SipGetInfo so the native side knows the structure size
			// being passed.
			CallenoSI.cbSize = Marshal.SizeOf(typeof(SIPINFO));
			SipGetInfo(ref CallenoSI);
			// Right and bottom move with top and left, so the panel keeps its size.
			CallenoSI.rcSipRect.right += left - CallenoSI.rcSipRect.left;
			CallenoSI.rcSipRect.bottom += top - CallenoSI.rcSipRect.top;
			CallenoSI.rcSipRect.top = top;
			CallenoSI.rcSipRect.left = left;						
			SipSetInfo(ref CallenoSI);
		}
    }
	
	/// <summary>
	/// XMLDB app interface with database system.
	/// </summary>
	public class XMLDB
	{
        /// <summary>
        /// Set database location.
        /// </summary>
        public static string DatabaseLocation
        {
            set
            {
                CKrnlAPI.XMLDB_SetDatabaseLocation(value);
            }
        }

        /// <summary>
        /// Set database schema location.
        /// </summary>
        public static string SchemaLocation
        {
            set
            {
                CKrnlAPI.XMLDB_SetSchemaLocation(value);
            }
        }

		/// <summary>
		/// Save the last edit table as the cycle in the table, and use the cycle name to indicate it.
		/// </summary>
		/// <param name="TableName">Table name to be saved.</param>
		/// <param name="CycleName">User set the cycle in table name.</param>
		public static void saveCycleData(string TableName,string CycleName) 
		{
			CKrnlAPI.XMLDB_SaveCycleData (TableName, CycleName);
		}

		/// <summary>
		/// Get the table name load from file.
		/// </summary>
		/// <param name="TableName">Table name.</param>
		/// <returns>The cycle name load from the table.</returns>
		public static string loadCycleData(string TableName) 
		{
			// The second argument is the result capacity passed to the native call; a loaded cycle
			// name longer than this cannot be returned in full.
			return CKrnlAPI.XMLDB_LoadCycleData (TableName, 128);
		}

		/// <summary>
		/// Get the cycle data from the memory.
		/// </summary>
		/// <param name="CycleName">Cycle name to get data.</param>
		/// <returns>The content of the cycle data.</returns>
		public static string getCycleData(string CycleName) 
		{
			// Cycle content uses a capacity of 128 * 64 = 8192; larger cycle data cannot be
			// returned in full.
			return CKrnlAPI.XMLDB_GetCycleData (CycleName, SIZE_DEF.CycleDataBuffer);
		}

		/// <summary>
		/// Put the cycle data into the memory.
		/// </summary>
		/// <param name="CycleXml">The xml string of the cycle.</param>
		/// <returns>Cycle name of the put cycle xml data.</returns>
		public static string putCycleData(string CycleXml) 
		{
			return CKrnlAPI.XMLDB_PutCycleData (CycleXml, SIZE_DEF.XMLDB_PutCycleData);
		}

		/// <summary>
		/// Create new cycle data in the memory.
		/// </summary>
		/// <param name="CycleName">Cycle name to create.</param>
		public static void newCycleData(string CycleName) 
		{
			CKrnlAPI.XMLDB_NewCycleData(CycleName);
		}

		/// <summary>
		/// Delete the table from the memory.
		/// </summary>
		/// <param name="TableName">Table name to delete.</param>
		public static void deleteTable(string TableName) 
		{
			CKrnlAPI.XMLDB_DeleteTable(TableName);
		}

		/// <summary>
		/// Get all the table names in the directory. same as DIR command.
		/// </summary>
		/// <param name="DirectoryName">Directory name to get tablet</param>
		/// <returns>Table names in the directory in string.</returns>
		public static string getTableList(string DirectoryName) 
		{
			// The listing capacity is 128 * 1024 = 131072, enough for many names in one string.
			return CKrnlAPI.XMLDB_GetTableList(DirectoryName, 128 * 1024);
		}
		
		/// <summary>
		/// Access X64 like device data by XMLDB->XLDevice[index].
		/// </summary>
		public static TXLDeviceIndexer XLDevice
		{
			// A new indexer is returned on each access; it holds no state, so all reads and writes
			// go straight to the native store.
			get { return new TXLDeviceIndexer(); }
		}
	}

	public class TXLDeviceIndexer
	{
		internal TXLDeviceIndexer() { }

		public string this[int index] 
		{
			get 
			{
				// Each device read uses a capacity of 128 * 128 = 16384.
				return CKrnlAPI.XMLDB_GetXLDevice (index, SIZE_DEF.XMLDB_XLDevice);
			}
			set 
			{
				CKrnlAPI.XMLDB_PutXLDevice(index, value);
			}
		}
	}

	/// <summary>
	/// Resource manager access.
	/// </summary>
	public class ResMap
	{
		public static string FilenameFilter
		{
			get
			{
				// Fixed 256-character buffer; the native call receives this capacity, so longer
				// values come back cut off or empty, depending on the native side.
				StringBuilder s = new StringBuilder(256);
				OcUser.ResMgr_GetFilenameFilter(s, s.Capacity);
				return s.ToString();
			}
			set
			{
				OcUser.ResMgr_PutFilenameFilter(value);
			}
		}

		public static int Locale
		{
			get
			{
				return OcApi.ResMgr_GetLocaleID();
			}
			set
			{
				OcApi.ResMgr_PutLocaleID(value);
			}
		}

		public static string CommonDirectory
		{
			get
			{
				StringBuilder s = new StringBuilder(256);
				OcUser.ResMgr_GetCommonDirectory(s, s.Capacity);
				return s.ToString();
			}
		}

		public static string LocaleDirectory
		{
			get
			{
				StringBuilder s = new StringBuilder(256);
				OcUser.ResMgr_GetLocaleDirectory(s, s.Capacity);
				return s.ToString();
			}
		}

		/// <summary>
		/// Returns null when the key has no entry; callers must handle null rather than an empty
		/// string.
		/// </summary>
		public static string Lookup(string key)
		{
			IntPtr ptr = OcApi.ResMgr_Lookup(key);
			if (ptr == IntPtr.Zero)
				return null;
			else
				return Marshal.PtrToStringUni(ptr);
		}

		public static string RemoteLookup(string key)
		{
			StringBuilder sb = new StringBuilder(256);
			// Any nonzero return is treated as failure and gives null, so a partial result is
			// never returned.
			int ret = OcApi.ResMgr_RemoteLookup(key, sb, sb.Capacity);
			if (ret != 0) {
				return null;
			}
			return sb.ToString();
		}

		public static void Reload()
		{
			OcUser.ResMgr_Reload();
		}

		public static void AddRes(string directory)
		{
			OcUser.ResMgr_AddRes(directory);
		}

		public static void ClearRes()
		{
			OcUser.ResMgr_ClearRes();
		}
	}

	/// <summary>
	/// Make a OC acquisition.
	/// </summary>
	public class OCAcquisition
	{
		public enum DQID
		{
			AbsoluteCounter = 1,
			ServoCommand = 2,
			MachinePosition = 3,
			FollowingError = 4,
			DualAbsoluteCounter = 5,
			DualFollowingError = 6,
			RRegister = 7,
		}

		/// <summary>
		/// These defaults apply until Init succeeds; GetData sizes its request from them, e.g. 1
		/// channel * 1000 = 1000 values.
		/// </summary>
		private int m_nNumOfChannel = 1;
		private int m_nBufferLength = 1000;
		private int m_nSampleTime = 10000;
		private int m_nTimebase = 10000;

		public OCAcquisition()
		{
			// The sample time starts equal to one timebase tick, the smallest period SampleTime
			// will accept when the timebase is positive.
			m_nTimebase = CKrnlAPI.DQ_GetTimeBase();
			m_nSampleTime = m_nTimebase;
		}

        /// <summary>
        /// Sample time in microsecond.
        /// </summary>
        public int SampleTime
		{
			get { return m_nSampleTime; }
			set 
			{ 
				// Rounds the requested time to the nearest whole multiple of the timebase, with at
				// least one tick. With a timebase of 10000, a value of 24000 gives n = 2 and
				// 20000; 26000 gives 30000; 3000 gives n = 0, raised to 1, so 10000.
				if (m_nTimebase > 0) 
				{
					int n = (value + m_nTimebase / 2) / m_nTimebase;
					if (n < 1) n = 1;
					m_nSampleTime = n * m_nTimebase;
				}
				else
				{
					// When the timebase is zero or negative, no rounding is possible, so the value
					// is stored as given.
					m_nSampleTime = value; 
				}
			}
		}

		/// <summary>
		/// Data acquision time base in microsecond.
		/// </summary>
		public int Timebase
		{
			get { return m_nTimebase; }
		}

		/// <summary>
		/// DQ is working or not.
		/// </summary>
		public bool Busy
		{
			get 
			{
				if (CKrnlAPI.DQ_IsBusy() > 0)
					return true;
				else
					return false;
			}
		}

		/// <summary>
		/// Now progress percentage.
		/// </summary>
		public int Percentage
		{
			get { return CKrnlAPI.DQ_GetProgressPercentage(); }
		}

		/// <summary>
		/// Setup data acquire weight.
		/// </summary>
		/// <param name="FuncID">DataID for each channel to acquire.</param>
		/// <param name="nArgument">Addition argument for each channel to acquire.</param>
		/// <param name="nDataLength">Length of each buffer.</param>
		public void Init(int[] FuncID, int[] nArgument, int nDataLength)
		{
			// The native buffer is sized one more than the data length.
			Init( FuncID, nArgument, nDataLength, nDataLength + 1);
		}
		/// <summary>
		/// Setup data acquire weight.
		/// </summary>
		/// <param name="FuncID">DataID for each channel to acquire.</param>
		/// <param name="nArgument">Addition argument for each channel to acquire.</param>
		/// <param name="nDataLength">Length of each buffer.</param>
		/// <param name="nBufferLength">Data buffer length in CKrnlAPI</param>
		public void Init(int[] FuncID, int[] nArgument, int nDataLength, int nBufferLength)
		{
			// Channel counts must match and be nonzero; otherwise the call is silently ignored and
			// the previous channel count and buffer length remain in effect.
			if (FuncID.Length == nArgument.Length && FuncID.Length > 0)
			{
				m_nNumOfChannel = FuncID.Length;
				m_nBufferLength = nBufferLength;
				// The current SampleTime is passed in here, so set SampleTime before Init for it
				// to take effect.
				CKrnlAPI.DQ_Init( FuncID, nArgument, m_nNumOfChannel, nDataLength, m_nSampleTime, nBufferLength);
			}
		}

        /// <summary>
        /// Start acquiring the data
        /// </summary>
        public void Start()
		{
			CKrnlAPI.DQ_Start();
		}

        /// <summary>
        /// Abort the Acquisition
        /// </summary>
		public void Abort()
		{
			CKrnlAPI.DQ_Abort();
		}

        /// <summary>
        /// Aquire int data
        /// </summary>
        /// <returns>int data array</returns>
        public int[] GetData()
		{
			// Requests buffer length times channel count values, e.g. 3 channels with a 1001
			// buffer gives 3003.
			return CKrnlAPI.DQ_GetData(m_nBufferLength * m_nNumOfChannel);
		}

        /// <summary>
        /// Aquire double data
        /// </summary>
        /// <returns>double data array</returns>
		public double[] GetDataDouble()
		{
			return CKrnlAPI.DQ_GetDataDouble(m_nBufferLength * m_nNumOfChannel);
		}
	}
}
