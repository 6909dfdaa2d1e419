/*
 * Wraps a native edit window class as a control, turning property reads and writes into window
 * messages and keeping last-known values in fields. The fields are pushed into the window when its
 * handle is created, and several message-based properties return a fallback when there is no
 * handle. Notifications from the window arrive through OnWindowEvent and become mouse-move or
 * selection-changed events. Loading and saving files go through the same messages, with m_FileName
 * and m_FileStatus recording the outcome. A status other than Normal blocks key input and saving.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.IO;


namespace Calleno.OpenCNC.Forms
{
    [DefaultEvent("OnSelChanged")]
    public class OCText : Control
    {
        //---------------------------------------------
        //      OCHUGEEDIT
        //---------------------------------------------
        private const int OCTXM_PUTBARCOLOR = 1224;
        private const int OCTXM_SAVEFILE = 1225;
        private const int OCTXM_LOADFILE = 1226;
        private const int OCTXM_PUTOPMODE = 1227;
        private const int OCTXM_GETOPMODE = 1228;
        private const int OCTXM_PUTLINENO = 1229;
        private const int OCTXM_GETCOLUMN = 1230;
        private const int OCTXM_GETLINENO = 1231;
        private const int OCTXM_CLEAR = 1232;

       // JHuge Notify
        private const uint OCTXNM_SELCHANGED = OCTXNM_FIRST;
        private const uint OCTXNM_MOUSEMOVE = OCTXNM_FIRST - 1;

        //---------------------------------------------
        //      RTF
        //---------------------------------------------
        struct CHARRANGE
        {
            /// <summary>
            /// The native side reads and writes this layout directly, so the field order and types
            /// must stay as they are.
            /// </summary>
            public int cpMin;
            public int cpMax;

            public CHARRANGE(int cpMin, int cpMax)
            {
                this.cpMin  = cpMin;
                this.cpMax = cpMax;
            }
        }
        /// <summary>
        /// Find never marshals this struct whole. It writes chrg and a pointer to lpstrText into
        /// native memory and reads chrgText back at computed offsets, so the fields must follow
        /// that order.
        /// </summary>
        struct FINDTEXTEX
        {
            public CHARRANGE chrg;
            public string lpstrText;
            public CHARRANGE chrgText;

            public FINDTEXTEX(string str, int start, int end)
            {
                lpstrText = str;
                chrg.cpMin = start;
                chrg.cpMax = end;
                chrgText.cpMin = 0;
                chrgText.cpMax = 0;
            }
        }
        /// <summary>
        /// Indexer-only helper reached through LineText. Each read asks the host's native window
        /// for that line and gives null while the host has no handle.
        /// </summary>
        public class TLineTextZone
        {
            private OCText m_Host;

            internal TLineTextZone(OCText aHost)
            {
                m_Host = aHost;
            }

            public string this[int LineNo]
            {
                get
                {
                    if (m_Host.Handle == IntPtr.Zero)
                        return null;
                    // Buffer for 161 characters. The first 16-bit word holds the capacity of 160,
                    // which the line-copy message reads before it writes into the buffer. It
                    // writes no terminator and returns the count copied. Lines longer than 160
                    // characters come back cut short.
                    IntPtr Buffer = JMarshal.AllocHGlobal(sizeof(char) * 161);
                    Marshal.WriteInt16(Buffer, 160);
                    int Length = WinApi.SendMessage(m_Host.Handle, 0x00C4, new IntPtr(LineNo), Buffer).ToInt32();
                    string RetString = Marshal.PtrToStringUni(Buffer, Length);
                    JMarshal.FreeHGlobal(Buffer);
                    return RetString;
                }
            }
        }
        /// <summary>
        /// Sent to the window as its integer value. FileName can only be assigned while the mode is
        /// Monitor.
        /// </summary>
        public enum EOpMode
        {
            Edit,
            Monitor,
        }
        /// <summary>
        /// Anything other than Normal makes OnKeyPress swallow every key and makes SaveFile return
        /// without saving.
        /// </summary>
        public enum EFileStatus
        {
            Normal,
            NotFound,
            IsBinary,

        }

//=======================================================================


        private Color m_BarColor = Color.Blue;
        private TLineTextZone m_LineText;
        /// <summary>
        /// Cached line number. LoadFile and a successful FileName load reset it to -1, so the next
        /// valid LineNo assignment always differs from it and is sent.
        /// </summary>
        private int m_LineNo = -1;
        private EOpMode m_OpMode = EOpMode.Edit;
        private string m_FileName = null;
        private EFileStatus m_FileStatus = EFileStatus.Normal;
        private EventHandler m_OnSelChanged = null;
        /// <summary>
        /// The ceiling MaxLength clamps to, which is 8,388,608.
        /// </summary>
        private int MAX_EditableLength = 8 * 1024 * 1024; // 8 MB,

        private int m_MaxLength = 32767;
        private ScrollBars m_ScrollBars = ScrollBars.Vertical;
        private bool m_isEditable = true;

        /// <summary>
        /// The base receives the native window class name. 0x00200000 is the same bit the
        /// ScrollBars setter uses for Vertical, which matches that property's default.
        /// </summary>
        public OCText() : base("WC_OCHUGEEDIT")
        {
            m_LineText = new TLineTextZone(this);
            WindowStyle |= 0x00200000 | 0x00000100 | 0x00000080 | 0x00000040 | 0x00000004;
            this.BorderStyle = BorderStyle.Fixed3D;
            this.BackColor = Color.White;
            this.ForeColor = Color.Black;
        }

        /// <summary>
        /// Runs after the base call. It copies bar color, mode, length limit and text from the
        /// fields into the new window, so values assigned earlier reach it.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Msg_PutColor(OCTXM_PUTBARCOLOR, m_BarColor);
            Msg_PutInt32(OCTXM_PUTOPMODE, (int)m_OpMode);
            Msg_PutInt32(0x0435, m_MaxLength);
            Msg_PutString(12, Text);
        }

        /// <summary>
        /// Occurs when the selection of text changes.
        /// </summary>
        /// 
        public event EventHandler OnSelChanged
        {
            // Both accessors lock the instance, so a concurrent subscribe and unsubscribe cannot
            // lose a change to the delegate field.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_OnSelChanged += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_OnSelChanged -= value;
            }
        }

        /// <summary>
        /// The mouse position is packed in decimal: X is Param / 10000 and Y is (Param % 10000) /
        /// 10. For example, 1234567 gives X 123 and Y 456. Any other id is ignored.
        /// </summary>
        protected override void OnWindowEvent(uint Id, IntPtr Param)
        {
            switch (Id)
            {
                case OCTXNM_MOUSEMOVE:

                    OnMouseMove(new MouseEventArgs(MouseButtons.None, 0,
                        (int)Param / 10000,
                        (int)((long)Param % 10000) / 10, 0));
                    break;
                case OCTXNM_SELCHANGED:
                    if (m_OnSelChanged != null)
                        m_OnSelChanged(this, EventArgs.Empty);
                    break;
            }
        }

        /// <summary>
        /// When the status isn't Normal, every key is marked handled. Otherwise the editing keys
        /// are characters from space to 0xFF, plus 8, carriage return and 0x10. With isEditable
        /// false those keys are swallowed, while other characters such as control codes still reach
        /// the base.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            bool bEditingKey = false;
            if (m_FileStatus != EFileStatus.Normal)
            {
                e.Handled = true;
            }
            else
            {
                if ((e.KeyChar >= ' ') && (e.KeyChar <= 0xFF) || ((e.KeyChar == 8) || (e.KeyChar == '\r') || (e.KeyChar == 0x10)))
                {
                    bEditingKey = true;
                }
                if (!m_isEditable)
                {
                    if (bEditingKey)
                    {
                        e.Handled = true;
                        return;
                    }
                }
                base.OnKeyPress(e);
            }
        }

        [Category("Appearance"), DefaultValue(BorderStyle.Fixed3D), Description("Specifies the border style.")]
        public override BorderStyle BorderStyle
        {
            get
            {
                return base.BorderStyle;
            }
            set
            {
                base.BorderStyle = value;
            }
        }

        /// <summary>
        /// Only OnKeyPress reads it, and setting it sends nothing to the window, so it filters
        /// typed characters without locking the control.
        /// </summary>
        public bool isEditable
        {
            get
            {
                return m_isEditable;
            }
            set
            {
                m_isEditable = value;
            }
        }

        [DefaultValue(typeof(Color), "White"), Description("Specifies the background color."), Category("Appearance")]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }

        [Category("Appearance"), Description("Specifies the foreground color."), DefaultValue(typeof(Color), "Black")]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }

        [Category("Appearance"), DefaultValue(ScrollBars.Vertical), Description("Specifies scroll bar style.")]
        public ScrollBars ScrollBars
        {
            get
            {
                return m_ScrollBars;
            }
            // Clears both scroll bits and then sets the ones the value asks for; None leaves both
            // off. For example, Both adds 0x00300000.
            set
            {
                m_ScrollBars = value;
                uint style = this.WindowStyle;
                style &= ~(uint)(0x00200000 | 0x00100000);
                switch (m_ScrollBars)
                {
                    case ScrollBars.Vertical:
                        style |= 0x00200000;
                        break;
                    case ScrollBars.Horizontal:
                        style |= 0x00100000;
                        break;
                    case ScrollBars.Both:
                        style |= (0x00200000 | 0x00100000);
                        break;
                }
                this.WindowStyle = style;
            }
        }

        [DefaultValue(typeof(Color), "Blue"), Category("Appearance"), Description("Specifies the current line bar color.")]
        public Color BarColor
        {
            get
            {
                return m_BarColor;
            }
            // Equal values send nothing. The field is stored before sending so that
            // OnHandleCreated can copy it into a later window.
            set
            {
                if (m_BarColor == value)
                    return;

                m_BarColor = value;
                Msg_PutColor(OCTXM_PUTBARCOLOR, m_BarColor);
            }
        }

        [DefaultValue(EOpMode.Edit), Category("Behavior"), Description("Specifies the operation mode.")]
        public EOpMode OpMode
        {
            get
            {
                return m_OpMode;
            }
            set
            {
                if (m_OpMode == value)
                    return;

                m_OpMode = value;
                Msg_PutInt32(OCTXM_PUTOPMODE, (int)m_OpMode);
            }
        }

        public EFileStatus FileStatus
        {
            get
            {
                return m_FileStatus;
            }
        }

        [DefaultValue(32767), Category("Behavior"), Description("Specifies the maximum editable length.")]
        public int MaxLength
        {
            get
            {
                return m_MaxLength;
            }
            // Clamps the value to 0..MAX_EditableLength before sending, so 10,000,000 becomes
            // 8,388,608 and -5 becomes 0. The equality check compares the raw value, so repeating
            // an out-of-range value sends the clamped one again.
            set
            {
                if (m_MaxLength == value)
                    return;

                if (value > MAX_EditableLength)
                    m_MaxLength = MAX_EditableLength;
                else if (value < 0)
                    m_MaxLength = 0;
                else
                    m_MaxLength = value;
                Msg_PutInt32(0x0435, m_MaxLength);
            }
        }

        [Browsable(false), ReadOnly(true)]
        public bool Modified
        {
            get
            {
                // Asks the window each time, with false as the fallback. SaveFile(null) depends on
                // this value.
                return Msg_GetBoolean(0xB8, false);
            }

            set
            {
                // Without a handle the flag is simply dropped.
                if (Handle == IntPtr.Zero) return;
                WinApi.SendMessage(Handle, 0xB9, new IntPtr(value ? 1 : 0), IntPtr.Zero);
            }
        }

        [Browsable(false), ReadOnly(true)]
        public string SelectionText
        {
            get
            {
                if (this.Handle.Equals(IntPtr.Zero))
                {
                    return null;
                }
                // One extra character leaves room for the terminator that PtrToStringUni stops at.
                int Length = this.SelectionLength + 1;
                IntPtr pBuffer = JMarshal.AllocHGlobal(Length * sizeof(char));
                WinApi.SendMessage(this.Handle, 0x43e, IntPtr.Zero, pBuffer);
                string SelText = Marshal.PtrToStringUni(pBuffer);
                JMarshal.FreeHGlobal(pBuffer);
                return SelText;
            }
            set
            {
                if (this.Handle.Equals(IntPtr.Zero))
                {
                    return;
                }
                // Copied into native memory for the send and freed right after it returns.
                IntPtr pText = JMarshal.StringToHGlobal(value);
                WinApi.SendMessage(this.Handle, 0xc2, new IntPtr(1), pText);
                JMarshal.FreeHGlobal(pText);
            }
        }

        [Browsable(false), ReadOnly(true)]
        public int SelectionStart
        {
            get
            {
                CHARRANGE chrg = new CHARRANGE(0, 0);

                // Reads the current range with 0x0434 and returns its start, or 0 without a
                // handle.
                if (Handle != IntPtr.Zero)
                {
                    IntPtr Ptr = JMarshal.AllocHGlobal(Marshal.SizeOf(chrg));
                    WinApi.SendMessage(this.Handle, 0x0434, IntPtr.Zero, Ptr);
                    chrg = (CHARRANGE)Marshal.PtrToStructure(Ptr, typeof(CHARRANGE));
                    JMarshal.FreeHGlobal(Ptr);
                }
                return chrg.cpMin;
            }
            set
            {
                if (Handle != IntPtr.Zero)
                {
                    // Collapses the selection to an empty range at value, so any earlier length is
                    // lost and must be set again afterwards.
                    CHARRANGE chrg = new CHARRANGE(value, value);
                    IntPtr Ptr = JMarshal.AllocHGlobal(Marshal.SizeOf(chrg));
                    Marshal.StructureToPtr(chrg, Ptr, false);
                    WinApi.SendMessage(this.Handle, 0x437, IntPtr.Zero, Ptr);
                    JMarshal.FreeHGlobal(Ptr);
                }
            }
        }

        [Browsable(false), ReadOnly(true)]
        public int SelectionLength
        {
            get
            {
                CHARRANGE chrg = new CHARRANGE(0, 0);

                if (Handle != IntPtr.Zero)
                {
                    IntPtr Ptr = JMarshal.AllocHGlobal(Marshal.SizeOf(chrg));
                    WinApi.SendMessage(this.Handle, 0x0434, IntPtr.Zero, Ptr);
                    chrg = (CHARRANGE)Marshal.PtrToStructure(Ptr, typeof(CHARRANGE));
                    JMarshal.FreeHGlobal(Ptr);
                }
                return chrg.cpMax - chrg.cpMin;
            }

            set
            {
                if (this.Handle != IntPtr.Zero)
                {
                    CHARRANGE chrg = new CHARRANGE(0, 0);

                    IntPtr Ptr = JMarshal.AllocHGlobal(Marshal.SizeOf(chrg));
                    WinApi.SendMessage(this.Handle, 0x0434, IntPtr.Zero, Ptr);
                    chrg = (CHARRANGE)Marshal.PtrToStructure(Ptr, typeof(CHARRANGE));
                    // Keeps the start and moves the end, so a start of 10 and a value of 5 give
                    // the range (10, 15). This is why the start must be set first.
                    chrg.cpMax = chrg.cpMin + value;
                    Marshal.StructureToPtr(chrg, Ptr, false);
                    WinApi.SendMessage(Handle, 0x437, IntPtr.Zero, Ptr);
                    JMarshal.FreeHGlobal(Ptr);
                }
            }
        }

        [ReadOnly(true), Browsable(false)]
        public string FileName
        {
            get
            {
                return m_FileName;
            }
            set
            {
                // Acts only in Monitor mode and only for a new name. The name, status and line
                // cache change only when the load reports success; a failed load keeps the old
                // name and raises no error.
                if (m_OpMode != EOpMode.Monitor)
                    return;
                if (m_FileName == value)
                    return;

                IntPtr OK = Msg_ExecuteAction(OCTXM_LOADFILE, value);
                if (OK != IntPtr.Zero)
                {
                    m_FileName = value;
                    m_FileStatus = EFileStatus.Normal;
                    m_LineNo = -1;
                }
            }
        }

        [Browsable(false), ReadOnly(true)]
        public int LineNo
        {
            get
            {
                if (Handle == IntPtr.Zero)
                    return 0;

                // Refreshes the cache from the window. Without a handle it returns 0 and leaves
                // the cache alone.
                m_LineNo = WinApi.SendMessage(Handle, OCTXM_GETLINENO, IntPtr.Zero, IntPtr.Zero).ToInt32();
                return m_LineNo;
            }
            set
            {
                if (m_LineNo == value)
                    return;
                // Negative values throw, and a value equal to the cache is not sent.
                if (value < 0)
                    throw new ArgumentOutOfRangeException();

                m_LineNo = value;
                Msg_PutInt32(OCTXM_PUTLINENO, m_LineNo);
            }
        }

        [Browsable(false), ReadOnly(true)]
        public int Col
        {
            get
            {
                return Msg_GetInt32(OCTXM_GETCOLUMN, 0);
            }
        }

        [Browsable(false), ReadOnly(true)]
        public int LineCount
        {
            get
            {
                return Msg_GetInt32(0x00BA, 0);
            }
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        [Browsable(false), ReadOnly(true)]
        public TLineTextZone LineText
        {
            get
            {
                return m_LineText;
            }
        }

        public void SaveFile(string FileName)
        {
            // A status other than Normal returns silently. An explicit name always wins. With a
            // null name the current file is used, but only if the window reports changes; with no
            // current file either, ArgumentNullException is thrown.
            if (m_FileStatus != EFileStatus.Normal)
                return;

            String SaveName;
            if (FileName != null)
                SaveName = FileName;
            else if (m_FileName != null)
            {
                if (!this.Modified) return;
                SaveName = m_FileName;
            }
            else throw new ArgumentNullException();

            IntPtr OK;

            OK = Msg_ExecuteAction(OCTXM_SAVEFILE, SaveName);
            // A failed save leaves m_FileName unchanged. A successful one makes the saved name
            // current for later SaveFile(null) calls.
            if (OK == IntPtr.Zero)
                throw new DirectoryNotFoundException();

            m_FileName = SaveName;
        }

        public void LoadFile(string Filename)
        {
            // Name and status are reset before any check, so after a failure m_FileName holds the
            // requested name and FileStatus says why. Unlike the FileName setter, this method
            // doesn't check OpMode.
            m_LineNo = -1;
            m_FileName = Filename;
            m_FileStatus = EFileStatus.Normal;

            if (File.Exists(Filename))
            {
                // A NUL within the first 1024 characters clears the text, sets IsBinary and throws
                // a general exception. A missing file or a failed load clears the text, sets
                // NotFound and throws FileNotFoundException.
                if (isBinaryFile(Filename))
                {
                    this.Clear();
                    m_FileStatus = EFileStatus.IsBinary;
                    throw new System.Exception("Can not load binary File!");
                }
                IntPtr OK;
                OK = Msg_ExecuteAction(OCTXM_LOADFILE, Filename);

                if (OK == IntPtr.Zero)
                {
                    this.Clear();
                    m_FileStatus = EFileStatus.NotFound;
                    throw new FileNotFoundException();
                }
            }
            else
            {
                this.Clear();
                m_FileStatus = EFileStatus.NotFound;
                throw new FileNotFoundException();
            }
        }

        private bool isBinaryFile(string Filename)
        {
            // Looks at up to 1024 characters as decoded by StreamReader. An empty file reads 0
            // characters and counts as text.
            char[] buffer = new char[1024];
            System.IO.StreamReader file = new System.IO.StreamReader(Filename);
            int len = file.Read(buffer, 0, 1024);
            for (int i = 0; i < len; i++)
            {
                if (buffer[i] == '\0')
                {
                    file.Close();
                    return true;
                }
            }
            file.Close();
            return false;
        }

        public int Find(string str, int start, int end)
        {
            if (Handle == IntPtr.Zero) return -1;

            FINDTEXTEX findex = new FINDTEXTEX(str, start, end);
            // Direction 1 is used when end is past start or end is -1, so Find(s, 0, -1) passes 1
            // and Find(s, 50, 10) passes 0.
            UInt32 direction = (findex.chrg.cpMax > findex.chrg.cpMin) || (findex.chrg.cpMax == -1) ? 1u : 0u;

            int nRangeSize = Marshal.SizeOf(typeof(CHARRANGE));
            int nPtrSize = Marshal.SizeOf(typeof(System.IntPtr));
            int nTextPtrOffset = nRangeSize;
            // The native record is the range, then a text pointer, then the found range. The
            // offsets come from marshalled sizes, so they also hold when pointers are 8 bytes.
            int nChrgTextOffset = nRangeSize + nPtrSize;

            IntPtr wParam = new IntPtr((Int64)direction);
            IntPtr lParam = JMarshal.AllocHGlobal(nRangeSize * 2 + nPtrSize);

            Marshal.StructureToPtr(findex.chrg, lParam, false);
            IntPtr pStr = JMarshal.StringToHGlobal(findex.lpstrText);
            Marshal.WriteIntPtr(lParam, nTextPtrOffset, pStr);

            IntPtr lResult = WinApi.SendMessage(Handle, 0x047C, wParam, lParam);

            // The found range is read back before the record is freed.
            findex.chrgText = (CHARRANGE)Marshal.PtrToStructure(new IntPtr(lParam.ToInt64() + nChrgTextOffset), typeof(CHARRANGE));

            JMarshal.FreeHGlobal(pStr);
            JMarshal.FreeHGlobal(lParam);

            // A non-negative result selects the match, start first, because the length setter
            // builds on the current start. The result is returned unchanged, and -1 also means
            // there is no handle.
            if (lResult.ToInt32() >= 0)
            {
                this.SelectionStart = findex.chrgText.cpMin;
                this.SelectionLength = findex.chrgText.cpMax - findex.chrgText.cpMin;
            }

            return lResult.ToInt32();
        }

        public int FindNCode(int Index)
        {
            if (Handle == IntPtr.Zero) return -1;

            // Index travels as lParam, and the window's answer is returned as is.
            return WinApi.SendMessage(Handle, 0x047D, IntPtr.Zero, new IntPtr(Index)).ToInt32();
        }

        public void Clear()
        {
            // Asks the window to clear itself and sets Text to empty only when that action reports
            // zero.
            IntPtr OK = Msg_ExecuteAction(OCTXM_CLEAR, "");
            if (OK == IntPtr.Zero)
                Text = "";
        }
    }
}
