namespace Calleno.OpenCNC {
	public class HugeFile {
		static ProgressFn m_ProgressEvent;

		/// <summary>
		/// Receives the total size and the bytes copied so far, both in bytes.
		/// </summary>
		public delegate void ProgressFn(long nFileSize, long nBytesTransferred);

		/// <summary>
		/// Synchronized on a static accessor locks on the HugeFile type.
		/// </summary>
		public static event ProgressFn ProgressEvent {
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				m_ProgressEvent += value;
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				m_ProgressEvent -= value;
			}
		}

		public static void Export(string strSource, string strDestination) {
			// Passes the handler list as it stands now. Handlers added during an export get
			// nothing, and with no subscribers null is passed. Native code takes a delegate with
			// one target only, so one that calls every handler of the list is passed.
			ProgressFn handlers = m_ProgressEvent;
			OcUser.HugeFile_Export(strSource, strDestination, handlers == null ? null : (ProgressFn)((s, d) => handlers(s, d)));
		}
	}

}
