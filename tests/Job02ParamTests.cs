/*
 * Checks that a parameter put through Cnc.Param reads back, raises OnParamChanged, lies within its
 * schema bounds and survives an export, an overwrite and an import. It also checks that numbers
 * outside the table read as 0.
 */
using System;
using System.IO;
using Calleno.OpenCNC;
using Xunit;

namespace Calleno.OpenCNC.Tests
{
	public class Job02ParamTests
	{
		[Fact]
		public void Job02_PutGetSchemaExportImport()
		{
			int nChanged = 0;
			EventHandler handler = delegate { nChanged++; };
			Cnc.OnParamChanged += handler;
			try
			{
				Cnc.Param[21] = 1234;
				Assert.Equal(1234, Cnc.Param[21]);
				Assert.True(nChanged > 0);
			}
			finally
			{
				// The handler is removed in finally so that later puts from other tests do not
				// reach it.
				Cnc.OnParamChanged -= handler;
			}

			TParamSpec[] schema = Cnc.Param.GetSchema();
			TParamSpec spec = Array.Find(schema, s => s.No == 21);
			Assert.False(string.IsNullOrEmpty(spec.Title));
			Assert.True(spec.LBound <= 1234 && 1234 <= spec.UBound);

			string file = Path.Combine(Path.GetTempPath(), "job02-param-" + Guid.NewGuid().ToString("N") + ".txt");
			try
			{
				Cnc.ExportParamToFile(file);
				Cnc.Param[21] = 99;
				Cnc.ImportParamFromFile(file);
				Assert.Equal(1234, Cnc.Param[21]);
			}
			finally
			{
				File.Delete(file);
			}

			Cnc.Param.SpeedLevel = 3;
			Cnc.Param.SmoothLevel = 5;
			Assert.Equal(3, Cnc.Param.SpeedLevel);
			Assert.Equal(5, Cnc.Param.SmoothLevel);
		}

		[Fact]
		public void FailedKernelCallGivesDefault()
		{
			// A parameter number outside the table fails in the kernel; the wrapper gives 0.
			int nCapacity = Cnc.Param.GetSchema().Length;
			// The schema length is taken as the table size, so nCapacity + 5 lies past the end.
			// The put is dropped, and that number and -1 both read 0.
			Cnc.Param[nCapacity + 5] = 77;
			Assert.Equal(0, Cnc.Param[nCapacity + 5]);
			Assert.Equal(0, Cnc.Param[-1]);
		}
	}
}
