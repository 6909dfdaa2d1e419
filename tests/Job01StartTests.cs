using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Calleno.OpenCNC;
using Microsoft.CSharp;
using Xunit;

namespace Calleno.OpenCNC.Tests
{
	public class Job01StartTests
	{
		[Fact]
		public void Job01_LibraryStartsAndRestarts()
		{
			CncSetting.StartUp = true;
			Assert.Equal(OcApiTCP.TInitialErrorCode.OK, OcApiTCP.InitOcFormLibrary());

			Cnc.NcStartControlSystem();
			Assert.True(Cnc.Restart());
			Assert.True(Cnc.Restart(0, 1000, false, false));

			// After the library is shut down, a restart fails until the library starts again.
			OcApiTCP.Disconnect();
			Assert.False(Cnc.Restart(0, 1000, false));
			OcApiTCP.OCAPIInit(true);
			Assert.True(Cnc.Restart(0, 1000, false));
		}

		[Fact]
		public void Job01_StartFailsWhenTheControllerCannotBeSetUp()
		{
			// The start runs once a process, so a program of its own starts the library, with the
			// controller's folder under a plain file, where it cannot be made.
			string dir = Path.GetDirectoryName(typeof(Job01StartTests).Assembly.Location);
			string exe = Path.Combine(dir, "job01-start.exe");
			CompilerResults built = new CSharpCodeProvider().CompileAssemblyFromSource(
				new CompilerParameters(new[] { "System.dll", Path.Combine(dir, "Calleno.OpenCNC.dll") }, exe) { GenerateExecutable = true },
				"class P { static void Main() { bool f = false; Calleno.OpenCNC.OcApiTCP.KernelInitFalse += () => f = true;" +
				" System.Console.Write(Calleno.OpenCNC.OcApiTCP.InitOcFormLibrary() + \" \" + f); } }");
			Assert.False(built.Errors.HasErrors, string.Join("\n", built.Output.Cast<string>()));

			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
			start.EnvironmentVariables["OCAPI_CNC_DIR"] = Path.Combine(exe, "cnc");
			using (Process p = Process.Start(start))
			{
				Assert.Equal("FAIL True", p.StandardOutput.ReadToEnd());
				p.WaitForExit();
			}
		}
	}
}
