/*
 * Checks program control and the machine data read through the static Cnc members: assigning,
 * starting, holding and resetting programs, MDI blocks and macro expansion, the DNC stream, axis
 * and servo data, workpiece frames, tool tables, alarms, versions, hardware, and controller files.
 * StubMachine from libOCAPI.so acts for the machine: it switches modes, raises alarms and reports
 * modules, temperatures and loads. Each test removes its event handlers, restores the mode and
 * deletes its files in finally, because the controller state is shared by all tests in the
 * process.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Calleno.OpenCNC;
using Xunit;

namespace Calleno.OpenCNC.Tests
{
	public class Job09to17Tests
	{
		// The stand-in's one extra call: acts as the machine itself (mode switch, alarms...).
		[DllImport("libOCAPI.so", CharSet = CharSet.Unicode)]
		static extern int StubMachine(IntPtr link, string action, int a, int b, string text);

		[Fact]
		public void Job09_AssignCycleStartFeedholdReset()
		{
			string file = Path.Combine(Cnc.LookupCncDirs("0"), "O0909");
			File.WriteAllLines(file, new[] { "O0909", "N10 G01 X10.", "M30" });
			// The reset happens before the handlers are attached, so the counts start at zero from
			// a ready state.
			Cnc.ResetCNC();
			int nStatus = 0, nReset = 0, nShutdown = 0;
			EventHandler onStatus = delegate { nStatus++; }, onReset = delegate { nReset++; }, onShutdown = delegate { nShutdown++; };
			Cnc.OnCncStatusChanged += onStatus;
			Cnc.OnResetHappen += onReset;
			Cnc.OnCncShutdown += onShutdown;
			try
			{
				Cnc.AssignMainProgram("O0909", 10, 2);
				// A new Cnc instance reads the same program selection that the static call set.
				Assert.Equal("O0909", new Cnc().MainProgram);
				Cnc.CycleStart();
				Assert.Equal(Cnc.ECncStatus.CNCSTATUS_C_START, Cnc.State.CncStatus);
				Assert.Equal(1, nStatus);
				// The current block is the first block after the O0909 header.
				Assert.Equal("N10 G01 X10.", Cnc.GetCncCurBlock());

				Cnc.Feedhold();
				Assert.Equal(Cnc.ECncStatus.CNCSTATUS_FEEDHOLD, Cnc.State.CncStatus);
				Cnc.ResetCNC();
				Assert.Equal(Cnc.ECncStatus.CNCSTATUS_M_READY, Cnc.State.CncStatus);
				Assert.Equal(1, nReset);
				// The status went through C_START, FEEDHOLD and M_READY, giving three changes and
				// one reset.
				Assert.Equal(3, nStatus);

				// A program the controller does not have is refused: the selection stays.
				new Cnc().MainProgram = "O0000";
				Assert.Equal("O0909", new Cnc().MainProgram);

				// A shutdown from the machine side raises OnCncShutdown.
				StubMachine(IntPtr.Zero, "shutdown", 0, 0, null);
				Assert.Equal(1, nShutdown);
			}
			finally
			{
				Cnc.OnCncStatusChanged -= onStatus;
				Cnc.OnResetHappen -= onReset;
				Cnc.OnCncShutdown -= onShutdown;
				File.Delete(file);
			}
		}

		[Fact]
		public void Job09_AssignInMdiModeKeepsAutoProgramName()
		{
			string dir = Cnc.LookupCncDirs("0");
			File.WriteAllText(Path.Combine(dir, "O0910"), "O0910\n");
			File.WriteAllText(Path.Combine(dir, "O0911"), "O0911\n");
			int nMode = 0;
			EventHandler onMode = delegate { nMode++; };
			Cnc.OnCncModeChanged += onMode;
			try
			{
				StubMachine(IntPtr.Zero, "mode", (int)Cnc.ECncMode.CNCMODE_AUTO, 0, null);
				// Assigning in AUTO mode sets AutoProgramName to O0910. Assigning later in MDI
				// mode changes MainProgram but leaves that name as it was.
				Cnc.AssignMainProgram("O0910", 0, 1);
				StubMachine(IntPtr.Zero, "mode", (int)Cnc.ECncMode.CNCMODE_MDI, 0, null);
				Assert.Equal(Cnc.ECncMode.CNCMODE_MDI, Cnc.State.CncMode);
				Assert.True(nMode > 0);
				Cnc.AssignMainProgram("O0911", 0, 1);
				Assert.Equal("O0911", new Cnc().MainProgram);
				Assert.Equal("O0910", Cnc.AutoProgramName);
			}
			finally
			{
				// The mode goes back to AUTO so that later tests assign programs in auto mode.
				StubMachine(IntPtr.Zero, "mode", (int)Cnc.ECncMode.CNCMODE_AUTO, 0, null);
				Cnc.OnCncModeChanged -= onMode;
				File.Delete(Path.Combine(dir, "O0910"));
				File.Delete(Path.Combine(dir, "O0911"));
			}
		}

		[Fact]
		public void Job10_MdiBlocksAndParseMacro()
		{
			Cnc.MDIBlocks = "G00 X0 Y0";
			Assert.Equal("G00 X0 Y0", Cnc.MDIBlocks);
			Cnc.ResetCNC();
			int nStatus = 0;
			EventHandler onStatus = delegate { nStatus++; };
			Cnc.OnCncStatusChanged += onStatus;
			try
			{
				// The blocks run as a program does after a cycle start, until a reset.
				Cnc.ExecuteBlocks("G01 X1.\nG01 Y2.");
				Assert.Equal(Cnc.ECncStatus.CNCSTATUS_C_START, Cnc.State.CncStatus);
				Assert.Equal("G01 X1.", Cnc.GetCncCurBlock());
				Cnc.ResetCNC();
				// C_START and the reset make two status changes, and after the reset there is no
				// current block.
				Assert.Equal(2, nStatus);
				Assert.Equal("", Cnc.GetCncCurBlock());
			}
			finally
			{
				Cnc.OnCncStatusChanged -= onStatus;
			}

			Cnc.GlobalVar[1] = 12.5;
			// #1 is replaced by the value of variable 1, 12.5.
			Assert.Equal("G01 X12.5", Cnc.ParseMacro("G01 X#1", 0));
			// NShift shifts the variable numbers: #1 reads variable 1001.
			Cnc.GlobalVar[1001] = 7;
			// With a shift of 1000, #1 reads variable 1001. Its value 7 is written as "7", with no
			// decimal point.
			Assert.Equal("G01 X7", Cnc.ParseMacro("G01 X#1", 1000));
		}

		[Fact]
		public void Job11_DncStream()
		{
			Cnc.DNC.Reset();
			Assert.True(Cnc.DNC.IsStreamEmpty());
			// Reset empties the stream, and a block that is put in makes it non-empty until the
			// next Reset.
			Assert.True(Cnc.DNC.GetBufferSize() > 0);
			Assert.True(Cnc.DNC.PutBlocks("N1 G01 X1."));
			Assert.False(Cnc.DNC.IsStreamEmpty());
			// Over the largest block the controller takes (1024 characters): refused.
			Assert.False(Cnc.DNC.PutBlocks(new string('X', 1025)));
			Cnc.DNC.Reset();
			Assert.True(Cnc.DNC.IsStreamEmpty());
		}

		[Fact]
		public void Job12_AxisLoadAndServoData()
		{
			// The position is a 64-bit value, larger than an int can hold.
			Cnc.NcSetMachinePosition(2, 1234567890123L);
			StubMachine(IntPtr.Zero, "axis_load", 2, 37, null);
			Assert.Equal(37, Cnc.GetAxisLoad(2));

			int value = 0;
			// WriteData and ReadData return 0 when they succeed. The value read with the same
			// three arguments is 1200. A read with 2 as the third argument overwrites value with
			// 0.
			Assert.Equal(0, Cnc.ServoNet.WriteData(3, 0x6060, 1, 1200));
			Assert.Equal(0, Cnc.ServoNet.ReadData(3, 0x6060, 1, ref value));
			Assert.Equal(1200, value);
			Cnc.ServoNet.ReadData(3, 0x6060, 2, ref value);
			Assert.Equal(0, value);
		}

		[Fact]
		public void Job13_WorkpieceFrames()
		{
			TWorkpieceFrame f = new TWorkpieceFrame();
			f.Origin[0] = 1.5;
			f.bMirror[1] = true;
			// The constructor sizes the arrays, and index 15 is in range for both Origin and
			// Angle.
			f.Angle[15] = 30;
			f.Exchange = 4;
			Cnc.WorkpieceFrame[13] = f;
			TWorkpieceFrame ext = new TWorkpieceFrame();
			ext.Origin[15] = -2.25;
			// Frame 0 is written apart from frame 13, so its Origin[0] reads 0.
			Cnc.WorkpieceFrame[0] = ext;

			TWorkpieceFrame g = Cnc.WorkpieceFrame[13];
			Assert.Equal(1.5, g.Origin[0]);
			Assert.True(g.bMirror[1]);
			Assert.False(g.bMirror[0]);
			Assert.Equal(30, g.Angle[15]);
			Assert.Equal(4, g.Exchange);
			Assert.Equal(-2.25, Cnc.WorkpieceFrame[0].Origin[15]);
			Assert.Equal(0, Cnc.WorkpieceFrame[0].Origin[0]);
		}

		[Fact]
		public void Job14_ToolTable()
		{
			Cnc.ToolTable.Mill[14] = new Cnc.TMillTool { RadiusGeometry = 5, RadiusWear = 0.1, LengthGeometry = 100, LengthWear = -0.2 };
			Cnc.TMillTool m = Cnc.ToolTable.Mill[14];
			Assert.Equal(5, m.RadiusGeometry);
			Assert.Equal(0.1, m.RadiusWear);
			Assert.Equal(100, m.LengthGeometry);
			Assert.Equal(-0.2, m.LengthWear);
			// MillLengthWear writes only that one field of tool 15.
			Cnc.ToolTable.Mill.PutMillTool(new Cnc.TMillTool { LengthWear = 0.3 }, 15, Cnc.ToolCompenstation.MillLengthWear);
			Assert.Equal(0.3, Cnc.ToolTable.Mill[15].LengthWear);
			// A tool number outside the table reads as null.
			Assert.Null(Cnc.ToolTable.Mill[-1]);

			Cnc.TLatheTool t = new Cnc.TLatheTool { ToolNose = 3, ToolAngle = 55, RadiusGeometry = 0.8 };
			t.LengthGeometry[1] = 12;
			t.LengthWear[5] = 0.05;
			Cnc.ToolTable.Lathe[14] = t;
			Cnc.TLatheTool l = Cnc.ToolTable.Lathe[14];
			Assert.Equal(3, l.ToolNose);
			Assert.Equal(55, l.ToolAngle);
			Assert.Equal(0.8, l.RadiusGeometry);
			Assert.Equal(12, l.LengthGeometry[1]);
			Assert.Equal(0.05, l.LengthWear[5]);
			t.LengthWear[4] = 0.4;
			// Only LengthWear[4] is written to tool 20. The 0.05 in t's LengthWear[5] is not sent,
			// so that entry reads 0.
			Cnc.ToolTable.Lathe.PutLatheTool(t, 20, 4, Cnc.ToolCompenstation.LatheLengthWear);
			Assert.Equal(0.4, Cnc.ToolTable.Lathe[20].LengthWear[4]);
			Assert.Equal(0, Cnc.ToolTable.Lathe[20].LengthWear[5]);
		}

		[Fact]
		public void Job15_RaisedAlarmIsPendingAndInHistory()
		{
			// Both lists are cleared first so that the new alarm is the only one.
			Cnc.ClearHint();
			Cnc.ClearHistory();
			int nChanged = 0;
			EventHandler onAlarm = delegate { nChanged++; };
			Cnc.OnAlarmChanged += onAlarm;
			try
			{
				// a packs the class in its high 16 bits and the object in its low 16: (2 << 16) |
				// 7 = 131079 gives ClassID 2 and ObjectID 7. b is the AlarmID and the text is the
				// hint.
				StubMachine(IntPtr.Zero, "alarm", (2 << 16) | 7, 1515, "Door open");
				Assert.Equal(1, nChanged);
				Assert.Equal(1, Cnc.Alarm.PendingCount);
				TAlarmInfo a = Cnc.Alarm.GetPending()[0];
				Assert.Equal(2, (int)a.ClassID);
				Assert.Equal(7, a.ObjectID);
				Assert.Equal(1515, a.AlarmID);
				Assert.Equal("Door open", a.HintText);
				Assert.True(Math.Abs((DateTime.UtcNow - a.Time).TotalMinutes) < 1);
				Assert.Equal(1515, Cnc.Alarm.GetHistory()[0].AlarmID);

				Cnc.ClearHint();
				Assert.Equal(0, Cnc.Alarm.PendingCount);
				// With nothing pending, GetPending returns null rather than an empty array. The
				// alarm stays in the history until ClearHistory.
				Assert.Null(Cnc.Alarm.GetPending());
				Assert.Single(Cnc.Alarm.GetHistory());
				Cnc.ClearHistory();
				Assert.Null(Cnc.Alarm.GetHistory());
			}
			finally
			{
				Cnc.OnAlarmChanged -= onAlarm;
			}
		}

		[Fact]
		public void Job16_VersionHardwareAndOS()
		{
			// a packs the major and minor version and b the build and private parts, 16 bits each,
			// giving 3.2.1.9. For PLC, 1 << 16 gives major 1 and minor 0.
			StubMachine(IntPtr.Zero, "module", (3 << 16) | 2, (1 << 16) | 9, "NCKernel");
			StubMachine(IntPtr.Zero, "module", 1 << 16, 0, "PLC");
			TVersionInfo[] v = Cnc.Version;
			Assert.Equal(2, v.Length);
			Assert.Equal("NCKernel", v[0].strModuleName);
			Assert.Equal(new short[] { 3, 2, 1, 9 }, new[] { v[0].nFileMajorPart, v[0].nFileMinorPart, v[0].nFileBuildPart, v[0].nFilePrivatePart });
			Assert.Equal("PLC", v[1].strModuleName);
			Assert.Equal(1, v[1].nFileMajorPart);

			// a is the CPU temperature and b the system temperature.
			StubMachine(IntPtr.Zero, "temperature", 48, 35, null);
			Assert.Equal(48, Cnc.Hardware.CPUTemperature);
			Assert.Equal(35, Cnc.Hardware.SystemTemperature);
			Assert.NotEmpty(Cnc.Hardware.MainBoardPlatformName);
			Cnc.Hardware.OffPanelBacklight();
			Cnc.Hardware.OnPanelBacklight();

			int major, minor;
			string name;
			Assert.True(Cnc.GetOSInformation(out major, out minor, out name));
			Assert.NotEmpty(name);
			Assert.Equal(Environment.OSVersion.Version.Major, major);
			// The reported version matches Environment.OSVersion.
			Assert.Equal(Environment.OSVersion.Version.Minor, minor);
		}

		[Fact]
		public void Job17_FilesOfTheControllerFolder()
		{
			string dir = Path.Combine(Cnc.LookupCncDirs("0"), "job17");
			Directory.CreateDirectory(dir);
			string file = Path.Combine(dir, "O1717.nc");
			try
			{
				File.WriteAllText(file, "O1717\nM30\n");
				DateTime written = new DateTime(2020, 5, 6, 7, 8, 9, DateTimeKind.Utc);
				// A fixed UTC time lets the FILETIME conversion below be compared exactly.
				File.SetLastWriteTimeUtc(file, written);

				// LookupDirs returns the matching folders as one comma-separated string.
				Assert.Contains(dir, Cnc.LookupDirs("job17").Split(','));
				Assert.Equal("O1717.nc", Cnc.GetCncDirFiles(dir));
				TMyFileInfo[] info = Cnc.GetCncDirFilesInfo(dir);
				Assert.Single(info);
				Assert.Equal("O1717.nc", info[0].cFileName);
				// "O1717\nM30\n" is 6 + 4 = 10 bytes.
				Assert.Equal(10u, info[0].nFileSizeLow);
				// FILETIME splits its 100-ns count since 1601 into two 32-bit halves. Casting
				// through uint keeps the low half from sign-extending over the high half.
				long ft = ((long)(uint)info[0].ftLastWriteTime.dwHighDateTime << 32) | (uint)info[0].ftLastWriteTime.dwLowDateTime;
				Assert.Equal(written, DateTime.FromFileTimeUtc(ft));
				Assert.True(Cnc.GetCncFreeSpace() > 0);
			}
			finally
			{
				Directory.Delete(dir, true);
			}

			// The value is written with the "%d" format and read back with the same format.
			Cnc.PutDeviceValueString("Spindle1", "%d", "1200");
			Assert.Equal("1200", Cnc.GetDeviceValueString("Spindle1", "%d"));
		}
	}
}
