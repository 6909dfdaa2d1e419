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
			Assert.Equal("FAIL True", RunProgram("job01-start", Path.Combine(typeof(Job01StartTests).Assembly.Location, "cnc"),
				"bool f = false; OcApiTCP.KernelInitFalse += () => f = true; System.Console.Write(OcApiTCP.InitOcFormLibrary() + \" \" + f);"));
		}

		// Compiles a program of its own beside the tests, runs it with the controller's folder at
		// cncDir and returns what it wrote; fails when it has not ended well within 20 s.
		internal static string RunProgram(string name, string cncDir, string main)
		{
			string dir = Path.GetDirectoryName(typeof(Job01StartTests).Assembly.Location);
			string exe = Path.Combine(dir, name + ".exe");
			CompilerResults built = new CSharpCodeProvider().CompileAssemblyFromSource(
				new CompilerParameters(new[] { "System.dll", Path.Combine(dir, "Calleno.OpenCNC.dll") }, exe) { GenerateExecutable = true },
				"using Calleno.OpenCNC; class P { static void Main() { " + main + " } }");
			Assert.False(built.Errors.HasErrors, string.Join("\n", built.Output.Cast<string>()));

			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
			start.EnvironmentVariables["OCAPI_CNC_DIR"] = cncDir;
			using (Process p = Process.Start(start))
			{
				bool ended = p.WaitForExit(20000);
				if (!ended)
					p.Kill();
				Assert.True(ended, name + " has not ended");
				Assert.Equal(0, p.ExitCode);
				return p.StandardOutput.ReadToEnd();
			}
		}
	}
}
