/*
 * Exercises the controller library, one method per numbered job: option pass keys, decrypting a
 * DES file, the operation log, edge and polling event triggers, data acquisition, cycle data
 * tables, locale resources, exporting a large file with progress, and the soft input panel.
 * Several tests change shared static state such as PLC bits, event subscriptions and ResMap
 * settings, and put it back in a finally block so later tests start from known values. The tests
 * that depend on background threads use WaitFor to poll for a condition instead of sleeping a
 * fixed time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Calleno.OpenCNC;
using Xunit;

namespace Calleno.OpenCNC.Tests
{
	public class Job18to26Tests
	{
		// Reads the soft input panel back (SIPINFO as 12 ints); CallenoSIP only writes it.
		[DllImport("libWinApi.so")]
		static extern int SipGetInfo(int[] info);

		/// <summary>
		/// Writes a SIPINFO-shaped array of 12 ints, so Job26 can give the panel a known size
		/// before moving it.
		/// </summary>
		[DllImport("libWinApi.so")]
		static extern int SipSetInfo(int[] info);

		/// <summary>
		/// Polls done every 5 ms for up to 5 seconds. On timeout it returns without failing, so the
		/// assertion after each call is what reports a condition that never came true.
		/// </summary>
		static void WaitFor(Func<bool> done)
		{
			Stopwatch sw = Stopwatch.StartNew();
			while (!done() && sw.ElapsedMilliseconds < 5000)
				Thread.Sleep(5);
		}

		[Fact]
		public void Job18_PassKeysRefusedOptionsDisabled()
		{
			// Each pass key is refused with 0 even for its own seed, no option or function is
			// enabled, and both remaining times stay 0.
			Assert.Equal(0, Cnc.OptionProtect.putPassKey(Cnc.OptionProtect.PassSeed));
			Assert.Equal(0, Cnc.UseTime.putPassKey(Cnc.UseTime.PassSeed));
			Assert.Equal(0, Cnc.OptionProtect.isOptionEnabled(18));
			Assert.Equal(0, Cnc.OptionProtect.isFunctionEnabled(18));
			Assert.Equal(0, Cnc.OptionProtect.TimeRemain);
			Assert.Equal(0, Cnc.UseTime.TimeRemain);
		}

		[Fact]
		public void Job19_DesFileDecryptsWithCallersKey()
		{
			byte[] plain = Encoding.ASCII.GetBytes("N19 G01 X19. Y-19. F1900");
			string file = Path.Combine(Path.GetTempPath(), "job19-" + Guid.NewGuid().ToString("N") + ".des");
			// The file is encrypted with the setup DesFileToBuff is expected to undo: ECB mode,
			// PKCS7 padding, and a key built from the caller's key and the controller key.
			using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
			{
				// The controller's key takes part: each character XORed into byte i % 8, one bit up.
				byte[] key = Encoding.ASCII.GetBytes("K19ey8ab");
				// "Cnc19" has 5 characters, so only key bytes 0 to 4 change, while bytes 5 to 7
				// keep the caller's key.
				for (int i = 0; i < "Cnc19".Length; i++)
					key[i % 8] ^= (byte)("Cnc19"[i] << 1);
				des.Key = key;
				des.Mode = CipherMode.ECB;
				des.Padding = PaddingMode.PKCS7;
				File.WriteAllBytes(file, des.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length));
			}
			try
			{
				Cnc.CryptologyKey = "Cnc19";
				UInt64 len = 0;
				// len receives the count of valid bytes, and only that many leading bytes of buff
				// are compared with the plaintext.
				byte[] buff = Cnc.DesFileToBuff(file, "K19ey8ab", ref len);
				Assert.Equal(plain, buff.Take((int)len).ToArray());

				// Another key, or another controller key, does not decrypt it: nothing is given back.
				Cnc.DesFileToBuff(file, "Other19k", ref len);
				Assert.Equal(0UL, len);
				// len is set to 1 first, so reading 0 afterwards shows this call reset it rather
				// than leaving the value from the previous failure.
				len = 1;
				Cnc.CryptologyKey = "Cnc18";
				Cnc.DesFileToBuff(file, "K19ey8ab", ref len);
				Assert.Equal(0UL, len);
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void Job20_PostedEntriesReadBackInOrder()
		{
			// Both OPLogPost overloads are used, and the flush comes before the reader is made so
			// the three entries are in what it reads.
			Assert.True(Cnc.OPLogPost(new Cnc.TOPLog(0x2001, 20)));
			Assert.True(Cnc.OPLogPost(0x2002, 21));
			Assert.True(Cnc.OPLogPost(0x2803, 22));
			Assert.True(Cnc.OPLogFlush());

			Cnc.OPLogReader reader = new Cnc.OPLogReader();
			int total = reader.EstimateTotalCount;
			List<Cnc.TOPLog> all = new List<Cnc.TOPLog>();
			Cnc.TOPLog[] batch;
			// ReadNext hands back batches of at most 64 entries until it returns null, and a
			// further call after the end is null as well.
			while ((batch = reader.ReadNext(64)) != null)
				all.AddRange(batch);
			Assert.Null(reader.ReadNext(64));
			Assert.Equal(total, all.Count);
			Assert.Equal(total, reader.ReadCount);

			// The log may already hold older entries, so only the last three, the ones just
			// posted, are checked.
			Cnc.TOPLog[] mine = all.Skip(all.Count - 3).ToArray();
			Assert.Equal(new ushort[] { 0x2001, 0x2002, 0x2803 }, mine.Select(l => l.ID).ToArray());
			Assert.Equal(new ushort[] { 20, 21, 22 }, mine.Select(l => l.Data).ToArray());
			// Only the third entry, ID 0x2803, is expected to read back with Warning set.
			Assert.True(mine[2].Warning);
		}

		[Fact]
		public void Job21_EdgeEventOnIBitRecordsCaughtValue()
		{
			// The bit starts at 0 so that setting it to 1 is a rising edge, and the global
			// variable holds the value the event is to record.
			Cnc.PLC.IBit[2101] = 0;
			Cnc.GlobalVar[2101] = 21.5;
			int dev = Cnc.ETMgr_CreateDevice();
			int nHappened = 0;
			EventHandler handler = delegate { nHappened++; };
			Cnc.OnEventTriggerHappen += handler;
			try
			{
				TCatchRule rule = new TCatchRule { nRuleVaue = (int)Cnc.ECatchRule.CR_I_ON, nRuleParam = 2101 };
				// A catch table entry packs the data type in the upper 16 bits and the index in
				// the lower 16, here global variable 2101.
				uint[] catchTable = { ((uint)Cnc.EDataType.DT_GLOBALVAR << 16) | 2101 };
				uint hEvent = Cnc.ETMgr_RegisterEvent(dev, (int)Cnc.ETriggerType.Tgr_I_Rise, catchTable, 1, ref rule);
				Assert.NotEqual(0u, hEvent);

				// nHappened is checked right after the write with no wait, so the handler must
				// have run before the write returns. Setting the bit back to 0 must not fire
				// again.
				Cnc.PLC.IBit[2101] = 1;
				Assert.Equal(1, nHappened);
				Cnc.PLC.IBit[2101] = 0;
				Assert.Equal(1, nHappened);

				byte[] buffer = new byte[256];
				int nRead = 0;
				Assert.Equal(0u, Cnc.ETMgr_DumpRecords(dev, buffer, buffer.Length, ref nRead));
				// One record is 16 bytes: the event handle at offset 0, an int 1 at offset 4, and
				// the caught value as a double at offset 8.
				Assert.Equal(16, nRead);
				Assert.Equal(hEvent, BitConverter.ToUInt32(buffer, 0));
				Assert.Equal(1, BitConverter.ToInt32(buffer, 4));
				Assert.Equal(21.5, BitConverter.ToDouble(buffer, 8));

				Assert.True(Cnc.ETMgr_UnregisterEvent(dev, ref hEvent));
				// The event is already gone, so a second unregister returns false.
				Assert.False(Cnc.ETMgr_UnregisterEvent(dev, ref hEvent));
			}
			finally
			{
				Cnc.OnEventTriggerHappen -= handler;
				Cnc.ETMgr_FreeDevice(dev);
				Cnc.PLC.IBit[2101] = 0;
			}
			int n = 0;
			// After the device is freed, dumping it reports DE_NOTEXIST and freeing it again
			// returns false.
			Assert.Equal((uint)Cnc.EDumpError.DE_NOTEXIST, Cnc.ETMgr_DumpRecords(dev, new byte[16], 16, ref n));
			Assert.False(Cnc.ETMgr_FreeDevice(dev));
		}

		[Fact]
		public void Job21_PollingEventCatchesTheEdgeOnce()
		{
			Cnc.PLC.IBit[2102] = 0;
			Cnc.GlobalVar[2102] = 7;
			// Counts this process's threads through /proc/self/task, to check later that the
			// polling thread has ended.
			Func<int> threads = () => Directory.GetDirectories("/proc/self/task").Length;
			int nThreads = threads();
			int dev = Cnc.ETMgr_CreateDeviceEx(64);
			int nHappened = 0;
			EventHandler handler = delegate { Interlocked.Increment(ref nHappened); };
			Cnc.OnEventTriggerHappen += handler;
			try
			{
				TCatchRule rule = new TCatchRule { nRuleVaue = (int)Cnc.ECatchRule.CR_I_ON, nRuleParam = 2102 };
				uint[] catchTable = { ((uint)Cnc.EDataType.DT_GLOBALVAR << 16) | 2102 };
				uint hEvent = Cnc.ETMgr_RegisterPollingEvent(dev, (int)Cnc.ETriggerType.Tgr_Polling1ms, 1, catchTable, 1, ref rule);
				Assert.NotEqual(0u, hEvent);

				Cnc.PLC.IBit[2102] = 1;
				// The polling thread should see the edge within a few milliseconds. The extra 50
				// ms with the bit held at 1 checks that a held level is not caught a second time.
				WaitFor(() => nHappened > 0);
				Thread.Sleep(50);
				Assert.Equal(1, nHappened);

				byte[] buffer = new byte[64];
				int nRead = 0;
				Assert.Equal(0u, Cnc.ETMgr_DumpRecords(dev, buffer, buffer.Length, ref nRead));
				Assert.Equal(16, nRead);
				// The record holds 7.0, the global variable's value when the edge was caught.
				Assert.Equal(7.0, BitConverter.ToDouble(buffer, 8));
				Assert.True(Cnc.ETMgr_UnregisterPollingEvent(dev, hEvent));
			}
			finally
			{
				Cnc.OnEventTriggerHappen -= handler;
				Cnc.ETMgr_FreeDevice(dev);
				Cnc.PLC.IBit[2102] = 0;
			}
			// With no periodic event left, the controller's event thread ends and lets the program exit.
			WaitFor(() => threads() <= nThreads);
			Assert.True(threads() <= nThreads);
		}

		[Fact]
		public void Job21_ProgramEndsWithAPollingEventLeft()
		{
			// Main returns with its event registered and its device not freed, disconnected or not;
			// the program still ends, and ends well.
			foreach (string end in new[] { "", " OcApiTCP.Disconnect();" })
			{
				string cncDir = Path.Combine(Path.GetTempPath(), "ocapi-job21-" + Guid.NewGuid().ToString("N"));
				// The statements run as a program with its own controller folder. Its output must
				// be "1": the loop ends once the handler has counted the edge made by writing 9 to
				// register 44, and no second count came first.
				Assert.Equal("1", Job01StartTests.RunProgram("job21-end", cncDir,
					"int n = 0; Cnc.OnEventTriggerHappen += delegate { n++; }; OcApiTCP.InitOcFormLibrary();" +
					" TCatchRule rule = new TCatchRule { nRuleVaue = (int)Cnc.ECatchRule.CR_R_ON, nRuleParam = 44 };" +
					" uint[] table = { ((uint)Cnc.EDataType.DT_GLOBALVAR << 16) | 40 };" +
					" Cnc.ETMgr_RegisterPollingEvent(Cnc.ETMgr_CreateDevice(), (int)Cnc.ETriggerType.Tgr_Polling5ms, 1, table, 1, ref rule);" +
					" Cnc.PLC.RRegister[44] = 9; while (n == 0) System.Threading.Thread.Sleep(5); System.Console.Write(n);" + end));
				// Each run gets a fresh folder, deleted afterwards.
				Directory.Delete(cncDir, true);
			}
		}

		[Fact]
		public void Job22_AcquisitionSamplesTheNamedValues()
		{
			Cnc.PLC.RRegister[2201] = 2222;
			Cnc.NcSetMachinePosition(7, -22);
			OCAcquisition dq = new OCAcquisition();
			Assert.True(dq.Timebase > 0);
			// The sample period is set as a multiple of Timebase, here two ticks.
			dq.SampleTime = 2 * dq.Timebase;
			int[] ids = { (int)OCAcquisition.DQID.RRegister, (int)OCAcquisition.DQID.MachinePosition };
			// Register 2201 and machine position 7 are sampled 20 times. GetData gives 40 ints
			// with each sample's two values side by side, so the last sample sits at 38 and 39.
			dq.Init(ids, new[] { 2201, 7 }, 20);
			dq.Start();
			WaitFor(() => !dq.Busy);
			Assert.Equal(100, dq.Percentage);
			int[] data = dq.GetData();
			Assert.Equal(40, data.Length);
			Assert.Equal(2222, data[38]);
			Assert.Equal(-22, data[39]);
			// GetDataDouble gives the same samples as doubles; index 1 is the first sample's
			// machine position.
			Assert.Equal(-22.0, dq.GetDataDouble()[1]);

			// An abort stops the sampling before the end.
			dq.Init(ids, new[] { 2201, 7 }, 5000);
			dq.Start();
			Assert.True(dq.Busy);
			dq.Abort();
			Assert.False(dq.Busy);
			Assert.True(dq.Percentage < 100);
		}

		[Fact]
		public void Job23_CycleDataTablesAndXLDevice()
		{
			// This folder name is fixed, so it is removed first to keep tables left by an earlier
			// run out of getTableList.
			string db = Path.Combine(Path.GetTempPath(), "job23-xmldb"), schema = Path.Combine(db, "schema");
			if (Directory.Exists(db))
				Directory.Delete(db, true);
			Directory.CreateDirectory(schema);
			File.WriteAllText(Path.Combine(schema, "G2300.xml"), "<G2300 Depth=\"0\"/>");
			XMLDB.DatabaseLocation = db;
			XMLDB.SchemaLocation = schema;

			// newCycleData fills cycle G2300 from its schema file, and putCycleData returns the
			// root element name of the XML it stores.
			XMLDB.newCycleData("G2300");
			Assert.Equal("<G2300 Depth=\"0\"/>", XMLDB.getCycleData("G2300"));
			Assert.Equal("G2300", XMLDB.putCycleData("<?xml version=\"1.0\"?><G2300 Depth=\"23\"/>"));
			// Both tables store the Depth 23 data. The later put of Depth 1 is undone by loading
			// T23, which returns the cycle name.
			XMLDB.saveCycleData("T23", "G2300");
			XMLDB.saveCycleData("T24", "G2300");
			XMLDB.putCycleData("<G2300 Depth=\"1\"/>");
			Assert.Equal("G2300", XMLDB.loadCycleData("T23"));
			Assert.Equal("<?xml version=\"1.0\"?><G2300 Depth=\"23\"/>", XMLDB.getCycleData("G2300"));
			// getTableList joins names with CRLF. After T23 is deleted only T24 is listed, and
			// loading T23 returns an empty string.
			Assert.Equal("T23\r\nT24", XMLDB.getTableList(""));
			XMLDB.deleteTable("T23");
			Assert.Equal("T24", XMLDB.getTableList(""));
			Assert.Equal("", XMLDB.loadCycleData("T23"));
			// A name that is not a table file (here the database folder itself) is refused too.
			Assert.Equal("", XMLDB.loadCycleData(""));

			// XLDevice is an indexed property that reads back what was written.
			XMLDB.XLDevice[23] = "X23=1";
			Assert.Equal("X23=1", XMLDB.XLDevice[23]);
		}

		[Fact]
		public void Job24_ResourcesByLocale()
		{
			string added = Path.Combine(Path.GetTempPath(), "job24-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(added);
			File.WriteAllText(Path.Combine(added, "extra.txt"), "Job24=Added\nReset=Reset 24\n");
			try
			{
				// ResMap is static, so the finally block restores the filter and the locale for
				// other tests.
				ResMap.Locale = 1033;
				Assert.Equal(1033, ResMap.Locale);
				// Each locale's files live in a folder named by its number under CommonDirectory.
				Assert.Equal(Path.Combine(ResMap.CommonDirectory, "1033"), ResMap.LocaleDirectory);
				Assert.Equal("Cycle Start", ResMap.Lookup("CycleStart"));
				Assert.Null(ResMap.Lookup("NoSuchKey24"));
				Assert.Null(ResMap.RemoteLookup("NoSuchKey24"));

				ResMap.Locale = 1028;
				Assert.Equal("循環啟動", ResMap.RemoteLookup("CycleStart"));
				// AddRes merges another folder's files, and for a key the locale also has, such as
				// Reset, the added value wins.
				ResMap.AddRes(added);
				Assert.Equal("Added", ResMap.Lookup("Job24"));
				Assert.Equal("Reset 24", ResMap.Lookup("Reset"));

				// ClearRes empties every lookup. Reload reads the locale's files again but not the
				// added folder, so Job24 is gone and Reset has its locale value back.
				ResMap.ClearRes();
				Assert.Null(ResMap.Lookup("CycleStart"));
				ResMap.Reload();
				Assert.Equal("重置", ResMap.Lookup("Reset"));
				Assert.Null(ResMap.Lookup("Job24"));

				// Once the filter is *.res the locale's files no longer match, so Reset is not
				// found.
				ResMap.FilenameFilter = "*.res";
				Assert.Equal("*.res", ResMap.FilenameFilter);
				Assert.Null(ResMap.Lookup("Reset"));
			}
			finally
			{
				ResMap.FilenameFilter = "*.txt";
				ResMap.Locale = 1033;
				Directory.Delete(added, true);
			}
		}

		[Fact]
		public void Job25_ExportCopiesWithProgress()
		{
			string src = Path.Combine(Path.GetTempPath(), "job25-" + Guid.NewGuid().ToString("N")), dst = src + ".out";
			// A seeded Random gives the same 200000 bytes on every run.
			byte[] data = new byte[200000];
			new Random(25).NextBytes(data);
			File.WriteAllBytes(src, data);
			long size = 0, done = 0;
			int calls = 0, calls2 = 0;
			HugeFile.ProgressFn progress = (s, d) => { size = s; done = d; calls++; };
			HugeFile.ProgressFn progress2 = (s, d) => calls2++;
			HugeFile.ProgressEvent += progress;
			HugeFile.ProgressEvent += progress2;
			try
			{
				// Export must report progress more than once. Its last report gives size and done
				// both equal to the file length, and every subscriber is called on each report.
				HugeFile.Export(src, dst);
				Assert.Equal(data, File.ReadAllBytes(dst));
				Assert.Equal(200000L, size);
				Assert.Equal(200000L, done);
				Assert.True(calls > 1);
				Assert.Equal(calls, calls2);
			}
			finally
			{
				HugeFile.ProgressEvent -= progress;
				HugeFile.ProgressEvent -= progress2;
				File.Delete(src);
				File.Delete(dst);
			}
		}

		[Fact]
		public void Job26_SetIMPosMovesThePanel()
		{
			int[] info = new int[12];
			// info[0] holds the array's size in bytes: 12 ints of 4 bytes make 48.
			info[0] = 48;
			// The panel is 200 by 100 at first; a move keeps its size.
			info[8] = 200;
			info[9] = 100;
			SipSetInfo(info);
			CallenoSIP.ShowIM(true);
			CallenoSIP.SetCurrentIMToCalleno();
			// Moving to 26,260 keeps the 200 by 100 size, so right and bottom become 226 and 360.
			CallenoSIP.SetIMPos(26, 260);
			SipGetInfo(info);
			// Bit 0 of info[1] follows ShowIM: it is 1 after ShowIM(true) and 0 after
			// ShowIM(false).
			Assert.Equal(1, info[1] & 1);
			Assert.Equal(26, info[6]);
			Assert.Equal(260, info[7]);
			Assert.Equal(new[] { 226, 360 }, new[] { info[8], info[9] });

			// A move made just before hiding still shows in the read-back once the panel is
			// hidden.
			CallenoSIP.SetIMPos(62, 620);
			CallenoSIP.ShowIM(false);
			SipGetInfo(info);
			Assert.Equal(0, info[1] & 1);
			Assert.Equal(62, info[6]);
			Assert.Equal(620, info[7]);
		}
	}
}
