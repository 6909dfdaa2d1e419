using Calleno.OpenCNC;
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
	}
}
