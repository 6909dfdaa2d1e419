/*
 * Tests the TCP side of the library against controllers reached by address. It covers the default
 * link, named links that each reach their own controller, retry callbacks on a lost link, and
 * sending, downloading and installing files. StubMachine sets state on the controller behind a
 * link so a test can check what the library reads back. Send and Download run a transfer to its
 * end and return the error code from its Stopped event. CncDir gives the folder where a controller
 * keeps the files sent to it.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Calleno.OpenCNC;
using Xunit;

namespace Calleno.OpenCNC.Tests
{
	public class Job27to29Tests
	{
		/// <summary>
		/// Sets state on the controller behind a link, with IntPtr.Zero for the default link.
		/// action names what to set, and a, b and text carry the values.
		/// </summary>
		[DllImport("libOCAPI.so", CharSet = CharSet.Unicode)]
		static extern int StubMachine(IntPtr link, string action, int a, int b, string text);

		[Fact]
		public void Job27_DefaultLinkReachesTheControllerAtAnAddress()
		{
			// The parameter is 1 before connecting. The write of 27 while connected goes to the
			// controller, so after DisconnectEx it reads 1 again.
			Cnc.Param[2701] = 1;
			try
			{
				Assert.True(OcApiTCP.Connect("127.0.0.1", 1000));
				Assert.True(OcApiTCP.isConnected());
				string address = null;
				Assert.True(OcApiTCP.IsTCPMode(ref address));
				Assert.Equal("127.0.0.1", address);
				Cnc.Param[2701] = 27;

				StringBuilder serialNo = new StringBuilder(20);
				Assert.Equal(OcApiTCP.TInitialErrorCode.OK, OcApiTCP.QueryRemoteCNCatLan(serialNo, serialNo.Capacity));
				Assert.Equal(Cnc.OptionProtect.SerialNo, serialNo.ToString());

				// The module version is packed with 3 in the upper 16 bits and 2 in the lower, and
				// GetRemoteKernelServerVersion must return it unchanged.
				StubMachine(IntPtr.Zero, "module", 3 << 16 | 2, 0, "Kernel");
				uint version = 0;
				OcApiTCP.TErrorCode error = OcApiTCP.TErrorCode.UnknownError;
				Assert.Equal(0, OcApiTCP.GetRemoteKernelServerVersion("127.0.0.1", 1000, ref version, ref error));
				Assert.Equal(3u << 16 | 2, version);
			}
			finally
			{
				OcApiTCP.DisconnectEx();
			}
			Assert.False(OcApiTCP.isConnected());
			Assert.False(OcApiTCP.IsTCPMode());
			Assert.Equal(1, Cnc.Param[2701]);
			// An empty address does not connect.
			Assert.False(OcApiTCP.Connect("", 1000));
		}

		[Fact]
		public void Job27_CallOnALinkNotConnectedIsRetried()
		{
			IntPtr link;
			Assert.Equal(0, RemoteOcApi.MULTITCPAddLink("job27-retry", out link, 1000));
			bool cancel = true;
			int retried = 0;
			OcApiTCP.TErrorCode error = OcApiTCP.TErrorCode.Ok;
			// The retrying handler gets the error and sets the cancel flag c from cancel: true
			// makes the call give up, and false lets it reconnect.
			OcApiTCP.RetryingEventHandler onRetrying = delegate (OcApiTCP.TErrorCode e, string f, ref bool c) { error = e; c = cancel; };
			OcApiTCP.RetriedEventHandler onRetried = f => retried++;
			OcApiTCP.TCPRetrying += onRetrying;
			OcApiTCP.TCPRetried += onRetried;
			try
			{
				OcApiTCP.TCPSetRetryingCallback(link);
				RemoteCnc.Param.PutValue(link, 2702, 5);
				Assert.Equal(0, RemoteOcApi.MultiTCPDisconnect(link));
				Assert.False(RemoteCnc.isConntected(link));

				// With cancel set, the read fails with NotConnected and returns 0, no retried
				// event is raised, and the link stays down.
				Assert.Equal(0, RemoteCnc.Param.GetValue(link, 2702));
				Assert.Equal(OcApiTCP.TErrorCode.NotConnected, error);
				Assert.Equal(0, retried);
				Assert.False(RemoteCnc.isConntected(link));

				// With cancel cleared, the call reconnects, reads the 5 written before the
				// disconnect and raises TCPRetried once.
				cancel = false;
				Assert.Equal(5, RemoteCnc.Param.GetValue(link, 2702));
				Assert.Equal(1, retried);
				Assert.True(RemoteCnc.isConntected(link));
			}
			finally
			{
				OcApiTCP.TCPRetrying -= onRetrying;
				OcApiTCP.TCPRetried -= onRetried;
				RemoteOcApi.MULTITCPRemoveLink(link);
			}
		}

		[Fact]
		public void Job28_LinksReachTheirOwnControllers()
		{
			IntPtr a, b, a2;
			Assert.Equal(0, RemoteOcApi.MULTITCPAddLink("127.0.0.1", out a, 1000));
			Assert.Equal(0, RemoteOcApi.MULTITCPAddLink("job28-cnc", out b, 1000));
			// a and a2 name the same address and reach one controller, while b reaches another.
			Assert.Equal(0, RemoteOcApi.MULTITCPAddLink("127.0.0.1", out a2, 1000));
			try
			{
				Assert.True(RemoteCnc.isConntected(a));
				RemoteCnc.Param.PutValue(a, 2801, 11);
				RemoteCnc.Param.PutValue(b, 2801, 22);
				RemoteCnc.PLC.CBit.PutValue(a, 2801, 1);
				Assert.Equal(11, RemoteCnc.Param.GetValue(a2, 2801));
				Assert.Equal(22, RemoteCnc.Param.GetValue(b, 2801));
				Assert.Equal(1, RemoteCnc.PLC.CBit.GetValue(a2, 2801));
				Assert.Equal(0, RemoteCnc.PLC.CBit.GetValue(b, 2801));

				// Reconnecting a2 to b's controller makes it read b's values, including the mode
				// group count set on b through StubMachine.
				Assert.Equal(0, RemoteOcApi.MultiTCPConnect(a2, "job28-cnc"));
				Assert.Equal(22, RemoteCnc.Param.GetValue(a2, 2801));
				Assert.NotNull(RemoteCnc.RemoteLookup(b, "Reset"));
				Assert.Equal(1, RemoteCnc.OptionProtect.getModeGroupCoordNumber(b));
				StubMachine(b, "modegroup", 1, 3, null);
				Assert.Equal(3, RemoteCnc.OptionProtect.getModeGroupCoordNumber(a2));
				Assert.Equal(ResMap.RemoteLookup("Reset"), RemoteCnc.RemoteLookup(b, "Reset"));
			}
			finally
			{
				RemoteOcApi.MULTITCPRemoveLink(a);
				RemoteOcApi.MULTITCPRemoveLink(b);
				RemoteOcApi.MULTITCPRemoveLink(a2);
			}
			// After removal the handle is reported as gone, and calls on it return 0, null or
			// NotConnected instead of reaching a controller.
			Assert.Equal(0, RemoteOcApi.MULTITCPisHandleExit(a));
			bool connected = true;
			Assert.Equal((int)OcApiTCP.TErrorCode.NotConnected, RemoteOcApi.MultiTCPIsConnected(a, ref connected));
			Assert.False(connected);
			Assert.Equal(0, RemoteCnc.Param.GetValue(a, 2801));
			Assert.Null(RemoteCnc.RemoteLookup(a, "Reset"));
			Assert.Null(RemoteCnc.ToolTable.Mill.GetMillTool(a, 1));
		}

		/// <summary>
		/// Wait runs on a pool thread so a Wait that never returns fails the test after 10 seconds
		/// instead of hanging it. GC.KeepAlive keeps send reachable until both waits are done.
		/// </summary>
		static OcApiTCP.TErrorCode Send(OcApiTCP.FileSend send, string local, string cncFile)
		{
			OcApiTCP.TErrorCode result = OcApiTCP.TErrorCode.UnknownError;
			ManualResetEvent stopped = new ManualResetEvent(false), waited = new ManualResetEvent(false);
			send.Stopped += (s, e) => { result = e; stopped.Set(); };
			Assert.True(send.Start(local, cncFile));
			// Wait returns once the transfer's thread has ended, its stopped callback included.
			Assert.True(ThreadPool.QueueUserWorkItem(o => { send.Wait(); waited.Set(); }));
			Assert.True(waited.WaitOne(10000), "Wait has not returned");
			Assert.True(stopped.WaitOne(10000));
			GC.KeepAlive(send);
			return result;
		}

		/// <summary>
		/// Takes the same steps as Send, for a download.
		/// </summary>
		static OcApiTCP.TErrorCode Download(OcApiTCP.FileDownload download, string local, string cncFile)
		{
			OcApiTCP.TErrorCode result = OcApiTCP.TErrorCode.UnknownError;
			ManualResetEvent stopped = new ManualResetEvent(false), waited = new ManualResetEvent(false);
			download.Stopped += (s, e) => { result = e; stopped.Set(); };
			Assert.True(download.Start(local, cncFile));
			Assert.True(ThreadPool.QueueUserWorkItem(o => { download.Wait(); waited.Set(); }));
			Assert.True(waited.WaitOne(10000), "Wait has not returned");
			Assert.True(stopped.WaitOne(10000));
			GC.KeepAlive(download);
			return result;
		}

		/// <summary>
		/// A controller's files are kept in a folder named by its address. The parent is
		/// OCAPI_CNC_DIR, or ocapi-cnc in the temp folder when that variable is unset or empty.
		/// </summary>
		static string CncDir(string address)
		{
			string root = Environment.GetEnvironmentVariable("OCAPI_CNC_DIR");
			return Path.Combine(string.IsNullOrEmpty(root) ? Path.Combine(Path.GetTempPath(), "ocapi-cnc") : root, address);
		}

		[Fact]
		public void Job29_SendAndDownloadAFile()
		{
			byte[] data = new byte[300000];
			new Random(29).NextBytes(data);
			string name = "job29-" + Guid.NewGuid().ToString("N") + ".bin";
			string local = Path.Combine(Path.GetTempPath(), name), back = local + ".back";
			File.WriteAllBytes(local, data);
			try
			{
				Assert.Equal(OcApiTCP.TErrorCode.Ok, Send(new OcApiTCP.FileSend(), local, name));
				// The default link's controller is at "local", so the sent file is read straight
				// from that folder.
				Assert.Equal(data, File.ReadAllBytes(Path.Combine(CncDir("local"), name)));
				Assert.True(OcApiTCP.TCPFileExists(name));
				Assert.Equal(OcApiTCP.TErrorCode.Ok, Download(new OcApiTCP.FileDownload(), back, name));
				Assert.Equal(data, File.ReadAllBytes(back));

				Assert.True(OcApiTCP.TCPFileDelete(name));
				Assert.False(OcApiTCP.TCPFileExists(name));
				// Once the file is deleted, a download of it fails with FileIOError.
				Assert.Equal(OcApiTCP.TErrorCode.FileIOError, Download(new OcApiTCP.FileDownload(), back, name));
			}
			finally
			{
				File.Delete(local);
				File.Delete(back);
			}
		}

		[Fact]
		public void Job29_InstallKeepsWhatItReplaces()
		{
			string local = Path.GetTempFileName(), list = Path.GetTempFileName();
			File.WriteAllText(local, "#1=29");
			Assert.True(OcApiTCP.Connect("job29-cnc", 1000));
			try
			{
				Assert.True(OcApiTCP.TCPDirExists("update"));
				// Each pass sends to update\macro and installs it. After two installs, a third
				// with nothing new sent fails.
				for (int i = 0; i < 2; i++)
				{
					Assert.Equal(OcApiTCP.TErrorCode.Ok, Send(new OcApiTCP.FileSend(), local, @"update\macro"));
					Assert.Equal(OcApiTCP.TModifyError.Success, OcApiTCP.Install(OcApiTCP.TModifyMethods.MACRO));
				}
				Assert.True(OcApiTCP.TCPFileExists("macro"));
				Assert.Equal(OcApiTCP.TModifyError.Fail, OcApiTCP.Install(OcApiTCP.TModifyMethods.MACRO));
				// A method bit the controller does not know gives NotSupport.
				Assert.Equal(OcApiTCP.TModifyError.NotSupport, OcApiTCP.Install((OcApiTCP.TModifyMethods)(1u << 12)));

				IntPtr file = IntPtr.Zero;
				int code = -1;
				ManualResetEvent stopped = new ManualResetEvent(false);
				OcApiTCP.OCAPITCPFileDownloadStoppedEventHandler onStopped = (p, e) => { code = e; stopped.Set(); };
				// GetBackupList writes the list of backups into list through a download that ends
				// by calling onStopped. The handle is then released with FileDownloadEnd, and
				// onStopped is kept alive until that point.
				Assert.Equal(OcApiTCP.TModifyError.Success, OcApiTCP.GetBackupList(ref file, (uint)(OcApiTCP.TModifyMethods.MACRO | OcApiTCP.TModifyMethods.PLC), list, onStopped));
				Assert.True(stopped.WaitOne(10000));
				OcApiTCP.FileDownload.FileDownloadEnd(file);
				GC.KeepAlive(onStopped);
				Assert.Equal(0, code);
				// Only MACRO was installed, so only macro is listed even though PLC is asked for
				// too.
				Assert.Equal(new[] { "macro" }, File.ReadAllLines(list));
			}
			finally
			{
				OcApiTCP.TCPFileDelete("macro");
				// Install keeps the replaced file under backup, so that copy is deleted as well.
				OcApiTCP.TCPFileDelete(@"backup\macro");
				OcApiTCP.DisconnectEx();
				File.Delete(local);
				File.Delete(list);
			}
		}
	}
}
