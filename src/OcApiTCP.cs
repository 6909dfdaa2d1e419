using System;
using System.Text;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Calleno.OpenCNC
{

	/// <summary>
	/// TCP/IP specific functions of the open standard API of CALLENO.
	/// </summary>
	public class OcApiTCP
	{
		#region OCAPI.DLL function imports

		/// <summary>
		/// Get CNC system version from remote TCP connection
		/// </summary>
		[DllImport("OCAPI.dll", CharSet=CharSet.Unicode, EntryPoint="#406")]
		public static extern int GetRemoteKernelServerVersion(string ServerAddress, uint TimeOut, ref uint ServerVersion, ref TErrorCode ErrorCode );

		/// <summary>
		/// Set TCP/IP retried callback function.
		/// </summary>
		[DllImport("OCAPI.dll", CharSet=CharSet.Unicode, EntryPoint="#412")]
		static extern int SetTCPRetriedCallback( OCAPIRetriedEventHandler lpfnListener );

		/// <summary>
		/// Set TCP/IP confirm retry callback function.
		/// </summary>
		[DllImport("OCAPI.dll", CharSet=CharSet.Unicode, EntryPoint="#432")]
		static extern int SetTCPConfirmRetryCallback( OCAPIConfirmRetryEventHandler lpfnListener );

		/// <summary>
		/// The per-link form of the retrying registration. Passing IntPtr.Zero as the link handle
		/// targets the default connection, as the static constructor does.
		/// </summary>
		[DllImport("OCAPI.dll", CharSet=CharSet.Unicode, EntryPoint="#1411")]
		static extern int MultiTCPSetRetryingCallback(IntPtr lpLinkHandle, OCAPIRetryingEventHandler lpfnListener);

		/// <summary>
		/// Is this CNC system controlled by TCP/IP. And this function will return the server's IP if true.
		/// </summary>
		[DllImport("OCAPI.dll", CharSet=CharSet.Unicode, EntryPoint="#403")]
		static extern int OCAPIIsTCPMode(ref int Flag, StringBuilder Address, int nLengthToRead, ref int lpnLengthRead);

		/// <summary>
		/// Is a file exists.
		/// </summary>
		[DllImport("OCAPI.dll", CharSet=CharSet.Unicode, EntryPoint="#440")]
		static extern int OCAPIFileExists(string FileName, ref int IsExists, ref TErrorCode ErrorCode);

		/// <summary>
		/// Is a directory exists.
		/// </summary>
		[DllImport("OCAPI.dll", CharSet=CharSet.Unicode, EntryPoint="#441")]
		static extern int OCAPIDirExists(string DirName, ref int IsExists, ref TErrorCode ErrorCode);

		/// <summary>
		/// Delete a file in the CNC system via TCP/IP (Multi parallel).
		/// </summary>
		[DllImport("OCAPI.dll", CharSet=CharSet.Unicode, EntryPoint="#1442")]
		static extern int MultiTCPFileDelete(IntPtr lpLinkHandle, string FileName, ref int IsSuccess, ref TErrorCode ErrorCode);

		/// <summary>
		/// Install a specified things from a set of updated result files(Multi parallel).
		/// </summary>
		[DllImport("OCAPI.dll", CharSet=CharSet.Unicode, EntryPoint="#1430")]
		static extern int _MultiTCPInstall(IntPtr lpLinkHandle, uint uMethod);

		/// <summary>
		/// List backuped file in the server.
		/// </summary>
		[DllImport("OCAPI.dll", CharSet=CharSet.Unicode, EntryPoint="#433")]
		static extern int _GetBackupList(ref IntPtr FilePointer, uint uMethod, string strListPath, OCAPITCPFileDownloadStoppedEventHandler lpStopped);
		#endregion

		#region OCAPI.dll function wrappers
		/// <summary>
		/// Initial a TCP/IP connection with the CNC system.
		/// </summary>
		[DllImport("OCAPI.dll", CharSet=CharSet.Unicode, EntryPoint="#401")]
		public static extern int OCAPITCPInit(string Address, int TimeOut);

		///<summary>
		/// The inverse function of OCAPITCPInit.
		/// </summary>
		[DllImport("OCAPI.dll", EntryPoint="#404")]
		public static extern void OCAPITCPUnInit();

		///<summary>
		/// Connect a TCP/IP connection with the CNC system.
		/// </summary>
		[DllImport("OCAPI.dll", CharSet=CharSet.Unicode, EntryPoint="#405")]
		public static extern int OCAPITCPIsConnect();
		#endregion

		#region derived events
		private static RetryingEventHandler m_TCPRetrying;
		public static event RetryingEventHandler TCPRetrying
		{
			// On a static accessor, Synchronized locks on the OcApiTCP type object. Adding and
			// removing handlers is therefore serialized across threads, but the raisers read the
			// field without that lock.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_TCPRetrying += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_TCPRetrying -= value;
			}
		}

		private static RetriedEventHandler m_TCPRetried;
		public static event RetriedEventHandler TCPRetried
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_TCPRetried += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_TCPRetried -= value;
			}
		}

		private static ConfirmRetryEventHandler m_TCPConfirmRetry;
		public static event ConfirmRetryEventHandler TCPConfirmRetry
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_TCPConfirmRetry += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_TCPConfirmRetry -= value;
			}
		}

		private static KernelInitFalseEventHandler m_KernelInitFalse;
		public static event KernelInitFalseEventHandler KernelInitFalse
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_KernelInitFalse += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_KernelInitFalse -= value;
			}
		}
		
		/// <summary>
		/// Reuses the static m_Retrying delegate, which is already rooted, so no extra lifetime
		/// handling is needed per link. Every link raises the same TCPRetrying event.
		/// </summary>
		public static int TCPSetRetryingCallback(IntPtr lpLinkHandle)
		{
			return MultiTCPSetRetryingCallback(lpLinkHandle, m_Retrying);
		}

		#region event handlers
		/// <summary>
		/// Called from native code. The int flag is converted to a bool and back, so a handler can
		/// set bCancel to true to ask the library to stop retrying. Any nonzero input counts as
		/// true, and the value written back is always 0 or 1.
		/// </summary>
		protected internal static void OnTCPRetrying(IntPtr lpSender, TErrorCode uErrorNO, IntPtr lpFunctionName, ref int bCancel)
		{
			bool bCancelRetry = (bCancel == 0) ? false : true;
			if( m_TCPRetrying != null )
			{
				// Handler exceptions are caught and shown here so they never unwind into the
				// native caller. When that happens, bCancel keeps whatever value the handler had
				// set before throwing.
				try
				{
					m_TCPRetrying( uErrorNO, Marshal.PtrToStringUni(lpFunctionName), ref bCancelRetry);
				}
				catch (Exception ex)
				{
					MessageBox.Show(String.Format("Unhandled exception caugth by TCPRetrying\n\nSource: {0}\n\nMessage: {1}", ex.StackTrace, ex.Message), "Error");
				}
			}
			bCancel = (bCancelRetry == true) ? 1 : 0;
		}

		/// <summary>
		/// Called from native code after a retry. Exceptions are shown rather than rethrown, for
		/// the same reason as in OnTCPRetrying.
		/// </summary>
		protected internal static void OnTCPRetried(IntPtr lpSender, IntPtr lpFunctionName)
		{
			if( m_TCPRetried != null )
			{
				try
				{
					m_TCPRetried( Marshal.PtrToStringUni( lpFunctionName ) );
				}
				catch (Exception ex)
				{
					MessageBox.Show(String.Format("Unhandled exception caugth by TCPRetried\n\nSource: {0}\n\nMessage: {1}", ex.StackTrace, ex.Message), "Error");
				}
			}
		}

		/// <summary>
		/// Called from native code with the outcome of the retry confirmation. Exceptions are shown
		/// rather than rethrown.
		/// </summary>
		protected internal static void OnTCPConfirmRetry(IntPtr lpSender, bool bSuccess)
		{
			if ( m_TCPConfirmRetry != null )
			{
				try
				{
					m_TCPConfirmRetry(bSuccess);
				}
				catch (Exception ex)
				{
					MessageBox.Show(String.Format("Unhandled exception caugth by TCPConFirmRetry\n\nSource: {0}\n\nMessage: {1}", ex.StackTrace, ex.Message), "Error");
				}
			}
		}

		/// <summary>
		/// Unlike the other raisers, this one has no try/catch, so a handler's exception reaches
		/// whoever calls this method.
		/// </summary>
		protected internal static void OnKernelInitFalse()
		{
			if( m_KernelInitFalse != null )
				m_KernelInitFalse();
		}
		#endregion

		#endregion

		#region file send/download stuff
		/// <summary>
		/// Bit flags that can be combined. For example, PLC | PARAMETER is 3, and PLC | MACRO |
		/// OPLOG is 1 + 8 + 512 = 521. The combined value is passed to the native install call as a
		/// uint.
		/// </summary>
		public enum TModifyMethods : uint
		{
			PLC = 1 << 0,				/// PLC code
			PARAMETER = 1 << 1,			/// machine parameters
			SERIALPARAMETER = 1 << 2,	/// axis parameters
			MACRO = 1 << 3,				/// macro table
			REGISTRY = 1 << 4,			/// registry
			NCFILE = 1 << 5,			/// ncname.nc
			OCRES = 1 << 6,				/// res.dll, res_x.dll
			PLUGIN = 1 << 7,			/// plugin
			HISTORYALARM = 1 << 8,		/// historyalarm.db
			OPLOG = 1 << 9,				/// oplog.db
			MHSHP = 1<<10,				///mhsep data
			SOFTWARE = 1 << 11,			/// complete set of updated files
		}

		//TModifyError
		public enum TModifyError : uint
		{
			/// <summary>
			/// Only Success and Fail have explicit values. The members after Fail number on from
			/// it, so NotSupport is 2, Wait is 3, HadDown is 4 and AccessDeny is 5.
			/// </summary>
			Success = 0,	/// successfully modified
			Fail = 1,		/// failed with undefined error
			NotSupport,		/// unexpected method.
			Wait,			/// modify is running.
			HadDown,		/// modify is sucessfully finished.
			AccessDeny,		/// access denied.
		}

		//
		// Await callbacks (used internally)
		//
		private delegate void OCAPIRetryingEventHandler(IntPtr lpSender, TErrorCode uErrorNO, IntPtr lpFunctionName, ref int bCancel);

		private delegate void OCAPIRetriedEventHandler(IntPtr lpSender, IntPtr lpFunctionName);
		
		private delegate void OCAPIConfirmRetryEventHandler(IntPtr lpSender, bool bSuccess);

		private static OCAPIRetryingEventHandler m_Retrying;
		private static OCAPIRetriedEventHandler	m_Retried;
		private static OCAPIConfirmRetryEventHandler m_ConfirmRetry;

		// the auto retried time
		private static uint uiAutoRetriedTime;

		/// <summary>
		/// Each native callback is stored in a static field before it is registered, so the
		/// delegate stays reachable for the life of the process. A delegate held only by native
		/// code could be collected, and the next callback would then jump into freed memory. The
		/// create-then-register order matters for the same reason.
		/// </summary>
		static OcApiTCP()
		{
			//
			// needed to prevent GC collection :)
			//
			m_Retrying		= new OCAPIRetryingEventHandler(OnTCPRetrying);
			// IntPtr.Zero registers the retrying callback for the default link. Other links get
			// the same delegate through TCPSetRetryingCallback.
			MultiTCPSetRetryingCallback(IntPtr.Zero, m_Retrying);
			m_Retried		= new OCAPIRetriedEventHandler(OnTCPRetried);
			SetTCPRetriedCallback(m_Retried);
			m_ConfirmRetry	= new OCAPIConfirmRetryEventHandler(OnTCPConfirmRetry);
			SetTCPConfirmRetryCallback(m_ConfirmRetry);
		}

		public static TInitialErrorCode InitOcFormLibrary()
		{
			return OcApi.InitOcFormLibrary();
		}

		public static TInitialErrorCode QueryRemoteCNCatLan( StringBuilder strSerialNo, int iLen )
		{
			return OcApi.QueryRemoteCNCatLan(strSerialNo, iLen);
		}

		/// <summary>
		/// Passed to OCAPIInitEx when the library starts; a value set later is only stored.
		/// </summary>
		public static uint RetriedTime
		{
			get
			{
				return uiAutoRetriedTime;
			}
			set
			{
				uiAutoRetriedTime = value;
			}
		}

		/// <summary>
		/// Address is always overwritten, even when the controller is not in TCP mode. Only a flag
		/// of exactly 1 counts as TCP mode.
		/// </summary>
		public static bool IsTCPMode(ref string Address)
		{
			int nFlag = 0;
			int nLengthRead = 0;

			// create a string buffer 256 characters long
			StringBuilder sbAddress = new StringBuilder(256);

			// get the TCP connection ip address
			OCAPIIsTCPMode(ref nFlag, sbAddress, sbAddress.Capacity, ref nLengthRead);

			// build up our return value
			Address = sbAddress.ToString();
			return (nFlag == 1);
		}
		public static  bool IsTCPMode()
		{
			int nFlag = 0;
			int nLengthRead = 0;

			// create a string buffer 256 characters long
			StringBuilder sbAddress = new StringBuilder(256);

			// get the TCP connection ip address
			OCAPIIsTCPMode(ref nFlag, sbAddress, sbAddress.Capacity, ref nLengthRead);

			return (nFlag == 1);
		}

		/// <summary>
		/// A nonzero native return value is reported as "does not exist". Callers therefore cannot
		/// tell a failed query from a missing file, and the error code is discarded. Only a flag of
		/// exactly 1 means the file exists.
		/// </summary>
		public static bool TCPFileExists(string strFileName)
		{
			int Exists = 0;
			TErrorCode ErrNo = TErrorCode.Ok;
			if( OCAPIFileExists(strFileName, ref Exists, ref ErrNo) != 0 )
				return false;

			return (Exists == 1) ? true : false;
		}
		
		/// <summary>
		/// Same rules as TCPFileExists: a failed call and a missing directory both return false.
		/// </summary>
		public static bool TCPDirExists(string strDirName)
		{
			int Exists = 0;
			TErrorCode ErrNo = TErrorCode.Ok;
			if( OCAPIDirExists(strDirName, ref Exists, ref ErrNo) != 0 )
				return false;

			return (Exists == 1) ? true : false;
		}

		/// <summary>
		/// Deletes over the default link. The call is treated as successful when the native return
		/// value is 0 and IsSuccess is any nonzero value.
		/// </summary>
		public static bool TCPFileDelete(string FileName)
		{
			int IsSuccess = 0;
			TErrorCode ErrNo = TErrorCode.Ok;
			if( MultiTCPFileDelete(IntPtr.Zero, FileName, ref IsSuccess, ref ErrNo) != 0 )
				return false;

			return (IsSuccess == 0) ? false : true;
		}

		public static bool TCPFileDelete(IntPtr lpLinkHandle, string FileName)
		{
			int IsSuccess = 0;
			TErrorCode ErrNo = TErrorCode.Ok;
			if( MultiTCPFileDelete(lpLinkHandle, FileName, ref IsSuccess, ref ErrNo) != 0 )
				return false;

			return (IsSuccess == 0) ? false : true;
		}

		/// <summary>
		/// Uses the default link (IntPtr.Zero). The native int result is cast straight to
		/// TModifyError, so a code outside the enum comes through as an unnamed value.
		/// </summary>
		public static TModifyError Install(TModifyMethods Method)
		{
			return (TModifyError)_MultiTCPInstall(IntPtr.Zero, (uint)Method);
		}

		public static TModifyError MultiTCPInstall(IntPtr lpLinkHandle, TModifyMethods Method)
		{
			return (TModifyError)_MultiTCPInstall(lpLinkHandle, (uint)Method);
		}


		/// <summary>
		/// lpStopped goes straight to native code without being stored here. The caller must keep
		/// that delegate referenced until the stop callback has fired. The outer
		/// OCAPITCPFileDownloadStoppedEventHandler type is the one used here.
		/// </summary>
		public static TModifyError GetBackupList(ref IntPtr FilePointer, uint uMethod, string strListPath, OCAPITCPFileDownloadStoppedEventHandler lpStopped)
		{
			return (TModifyError)_GetBackupList(ref FilePointer, uMethod, strListPath, lpStopped);
		}
		#region class FileSend
		/// <summary>
		/// A variable of OcApiTCP.FileSend serves as the file sending process between PC and CNC system.
		/// </summary>
		public class FileSend : System.IDisposable, IFileTransfer
		{
			#region APIs
			[DllImport("OCAPI.dll", CharSet=CharSet.Unicode, EntryPoint="#1421")]
			static extern int MultiTCPFileSendStart( IntPtr lpLinkHandle, ref IntPtr FilePointer, string LocalFileName, string DestFileName, OCAPITCPFileSendStoppedEventHandler lpStopped);

			[DllImport("OCAPI.dll", CharSet=CharSet.Unicode, EntryPoint="#1422")]
			static extern int MultiTCPFileSendEnd( IntPtr lpLinkHandle, IntPtr FilePointer );

			[DllImport("OCAPI.dll", CharSet=CharSet.Unicode, EntryPoint="#1423")]
			static extern int MultiTCPFileSendCurrentProgress( IntPtr lpLinkHandle, IntPtr FilePointer, ref uint Size );

			[DllImport("OCAPI.dll", CharSet=CharSet.Unicode, EntryPoint="#1424")]
			static extern int MultiTCPFileSendTotalProgress( IntPtr lpLinkHandle, IntPtr FilePointer, ref uint Size );

			[DllImport("OCAPI.dll", CharSet=CharSet.Unicode, EntryPoint="#1425")]
			static extern int MultiTCPFileSendWait( IntPtr lpLinkHandle, IntPtr FilePointer );

			[DllImport("OCAPI.dll", CharSet=CharSet.Unicode, EntryPoint="#1426")]
			static extern int MultiTCPFileSendSetStoppedCallback(IntPtr lpLinkHandle, IntPtr FilePointer, OCAPITCPFileSendStoppedEventHandler lpStopped);
			#endregion

			#region event & delegate
			///<summary>
			/// Provides data for a delegate (FileSendStoppedEventHandler).
			///</summary>
			public event FileSendStoppedEventHandler Stopped;
			/// <summary>
			/// The native library calls this with the transfer pointer and a raw ushort error code.
			/// </summary>
			public delegate void OCAPITCPFileSendStoppedEventHandler(IntPtr FilePointer, ushort ErrorNo);
			#endregion

			#region callback
			/// <summary>
			/// The raw ushort is cast to TErrorCode unchanged, so a code the enum does not list
			/// comes through as an unnamed value.
			/// </summary>
			private void StoppedCallback(IntPtr Sender, ushort ErrorNo)
			{
				OnStopped( (TErrorCode)ErrorNo );
			}

			///<summary>
			/// Raises the deleagte and stops the transfer thread
			///</summary>
			protected virtual void OnStopped(TErrorCode ErrorNo)
			{
				CloseMutex.WaitOne();
				if(FilePointer != IntPtr.Zero)
				{
					if( m_isMultiTCPmode )
						MultiTCPFileSendEnd( m_lpLinkHandle, FilePointer );
					else
						MultiTCPFileSendEnd( IntPtr.Zero, FilePointer );
					FilePointer = IntPtr.Zero;
				}
				// The mutex is released before Stopped is raised, so the handler runs without
				// holding the lock and can call Start again.
				CloseMutex.ReleaseMutex();
				if( Stopped != null )
				{
					try{
						Stopped( this, ErrorNo );
					}
					catch(Exception ex)
					{
						MessageBox.Show(String.Format("Unhandled exception caugth by FileSend.Stopped\n\nSource: {0}\n\nMessage: {1}", ex.StackTrace, ex.Message), "Error");
					}
				}
			}
			#endregion

			#region member & value
			/// <summary>
			/// Guards FilePointer. A nonzero FilePointer means a native transfer is open and must
			/// be ended exactly once, and every path that ends it sets it back to zero.
			/// </summary>
			private System.Threading.Mutex CloseMutex;
			private IntPtr FilePointer;
			private IntPtr m_lpLinkHandle;
			/// <summary>
			/// False for the parameterless constructor, which makes every call use IntPtr.Zero as
			/// the link handle.
			/// </summary>
			private bool m_isMultiTCPmode;
			//
			// needed to prevent GC collection :)
			//
			private OCAPITCPFileSendStoppedEventHandler m_Stopped;
			#endregion


			public FileSend()
			{
				FilePointer = IntPtr.Zero;
				CloseMutex = new System.Threading.Mutex(false);
			}
			public FileSend(IntPtr lpLinkHandle)
			{
				FilePointer = IntPtr.Zero;
				CloseMutex = new System.Threading.Mutex(false);
				m_lpLinkHandle = lpLinkHandle;
				m_isMultiTCPmode = true;
			}

			~FileSend()
			{
				Dispose(false);
			}

			/// <summary>
			/// Start send a file from PC to CNC system. 
			/// Once successful then you have to get the file transfer result by FileSend.Stopped event.
			/// </summary>
			public bool Start(string LocalFileName, string DestFileName)
			{
				int ret;
				
				CloseMutex.WaitOne();
				if(FilePointer != IntPtr.Zero)
				{
					if( m_isMultiTCPmode )
						MultiTCPFileSendEnd( m_lpLinkHandle, FilePointer );
					else
						MultiTCPFileSendEnd( IntPtr.Zero, FilePointer );

					FilePointer = IntPtr.Zero;
				}
				//
				//	we need to prevent GC collecting this object..
				//
				m_Stopped = new OCAPITCPFileSendStoppedEventHandler(StoppedCallback);
				if( m_isMultiTCPmode )
					ret = MultiTCPFileSendStart(m_lpLinkHandle, ref FilePointer, LocalFileName, DestFileName, m_Stopped);
				else
					ret = MultiTCPFileSendStart(IntPtr.Zero, ref FilePointer, LocalFileName, DestFileName, m_Stopped);

				bool bReturn;
				if(ret == 0)
				{
					bReturn = true;
				}
				else // if fail
				{
					m_Stopped = null;
					FilePointer = IntPtr.Zero;
					bReturn = false;
				}
				CloseMutex.ReleaseMutex();
				return bReturn;
			}

			/// <summary>
			/// Wait for the file transfer thread end (forever).
			/// </summary>
			public bool Wait()
			{
				int ret;
				bool bReturn = false;
				// The mutex is let go before the wait: the stop callback takes it before the
				// transfer thread ends.
				CloseMutex.WaitOne();
				IntPtr Pointer = FilePointer;
				CloseMutex.ReleaseMutex();
				if(Pointer != IntPtr.Zero)
				{
					if( m_isMultiTCPmode )
						ret = MultiTCPFileSendWait( m_lpLinkHandle, Pointer );
					else
						ret = MultiTCPFileSendWait( IntPtr.Zero, Pointer );

					if( ret == 0 ) bReturn = true;
				}
				return bReturn;
			}

			/// <summary>
			/// Get the transfered length of the current processing file (bytes).
			/// </summary>
			public uint CurrentProgress()
			{
				uint ret = 0;

				CloseMutex.WaitOne();
				if(FilePointer != IntPtr.Zero)
				{
					if( m_isMultiTCPmode )
						MultiTCPFileSendCurrentProgress(m_lpLinkHandle, FilePointer, ref ret);
					else
						MultiTCPFileSendCurrentProgress(IntPtr.Zero, FilePointer, ref ret);
				}
				CloseMutex.ReleaseMutex();

				return ret;
			}

			/// <summary>
			/// Get the total length of the current processing file (bytes).
			/// </summary>
			public uint TotalProgress()
			{
				uint ret = 0;

				CloseMutex.WaitOne();
				if(FilePointer != IntPtr.Zero)
				{
					if( m_isMultiTCPmode )
						MultiTCPFileSendTotalProgress(m_lpLinkHandle, FilePointer, ref ret);
					else
						MultiTCPFileSendTotalProgress(IntPtr.Zero, FilePointer, ref ret);
				}
				CloseMutex.ReleaseMutex();

				return ret;
			}

			/// <summary>
			/// Ends an open transfer. Dispose takes the mutex, so a stop callback running meanwhile
			/// does not end it a second time; the finalizer does not take it.
			/// </summary>
			protected virtual void Dispose(bool disposing)
			{
				if (disposing)
					CloseMutex.WaitOne();
				if (FilePointer != IntPtr.Zero)
				{
					if( m_isMultiTCPmode )
						MultiTCPFileSendEnd( m_lpLinkHandle, FilePointer );
					else
						MultiTCPFileSendEnd( IntPtr.Zero, FilePointer );

					FilePointer = IntPtr.Zero;
				}
				if (disposing)
					CloseMutex.ReleaseMutex();
			}

			///<summary>
			///Releases all resources used by this instance.
			///</summary>
			public void Dispose()
			{
				Dispose(true);
			}
		}
		#endregion

		#region class FileDownload
		/// <summary>
		/// A variable of OcApiTCP.FileDownload serves as the file downloading process between PC and CNC system.
		/// </summary>
		public class FileDownload : System.IDisposable, IFileDownload
		{
			#region APIs
			[DllImport("OCAPI.dll", CharSet=CharSet.Unicode, EntryPoint="#1434")]
			static extern int MultiTCPFileDownloadStart( IntPtr lpLinkHandle, ref IntPtr FilePointer, string LocalFileName, string DestFileName, OCAPITCPFileDownloadStoppedEventHandler lpStopped);

			[DllImport("OCAPI.dll", CharSet=CharSet.Unicode, EntryPoint="#1435")]
			static extern int MultiTCPFileDownloadEnd( IntPtr lpLinkHandle, IntPtr FilePointer );

			[DllImport("OCAPI.dll", CharSet=CharSet.Unicode, EntryPoint="#1436")]
			static extern int MultiTCPFileDownloadCurrentProgress( IntPtr lpLinkHandle, IntPtr FilePointer, ref uint Size );

			[DllImport("OCAPI.dll", CharSet=CharSet.Unicode, EntryPoint="#1437")]
			static extern int MultiTCPFileDownloadTotalProgress( IntPtr lpLinkHandle, IntPtr FilePointer, ref uint Size );

			[DllImport("OCAPI.dll", CharSet=CharSet.Unicode, EntryPoint="#1438")]
			static extern int MultiTCPFileDownloadWait( IntPtr lpLinkHandle, IntPtr FilePointer );

			[DllImport("OCAPI.dll", CharSet=CharSet.Unicode, EntryPoint="#1439")]
			static extern int MultiTCPFileDownloadSetStoppedCallback(IntPtr lpLinkHandle, IntPtr FilePointer, OCAPITCPFileDownloadStoppedEventHandler lpStopped);
			#endregion

			/// <summary>
			/// A static helper that ends a transfer on the default link using a raw pointer, for
			/// example one filled in by GetBackupList.
			/// </summary>
			public static int FileDownloadEnd( IntPtr FilePointer )
			{
				return MultiTCPFileDownloadEnd( IntPtr.Zero, FilePointer );
			}

			#region event & delegate
			///<summary>
			/// Provides data for a delegate (FileDownloadStoppedEventHandler).
			///</summary>
			public event FileDownloadStoppedEventHandler Stopped;
			public delegate void OCAPITCPFileDownloadStoppedEventHandler(IntPtr FilePointer, ushort ErrorNo);
			#endregion

			#region callback
			private void StoppedCallback(IntPtr Sender, ushort ErrorNo)
			{
				OnStopped( (TErrorCode)ErrorNo );
			}

			///<summary>
			/// Raises the delegate and stops the transfer thread
			///</summary>
			protected virtual void OnStopped(TErrorCode ErrorNo)
			{
				CloseMutex.WaitOne();
				if(FilePointer != IntPtr.Zero)
				{
					if( m_isMultiTCPmode )
						MultiTCPFileDownloadEnd( m_lpLinkHandle, FilePointer );
					else
						MultiTCPFileDownloadEnd( IntPtr.Zero, FilePointer );
					FilePointer = IntPtr.Zero;
				}
				CloseMutex.ReleaseMutex();
				if( Stopped != null )
				{
					try{
						Stopped( this, ErrorNo );
					}
					catch(Exception ex)
					{
						MessageBox.Show(String.Format("Unhandled exception caugth by FileDownload.Stopped\n\nSource: {0}\n\nMessage: {1}", ex.StackTrace, ex.Message), "Error");
					}
				}
			}
			#endregion

			#region member & value
			private System.Threading.Mutex CloseMutex;
			private IntPtr FilePointer;
			private IntPtr m_lpLinkHandle;
			private bool m_isMultiTCPmode;
			//
			// needed to prevent GC collection :)
			//
			private OCAPITCPFileDownloadStoppedEventHandler m_Stopped;
			#endregion

			public FileDownload()
			{
				FilePointer = IntPtr.Zero;
				CloseMutex = new System.Threading.Mutex(false);
			}
			public FileDownload(IntPtr lpLinkHandle)
			{
				FilePointer = IntPtr.Zero;
				CloseMutex = new System.Threading.Mutex(false);
				m_lpLinkHandle = lpLinkHandle;
				m_isMultiTCPmode = true;
			}

			~FileDownload()
			{
				Dispose(false);
			}

			/// <summary>
			/// Start to download a file from CNC system to PC. 
			/// Once successful then you have to get the file transfer result by FileDownload.Stopped event.
			/// </summary>
			public bool Start(string LocalFileName, string DestFileName)
			{
				int ret;

				CloseMutex.WaitOne();
				if(FilePointer != IntPtr.Zero)
				{
					if( m_isMultiTCPmode )
						MultiTCPFileDownloadEnd( m_lpLinkHandle, FilePointer );
					else
						MultiTCPFileDownloadEnd( IntPtr.Zero, FilePointer );

					FilePointer = IntPtr.Zero;
				}

				//
				//	we need to prevent GC collecting this object..
				//
				m_Stopped = new OCAPITCPFileDownloadStoppedEventHandler( StoppedCallback );
				if( m_isMultiTCPmode )
					ret = MultiTCPFileDownloadStart( m_lpLinkHandle, ref FilePointer, LocalFileName, DestFileName, m_Stopped );
				else
					ret = MultiTCPFileDownloadStart( IntPtr.Zero, ref FilePointer, LocalFileName, DestFileName, m_Stopped );

				bool bReturn;
				if(ret == 0)
				{
					bReturn = true;
				}
				else // if fail
				{
					m_Stopped = null;
					FilePointer = IntPtr.Zero;
					bReturn = false;
				}
				CloseMutex.ReleaseMutex();
				return bReturn;
			}

			/// <summary>
			/// Wait for the file transfer thread end (forever).
			/// </summary>
			public bool Wait()
			{
				int ret;
				bool bReturn = false;
				// The mutex is let go before the wait: the stop callback takes it before the
				// transfer thread ends.
				CloseMutex.WaitOne();
				IntPtr Pointer = FilePointer;
				CloseMutex.ReleaseMutex();
				if(Pointer != IntPtr.Zero)
				{
					if( m_isMultiTCPmode )
						ret = MultiTCPFileDownloadWait( m_lpLinkHandle, Pointer );
					else
						ret = MultiTCPFileDownloadWait( IntPtr.Zero, Pointer );

					if( ret == 0 ) bReturn = true;
				}
				return bReturn;
			}

			/// <summary>
			/// Get the transfered length of the current processing file (bytes).
			/// </summary>
			public uint CurrentProgress()
			{
				uint ret = 0;

				CloseMutex.WaitOne();
				if(FilePointer != IntPtr.Zero)
				{
					if( m_isMultiTCPmode )
						MultiTCPFileDownloadCurrentProgress(m_lpLinkHandle, FilePointer, ref ret);
					else
						MultiTCPFileDownloadCurrentProgress(IntPtr.Zero, FilePointer, ref ret);
				}
				CloseMutex.ReleaseMutex();

				return ret;
			}

			/// <summary>
			/// Get the total length of the current processing file (bytes).
			/// </summary>
			public uint TotalProgress()
			{
				uint ret = 0;

				CloseMutex.WaitOne();
				if(FilePointer != IntPtr.Zero)
				{
					if( m_isMultiTCPmode )
						MultiTCPFileDownloadTotalProgress(m_lpLinkHandle, FilePointer, ref ret);
					else
						MultiTCPFileDownloadTotalProgress(IntPtr.Zero, FilePointer, ref ret);
				}
				CloseMutex.ReleaseMutex();

				return ret;
			}

			/// <summary>
			/// Ends an open download. Dispose takes the mutex, as the stop callback does; the
			/// finalizer does not.
			/// </summary>
			protected virtual void Dispose(bool disposing)
			{
				if (disposing)
					CloseMutex.WaitOne();
				if (FilePointer != IntPtr.Zero)
				{
					if( m_isMultiTCPmode )
						MultiTCPFileDownloadEnd( m_lpLinkHandle, FilePointer );
					else
						MultiTCPFileDownloadEnd( IntPtr.Zero, FilePointer );

					FilePointer = IntPtr.Zero;
				}
				if (disposing)
					CloseMutex.ReleaseMutex();
			}

			///<summary>
			///Releases all resources used by this instance.
			///</summary>
			public void Dispose()
			{
				Dispose(true);
			}
		}
		#endregion

		#region Event
		public delegate void FileSendStoppedEventHandler(FileSend Sender, TErrorCode ErrorNO);
		public delegate void FileDownloadStoppedEventHandler(FileDownload Sender, TErrorCode ErrorNO);
		/// <summary>
		/// The same signature as FileDownload's nested delegate, but a distinct type. This one is
		/// used by GetBackupList.
		/// </summary>
		public delegate void OCAPITCPFileDownloadStoppedEventHandler(IntPtr FilePointer, ushort ErrorNo);
		/// <summary>
		/// Set bCancel to true to cancel the retry. OnTCPRetrying converts it back to 1 or 0 for
		/// the native side.
		/// </summary>
		public delegate void RetryingEventHandler(TErrorCode uErrorNO, string lpFunctionName, ref bool bCancel);
		public delegate void RetriedEventHandler(string lpFunctionName);
		public delegate void ConfirmRetryEventHandler(bool bSuccess);
		public delegate void KernelInitFalseEventHandler();

		public interface IFileTransfer
		{
			///<summary>
			/// Provides data for a delegate (FileSendStoppedEventHandler).
			///</summary>
            event FileSendStoppedEventHandler Stopped;

			/// <summary>
			/// Start send a file from PC to CNC system. 
			/// Once successful then you have to get the file transfer result by FileSend.Stopped event.
			/// </summary>
			bool Start(string LocalFileName, string DestFileName);

			/// <summary>
			/// Wait for the file transfer thread end (forever).
			/// </summary>
			bool Wait();

			/// <summary>
			/// Get the transfered length of the current processing file (bytes).
			/// </summary>
			uint CurrentProgress();

			/// <summary>
			/// Get the total length of the current processing file (bytes).
			/// </summary>
			uint TotalProgress();
		}

		public interface IFileDownload
		{
			///<summary>
			/// Provides data for a delegate (FileDownload.Stopped).
			///</summary>
			event FileDownloadStoppedEventHandler Stopped;

			/// <summary>
			/// Start to download a file from CNC system to PC. 
			/// Once successful then you have to get the file transfer result by FileDownload.Stopped event.
			/// </summary>
			bool Start(string LocalFileName, string DestFileName);

			/// <summary>
			/// Wait for the file transfer thread end (forever).
			/// </summary>
			bool Wait();

			/// <summary>
			/// Get the transfered length of the current processing file (bytes).
			/// </summary>
			uint CurrentProgress();

			/// <summary>
			/// Get the total length of the current processing file (bytes).
			/// </summary>
			uint TotalProgress();
		}
		#endregion

		#region enum TErrorCode
		/// <summary>
		/// Error messages from the open standard API of CALLENO.
		/// </summary>
		public enum TErrorCode : ushort
		{
			/// <summary>
			/// Successful.
			/// </summary>
			Ok = 0x0000,

			/// <summary>
			/// No such interface.
			/// </summary>
			InterfaceError = 0x000F,


			/// <summary>
			/// Failed with unknown reason.
			/// </summary>
			UnknownError = 0x0001,

			/// <summary>
			/// Failed without appropriated resources.
			/// </summary>
			InitialError = 0x0002,

			/// <summary>
			/// Failed with communication error.
			/// </summary>
			SocketError = 0x0003,

			/// <summary>
			/// Failed with buffer problem.
			/// </summary>
			BufferError	= 0x0004,

			/// <summary>
			/// Failed with operation system error.
			/// </summary>
			SystemNoBuf	= 0x0005,

			/// <summary>
			/// Failed with communication unavailable.
			/// </summary>
			WouldBlock	= 0x0006,

			/// <summary>
			/// Timeout elapsed or the user cancelled this communicating.
			/// </summary>
			UserCancel = 0x0007,

			/// <summary>
			/// Failed with file IO error.
			/// </summary>
			FileIOError = 0x0008,

			/// <summary>
			/// Can not initiate TCP/IP interface with the target CNC system. This because the 
			/// TCP/IP interface is not ready.
			/// </summary>
			InvalidSetting = 0x00F0,

			
			/// <summary>
			/// Can not initiate TCP/IP interface with the target CNC system. This because the 
			/// IP address is not correct.
			/// </summary>
			InvalidAddress = 0x0010,

			/// <summary>
			/// Can not initiate TCP/IP interface with the target CNC system. This because the 
			/// IP address or Timeout is not correct.
			/// </summary>
			InvalidParameter = 0x0020,

			/// <summary>
			/// Failed to initial TCP/IP with the target CNC system. This becasue you have already 
			/// created an connection with that CNC system.
			/// </summary>
			PortInUsed =  0x0030,


			/// <summary>
			/// Failed with connection problem.
			/// </summary>
			ConnectionError = 0x0F00,

			/// <summary>
			/// Can not initiate TCP/IP interface with the target CNC system. This because the 
			/// IP address is not correct, no the CNC system has been powered ON.
			/// </summary>
			HostNotFound = 0x0100,

			/// <summary>
			/// Destination not reachable.
			/// </summary>
			NameServerError = 0x0200,

			/// <summary>
			/// The CNC system refused to connect.
			/// </summary>
			ConnectionRefused = 0x0300,

			/// <summary>
			/// Network unreachable.
			/// </summary>
			NetUnreachable = 0x0400,

			/// <summary>
			/// Host unreachable.
			/// </summary>
			HostUnreachable	= 0x0500,

			/// <summary>
			/// Connection is interrupted or something wrong.
			/// </summary>
			NotConnected = 0x0600,

			/// <summary>
			/// Not listening.
			/// </summary>
			NotListening = 0x0700,


			/// <summary>
			/// Failed with inner error.
			/// </summary>
			IOError = 0xF000,

			/// <summary>
			/// Connection breaked.
			/// </summary>
			ConnectionAborted = 0x1000,

			/// <summary>
			/// A tcp/ip connection has be reseted.
			/// </summary>
			ConnectionReset = 0x2000,

			/// <summary>
			/// Network has been reseted.
			/// </summary>
			NetReset = 0x3000,

			/// <summary>
			/// Receiving wrong sequential messages.
			/// </summary>
			MessageTooLong = 0x4000,

			/// <summary>
			/// Receiving a too short message.
			/// </summary>
			RecvBufTooShort = 0x5000,

			/// <summary>
			/// Receiving a checksum unconsistency message.
			/// </summary>
			RecvCheckSumError = 0x6000,

			/// <summary>
			/// Receiving a wrong message.
			/// </summary>
			RecvInvalidCmd = 0x8000,

			/// <summary>
			/// The CNC system timeout and then drops this connection.
			/// </summary>
			TimeoutDropped = 0xA000,

			/// <summary>
			/// Transfer timeout.
			/// </summary>
			Timeout = 0xB000,

			/// <summary>
			/// The connection is closed during transferring.
			/// </summary>
			Closed = 0xC000,
		}
		#endregion

		#region enum TInitialErrorCode
		/// <summary>
		/// Stored as a byte. These codes come from the OcApi initialization and LAN query helpers,
		/// not from TErrorCode.
		/// </summary>
		public enum TInitialErrorCode : byte
		{
			OK			    = 0x00,
			FAIL			= 0x01,
			FINDANOTHERCNC	= 0x02,
			FINDMULTICNC	= 0x03,
			USERCANCEL		= 0x04,
			TIMEOUT			= 0x05,
			DELAYTIMEFAIL	= 0x06			
		}
		#endregion

		#endregion

		#region kernel connect/disconnect
		/// <summary>
		/// Uninitializes through OcApi, while DisconnectEx uses the TCP-specific uninit import. The
		/// two call different native entry points.
		/// </summary>
		public static void Disconnect()
		{
			OcApi.OCAPIUninit();
		}
		public static void DisconnectEx()
		{
			OCAPITCPUnInit();
		}

		public static void OCAPIInit(bool bStartNc)
		{
			OcApi.OCAPIInit(bStartNc);
		}

		/// <summary>
		/// A native result of 0 means success. Any other value is reported only as false.
		/// </summary>
		public static bool Connect(string Address, int TimeOut)
		{
			return OCAPITCPInit(Address, TimeOut) == 0 ? true : false;
		}
		/// <summary>
		/// Only an exact return of 1 counts as connected. All other values, including other nonzero
		/// codes, give false.
		/// </summary>
		public static bool isConnected()
		{
			int ret = OCAPITCPIsConnect();
			if ( ret != 1)
				return false;
			else
				return true;
		}
		#endregion
	}
}
