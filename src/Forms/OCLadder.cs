/*
 * Wraps a native window as a control and exposes its queries and commands as message calls on
 * Handle. The constructor picks a font that is scaled by 1.28 when a CNC parameter is above 1.
 * Strings for search, reload and comment lookup are copied to unmanaged memory for a single call
 * and freed right after it. Notifications from the window come back through OnWindowEvent. That
 * method turns a packed position into a mouse move, or reads the focused cell name for
 * OnFocusChanged.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Calleno.OpenCNC.Forms
{
    public class OCLadder : Control
    {
        const int OCLDM_GETCURROW = 1625;
        const int OCLDM_GETCURCOL = 1626;
        const int OCLDM_SCROLLTO = 1627;
        const int OCLDM_FIND = 1628;
        const int OCLDM_FINDNEXT = 1629;
        const int OCLDM_FINDPREV = 1630;
        const int OCLDM_GETTOTALROWS = 1631;
        const int OCLDM_PUTREFRESHENABLED = 1632;
        const int OCLDM_RELOADLADDERFILE = 1633;
        const int OCLDM_GETCELLLONGCOMMENT = 1634;

        /// <summary>
        /// Both ids are derived from OCLDNM_FIRST, with the mouse id one below it, so the two
        /// switch cases never collide.
        /// </summary>
        const uint OCLDNM_ONFOCUSCHANGED = OCLDNM_FIRST;
        const uint OCLDNM_MOUSEMOVE = OCLDNM_FIRST - 1;

        /// <summary>
        /// Starts true and is sent only once it changes.
        /// </summary>
        bool m_RefreshEnabled = true;

        /// <summary>
        /// FocusCellName is null when the notification pointer is zero, because
        /// Marshal.PtrToStringUni returns null for IntPtr.Zero.
        /// </summary>
        public class OnFocusChangedEventArgs : EventArgs
        {
            public string FocusCellName;

            public OnFocusChangedEventArgs(string CellName)
            {
                FocusCellName = CellName;
            }
        }
        public delegate void OnFocusChangedEventHandler(object sender, OnFocusChangedEventArgs e);

        OnFocusChangedEventHandler m_OnFocusChanged;

        public OCLadder()
            : base("WC_OCLADDER")
        {
            // ORs the bit into the style and keeps whatever bits the base already set.
            this.WindowStyle |= 0x00200000;
            this.ForeColor = System.Drawing.Color.Black;
            this.BackColor = System.Drawing.Color.White;
            float fZoomCoordinate = 1.0f;
            // When the parameter is above 1 the font becomes 9 * 1.28 = 11.52 points; otherwise it
            // stays at 9 points.
            if (Cnc.Param[3227] > 1)
            {
                fZoomCoordinate = Math.Min((float)1.28, (float)1.28);
            }
            this.Font = new System.Drawing.Font("MingLiU", 9 * fZoomCoordinate, FontStyle.Regular);


        }

        public event OnFocusChangedEventHandler OnFocusChanged
        {

            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]

            add
            {

                m_OnFocusChanged += value;
            }

            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]

            remove
            {

                m_OnFocusChanged -= value;
            }
        }


        protected override void OnWindowEvent(uint Id, IntPtr Param)
        {

            switch (Id)
            {
                case OCLDNM_MOUSEMOVE:

                    // Uses the same packing as the canvas: for Param 2050320, x is 205 and y is
                    // 320 / 10 = 32.
                    OnMouseMove(new System.Windows.Forms.MouseEventArgs
                        (

                            System.Windows.Forms.MouseButtons.None,
                            0,
                            (int)Param / 10000,
                            (int)((long)Param % 10000L) / 10,
                            0

                        ));

                    break;
                case OCLDNM_ONFOCUSCHANGED:
                    if (m_OnFocusChanged != null)
                    {
                        // The name is read only when there is a subscriber, and only during this
                        // call, so Param must point to a UTF-16 string that is valid for that
                        // long.
                        string strFocusCellName = Marshal.PtrToStringUni(Param);
                        m_OnFocusChanged(this, new OnFocusChangedEventArgs(strFocusCellName));
                    }
                    break;
            }

        }

        [Description("Specifies the text color.")]
        [Category("Appearance")]
        [DefaultValue(typeof(Color), "Black")]
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set { base.ForeColor = value;}
        }

        [Description("Specifies the background color.")]
        [Category("Appearance")]
        [DefaultValue(typeof(Color), "White")]
        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value;}
        }

        /// <summary>
        /// Settable only from code. Unlike the canvas settings, this class never sends it again
        /// when a handle is created.
        /// </summary>
        [Browsable(false)]
        [ReadOnly(false)]
        public bool RefreshEnabled
        {
            get { return m_RefreshEnabled; }

            set
            {
                if (m_RefreshEnabled != value)
                {
                    m_RefreshEnabled = value;
                    Msg_PutBoolean(OCLDM_PUTREFRESHENABLED, m_RefreshEnabled);
                }
            }
        }

        /// <summary>
        /// The message result itself is the row, read as a 32-bit value with no check for a handle.
        /// </summary>
        public int GetCurrentRow()
        {
            return (WinApi.SendMessage
                (
                    Handle,
                    OCLDM_GETCURROW,
                    System.IntPtr.Zero,
                    System.IntPtr.Zero

                )).ToInt32();

        }

        public int GetCurrentCol()
        {
            return (WinApi.SendMessage
                (
                    Handle,
                    OCLDM_GETCURCOL,
                    System.IntPtr.Zero,
                    System.IntPtr.Zero

                )).ToInt32();

        }

        /// <summary>
        /// Packs both positions into the last parameter: PosX 3 and PosY 2 give 3 | (2 &lt;&lt; 16)
        /// = 131075. PosX must stay within 0 to 65535 or its bits spill into PosY's half. The
        /// result is discarded.
        /// </summary>
        public void ScrollTo(int PosX,int PosY)
        {
            (WinApi.SendMessage
                (
                    Handle,
                    OCLDM_SCROLLTO,
                    System.IntPtr.Zero,
                    new IntPtr((PosX | (PosY << 16)))

                )).ToInt32();

        }

        public int Find(string Key)
        {
            // The key is copied to unmanaged memory for this one message and freed as soon as
            // SendMessage returns, so the window must not keep the pointer.
            IntPtr pKey = JMarshal.StringToHGlobal(Key);

            int Result = (WinApi.SendMessage
                (
                    Handle,
                    OCLDM_FIND,
                    System.IntPtr.Zero,
                    pKey

                )).ToInt32();
            JMarshal.FreeHGlobal(pKey);
            return Result;

        }

        public int FindNext()
        {
            return (WinApi.SendMessage
                (
                    Handle,
                    OCLDM_FINDNEXT,
                    System.IntPtr.Zero,
                    System.IntPtr.Zero

                )).ToInt32();

        }

        public int FindPrev()
        {
            return (WinApi.SendMessage
                (
                    Handle,
                    OCLDM_FINDPREV,
                    System.IntPtr.Zero,
                    System.IntPtr.Zero

                )).ToInt32();

        }

        public int GetTotalRows()
        {
            return (WinApi.SendMessage
                (
                    Handle,
                    OCLDM_GETTOTALROWS,
                    System.IntPtr.Zero,
                    System.IntPtr.Zero

                )).ToInt32();

        }

        public int Reload(string LadderFilePath)
        {
            // Follows the same ownership as Find: the path buffer exists only for the call, and
            // the message result is returned unchanged.
            IntPtr pFilePath = JMarshal.StringToHGlobal(LadderFilePath);

            int Result = (WinApi.SendMessage
                (
                    Handle,
                    OCLDM_RELOADLADDERFILE,
                    System.IntPtr.Zero,
                    pFilePath

                )).ToInt32();
            JMarshal.FreeHGlobal(pFilePath);
            return Result;

        }
        //在目前focus的cell上取得comment
        public string GetCurrentCellLongComment(string CellName)
        {
            IntPtr pCellName = JMarshal.StringToHGlobal(CellName);
            // The result is taken as a pointer to a UTF-16 string held by the window. It is only
            // read here, never freed.
            IntPtr pResult = WinApi.SendMessage
                 (
                     Handle,
                     OCLDM_GETCELLLONGCOMMENT,
                     new IntPtr(128),
                     pCellName
                    );
            JMarshal.FreeHGlobal(pCellName);
            string strCellLongComment = Marshal.PtrToStringUni(pResult);
            // A zero result pointer makes PtrToStringUni return null, which becomes an empty
            // string so callers never get null.
            if(strCellLongComment == null)
                return "";
            return strCellLongComment;
        }
    }
}
