/*
 * Starts a web service host for the station manager once for all tests in the class, then checks
 * StationManagerService calls against it. The fixture builds the host from its source when the
 * executable is missing or older than the source, picks a free loopback port, and waits until the
 * service's WSDL answers. It then points the client settings at that URL. Data put by one test
 * stays on the host, and the tests use different station names.
 */
using System;
using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Calleno.OpenCNC.Forms.CallenoWebServices;
using Microsoft.CSharp;
using Xunit;

namespace Calleno.OpenCNC.Tests
{
	public class Job37StationManagerFixture : IDisposable
	{
		readonly Process host;

		public Job37StationManagerFixture()
		{
			string dir = Path.GetDirectoryName(typeof(Job37StationManagerFixture).Assembly.Location);
			// Walks up from the test assembly's folder until one holds stubs/station.
			while (!Directory.Exists(Path.Combine(dir, "stubs", "station")))
				dir = Path.GetDirectoryName(dir);
			string station = Path.Combine(dir, "stubs", "station");

			// xsp4 does not start on this Mono; the stand-in's own host serves the .asmx instead.
			string source = Path.Combine(station, "StationHost.cs");
			string exe = Path.Combine(station, "bin", "StationHost.exe");
			if (!File.Exists(exe) || File.GetLastWriteTimeUtc(exe) < File.GetLastWriteTimeUtc(source))
			{
				Directory.CreateDirectory(Path.GetDirectoryName(exe));
				CompilerResults built = new CSharpCodeProvider().CompileAssemblyFromFile(
					new CompilerParameters(new[] { "System.dll", "System.Core.dll", "System.Web.dll" }, exe) { GenerateExecutable = true }, source);
				Assert.False(built.Errors.HasErrors, string.Join("\n", built.Output.Cast<string>()));
			}

			// Binding port 0 lets the system pick a free port, and the listener is stopped so the
			// host can take it.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();

			host = Process.Start(new ProcessStartInfo("mono",
				"\"" + exe + "\" --address 127.0.0.1 --port " + port + " --root \"" + station + "\"") { UseShellExecute = false });
			string url = "http://127.0.0.1:" + port + "/StationManager.asmx";
			// Polls the WSDL every 200 ms for up to 60 seconds, rethrowing once time is up or the
			// host process has ended.
			for (DateTime end = DateTime.UtcNow.AddSeconds(60); ; Thread.Sleep(200))
			{
				try
				{
					using (WebRequest.Create(url + "?wsdl").GetResponse())
						break;
				}
				catch (WebException)
				{
					if (DateTime.UtcNow > end || host.HasExited)
						throw;
				}
			}

			// The settings object is reached by reflection and its service URL replaced, so
			// StationManagerService instances use this host.
			ApplicationSettingsBase settings = (ApplicationSettingsBase)typeof(StationManagerService).Assembly
				.GetType("Calleno.OpenCNC.Forms.Properties.Settings").GetProperty("Default").GetValue(null, null);
			settings["Calleno_OpenCNC_CallenoWebServices_StationManagerService"] = url;
		}

		public void Dispose()
		{
			// Kills the host and waits for it, so the process is gone before Dispose returns.
			host.Kill();
			host.WaitForExit();
		}
	}

	public class Job37StationManagerTests : IClassFixture<Job37StationManagerFixture>
	{
		readonly StationManagerService service = new StationManagerService();

		[Fact]
		public void Job37_PutStationThenReadItBack()
		{
			service.putControllerInfo("Mill-1", new ControllerData { Name = "Mill", Version = "2.1" });
			service.putCncState("Mill-1", new CncState { Values = new long[] { 3, 1, 42 } });
			service.putIBitsData("Mill-1", 8, 3, new[] { 1, 0, 1 });
			service.putPendingAlarm("Mill-1", new[] { "1001 Emergency stop", "2002 Door open" });

			ControllerData info = service.get_Controller_Info("Mill-1");
			Assert.Equal("Mill", info.Name);
			Assert.Equal("2.1", info.Version);
			Assert.Equal(new long[] { 3, 1, 42 }, service.getCncState("Mill-1").Values);
			// Reading three values from index 1 gives 1 and 42, then 0 past the three stored
			// values.
			Assert.Equal(new long[] { 1, 42, 0 }, service.getPartCncState("Mill-1", 1, 3));
			// IBits were put at 8 to 10, so reading 4 from 7 gives 0 for the unset bit 7, then 1,
			// 0, 1.
			Assert.Equal(new[] { 0, 1, 0, 1 }, service.get_ControllerIBits("Mill-1", 7, 4));
			Assert.Equal(new[] { "1001 Emergency stop", "2002 Door open" }, service.get_PendingAlarm("Mill-1"));
			Assert.Contains("Mill-1", service.getStationList());
			// A station that has put data reports status 1, and an unknown one reports 0.
			Assert.Equal(1, service.get_ControllerConnectionStatus("Mill-1"));
		}

		[Fact]
		public void Job37_AsyncCallCompletesWithResult()
		{
			service.putRegisterData("Lathe-2", 100, 2, new long[] { 7, 9 });
			long[] result = null;
			ManualResetEvent done = new ManualResetEvent(false);
			service.get_ControllerRegisterCompleted += (sender, e) => { result = e.Result; done.Set(); };

			// The Completed handler is added before the call so the result cannot be missed, and
			// the wait allows 30 seconds.
			service.get_ControllerRegisterAsync("Lathe-2", 100, 2);

			Assert.True(done.WaitOne(30000));
			Assert.Equal(new long[] { 7, 9 }, result);
		}

		[Fact]
		public void Job37_UnknownStationGetsNothing()
		{
			Assert.Null(service.get_Controller_Info("Nobody"));
			Assert.Null(service.getCncState("Nobody"));
			Assert.Empty(service.get_ControllerIBits("Nobody", 0, 4));
			Assert.Empty(service.get_PendingAlarm("Nobody"));
			Assert.Equal(0, service.get_ControllerConnectionStatus("Nobody"));
			Assert.DoesNotContain("Nobody", service.getStationList());
		}
	}
}
