/*
 * Drives the text, ladder and menu-bar controls as they would be used on a live form, and checks
 * the window styles and colours they set and a 4×4 matrix product. ShowOnForm creates each
 * control's handle by showing it on a new form and pumping messages; the test then disposes that
 * form, which disposes the control with it. StubWidget and GetWindowLong come from libWinApi.so,
 * the library behind the controls, so clicks, keys and style reads reach the same windows.
 * TempFile and RepoDir are also used by FormsTests2.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Calleno.OpenCNC.Forms;
using Xunit;

namespace Calleno.OpenCNC.Tests
{
	/// <summary>
	/// Jobs 30, 31, 32 and 38: the controls on a shown form (under Xvfb), with the widget stand-in
	/// behind them; StubWidget acts as the person at the widget.
	/// </summary>
	public class FormsTests1
	{
		/// <summary>
		/// The tests read the int result as the outcome of the action. A "click" or "key" that is
		/// taken gives 1, and "backcolor" gives the colour as a Win32 COLORREF, 0x00BBGGRR, so red
		/// reads 0x0000FF.
		/// </summary>
		[DllImport("libWinApi.so", CharSet = CharSet.Unicode)]
		internal static extern int StubWidget(IntPtr hwnd, string action, int a, int b, string text);

		[DllImport("libWinApi.so")]
		static extern int GetWindowLong(IntPtr hWnd, int nIndex);

		/// <summary>
		/// DoEvents after Show lets the handle be created and pending messages be handled before
		/// the test asserts anything. The caller disposes the returned form.
		/// </summary>
		internal static Form ShowOnForm(System.Windows.Forms.Control c)
		{
			Form f = new Form();
			f.Controls.Add(c);
			f.Show();
			Application.DoEvents();
			return f;
		}

		/// <summary>A new file name in the temp folder, holding text unless it is null.</summary>
		internal static string TempFile(string text)
		{
			// The "N" format gives 32 hex digits with no dashes, so each name is new and has no
			// extension. With null text the file is never created, which gives Job33 a page path
			// that does not exist.
			string file = Path.Combine(Path.GetTempPath(), "forms-" + Guid.NewGuid().ToString("N"));
			if (text != null)
				File.WriteAllText(file, text);
			return file;
		}

		internal static string RepoDir([CallerFilePath] string here = "")
		{
			// CallerFilePath fills in this source file's path at compile time,
			// tests/FormsTests1.cs. The two GetDirectoryName calls strip the file name and then
			// the tests folder, leaving the folder that holds stubs/winapi.
			return Path.GetDirectoryName(Path.GetDirectoryName(here));
		}

		[Fact]
		public void Job30_OCText_LoadFindChangeSave()
		{
			// The last line is 5 + 150 + 1 = 156 characters and has no newline after it. The
			// asserts below check that it comes back whole from LoadFile, and whole again after
			// SaveFile.
			string end = "M30 (" + new string('-', 150) + ")";
			string file = TempFile("O1000\nN10 G00 X10 Y20\nN20 G01 X30 F100\n" + end);
			OCText text = new OCText();
			using (ShowOnForm(text))
			{
				int selChanged = 0;
				text.OnSelChanged += (s, e) => selChanged++;
				text.LoadFile(file);
				Assert.Equal(4, text.LineCount);
				Assert.Equal("N20 G01 X30 F100", text.LineText[2]);
				Assert.Equal(end, text.LineText[3]);

				Assert.Equal(30, text.Find("x30", 0, -1));
				Assert.Equal("X30", text.SelectionText);
				Assert.Equal(2, text.LineNo);
				Assert.True(selChanged > 0);

				text.SelectionText = "X35";
				Assert.True(text.Modified);
				// A null name writes back to the file that was loaded. The expected text shows
				// that the \n line ends and the unterminated last line are kept as they were.
				text.SaveFile(null);
				Assert.Equal("O1000\nN10 G00 X10 Y20\nN20 G01 X35 F100\n" + end, File.ReadAllText(file));

				// A file that loads in Monitor mode after a failed load clears the failure.
				Assert.Throws<FileNotFoundException>(() => text.LoadFile(file + ".none"));
				// In Monitor mode, setting FileName loads the file. FileStatus then returns to
				// Normal after the failed LoadFile above, and the empty middle line reads as "".
				text.OpMode = OCText.EOpMode.Monitor;
				File.WriteAllText(file, "G00\n\nM30");
				text.FileName = file;
				Assert.Equal(OCText.EFileStatus.Normal, text.FileStatus);
				Assert.Equal("", text.LineText[1]);
			}
			File.Delete(file);
		}

		[Fact]
		public void Job31_OCLadder_ReloadFindFocus()
		{
			OCLadder ladder = new OCLadder();
			using (ShowOnForm(ladder))
			{
				string focused = null;
				ladder.OnFocusChanged += (s, e) => focused = e.FocusCellName;
				// Reload returns 1 when the file loads, and sample.lad holds 3 rows.
				Assert.Equal(1, ladder.Reload(Path.Combine(RepoDir(), "stubs", "winapi", "sample.lad")));
				Assert.Equal(3, ladder.GetTotalRows());

				// Find ignores case, but OnFocusChanged reports the cell name as written in the
				// file. The first match is at row 0, column 3, and FindNext moves on to the next
				// one at row 2, column 0.
				Assert.Equal(1, ladder.Find("y0010"));
				Assert.Equal("Y0010", focused);
				Assert.Equal(0, ladder.GetCurrentRow());
				Assert.Equal(3, ladder.GetCurrentCol());
				Assert.Equal(1, ladder.FindNext());
				Assert.Equal(2, ladder.GetCurrentRow());
				Assert.Equal(0, ladder.GetCurrentCol());
				Assert.Equal("Spindle on", ladder.GetCurrentCellLongComment("Y0010"));
			}
		}

		[Fact]
		public void Job32_OCFenuBar_ButtonsAndDoAction()
		{
			string file = TempFile(
				"<FenuBar>\n" +
				" <Fenu Name=\"Main\" Title=\"Main menu\">\n" +
				"  <Button Name=\"Edit\" Caption=\"Edit\" Action=\"OpenEditor\" Link=\"EditMenu\"/>\n" +
				"  <Button Name=\"Run\" Caption=\"Run\" Action=\"CycleStart\" UserLevel=\"2\"/>\n" +
				" </Fenu>\n" +
				" <Fenu Name=\"EditMenu\" Title=\"Editor\"><Button Name=\"Back\" Link=\"Main\"/></Fenu>\n" +
				"</FenuBar>\n");
			OCFenuBar bar = new OCFenuBar();
			using (ShowOnForm(bar))
			{
				// The file is set first, so RootFenu names a Fenu in the loaded XML, and
				// ActiveFenu then reads "Main".
				bar.FenuXML = file;
				bar.RootFenu = "Main";
				Assert.Equal("Main", bar.ActiveFenu);

				Assert.Equal("Edit", bar.Button["Edit"].Caption);
				bar.Button["Edit"].Caption = "Editor";
				Assert.Equal("Editor", bar.Button["Edit"].Caption);
				Assert.Equal(2, bar.Button["Run"].UserLevel);
				bar.Button["Run"].UserLevel = 5;
				Assert.Equal(5, bar.Button["Run"].UserLevel);
				bar.Button["Run"].BackColor = Color.Red;
				Assert.Equal(Color.Red.ToArgb(), bar.Button["Run"].BackColor.ToArgb());

				string action = null;
				bar.DoAction += (s, e) => action = e.Action;
				// Clicking Edit raises DoAction with the button's Action attribute and follows its
				// Link, so the active Fenu becomes EditMenu.
				Assert.Equal(1, StubWidget(bar.Handle, "click", 0, 0, "Edit"));
				Assert.Equal("OpenEditor", action);
				Assert.Equal("EditMenu", bar.ActiveFenu);
			}
			File.Delete(file);
		}

		[Fact]
		public void Job32_Control_ColourPutBeforeHandleIsSentOnCreate()
		{
			OCFenuBar bar = new OCFenuBar();
			Assert.False(bar.IsHandleCreated);
			// Setting the colour before the handle exists does not create the handle. The value is
			// kept and sent to the widget when the form shows the control.
			bar.BackColor = Color.Red;
			Assert.False(bar.IsHandleCreated);
			Assert.False(new OCLadder().IsHandleCreated);
			using (Form form = ShowOnForm(bar))
			{
				Assert.Equal(0x0000FF, StubWidget(bar.Handle, "backcolor", 0, 0, null));
				// A null font goes back to the form's.
				bar.Font = new Font(FontFamily.GenericMonospace, 20);
				bar.Font = null;
				Assert.Equal(form.Font, bar.Font);
			}
		}

		[Fact]
		public void Job30_Control_BorderStyleChangesWindowStyles()
		{
			const int GWL_STYLE = -16, GWL_EXSTYLE = -20, WS_BORDER = 0x00800000, WS_EX_CLIENTEDGE = 0x200;
			OCText text = new OCText();
			using (ShowOnForm(text))
			{
				// FixedSingle sets WS_BORDER (0x00800000) in the style and clears WS_EX_CLIENTEDGE
				// (0x200) in the extended style. Fixed3D does the reverse, so each mask reads as
				// either its own bit or 0.
				text.BorderStyle = BorderStyle.FixedSingle;
				Assert.Equal(WS_BORDER, GetWindowLong(text.Handle, GWL_STYLE) & WS_BORDER);
				Assert.Equal(0, GetWindowLong(text.Handle, GWL_EXSTYLE) & WS_EX_CLIENTEDGE);
				text.BorderStyle = BorderStyle.Fixed3D;
				Assert.Equal(0, GetWindowLong(text.Handle, GWL_STYLE) & WS_BORDER);
				Assert.Equal(WS_EX_CLIENTEDGE, GetWindowLong(text.Handle, GWL_EXSTYLE) & WS_EX_CLIENTEDGE);
			}
		}

		[Fact]
		public void Job38_Matrix4d_TranslationProduct()
		{
			// Both are pure translations, so their product adds the offsets: 1+10, 2+20 and 3+30
			// in column 3. The diagonal stays 1 and the other entries stay 0.
			Matrix4d m = new Matrix4d(1, 2, 3);
			m.mul(new Matrix4d(10, 20, 30));
			Assert.Equal(new double[] { 11, 22, 33, 1 }, new[] { m.m_A[0, 3], m.m_A[1, 3], m.m_A[2, 3], m.m_A[3, 3] });
			Assert.Equal(1, m.m_A[0, 0]);
			Assert.Equal(0, m.m_A[0, 1]);
		}
	}
}
