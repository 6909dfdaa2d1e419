namespace Calleno.OpenCNC
{
	public partial class Cnc
	{
		/// <summary>
		/// usually for a particular type of operation on a particular object
		/// </summary>
		public struct TOPLog
		{			
			public ushort ID;
			public ushort Data;

			public TOPLog(ushort id, ushort data)
			{
				ID = id;
				Data = data;
			}

			/// <summary>
			/// data source which does cause the concerned event
			///		0x1X = user interface
			///		0x2X = plc
			///		0x3X = macro / explicitly executed code
			///		0x4X = jog device / hand wheel
			///		0xNN = other
			/// </summary>
			public byte Source
			{
				// The top 4 bits of ID give the source, so ID 0x1805 gives source 1.
				get { return (byte)((ID & 0xF000) >> 12); }
			}

			/// <summary>
			///		eventID.bit # 11 = 1 mean warning, otherwise benign
			/// </summary>
			public bool Warning
			{
				// Bit 11 of ID marks a warning. For example, 0x1805 has it set, so it is a
				// warning.
				get { return ((ID & (1 << 11)) != 0); }
			}
		}

		/// <summary>
		/// Synchronously append an user operation trace to the logger log.  Inspect TOPLog.ID constant for details.
		/// </summary>
		public static bool OPLogPost(TOPLog log)
		{
			// Packs ID into the high 16 bits and Data into the low 16, so ID 0x0032 with Data
			// 0x0102 becomes 0x00320102. OPLogReader.ReadNext splits records the same way.
			return CKrnlAPI.OPLogPost(((uint)log.ID << 16) | log.Data);
		}
		
		/// <summary>
		/// Synchronously append an user operation trace to the logger log.  Inspect TOPLog.ID constant for details.
		/// </summary>
		public static bool OPLogPost(ushort eventID, ushort data)
		{
			// Same packing as the TOPLog overload.
			return CKrnlAPI.OPLogPost(((uint)eventID << 16) | data);
		}

		/// <summary>
		/// All pending log entries will be immediately flushed to persistent storage.  Normally this should NOT be called, otherwise it may degrade performance
		/// </summary>
		public static bool OPLogFlush()
		{
			return CKrnlAPI.OPLogFlush();
		}
	}
}
