/*
 * Wraps a native cycle-editing browser as a control. It talks to that browser in three ways: it
 * sends it messages, it reads and writes named string properties through the indexer classes, and
 * it turns the browser's notifications in OnWindowEvent into .NET events. When extended inputs are
 * on, the current line's XML is kept in step with XMLDB as the line, page or focus changes.
 * Insert, delete and modify actions are recorded in a bounded list that Undo replays in reverse.
 * In Monitor mode a 300 ms timer follows the line that the CNC is executing. Property reads and
 * writes do nothing until the native handle exists.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;

namespace Calleno.OpenCNC.Forms
{
    /// <summary>
    /// Most state lives on the native side and is read back on every property get, so getters such
    /// as LineNo, Length, OpMode and UseExtendInputs each cost a native call.
    /// </summary>
    [DefaultEvent("OnHintChanged")]
    public class OCCycleEdit : Control
    {
        #region Const
        /// <summary>
        /// Message ids sent to the native browser through the Msg_* helpers and WinApi.SendMessage.
        /// </summary>
        private const int OCBRM_LOADPAGE = 0x0000052C;
        private const int OCBRM_GETOPMODE = 0x0000052D;
        private const int OCBRM_PUTOPMODE = 0x0000052E;
        private const int OCBRM_GETHINTTEXTBLOCK = 0x0000052F;
        private const int OCBRM_GETHINTPICTURE = 0x00000530;
        private const int OCBRM_GETHINTLINE = 0x00000531;
        private const int OCBRM_GETPAGEURL = 0x00000534;
        private const int OCBRM_SETFOCUSTO = 0x00000535;
        private const int OCBRM_SETFOCUSTOFIRST = 0x00000536;
        private const int OCBRM_SETFOCUSTOLAST = 0x00000537;
        private const int OCBRM_FORWARDFOCUS = 0x00000538;
        private const int OCBRM_CLEARLOCAL = 0x00000539;
        private const int OCBRM_GETPAGENAME = 0x0000053A;
        private const int OCBRM_PUTSELXML = 0x0000053B;
        private const int OCBRM_GETSELXML = 0x0000053C;
        private const int OCBRM_PUTNAMESPACE = 0x0000053D;
        private const int OCBRM_GETNAMESPACE = 0x0000053E;
        private const int OCBRM_EXECUTEACTION = 0x0000053F;
        private const int OCBRM_GETCARETCOLOR = 0x00000540;
        private const int OCBRM_PUTCARETCOLOR = 0x00000541;
        private const int OCBRM_DELETESELECTION = 0x00000543;
        private const int OCBRM_SAVEPAGE = 0x00000544;
        private const int OCBRM_GETREGISTERED = 0x00000545;
        private const int OCBRM_LOADXML = 0x00000546;
        private const int OCBRM_GETHSTRETCH = 0x00000547;
        private const int OCBRM_PUTHSTRETCH = 0x00000548;
        private const int OCBRM_GETVSTRETCH = 0x00000549;
        private const int OCBRM_PUTVSTRETCH = 0x0000054A;
        private const int OCBRM_PUTREFRESHENABLED = 0x0000054E;


        /// <summary>
        /// Notification ids that are matched against the Id given to OnWindowEvent. They are stored
        /// as the unsigned form of negative numbers, so the cast must be unchecked to compile as a
        /// constant.
        /// </summary>
        private const uint OCBRNM_REQUESTEDIT = unchecked((uint)-0x00000834);
        private const uint OCBRNM_EDITORCLOSE = unchecked((uint)-0x00000835);
        private const uint OCBRNM_EXTERNACTION = unchecked((uint)-0x00000836);
        private const uint OCBRNM_PAGELOAD = unchecked((uint)-0x00000837);
        private const uint OCBRNM_HINTCHANGED = unchecked((uint)-0x00000838);
        private const uint OCBRNM_VALUECHANGED = unchecked((uint)-0x00000839);
        private const uint OCBRNM_FOCUSCHANGED = unchecked((uint)-0x0000083A);
        private const uint OCBRNM_FOCUSRECYCLE = unchecked((uint)-0x0000083B);
        private const uint OCBRNM_PAGENOTFOUND = unchecked((uint)-0x0000083C);
        private const uint OCBRNM_ERRORMESSAGE = unchecked((uint)-0x0000083D);
        private const uint OCBRNM_DOACTION = unchecked((uint)-0x0000083E);
        private const uint OCBRNM_VSCROLLCHANGED = unchecked((uint)-0x0000083F);
        private const uint OCBRNM_HSCROLLCHANGED = unchecked((uint)-0x00000840);
        private const uint OCBRNM_PAGECHANGED = unchecked((uint)-0x00000841);

        /// <summary>
        /// Mouse notifications; their Param packs the pointer coordinates, which OnWindowEvent
        /// decodes.
        /// </summary>
        private const uint OCBRNM_BUTTONDOWN = unchecked((uint)-0x00000842);
        private const uint OCBRNM_BUTTONUP = unchecked((uint)-0x00000843);
        private const uint OCBRNM_MOUSEMOVE = unchecked((uint)-0x00000844);

        /// <summary>
        /// Bound on undo records. InsertCycle and DeleteCycle call CheckActionList after each add,
        /// which trims the list back to this size by dropping the oldest record.
        /// </summary>
        private const int MAX_NumOfListAction = 200;

        #endregion

        #region UDT
        /// <summary>
        /// Indexer from a property name to the native browser's property store. Without a handle, a
        /// read returns null and a write is ignored.
        /// </summary>
        public class TComponentPropertyZone
        {
            private OCCycleEdit m_Host;

            internal TComponentPropertyZone(OCCycleEdit Host)
            {
                m_Host = Host;
            }

            public string this[string PropertyName]
            {
                get
                {
                    if (m_Host.Handle == IntPtr.Zero)
                        return null;

                    // The buffer's capacity is passed to the native call together with the buffer.
                    System.Text.StringBuilder OutBuffer = new System.Text.StringBuilder(65536);
                    OcUser.OCBrowser_GetProperty(m_Host.Handle, PropertyName, OutBuffer, OutBuffer.Capacity);
                    return OutBuffer.ToString();
                }
                set
                {
                    if (m_Host.Handle != IntPtr.Zero)
                        OcUser.OCBrowser_PutProperty(m_Host.Handle, PropertyName, value);
                }
            }
        }
        public class TLineXmlZone
        {
            private OCCycleEdit m_Host;

            internal TLineXmlZone(OCCycleEdit Host)
            {
                m_Host = Host;
            }

            public string this[int nLineNo]
            {
                get
                {
                    string LineXml = "CE_LineXml" + nLineNo.ToString();
                    return m_Host.ComponentProperty[LineXml];
                }
                set
                {
                    string LineXml = "CE_LineXml" + nLineNo.ToString();
                    m_Host.ComponentProperty[LineXml] = value;
                }
            }
        }
        /// <summary>
        /// Tells whether the focused field belongs to a table row, judged only by the field name
        /// kept in m_FocusField.
        /// </summary>
        public class TTableZone
        {
            private OCCycleEdit m_Host;

            internal TTableZone(OCCycleEdit Host)
            {
                m_Host = Host;
            }

            public bool isFocused
            {
                get
                {
                    // The pattern accepts "L", any number of digits (including none), then an
                    // underscore. "L2_Feed" and "L_Feed" match; "Feed" does not.
                    System.Text.RegularExpressions.Regex TableFieldPattern = new System.Text.RegularExpressions.Regex("^L[0-9]*_.*");
                    if (m_Host.m_FocusField == null)
                        return false;
                    else
                        return TableFieldPattern.IsMatch(m_Host.m_FocusField);
                }
            }
        }
        /// <summary>
        /// OnWindowEvent casts the notification Param straight to this enum, so the cast relies on
        /// this declaration order (0, 1, 2).
        /// </summary>
        public enum EHintType
        {
            HintLine, HintPicture, HintBlockText
        }
        /// <summary>
        /// The OpMode property stores Edit, Monitor and Browser as "0", "1" and "2" in CE_OpMode.
        /// </summary>
        public enum EOpMode
        {
            Edit, Monitor, Browser
        }
        #endregion

        #region Variable
        /// <summary>
        /// Enabled only by the OpMode setter when it is given Monitor; every other mode disables
        /// it.
        /// </summary>
        private Timer tmr_300ms;
        private TComponentPropertyZone m_ComponentProperty;
        private TLineXmlZone m_LineXml;
        private TTableZone m_CETable;
        /// <summary>
        /// Pushed to the native side as CE_CycleSchema at the end of each LoadPage, and only if it
        /// is not null.
        /// </summary>
        private string m_CycleSchema;
        /// <summary>
        /// Set by LoadPage (the file name without its extension), by InsertCycle, and from
        /// XMLDB.putCycleData's return value on page and focus changes. Read when an editor closes
        /// and when Undo re-inserts a deleted line.
        /// </summary>
        private string m_CycleName;
        /// <summary>
        /// A cache that OpMode's getter refreshes from the native side; the timer reads this field
        /// directly, so it reflects the last OpMode get or set.
        /// </summary>
        private EOpMode m_nOpMode;
        private string m_CycleFilename;
        /// <summary>
        /// Last field name reported by OCBRNM_FOCUSCHANGED; Table.isFocused tests this value.
        /// </summary>
        private string m_FocusField;
        private Color m_CaretColor = Color.Yellow;
        /// <summary>
        /// Overwritten from CE_ExtendInputs on every UseExtendInputs read.
        /// </summary>
        private bool m_bExtendInputs = false;
        /// <summary>
        /// Stretch factors are sent as truncated integer percentages: 1.25 becomes 125, and 1.257
        /// also becomes 125.
        /// </summary>
        private double m_HStretch = 1.0;
        private double m_VStretch = 1.0;
        private bool m_RefreshEnabled = true;
        /// <summary>
        /// Line worked out from the latest focus change; the LineNo setter updates it too.
        /// </summary>
        private int m_curLineNo;
        /// <summary>
        /// Last CNC execution line seen by the timer; it starts at 0, so the first non-zero line
        /// counts as a change.
        /// </summary>
        private int m_preExecLineNo;
        /// <summary>
        /// Colors as "R, G, B" strings for ShowMarkHeader, which rebuilds both before use.
        /// </summary>
        private string m_ForeColor;
        private string m_cursorColor = "255,255,0";
        #endregion

        #region Method
        /// <summary>
        /// Builds the zone helpers and the undo list before anything else, because the event
        /// handling and properties below use them. The timer is created disabled.
        /// </summary>
        public OCCycleEdit()
            : base("WC_OCBROWSER")
        {
            m_ComponentProperty = new TComponentPropertyZone(this);
            m_LineXml = new TLineXmlZone(this);
            m_CETable = new TTableZone(this);

            m_ActionList = new List<CEActionList>();
            tmr_300ms = new Timer();
            tmr_300ms.Interval = 300;
            tmr_300ms.Tick += new EventHandler(tmr_300ms_Tick);
            tmr_300ms.Enabled = false;

            // Takes the colors at construction time only; ShowMarkHeader recomputes them so that
            // later color changes take effect.
            m_ForeColor = ForeColor.R.ToString() + ", " + ForeColor.G.ToString() + ", " + ForeColor.B.ToString();
            m_cursorColor = m_CaretColor.R.ToString() + ", " + m_CaretColor.G.ToString() + ", " + m_CaretColor.B.ToString();
        }

        void tmr_300ms_Tick(object sender, EventArgs e)
        {
            if (UseExtendInputs)
            {
                if (m_nOpMode != EOpMode.Monitor)
                    return;

                if (Cnc.State.CncStatus != Cnc.ECncStatus.CNCSTATUS_C_START)
                    return;

                // The LineNo setter below also sends this line's XML to XMLDB when the line is in
                // range.
                int CurExecLine = Cnc.State[Cnc.ECncStateInteger.CNCSTATEINT_L_CURLINE_NO];
                if (CurExecLine != m_preExecLineNo)
                {
                    #region Save LineXml
                    XMLDB.putCycleData(LineXml[CurExecLine - 1]);
                    #endregion 

                    #region Refresh excute cycle content.
                    m_preExecLineNo = CurExecLine;
                    LineNo = m_preExecLineNo - 1;
                    #endregion 
                }
            }
        }
        /// <summary>
        /// Replays the cached caret color, refresh flag and stretch percentages to the native
        /// browser once its handle exists, so it starts with them whenever the setters ran.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            Msg_PutColor(OCBRM_PUTCARETCOLOR, m_CaretColor);
            Msg_PutBoolean(OCBRM_PUTREFRESHENABLED, m_RefreshEnabled);
            Msg_PutInt32(OCBRM_PUTHSTRETCH, (int)(m_HStretch * 100));
            Msg_PutInt32(OCBRM_PUTVSTRETCH, (int)(m_VStretch * 100));
        }
        /// <summary>
        /// What Param carries depends on Id: a plain integer, a pointer to a Unicode string, or a
        /// pointer to a block of 32-bit ints that the handler may write back into.
        /// </summary>
        protected override void OnWindowEvent(uint Id, IntPtr Param)
        {
            switch (Id)
            {
                case OCBRNM_MOUSEMOVE:
                    {
                        // Param packs x as value / 10000 and y as (value % 10000) / 10: 1230450
                        // gives x = 123 and y = 45. Clicks and wheel delta are always 0.
                        MouseEventArgs e = new MouseEventArgs(TransferParamToButton(Param.ToInt64()), 0, Param.ToInt32() / 10000, (Param.ToInt32() % 10000) / 10, 0);
                        OnMouseMove(e);
                    }
                    break;

                case OCBRNM_BUTTONUP:
                    {
                        MouseEventArgs e = new MouseEventArgs(TransferParamToButton(Param.ToInt64()), 0, Param.ToInt32() / 10000, (Param.ToInt32() % 10000) / 10, 0);
                        OnMouseUp(e);
                    }
                    break;

                case OCBRNM_BUTTONDOWN:
                    {
                        MouseEventArgs e = new MouseEventArgs(TransferParamToButton(Param.ToInt64()), 0, Param.ToInt32() / 10000, (Param.ToInt32() % 10000) / 10, 0);
                        OnMouseDown(e);
                    }
                    break;
                #region OnPageChanged
                case OCBRNM_PAGECHANGED:
                    {
                        // With extended inputs and at least one line, pushes the current line's
                        // XML to XMLDB and keeps the returned name as m_CycleName before raising
                        // OnPageChanged with Param as the direction.
                        if (UseExtendInputs)
                        {
                            if (Length > 0)
                            {
                                m_CycleName = XMLDB.putCycleData(LineXml[LineNo]);
                            }
                        }

                        if (OnPageChanged != null)
                            OnPageChanged(this, new PageEventArgs(Param.ToInt32()));
                    }
                    break;
                #endregion
                #region OnVScroll
                case OCBRNM_VSCROLLCHANGED:
                    {
                        if (OnVScrollChanged != null)
                            OnVScrollChanged(this, new ScrollEventArgs(Param.ToInt32()));
                    }
                    break;
                #endregion
                #region DoAction
                case OCBRNM_DOACTION:
                    {
                        if (DoAction != null)
                        {
                            // The string is read from native memory only when a handler is
                            // subscribed.
                            string Action = Marshal.PtrToStringUni(Param);
                            DoAction(this, new ActionEventArgs(Action));
                        }
                    }
                    break;
                #endregion
                #region OnErrorMessage
                case OCBRNM_ERRORMESSAGE:
                    {
                        if (OnErrorMessage != null)
                        {
                            // Param points at two 32-bit ints: the first holds the address of the
                            // Unicode error id, the second the handled flag. The flag is written
                            // back after the handlers run, so a handler's change to bHandled
                            // reaches the native side.
                            int IntSize = Marshal.SizeOf(typeof(int));
                            int PtrErrorId = Marshal.ReadInt32(Param);
                            bool bHandled = (Marshal.ReadInt32(Param, IntSize) != 0);
                            string ErrorId = Marshal.PtrToStringUni(new IntPtr(PtrErrorId));
                            ErrorMessageEventArgs e = new ErrorMessageEventArgs(ErrorId, bHandled);
                            OnErrorMessage(this, e);
                            Marshal.WriteInt32(Param, IntSize, e.bHandled ? 1 : 0);
                        }
                    }
                    break;
                #endregion
                #region OnPageNotFound
                case OCBRNM_PAGENOTFOUND:
                    {
                    }
                    break;
                #endregion
                #region OnFoucsRecycle
                case OCBRNM_FOCUSRECYCLE:
                    {
                    }
                    break;
                #endregion
                #region OnFocusChanged
                case OCBRNM_FOCUSCHANGED:
                    {
                        m_FocusField = Marshal.PtrToStringUni(Param);
                        if (m_FocusField != null)
                        {
                            if (Table.isFocused)
                            {
                                try
                                {
                                    // A name with no digits, such as "L_X", makes the parse throw;
                                    // the catch leaves m_curLineNo at its previous value.
                                    m_curLineNo = ((TopLine + Convert.ToInt32(m_FocusField.Substring(1, m_FocusField.IndexOf("_") - 1))));
                                }
                                catch { }
                            }
                            else
                            {
                                m_curLineNo = LineNo;
                            }

                            // Acts only when the line really changes. With extended inputs, the
                            // new line's XML goes to XMLDB (skipped for negative lines), then
                            // LineNo moves; the setter ignores out-of-range lines.
                            if (m_curLineNo != LineNo)
                            {

                                if (UseExtendInputs)
                                {
                                    if (m_curLineNo >= 0)
                                    {
                                        m_CycleName = XMLDB.putCycleData(LineXml[m_curLineNo]);
                                    }
                                }
                                LineNo = m_curLineNo;
                            }
                        }

                        if (OnFocusChanged != null)
                        {
                            // Param is read again for the event, so handlers get the same field
                            // name that was stored in m_FocusField.
                            string ComponentName = Marshal.PtrToStringUni(Param);
                            OnFocusChanged(this, new BrowserEventArgs(ComponentName));
                        }
                    }
                    break;
                #endregion
                #region OnValueChanged
                case OCBRNM_VALUECHANGED:
                    {
                        if (OnValueChanged != null)
                        {
                            string ComponentName = Marshal.PtrToStringUni(Param);
                            OnValueChanged(this, new BrowserEventArgs(ComponentName));
                        }
                    }
                    break;
                #endregion
                #region OnHintChanged
                case OCBRNM_HINTCHANGED:
                    {
                        if (OnHintChanged != null)
                        {
                            // No range check is made, so a Param outside 0 to 2 gives an EHintType
                            // value with no name.
                            EHintType Type = (EHintType)Param.ToInt32();
                            OnHintChanged(this, new HintChangedEventArgs(Type));
                        }
                    }
                    break;
                #endregion
                #region OnExternAction
                case OCBRNM_EXTERNACTION:
                    {
                    }
                    break;
                #endregion
                #region OnPageLoad
                case OCBRNM_PAGELOAD:
                    {
                    }
                    break;
                #endregion
                #region OnEditorClose
                // With extended inputs and at least one line: for a non-table field, the cycle
                // data is fetched from XMLDB by m_CycleName and written into the current line's
                // XML; for a table field, the line's XML is pushed to XMLDB instead.
                case OCBRNM_EDITORCLOSE:
                    {
                        if (UseExtendInputs)
                        {
                            if (Length > 0)
                            {
                                if (!m_CETable.isFocused)
                                {
                                    LineXml[LineNo] = XMLDB.getCycleData(m_CycleName);
                                }
                                else
                                {
                                    XMLDB.putCycleData(LineXml[LineNo]);
                                }
                            }
                        }

                        if (OnEditorClose != null)
                        {
                            // Any non-zero Param counts as accepted.
                            bool Accept = Param.ToInt32() == 0 ? false : true;
                            OnEditorClose(this, new EditorCloseEventArgs(Accept));
                        }
                        #region Action

                        // Completes the record begun at OCBRNM_REQUESTEDIT with the line's XML
                        // after editing. This runs whether or not the edit was accepted, stores
                        // whatever m_Action currently holds, and the add does not go through
                        // CheckActionList.
                        m_Action.newLineXML = LineXml[LineNo];
                        m_ActionList.Add(m_Action);

                        #endregion
                    }
                    break;
                #endregion
                #region OnRequestEdit
                case OCBRNM_REQUESTEDIT:
                    {
                        if (OnRequestEdit != null)
                        {
                            // Param points at three 32-bit ints: the address of the component
                            // name, the address of its type, and the handled flag. Only the flag
                            // is written back after the handlers run.
                            int IntSize = Marshal.SizeOf(typeof(int));
                            int PtrComponentName = Marshal.ReadInt32(Param);
                            int PtrComponentType = Marshal.ReadInt32(Param, IntSize);
                            bool bHandled = (Marshal.ReadInt32(Param, 2 * IntSize) != 0);
                            string ComponentName = Marshal.PtrToStringUni(new IntPtr(PtrComponentName));
                            string ComponentType = Marshal.PtrToStringUni(new IntPtr(PtrComponentType));
                            RequestEditEventArgs e = new RequestEditEventArgs(ComponentName, ComponentType, bHandled);
                            OnRequestEdit(this, e);
                            Marshal.WriteInt32(Param, 2 * IntSize, e.bHandled ? 1 : 0);
                        }
                        #region Action
                        // Begins a Modify undo record that holds the line and its XML before
                        // editing; OCBRNM_EDITORCLOSE fills in the new XML and stores the record.
                        m_Action.LineNo = LineNo;
                        m_Action.preLineXML = LineXml[LineNo];
                        m_Action.UserAction = UserAction.Modify;
                        #endregion
                    }
                    break;
                #endregion
            }
        }
        #endregion

        #region Event
        /// <summary>
        /// Raised only from OnWindowEvent, and each event is checked for null before it is invoked.
        /// </summary>
        public event RequestEditEventHandler OnRequestEdit;
        public event ErrorMessageEventHandler OnErrorMessage;
        public event HintChangedEventHandler OnHintChanged;
        public event BrowserEventHandler OnValueChanged;
        public event BrowserEventHandler OnFocusChanged;
        public event EditorCloseEventHandler OnEditorClose;
        public event ScrollEventHandler OnVScrollChanged;
        public event PageEventHandler OnPageChanged;
        public event DoActionEventHandler DoAction;
        #endregion

        #region EventArgs and Delegates
        /// <summary>
        /// Handlers may change bHandled; its final value is copied back into the native request
        /// block.
        /// </summary>
        public class RequestEditEventArgs : EventArgs
        {
            public RequestEditEventArgs(string ComponentName, string ComponentType, bool bHandled)
            {
                this.ComponentName = ComponentName;
                this.ComponentType = ComponentType;
                this.bHandled = bHandled;
            }

            public string ComponentName;
            public string ComponentType;
            public bool bHandled;
        }
        public delegate void RequestEditEventHandler(object sender, RequestEditEventArgs e);

        /// <summary>
        /// As with RequestEditEventArgs, the final bHandled is written back to the native error
        /// block.
        /// </summary>
        public class ErrorMessageEventArgs : EventArgs
        {
            public ErrorMessageEventArgs(string ErrorMessageID, bool bHandled)
            {
                this.ErrorMessageID = ErrorMessageID;
                this.bHandled = bHandled;
            }

            public string ErrorMessageID;
            public bool bHandled;
        }
        public delegate void ErrorMessageEventHandler(object sender, ErrorMessageEventArgs e);

        /// <summary>
        /// Carries the notification Param cast to EHintType.
        /// </summary>
        public class HintChangedEventArgs : EventArgs
        {
            public HintChangedEventArgs(EHintType HintType)
            {
                this.HintType = HintType;
            }

            public EHintType HintType;
        }
        public delegate void HintChangedEventHandler(object sender, HintChangedEventArgs e);

        public class BrowserEventArgs : EventArgs
        {
            public BrowserEventArgs(string ComponentName)
            {
                this.ComponentName = ComponentName;
            }

            public string ComponentName;
        }
        public delegate void BrowserEventHandler(object sender, BrowserEventArgs e);

        /// <summary>
        /// bAccept is true when the close notification's Param was non-zero.
        /// </summary>
        public class EditorCloseEventArgs : EventArgs
        {
            public EditorCloseEventArgs(bool bAccept)
            {
                this.bAccept = bAccept;
            }

            public bool bAccept;
        }
        public delegate void EditorCloseEventHandler(object sender, EditorCloseEventArgs e);

        /// <summary>
        /// nScroll is the OCBRNM_VSCROLLCHANGED Param, passed on unchanged.
        /// </summary>
        public class ScrollEventArgs : EventArgs
        {
            public ScrollEventArgs(int Scroll)
            {
                this.nScroll = Scroll;
            }

            public int nScroll;
        }
        public delegate void ScrollEventHandler(object sender, ScrollEventArgs e);

        /// <summary>
        /// nDirection is the OCBRNM_PAGECHANGED Param, passed on unchanged.
        /// </summary>
        public class PageEventArgs : EventArgs
        {
            public PageEventArgs(int Direction)
            {
                this.nDirection = Direction;
            }

            public int nDirection;
        }
        public delegate void PageEventHandler(object sender, PageEventArgs e);

        /// <summary>
        /// Receives the action string read from an OCBRNM_DOACTION notification.
        /// </summary>
        public delegate void DoActionEventHandler(object sender, ActionEventArgs e);

        #endregion

        #region Property
        #region Behavior
        /// <summary>
        /// Stored only locally; it reaches the native side at the next LoadPage.
        /// </summary>
        [Category("Behavior")]
        [Description("The cycle schema filename filter.")]
        [DefaultValue(null)]
        public string CycleSchema
        {
            get { return m_CycleSchema; }
            set { m_CycleSchema = value; }
        }
        /// <summary>
        /// The getter reads CE_OpMode; any other value, including null when there is no handle,
        /// leaves the cached mode as it was. The setter writes the code and starts the timer only
        /// for Monitor.
        /// </summary>
        [Category("Behavior")]
        [Description("The browser operation mode.")]
        [DefaultValue(EOpMode.Edit)]
        public EOpMode OpMode
        {
            get
            {
                string PropertyName = "CE_OpMode";
                switch (ComponentProperty[PropertyName])
                {
                    case "0":
                        m_nOpMode = EOpMode.Edit;
                        break;
                    case "1":
                        m_nOpMode = EOpMode.Monitor;
                        break;
                    case "2":
                        m_nOpMode = EOpMode.Browser;
                        break;
                }
                return m_nOpMode;
            }
            set
            {
                m_nOpMode = value;
                string PropertyName = "CE_OpMode";
                switch (m_nOpMode)
                {
                    case EOpMode.Edit:
                        ComponentProperty[PropertyName] = "0";
                        tmr_300ms.Enabled = false;
                        break;
                    case EOpMode.Monitor:
                        ComponentProperty[PropertyName] = "1";
                        tmr_300ms.Enabled = true;
                        break;
                    case EOpMode.Browser:
                        ComponentProperty[PropertyName] = "2";
                        tmr_300ms.Enabled = false;
                        break;
                }
            }
        }
        #endregion

        #region Appearance
        /// <summary>
        /// Sent only when the value changes, as a percentage truncated to an integer.
        /// </summary>
        [Description("The browser Horizontal stretch.")]
        [Category("Appearance")]
        [DefaultValue(1.0)]
        public double HStretch
        {
            get { return m_HStretch; }
            set
            {
                if (m_HStretch != value)
                {
                    m_HStretch = value;
                    Msg_PutInt32(OCBRM_PUTHSTRETCH, (int)(m_HStretch * 100));
                }
            }
        }
        /// <summary>
        /// Vertical counterpart of HStretch, sent with OCBRM_PUTVSTRETCH.
        /// </summary>
        [Description("The browser Horizontal stretch.")]
        [Category("Appearance")]
        [DefaultValue(1.0)]
        public double VStretch
        {
            get { return m_VStretch; }
            set
            {
                if (m_VStretch != value)
                {
                    m_VStretch = value;
                    Msg_PutInt32(OCBRM_PUTVSTRETCH, (int)(m_VStretch * 100));
                }
            }
        }
        /// <summary>
        /// Sent only when the color changes. ShowMarkHeader also uses it as the line-header back
        /// color.
        /// </summary>
        [Category("Appearance")]
        [Description("Specifies the caret color.")]
        [DefaultValue(typeof(Color), "Yellow")]
        public virtual Color CaretColor
        {
            get
            {
                return m_CaretColor;
            }
            set
            {

                if (!m_CaretColor.Equals(value))
                {
                    m_CaretColor = value;
                    Msg_PutColor(OCBRM_PUTCARETCOLOR, m_CaretColor);
                }


            }
        }
        #endregion
        #region Data
        [Browsable(false)]
        public string Header
        {
            get { return ComponentProperty["CE_Header"]; }
            set { ComponentProperty["CE_Header"] = value; }
        }
        /// <summary>
        /// Fetched from the native side on each read; the second argument differs per hint kind.
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        public string HintTextBlock
        {
            get { return Msg_GetString(OCBRM_GETHINTTEXTBLOCK, 4096); }
        }
        [Browsable(false)]
        [ReadOnly(true)]
        public string HintPicture
        {
            get { return Msg_GetString(OCBRM_GETHINTPICTURE, 256); }
        }
        [Browsable(false)]
        [ReadOnly(true)]
        public string HintLine
        {
            get { return Msg_GetString(OCBRM_GETHINTLINE, 256); }
        }
        /// <summary>
        /// Last name given to NewCycleFile, LoadCycleFile or SaveCycleFile, set whatever the native
        /// action did; LoadPage does not change it.
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        public string Filename
        {
            get { return m_CycleFilename; }
        }
        /// <summary>
        /// Convert.ToInt32 turns a null string into 0, so with no handle this returns 0; -1 comes
        /// only from a value that is not a number. The setter ignores anything outside 0 to
        /// Length-1, so with Length 0 every set is dropped.
        /// </summary>
        [Browsable(false)]
        [ReadOnly(false)]
        public int LineNo
        {
            get
            {
                try { return Convert.ToInt32(ComponentProperty["CE_LineNo"]); }
                catch { return -1; }
            }
            set
            {
                if (value >= Length || value < 0)
                    return;
                m_curLineNo = value;
                ComponentProperty["CE_LineNo"] = value.ToString();
                if (UseExtendInputs)
                {
                    XMLDB.putCycleData(LineXml[m_curLineNo]);
                }
            }
        }
        /// <summary>
        /// A null value gives 0; text that is not a number throws.
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        public int PageLineCount
        {
            get { return Convert.ToInt32(ComponentProperty["CE_PageLineCount"]); }
        }
        /// <summary>
        /// Used as the row offset for table fields in focus changes and in ShowMarkHeader.
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        public int TopLine
        {
            get { return Convert.ToInt32(ComponentProperty["CE_TopLine"]); }
            set { ComponentProperty["CE_TopLine"] = value.ToString(); }
        }
        /// <summary>
        /// Null or empty gives 0, but text that is not a number still throws.
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        public int Length
        {
            get
            {
                string Length = ComponentProperty["CE_Length"];
                if (string.IsNullOrEmpty(Length))
                    return 0;
                return Convert.ToInt32(Length);
            }
        }
        /// <summary>
        /// Any non-zero CE_Modify value counts as modified.
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        public bool Modify
        {
            get
            {
                int Modify = Convert.ToInt32(ComponentProperty["CE_Modify"]);
                return Modify != 0;
            }
        }
        [Browsable(false)]
        [ReadOnly(true)]
        public TComponentPropertyZone ComponentProperty
        {
            get { return m_ComponentProperty; }
        }
        [Browsable(false)]
        [ReadOnly(true)]
        public TLineXmlZone LineXml
        {
            get { return m_LineXml; }
        }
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
                    Msg_PutBoolean(OCBRM_PUTREFRESHENABLED, m_RefreshEnabled);
                }
            }
        }
        [Browsable(false)]
        [ReadOnly(true)]
        public TTableZone Table
        {
            get { return m_CETable; }
        }
        /// <summary>
        /// Each read queries CE_ExtendInputs, and only "1" counts as true. The setter changes the
        /// field alone, so the next read replaces whatever was set.
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        public bool UseExtendInputs
        {
            get
            {
                string PropertyName = "CE_ExtendInputs";
                m_bExtendInputs = ComponentProperty[PropertyName] == "1" ? true : false;
                return m_bExtendInputs;
            }
            set { m_bExtendInputs = value; }
        }
        #endregion
        #endregion
        #region Mode

        /// <summary>
        /// Does nothing without a handle. m_CycleName becomes the file name without its extension,
        /// so "Drill.xml" gives "Drill". The string lives in global memory only for the duration of
        /// the SendMessage call, which waits for the native side.
        /// </summary>
        public void LoadPage(string Filename, bool bShow)
        {
            if (Handle.Equals(IntPtr.Zero))
                return;

            m_CycleName = Path.GetFileNameWithoutExtension(Filename);
            IntPtr Param = JMarshal.StringToHGlobal(Filename);
            WinApi.SendMessage(Handle, OCBRM_LOADPAGE, new IntPtr(bShow ? 1 : 0), Param);
            JMarshal.FreeHGlobal(Param);


            if (m_CycleSchema != null)
                OcUser.OCBrowser_PutProperty(Handle, "CE_CycleSchema", m_CycleSchema);

        }
        /// <summary>
        /// Same marshalling as LoadPage, with a zero wParam and no schema update.
        /// </summary>
        public void LoadXML(string PageXml)
        {
            if (Handle.Equals(IntPtr.Zero))
                return;
            IntPtr Param = JMarshal.StringToHGlobal(PageXml);
            WinApi.SendMessage(Handle, OCBRM_LOADXML, IntPtr.Zero, Param);
            JMarshal.FreeHGlobal(Param);
        }
        public void ForwardFocus()
        {
            Msg_ExecuteAction(OCBRM_FORWARDFOCUS);
        }
        public void SetFocusTo(string ComponentName)
        {
            Msg_ExecuteAction(OCBRM_SETFOCUSTO, ComponentName);
        }
        /// <summary>
        /// An empty name becomes "Untitled"; a null name throws on the Length check.
        /// </summary>
        public void NewCycleFile(string Filename)
        {
            if ((Filename.Length == 0)) Filename = "Untitled";

            Msg_ExecuteAction(OCBRM_EXECUTEACTION, "NewCycleFile " + Filename);
            m_CycleFilename = Filename;
        }
        /// <summary>
        /// Clears the undo records first, so that Undo cannot replay records made against the
        /// previous file's lines.
        /// </summary>
        public void LoadCycleFile(string Filename)
        {
            ClearHistory();
            Msg_ExecuteAction(OCBRM_EXECUTEACTION, "LoadCycleFile " + Filename);
            m_CycleFilename = Filename;
        }
        public void SaveCycleFile(string Filename)
        {
            Msg_ExecuteAction(OCBRM_EXECUTEACTION, "SaveCycleFile " + Filename);
            m_CycleFilename = Filename;
        }
        public void InsertCycle(int LineNo, string CycleName)
        {
            #region Action
            m_Action.UserAction = UserAction.InsertLine;
            m_Action.LineNo = LineNo;
            m_Action.preLineXML = "";
            #endregion

            m_CycleName = CycleName;
            Msg_ExecuteAction(OCBRM_EXECUTEACTION, "InsertCycle " + LineNo.ToString() + "," + CycleName);

            if (UseExtendInputs)
            {
                XMLDB.newCycleData(CycleName);
            }
            #region Action
            m_Action.newLineXML = LineXml[LineNo + 1];
            if (!m_isRecoverAction)
            {
                m_ActionList.Add(m_Action);
                CheckActionList();
            }
            #endregion
        }
        /// <summary>
        /// Saves the line's XML before deletion. Afterwards, with extended inputs, the XML of
        /// whatever line is now current (this.LineNo, not the parameter) goes to XMLDB.
        /// </summary>
        public void DeleteCycle(int LineNo)
        {
            #region Action
            m_Action.UserAction = UserAction.DeleteLine;
            m_Action.LineNo = LineNo;
            m_Action.preLineXML = LineXml[LineNo];
            m_Action.newLineXML = "";
            #endregion

            Msg_ExecuteAction(OCBRM_EXECUTEACTION, "DeleteCycle " + LineNo.ToString());

            if (UseExtendInputs)
            {
                XMLDB.putCycleData(LineXml[this.LineNo]);
            }

            #region Action
            if (!m_isRecoverAction)
            {
                m_ActionList.Add(m_Action);
                CheckActionList();
            }
            #endregion
        }
        /// <summary>
        /// Reverses only the newest record. A deleted line is restored by inserting the current
        /// cycle name after the line before it and then overwriting the line with its saved
        /// content; an insert is undone by deleting the line after the one it was given. The
        /// record is removed in every case.
        /// </summary>
        public void Undo()
        {
            if (m_ActionList.Count > 0)
            {
                CEActionList LastAction = m_ActionList[m_ActionList.Count - 1];
                switch (LastAction.UserAction)
                {
                    case UserAction.DeleteLine:
                        // The flag stops the inverse InsertCycle or DeleteCycle from adding its
                        // own record. DeleteCycle(5) is undone by InsertCycle(4, m_CycleName),
                        // which puts the new line at 5 before its XML is restored.
                        m_isRecoverAction = true;
                        InsertCycle(LastAction.LineNo - 1, m_CycleName);
                        LineXml[LastAction.LineNo] = LastAction.preLineXML;
                        break;
                    case UserAction.InsertLine:
                        m_isRecoverAction = true;
                        DeleteCycle(LastAction.LineNo + 1);
                        break;
                    case UserAction.Modify:
                        // Restores the XML from before the edit both in the line and in XMLDB; no
                        // inverse record is produced, so the flag is not needed here.
                        LineXml[LastAction.LineNo] = LastAction.preLineXML;
                        XMLDB.putCycleData(LastAction.preLineXML);
                        break;
                }
                // Reset for every kind, so later user inserts and deletes are recorded again.
                m_isRecoverAction = false;
                m_ActionList.RemoveAt(m_ActionList.Count - 1);
            }
        }
        /// <summary>
        /// The header of the current line is the component "L&lt;row&gt;_LineHeader", with row =
        /// LineNo - TopLine: LineNo 12 with TopLine 10 sets "L2_LineHeader.BackColor". Yellow
        /// becomes the string "255, 255, 0".
        /// </summary>
        public void ShowMarkHeader()
        {
            m_ForeColor = ForeColor.R.ToString() + ", " + ForeColor.G.ToString() + ", " + ForeColor.B.ToString();
            m_cursorColor = m_CaretColor.R.ToString() + ", " + m_CaretColor.G.ToString() + ", " + m_CaretColor.B.ToString();
            ComponentProperty["L" + (LineNo - TopLine) + "_LineHeader.BackColor"] = m_cursorColor;
            ComponentProperty["L" + (LineNo - TopLine) + "_LineHeader.ForeColor"] = m_ForeColor;
        }
        /// <summary>
        /// Out-of-range lines are ignored; a valid line n writes "CE_LineBackColor" plus n.
        /// </summary>
        public void SetLineBackColor(int nLineNo, string ColorRGB)
        {
            if (nLineNo >= Length || nLineNo < 0)
            {
                return;
            }
            ComponentProperty["CE_LineBackColor" + nLineNo.ToString()] = ColorRGB;
        }


        #endregion
        #region User Action
        /// <summary>
        /// A struct, so adding m_Action to the list stores a copy, and later changes to m_Action
        /// leave stored records as they were.
        /// </summary>
        public struct CEActionList
        {
            public UserAction UserAction;
            public int LineNo;
            public string preLineXML;
            public string newLineXML;
        }
        public enum UserAction
        {
            DeleteLine, InsertLine, Modify
        }
        /// <summary>
        /// Undo records, oldest first; Undo takes from the end.
        /// </summary>
        List<CEActionList> m_ActionList;
        /// <summary>
        /// The record being built between a request-edit and editor-close notification, or inside
        /// InsertCycle and DeleteCycle.
        /// </summary>
        CEActionList m_Action;
        /// <summary>
        /// True only while Undo runs an inverse insert or delete.
        /// </summary>
        private bool m_isRecoverAction = false;

        /// <summary>
        /// Removes at most one record per call, which is enough when it runs after every single
        /// add.
        /// </summary>
        private void CheckActionList()
        {
            if (m_ActionList.Count > MAX_NumOfListAction)
            {
                m_ActionList.RemoveAt(0);
            }
        }
        private void ClearHistory()
        {
            if (m_ActionList.Count > 0)
            {
                m_ActionList.Clear();
            }
        }
        #endregion
    }
}
