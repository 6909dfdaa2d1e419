/*
 * Checks the controller tables reached through the static Cnc members: precision records, registry
 * values and strings, global, system and debug variables, PLC bits, registers, timers and
 * counters, watched registers, and the state table. StubMachine from libOCAPI.so sets values on
 * the machine side, which the library then reads back. All tests share this one controller state,
 * so each cleans up in finally whatever would change the outcome of later tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Calleno.OpenCNC;
using Xunit;

namespace Calleno.OpenCNC.Tests
{
	public class Job03to08Tests
	{
		// The stand-in's one extra call: acts as the machine itself (its PLC, its program run...).
		[DllImport("libOCAPI.so", CharSet = CharSet.Unicode)]
		static extern int StubMachine(IntPtr link, string action, int a, int b, string text);

		[Fact]
		public void Job03_PrecisionRecordsQuickSettingsAndDefaults()
		{
			// Fields left out of the initializer are 0 in the record that is sent.
			Cnc.PrecisionRecord[3] = new TPrecisionRecord { PostTA = 30, CornerFeedrate = 1200, ChordErrTol = 5 };
			Cnc.PrecisionRecord.QuickLV1 = new TPrecisionRecord { CuttingTOL = 1 };
			Cnc.PrecisionRecord.QuickLV9 = new TPrecisionRecord { CuttingTOL = 9 };
			TPrecisionRecord r = Cnc.PrecisionRecord[3];
			Assert.Equal(new[] { 30, 1200, 5 }, new[] { r.PostTA, r.CornerFeedrate, r.ChordErrTol });
			Assert.Equal(1, Cnc.PrecisionRecord.QuickLV1.CuttingTOL);
			Assert.Equal(9, Cnc.PrecisionRecord.QuickLV9.CuttingTOL);
			// A record the controller does not have reads as null.
			Assert.Null(Cnc.PrecisionRecord[-1]);

			// Restoring precision defaults zeroes record 3 but leaves the quick levels alone, and
			// those are reset only by RestoreQuickParamDefault.
			Cnc.RestorePrecisionParamDefault();
			Assert.Equal(0, Cnc.PrecisionRecord[3].PostTA);
			Assert.Equal(9, Cnc.PrecisionRecord.QuickLV9.CuttingTOL);
			Cnc.RestoreQuickParamDefault();
			Assert.Equal(0, Cnc.PrecisionRecord.QuickLV9.CuttingTOL);
		}

		[Fact]
		public void Job04_RegistryValuesStringsAndFile()
		{
			int nVersion = Cnc.RegistryVar.RegistryVersion;
			Cnc.RegistryVar[410] = 4321;
			Assert.Equal(4321, Cnc.RegistryVar[410]);
			// Any put changes RegistryVersion, so a changed version shows that a write happened.
			Assert.NotEqual(nVersion, Cnc.RegistryVar.RegistryVersion);

			// 8 UTF-8 bytes fill two slots exactly, so a zero slot ends the string.
			Cnc.RegistryVar.PutString(420, "O0420 longer text");
			// Each CJK character is 3 UTF-8 bytes, so this string is 3 + 3 + 2 = 8 bytes. The
			// 17-byte string before it had filled five slots, so GetString stopping after two
			// shows that the new put ended the string.
			Cnc.RegistryVar.PutString(420, "程式O1");
			Assert.Equal("程式O1", Cnc.RegistryVar.GetString(420));
			// An empty string clears what was there.
			Cnc.RegistryVar.PutString(420, "");
			Assert.Equal("", Cnc.RegistryVar.GetString(420));

			Cnc.EditProgramName = "O0430";
			Assert.Equal("O0430", Cnc.EditProgramName);
			Cnc.AutoProgramName = "/nc/O0431.nc";
			// Only the file name of the path is kept.
			Assert.Equal("O0431.nc", Cnc.AutoProgramName);

			string file = Path.Combine(Path.GetTempPath(), "job04-registry-" + Guid.NewGuid().ToString("N") + ".txt");
			try
			{
				Cnc.ExportRegistryToFile(file);
				Cnc.RegistryVar[410] = 1;
				Cnc.ImportRegistryFromFile(file);
				Assert.Equal(4321, Cnc.RegistryVar[410]);
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void Job05_GlobalSystemAndDebugVariables()
		{
			Cnc.GlobalVar[510] = 42;
			Cnc.GlobalVar[511] = 2.5;
			// Vacant marks a variable with no value, which is not the same as 0. It also comes
			// back from Dump and from SystemVar entries that were never set.
			Cnc.GlobalVar[512] = new Vacant();
			Assert.Equal(42, Cnc.GlobalVar[510]);
			Assert.Equal(2.5, Cnc.GlobalVar[511]);
			Assert.IsType<Vacant>(Cnc.GlobalVar[512]);
			object[] dump = Cnc.GlobalVar.Dump(510, 3);
			Assert.Equal(new object[] { 42, 2.5 }, dump.Take(2));
			Assert.IsType<Vacant>(dump[2]);
			Assert.True(Cnc.GlobalVar.Length > 512);
			Cnc.GlobalVar.PutString(520, "G54");
			Assert.Equal("G54", Cnc.GlobalVar.GetString(520));

			// Values are kept separately for each first index, so 550 under index 1 is still
			// Vacant.
			Cnc.SystemVar[2, 550] = 7.25;
			Assert.Equal(7.25, Cnc.SystemVar[2, 550]);
			Assert.IsType<Vacant>(Cnc.SystemVar[1, 550]);
			Assert.Equal(new object[] { 7.25 }, Cnc.SystemVar.Dump(2, 550, 1));

			StubMachine(IntPtr.Zero, "debug_value", 5, 99, null);
			Assert.True(Cnc.DebugVar.Length > 5);
			Assert.Equal(new[] { 99 }, Cnc.DebugVar.Dump(5, 1));
		}

		[Fact]
		public void Job06_PlcBitsRegistersTimersCounters()
		{
			Cnc.PLC.IBit[610] = 1;
			Assert.Equal(1, Cnc.PLC.IBit[610]);
			// The dump covers bits 609, 610 and 611, of which only 610 was set.
			Assert.Equal(new byte[] { 0, 1, 0 }, Cnc.PLC.IBit.Dump(609, 3));
			Cnc.PLC.CBit[611] = 1;
			Cnc.PLC.SBit[612] = 1;
			// The bitwise AND is 1 only when both bits are set.
			Assert.Equal(1, Cnc.PLC.CBit[611] & Cnc.PLC.SBit[612]);

			// O and A bits are the machine's PLC outputs.
			StubMachine(IntPtr.Zero, "plc_bit", 620, 1, "O");
			StubMachine(IntPtr.Zero, "plc_bit", 621, 1, "A");
			Assert.Equal(1, Cnc.PLC.OBit[620]);
			Assert.Equal(new byte[] { 1 }, Cnc.PLC.ABit.Dump(621, 1));

			Cnc.PLC.RRegister[630] = -5;
			Assert.Equal(-5, Cnc.PLC.RRegister[630]);
			Assert.Equal(new[] { -5 }, Cnc.PLC.RRegister.Dump(630, 1));
			Cnc.PLC.RRegister.PutString(640, "R640");
			Assert.Equal("R640", Cnc.PLC.RRegister.GetString(640));
			// There are at least 40000 R registers, 0 to 39999.
			Assert.True(Cnc.PLC.RRegister.Length > 39999);

			// The four numbers become State, Type, Setting and Elapse for timer 6. For the
			// counter, the fourth number, 3, is its Count.
			StubMachine(IntPtr.Zero, "plc_timer", 6, 0, "1 0 500 120");
			StubMachine(IntPtr.Zero, "plc_counter", 6, 0, "0 1 10 3");
			TPlcTimer t = Cnc.PLC.Timer[6];
			Assert.Equal(new[] { 1, 0, 500, 120 }, new[] { t.State, t.Type, t.Setting, t.Elapse });
			Assert.Equal(3, Cnc.PLC.Counter.Dump(6, 1)[0].Count);
			Assert.True(Cnc.PLC.Counter.Length > 6);
		}

		[Fact]
		public void Job07_WatchedRegisterChangeRaisesEvent()
		{
			List<int> seen = new List<int>();
			CheckedRegisterEventHandler handler = e => seen.Add(e.RegisterAddress);
			Cnc.OnCheckedRegisterValueChanged += handler;
			try
			{
				// -1 and 40000 are dropped and 700 and 701 are kept in order.
				Cnc.SetCheckRegister(new[] { 700, -1, 40000, 701 });
				Assert.Equal(new[] { 700, 701 }, Cnc.CheckedRegister);
				Cnc.PLC.RRegister[700] = Cnc.PLC.RRegister[700] + 1;
				// Register 702 is not watched, so only the change to 700 raises the event.
				Cnc.PLC.RRegister[702] = Cnc.PLC.RRegister[702] + 1;
				Assert.Equal(new[] { 700 }, seen);

				// At most CheckRegisterMaxCount registers are kept.
				int nMax = Cnc.CheckRegisterMaxCount;
				// Only the first nMax numbers, 750 to 750 + nMax − 1, are kept.
				Cnc.SetCheckRegister(Enumerable.Range(750, nMax + 3).ToArray());
				Assert.Equal(Enumerable.Range(750, nMax), Cnc.CheckedRegister);
			}
			finally
			{
				Cnc.OnCheckedRegisterValueChanged -= handler;
				// An empty list stops all watching, so register writes in other tests raise no
				// events.
				Cnc.SetCheckRegister(new int[0]);
			}
		}

		[Fact]
		public void Job08_StateTableAndExecutingPrograms()
		{
			Assert.True(Cnc.State.Length > 141 + 16);
			int[] dump = Cnc.State.Dump(0, 12);
			// Entries 4 and 5 of the state table are the status and mode.
			Assert.Equal((int)Cnc.State.CncStatus, dump[4]);
			Assert.Equal((int)Cnc.State.CncMode, dump[5]);

			// A put sets only its own relative position.
			Cnc.State.RelativePosition[1] = 801;
			// RelativePosition[i] is State[141 + i], so entry 2 is State[143].
			Cnc.State.RelativePosition[2] = 802;
			Assert.Equal(801, Cnc.State.RelativePosition[1]);
			Assert.Equal(802, Cnc.State[143]);

			// The line number 8 and sequence number 80 are set from the machine side.
			StubMachine(IntPtr.Zero, "exe_line", 8, 80, null);
			Assert.Equal(8, Cnc.State.CurrentLineno);
			Assert.Equal(80, Cnc.State.CurrentSequenceNo);
			// Level 1 fills CurrentProgram and level 2 fills CurrentProgramEx[1].
			StubMachine(IntPtr.Zero, "exe_sub", 1, 0, "O8001");
			StubMachine(IntPtr.Zero, "exe_sub", 2, 0, "O8002");
			Assert.Equal("O8001", Cnc.State.CurrentProgram);
			Assert.Equal("O8002", Cnc.State.CurrentProgramEx[1]);

			// The program must exist in the controller folder before AssignMainProgram can select
			// it.
			string file = Path.Combine(Cnc.LookupCncDirs("0"), "O0808");
			File.WriteAllText(file, "O0808\n");
			try
			{
				Cnc.ResetCNC();
				Cnc.AssignMainProgram("O0808", 0, 1);
				Cnc.CycleStart();
				Assert.Equal("O0808", Cnc.State.CurrentMainProgram);
			}
			finally
			{
				// Resetting and clearing both subprogram levels leaves nothing running for later
				// tests.
				Cnc.ResetCNC();
				StubMachine(IntPtr.Zero, "exe_sub", 1, 0, "");
				StubMachine(IntPtr.Zero, "exe_sub", 2, 0, "");
				File.Delete(file);
			}
		}
	}
}
