/*
 * Drives the browser, cycle editor, path simulation and canvas controls on a shown form, and
 * checks the events, properties and computed margins they produce. These controls raise some
 * events through the form's message queue, so WaitFor keeps pumping messages until the awaited
 * handler has run. Form creation, temp files and StubWidget come from FormsTests1. In each test,
 * handlers are attached before the action that raises them.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Calleno.OpenCNC.Forms;
using Xunit;

namespace Calleno.OpenCNC.Tests
{
	/// <summary>
	/// Jobs 33 to 36: the browser, cycle editor, path simulation and canvas on a shown form (under
	/// Xvfb), with the widget stand-in behind them; StubWidget acts as the person at the widget.
	/// </summary>
	public class FormsTests2
	{
		/// <summary>True once done holds, pumping the form's messages for at most five seconds.</summary>
		static bool WaitFor(Func<bool> done)
		{
			// The loop checks the condition, pumps pending messages and then sleeps 10 ms. The
			// final done() call lets a condition that became true at the deadline still count. On
			// timeout it returns false rather than throwing, so callers wrap it in Assert.True.
			DateTime deadline = DateTime.UtcNow.AddSeconds(5);
			while (!done() && DateTime.UtcNow < deadline)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
			return done();
		}

		[Fact]
		public void Job33_OCBrowser_LoadPagePropertiesValues()
		{
			OCBrowser browser = new OCBrowser();
			using (FormsTests1.ShowOnForm(browser))
			{
				// The nullable flag tells "not raised yet" (null) apart from a raised event with
				// bFirstLoad false.
				bool? firstLoad = null;
				string notFound = null;
				browser.OnPageLoad += (s, e) => firstLoad = e.bFirstLoad;
				browser.OnPageNotFound += (s, e) => notFound = e.PageName;

				// The page events arrive through the message queue, so they are waited for and not
				// read right away.
				browser.LoadPage(Path.Combine(FormsTests1.RepoDir(), "stubs", "winapi", "sample.page.xml"), true);
				Assert.True(WaitFor(() => firstLoad == true));
				Assert.Equal("Sample", browser.PageName);
				Assert.Equal("Feed rate", browser.ComponentProperty["Feed.Caption"]);
				browser.ComponentProperty["Feed.Caption"] = "Feed";
				Assert.Equal("Feed", browser.ComponentProperty["Feed.Caption"]);

				Assert.Equal(100, browser.ComponentValue["Feed"]);
				Assert.Equal(1200.5, browser.ComponentValue["Speed"]);
				browser.ComponentValue["Operator"] = "Jones";
				Assert.Equal("Jones", browser.ComponentValue["Operator"]);
				browser.ComponentValue["Feed"] = 250;
				Assert.Equal(250, browser.ComponentValue["Feed"]);

				// The file is never created, so the load fails and OnPageNotFound reports the
				// exact path that was passed in.
				string missing = FormsTests1.TempFile(null);
				browser.LoadPage(missing, true);
				Assert.True(WaitFor(() => notFound != null));
				Assert.Equal(missing, notFound);
			}
		}

		[Fact]
		public void Job34_OCCycleEdit_InsertUndoSaveLoad()
		{
			string file = FormsTests1.TempFile(null);
			OCCycleEdit edit = new OCCycleEdit();
			using (FormsTests1.ShowOnForm(edit))
			{
				edit.NewCycleFile(file);
				Assert.Equal(0, edit.Length);
				// A cycle goes after the line given; undo takes back the newest action.
				edit.InsertCycle(0, "Drill");
				edit.InsertCycle(0, "Tap");
				edit.InsertCycle(1, "Pocket");
				Assert.Equal(3, edit.Length);
				Assert.Equal(2, edit.LineNo);
				Assert.True(edit.Modify);

				// The first Undo restores the deleted Drill, and the next two take back the Pocket
				// and Tap inserts in that order, leaving only Drill.
				edit.DeleteCycle(0);
				edit.Undo();
				Assert.Equal(new[] { "<Drill/>", "<Tap/>", "<Pocket/>" }, new[] { edit.LineXml[0], edit.LineXml[1], edit.LineXml[2] });
				edit.Undo();
				edit.Undo();
				Assert.Equal(1, edit.Length);
				Assert.Equal("<Drill/>", edit.LineXml[0]);
				edit.SaveCycleFile(file);
				Assert.False(edit.Modify);

				// The new file empties the editor, so the single line after LoadCycleFile can only
				// come from the saved file.
				edit.NewCycleFile("Other");
				Assert.Equal(0, edit.Length);
				edit.LoadCycleFile(file);
				Assert.Equal(1, edit.Length);
				Assert.Equal("<Drill/>", edit.LineXml[0]);

				// The page defines a Depth input for Drill. The loop then adds 11 Pocket lines
				// after Drill, giving 12 lines, 0 to 11, before LineNo goes back to 0.
				edit.LoadXML("<Page Name=\"Drill\"><Component Name=\"Depth\" Type=\"Edit\"/></Page>");
				edit.ComponentProperty["CE_ExtendInputs"] = "1";
				for (int i = 1; i < 12; i++)
					edit.InsertCycle(i, "Pocket");
				edit.LineNo = 0;
				int page = 0, top = 0;
				edit.OnPageChanged += (s, e) => page = e.nDirection;
				edit.OnVScrollChanged += (s, e) => top = e.nScroll;
				Assert.Equal(1, FormsTests1.StubWidget(edit.Handle, "key", 0x22, 0, null)); // Page Down
				Assert.Equal(new[] { 1, 2, 10 }, new[] { page, top, edit.LineNo });
				FormsTests1.StubWidget(edit.Handle, "edit", 0, 0, "Depth");
				FormsTests1.StubWidget(edit.Handle, "close", 1, 0, "20");
				Assert.Equal("<Pocket Depth=\"20\"/>", edit.LineXml[10]);
			}
			File.Delete(file);
		}

		[Fact]
		public void Job35_OCSimuView_PlayTwoLines()
		{
			// Positions come back in thousandths of a unit: X30.5 gives 30500 and Z-5 gives -5000.
			// Y20 from the first block is kept through the second, which has no Y, giving 20000.
			// SequenceNo 20 comes from N20.
			string file = FormsTests1.TempFile("N10 G00 X10 Y20\nN20 G01 X30.5 Z-5 F100\n");
			OCSimuView view = new OCSimuView();
			using (FormsTests1.ShowOnForm(view))
			{
				int complete = 0, autoMargin = 0;
				view.OnComplete += (s, e) => complete++;
				view.OnSelectAutoMargin += (s, e) => autoMargin++;
				view.MainProgram = file;
				view.Play();
				Assert.True(WaitFor(() => complete == 1));
				Assert.Equal(new[] { 30500, 20000, -5000 }, new[] { view.Position[0], view.Position[1], view.Position[2] });
				Assert.Equal(2, view.LineNo);
				Assert.Equal(20, view.SequenceNo);
				Assert.Equal(1, autoMargin);
				// The margin is (Xmin, Xmax, Ymin, Ymax, Zmin, Zmax) over the path from 0. X runs
				// 0 to 30.5, Y runs 0 to 20 and Z runs -5 to 0.
				Assert.Equal(new OCSimuView.TObjectMargin(0, 30.5, 0, 20, -5, 0), view.ObjectMargin);
			}
			File.Delete(file);
		}

		[Fact]
		public void Job35_OCSimuView_BlockItCannotRunRaisesAlarm()
		{
			OCSimuView view = new OCSimuView();
			using (FormsTests1.ShowOnForm(view))
			{
				int alarm = 0, complete = 0;
				view.OnAlarm += (s, e) => alarm++;
				view.OnComplete += (s, e) => complete++;
				// The first block runs (X = 5000) and the second cannot. The alarm gives that
				// block's line, 2, as ObjectID and its text as HintText. OnComplete never fires.
				view.MDIBlocks = "G01 X5\nG02 X10 R5\nG01 X20";
				view.Play();
				Assert.True(WaitFor(() => alarm == 1));
				Assert.Equal(0, complete);
				Assert.Equal(5000, view.Position[0]);
				TAlarmInfo[] alarms = view.Alarm.Dump();
				Assert.Single(alarms);
				Assert.Equal(2, alarms[0].ObjectID);
				Assert.Equal("G02 X10 R5", alarms[0].HintText);
			}
		}

		[Fact]
		public void Job36_OCCanvas_DrawAndZoomAccept()
		{
			const int VK_RETURN = 0x0D;
			OCCanvas canvas = new OCCanvas();
			using (FormsTests1.ShowOnForm(canvas))
			{
				int accepted = 0;
				canvas.OnZoomAccept += (s, e) => accepted++;
				canvas.BeginDraw();
				canvas.FillCircle(10, 20, 0, 5);
				canvas.FillCircle(40, 60, 2, 10);
				canvas.DrawGrid();
				canvas.DrawFrame();
				canvas.EndDraw();
				// Each circle adds its radius around its centre. X gives 10−5 = 5 and 40+10 = 50,
				// Y gives 20−5 = 15 and 60+10 = 70, and the two z values give 0 to 2.
				Assert.Equal(new OCCanvas.TObjectMargin(5, 50, 15, 70, 0, 2), canvas.ObjectMargin);

				// Enter accepts the zoom frame, and the tested result is the middle half of each
				// drawn span with Z unchanged. X's centre is 27.5 and its span 45, so 27.5 ± 11.25
				// gives 16.25 to 38.75. Y's centre is 42.5 and its span 55, so ±13.75 gives 28.75
				// to 56.25.
				canvas.ToggleZoomFrame();
				Assert.Equal(1, FormsTests1.StubWidget(canvas.Handle, "key", VK_RETURN, 0, null));
				Assert.True(WaitFor(() => accepted == 1));
				Assert.Equal(new OCCanvas.TObjectMargin(16.25, 38.75, 28.75, 56.25, 0, 2), canvas.ObjectMargin);
				canvas.ZoomBack();
				Assert.Equal(new OCCanvas.TObjectMargin(5, 50, 15, 70, 0, 2), canvas.ObjectMargin);
			}
		}
	}
}
