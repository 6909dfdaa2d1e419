/*
 * Wraps a native browser window class as a managed control: it caches settings in fields and sends
 * them to the window as numbered OCBRM messages, reads page, hint and selection text back through
 * string queries, and turns native notifications arriving in OnWindowEvent into typed .NET events.
 * Every cached setting is sent again in OnHandleCreated, so values set before the window exists
 * still reach it. Component properties and values are read and written by name through two small
 * indexer objects that hold a reference to this control and call the native OcUser functions on
 * its handle. Page loading and action methods copy their strings to unmanaged memory only for the
 * length of one SendMessage call.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace Calleno.OpenCNC.Forms
{
    /// <summary>
    /// OnHintChanged is the event a designer hooks by default; the hint events report only the
    /// hint's kind, and the text is then read from HintLine, HintPicture or HintTextBlock.
    /// </summary>
    [DefaultEvent("OnHintChanged")]
    public class OCBrowser :Control
    {// Constructors ///////////////////////////////////////////////////////////
        /// <summary>
        /// The base class is given the native window class name; the font and the two indexer
        /// objects are set up here, before any handle exists.
        /// </summary>
        public OCBrowser()
            : base("WC_OCBROWSER")
        {
            // When configuration parameter 3227 is above 1, the font is enlarged by the smaller of
            // 2560/1920 (about 1.333) and 1.28, so the result is 1.28 and the 9 point font becomes
            // 11.52 points; otherwise it stays at 9 points.
            float Scale = 1.0f;
            if (Calleno.OpenCNC.Cnc.Param[3227] > 1)
                Scale = Math.Min(2560.0f / 1920.0f, 1.28f);
            Font = new Font("Arial", 9.0f*Scale,FontStyle.Regular);
            m_ComponentProperty = new TComponentPropertyZone(this);
            m_ComponentValue = new TComponentValueZone(this);
        }
        // User Message Macros ////////////////////////////////////////////////////
        private const int OCBRM_LOADPAGE = 1324;
        private const int OCBRM_GETOPMODE = 1325;
        private const int OCBRM_PUTOPMODE = 1326;
        private const int OCBRM_GETHINTTEXTBLOCK = 1327;
        private const int OCBRM_GETHINTPICTURE = 1328;
        private const int OCBRM_GETHINTLINE = 1329;
        private const int OCBRM_GETPAGEURL = 1332;
        private const int OCBRM_SETFOCUSTO = 1333;
        private const int OCBRM_SETFOCUSTOFIRST = 1334;
        private const int OCBRM_SETFOCUSTOLAST = 1335;
        private const int OCBRM_FORWARDFOCUS = 1336;
        private const int OCBRM_CLEARLOCAL = 1337;
        private const int OCBRM_GETPAGENAME = 1338;
        private const int OCBRM_PUTSELXML = 1339;
        private const int OCBRM_GETSELXML = 1340;
        private const int OCBRM_PUTNAMESPACE = 1341;
        private const int OCBRM_GETNAMESPACE = 1342;
        private const int OCBRM_EXECUTEACTION = 1343;
        private const int OCBRM_GETCARETCOLOR = 1344;
        private const int OCBRM_PUTCARETCOLOR = 1345;
        private const int OCBRM_DELETESELECTION = 1347;
        private const int OCBRM_SAVEPAGE = 1348;
        private const int OCBRM_GETREGISTERED = 1349;
        private const int OCBRM_LOADXML = 1350;
        private const int OCBRM_GETHSTRETCH = 1351;
        private const int OCBRM_PUTHSTRETCH = 1352;
        private const int OCBRM_GETVSTRETCH = 1353;
        private const int OCBRM_PUTVSTRETCH = 1354;
        private const int OCBRM_PUTREQUESTEDITMODE = 1355;
        private const int OCBRM_GETREQUESTEDITMODE = 1356;
        private const int OCBRM_LOADXMLPAGE = 1357;
        private const int OCBRM_PUTREFRESHENABLED = 1358;
        private const int OCBRM_PUTCOUNTREFRESH = 1359;
        private const int OCBRM_PUTCOUNTSTORAGE = 1360;
        private const int OCBRM_GETFOCUSNAME = 1361;
        public enum EOpMode
        {
            Browser,
            Edit,
        };
        public enum EHintType
        {
            HintLine,
            HintPicture,
            HintBlockText,
        };
        // Private Data Member ////////////////////////////////////////////////////
        private TComponentPropertyZone m_ComponentProperty;
        /// <summary>
        /// Cached settings below are kept on the managed side so OnHandleCreated can send them
        /// again to a new window; m_Namespace starts null and is sent as null until assigned.
        /// </summary>
        private TComponentValueZone m_ComponentValue;
        private string m_Namespace;
        private EOpMode m_nOpMode;
        private Color m_CaretColor = Color.Yellow;
        /// <summary>
        /// Stretch factors are stored as doubles but always sent as whole percentages, so 1.0 goes
        /// out as 100.
        /// </summary>
        private double m_HStretch = 1.0;
        private double m_VStretch = 1.0;
        private int m_nRequestEditMode;
        private bool m_RefreshEnabled = true;
        // Message Event  /////////////////////////////////////////////////////////
        private const uint OCBRNM_REQUESTEDIT = unchecked((uint)(-2100));
        /// <summary>
        /// Notification codes arrive as the Id in OnWindowEvent and are negative numbers
        /// reinterpreted as unsigned, so -2100 is 4294965196; each case label must use the same
        /// unchecked form to match.
        /// </summary>
        private const uint OCBRNM_EDITORCLOSE = unchecked((uint)(-2101));
        private const uint OCBRNM_EXTERNACTION = unchecked((uint)(-2102));
        private const uint OCBRNM_PAGELOAD = unchecked((uint)(-2103));
        private const uint OCBRNM_HINTCHANGED = unchecked((uint)(-2104));
        private const uint OCBRNM_VALUECHANGED = unchecked((uint)(-2105));
        private const uint OCBRNM_FOCUSCHANGED = unchecked((uint)(-2106));
        private const uint OCBRNM_FOCUSRECYCLE = unchecked((uint)(-2107));
        private const uint OCBRNM_PAGENOTFOUND = unchecked((uint)(-2108));
        private const uint OCBRNM_ERRORMESSAGE = unchecked((uint)(-2109));
        private const uint OCBRNM_DOACTION = unchecked((uint)(-2110));
        private const uint OCBRNM_VSCROLLCHANGED = unchecked((uint)(-2111));
        private const uint OCBRNM_HSCROLLCHANGED = unchecked((uint)(-2112));
        private const uint OCBRNM_PAGECHANGED = unchecked((uint)(-2113));
        private const uint OCBRNM_BUTTONDOWN = unchecked((uint)(-2114));
        private const uint OCBRNM_BUTTONUP = unchecked((uint)(-2115));
        private const uint OCBRNM_MOUSEMOVE = unchecked((uint)(-2116));
        private const uint OCBRNM_PAGESecurityErr_MakerID = unchecked((uint)(-2117));
        private const uint OCBRNM_PAGESecurityErr_SerialNo = unchecked((uint)(-2118));
        private const uint OCBRNM_PAGESecurityErr_MachineType = unchecked((uint)(-2119));
        private const uint OCBRNM_PAGESecurityErr_ModelInfo = unchecked((uint)(-2120));
        // Event Args /////////////////////////////////////////////////////////////
        public class RequestEditEventArgs :EventArgs
        {
            public string ComponentName;
            public string ComponentType;
            public bool bHandled;
            /// <summary>
            /// bHandled is a public field a handler may change; OnWindowEvent writes it back into
            /// the native block after the handlers return.
            /// </summary>
            public RequestEditEventArgs(string ComponentName,string ComponentType, bool bHandled)
            {
                this.ComponentName = ComponentName;
                this.ComponentType = ComponentType;
                this.bHandled = bHandled;
            }
        }
        public class ErrorMessageEventArgs : EventArgs
        {
            public string ErrorMessageID;
            public bool bHandled;
            /// <summary>
            /// As with RequestEditEventArgs, the handler's bHandled value is copied back to the
            /// native side after the event.
            /// </summary>
            public ErrorMessageEventArgs(string ErrorMessageID, bool bHandled)
            {
                this.ErrorMessageID = ErrorMessageID;
                this.bHandled = bHandled;
            }
        }
        public class PageLoadEventArgs : EventArgs
        {
            public bool bFirstLoad;
            /// <summary>
            /// bFirstLoad is true when the notification's parameter is nonzero.
            /// </summary>
            public PageLoadEventArgs(bool bFirstLoad)
            {
                this.bFirstLoad = bFirstLoad;
            }
        }
        public class HintChangedEventArgs : EventArgs
        {
            public EHintType HintType;
            /// <summary>
            /// HintType comes from a plain cast of the notification parameter, so a value outside
            /// the three named members passes through unchanged.
            /// </summary>
            public HintChangedEventArgs(EHintType HintType)
            {
                this.HintType = HintType;
            }
        }
        public class BrowserEventArgs : EventArgs
        {
            public string ComponentName;
            public BrowserEventArgs(string ComponentName)
            {
                this.ComponentName = ComponentName;
            }
        }
        public enum ERecycleDirection
        {
            Forward,
            Backward,
        };
        public class FocusRecycleEventArgs : EventArgs
        {
            public ERecycleDirection RecycleDirection;
            /// <summary>
            /// 0 maps to Forward and 1 to Backward; no other check is made on the incoming value.
            /// </summary>
            public FocusRecycleEventArgs(ERecycleDirection RecycleDirection)
            {
                this.RecycleDirection = RecycleDirection;
            }
        }
        public class PageNotFoundEventArgs : EventArgs
        {
            public string PageName;
            public PageNotFoundEventArgs(string PageName)
            {
                this.PageName = PageName;
            }
        }
        public class PageSecurityErr_MakerIDEventArgs : EventArgs
        {
            public string PageName;
            public PageSecurityErr_MakerIDEventArgs(string PageName)
            {
                this.PageName = PageName;
            }
        }
        public class PageSecurityErr_SerialNoEventArgs : EventArgs
        {
            public string PageName;
            public PageSecurityErr_SerialNoEventArgs(string PageName)
            {
                this.PageName = PageName;
            }
        }
        public class PageSecurityErr_MachineTypeEventArgs : EventArgs
        {
            public string PageName;
            public PageSecurityErr_MachineTypeEventArgs(string PageName)
            {
                this.PageName = PageName;
            }
        }
        public class PageSecurityErr_ModelInfoEventArgs : EventArgs
        {
            public string PageName;
            public PageSecurityErr_ModelInfoEventArgs(string PageName)
            {
                this.PageName = PageName;
            }
        }
        public class EditorCloseEventArgs : EventArgs
        {
            public bool bAccept;
            /// <summary>
            /// bAccept is true when the notification parameter is nonzero.
            /// </summary>
            public EditorCloseEventArgs(bool bAccept)
            {
                this.bAccept = bAccept;
            }
        }
        // Event Handlers /////////////////////////////////////////////////////////
        public delegate void RequestEditEventHandler(object sender, RequestEditEventArgs e);
        public delegate void ErrorMessageEventHandler(object sender, ErrorMessageEventArgs e);
        public delegate void ExternalActionEventHandler(object sender, ActionEventArgs e);
        public delegate void PageLoadEventHandler(object sender, PageLoadEventArgs e);
        public delegate void HintChangedEventHandler(object sender, HintChangedEventArgs e);
        public delegate void BrowserEventHandler(object sender, BrowserEventArgs e);
        public delegate void FocusRecycleEventHandler(object sender, FocusRecycleEventArgs e);
        public delegate void PageNotFoundEventHandler(object sender, PageNotFoundEventArgs e);
        public delegate void EditorCloseEventHandler(object sender, EditorCloseEventArgs e);
        public delegate void DoActionEventHandler(object sender, ActionEventArgs e);
        public delegate void PageSecurityErr_MakerIDEventHandler(object sender, PageSecurityErr_MakerIDEventArgs e);
        public delegate void PageSecurityErr_SerialNoEventHandler(object sender, PageSecurityErr_SerialNoEventArgs e);
        public delegate void PageSecurityErr_MachineTypeEventHandler(object sender, PageSecurityErr_MachineTypeEventArgs e);
        public delegate void PageSecurityErr_ModelInfoEventHandler(object sender, PageSecurityErr_ModelInfoEventArgs e);
        // Event Definitions //////////////////////////////////////////////////////
        public event RequestEditEventHandler OnRequestEdit;
        public event ErrorMessageEventHandler OnErrorMessage;
        public event ExternalActionEventHandler OnExternalAction;
        public event PageLoadEventHandler OnPageLoad;
        public event HintChangedEventHandler OnHintChanged;
        public event BrowserEventHandler OnValueChanged;
        public event BrowserEventHandler OnFocusChanged;
        public event FocusRecycleEventHandler OnFocusRecycle;
        public event PageNotFoundEventHandler OnPageNotFound;
        public event EditorCloseEventHandler OnEditorClose;
        public event DoActionEventHandler DoAction;
        public event PageSecurityErr_MakerIDEventHandler OnPageSecurityErr_MakerID;
        public event PageSecurityErr_SerialNoEventHandler OnPageSecurityErr_SerialNo;
        public event PageSecurityErr_MachineTypeEventHandler OnPageSecurityErr_MachineType;
        public event PageSecurityErr_ModelInfoEventHandler OnPageSecurityErr_ModelInfo;
        // System Message Handler /////////////////////////////////////////////////
        protected override void OnHandleCreated(EventArgs e)
        {
            // The base handler runs first so the handle exists; then namespace, caret color,
            // operation mode, request edit mode, refresh flag and both stretch percentages are
            // sent from the cached fields. SelXML, CountRefresh and CountStorage have no cached
            // field and so are not sent again here.
            base.OnHandleCreated(e);
            Msg_PutString(OCBRM_PUTNAMESPACE, m_Namespace);
            Msg_PutColor(OCBRM_PUTCARETCOLOR, m_CaretColor);
            Msg_PutInt32(OCBRM_PUTOPMODE, (int)m_nOpMode);
            Msg_PutInt32(OCBRM_PUTREQUESTEDITMODE, m_nRequestEditMode);
            Msg_PutBoolean(OCBRM_PUTREFRESHENABLED, m_RefreshEnabled);
            // The cast truncates toward zero, so a stretch of 1.257 becomes 125.7 and then 125.
            Msg_PutInt32(OCBRM_PUTHSTRETCH, (int)(m_HStretch * 100.0));
            Msg_PutInt32(OCBRM_PUTVSTRETCH, (int)(m_VStretch * 100.0));
        }
        /// <summary>
        /// Native notifications are handled by Id; an Id not listed falls through the switch with
        /// no effect. Most cases do nothing when no handler is attached, so native memory is
        /// neither read nor written back in that case.
        /// </summary>
        protected override void OnWindowEvent(UInt32 Id, IntPtr Param)
        {
            switch (Id)
            {
                case OCBRNM_REQUESTEDIT:
                    if (OnRequestEdit != null)
                    {
                        // Param points to three consecutive 32-bit slots: a pointer to the
                        // component name, a pointer to the component type, and a handled flag, at
                        // byte offsets 0, 4 and 8.
                        int nIntSize = Marshal.SizeOf(typeof(Int32));
                        int pComponentName = Marshal.ReadInt32(Param);
                        int pComponentType = Marshal.ReadInt32(Param, nIntSize);
                        bool bHandled = (Marshal.ReadInt32(Param, nIntSize * 2) != 0);
                        // Both names are read as null-terminated UTF-16 strings at the addresses
                        // taken from the block.
                        string ComponentName = Marshal.PtrToStringUni(new IntPtr(pComponentName));
                        string ComponentType = Marshal.PtrToStringUni(new IntPtr(pComponentType));
                        RequestEditEventArgs e = new RequestEditEventArgs(ComponentName, ComponentType, bHandled);
                        OnRequestEdit(this, e);
                        // The handler's decision goes back into the third slot as 1 or 0 so the
                        // native side can read it after this call returns.
                        Marshal.WriteInt32(Param, nIntSize * 2, e.bHandled ? 1 : 0);
                    }
                    break;
                case OCBRNM_ERRORMESSAGE:
                    if (OnErrorMessage != null)
                    {
                        int nIntSize = Marshal.SizeOf(typeof(Int32));
                        // Param points to two 32-bit slots: a pointer to the UTF-16 message ID and
                        // the handled flag at offset 4, which is written back after the handlers
                        // run.
                        int pErrorMessageID = Marshal.ReadInt32(Param);
                        bool bHandled = (Marshal.ReadInt32(Param, nIntSize) != 0);
                        string ErrorMessageID = Marshal.PtrToStringUni(new IntPtr(pErrorMessageID));
                        ErrorMessageEventArgs e = new ErrorMessageEventArgs(ErrorMessageID, bHandled);
                        OnErrorMessage(this, e);
                        Marshal.WriteInt32(Param, nIntSize, e.bHandled ? 1 : 0);
                    }
                    break;
                case OCBRNM_EXTERNACTION:
                    if (OnExternalAction != null)
                    {
                        // For this and the other string notifications, Param itself is the address
                        // of a null-terminated UTF-16 string rather than a block.
                        string ExternAction = Marshal.PtrToStringUni(Param);
                        OnExternalAction(this, new ActionEventArgs(ExternAction));
                    }
                    break;
                case OCBRNM_PAGELOAD:
                    if (OnPageLoad != null)
                    {
                        // Here and in the other flag and enum cases, the value is carried in Param
                        // itself, not behind a pointer.
                        bool bFirstLoad = (Param.ToInt32() != 0);
                        OnPageLoad(this, new PageLoadEventArgs(bFirstLoad));
                    }
                    break;
                case OCBRNM_HINTCHANGED:
                    if (OnHintChanged != null)
                    {
                        EHintType HintType = (EHintType)Param.ToInt32();
                        OnHintChanged(this, new HintChangedEventArgs(HintType));
                    }
                    break;
                case OCBRNM_VALUECHANGED:
                    if (OnValueChanged != null)
                    {
                        string ComponentName = Marshal.PtrToStringUni(Param);
                        OnValueChanged(this, new BrowserEventArgs(ComponentName));
                    }
                    break;
                case OCBRNM_FOCUSCHANGED:
                    if (OnFocusChanged != null)
                    {
                        string ComponentName = Marshal.PtrToStringUni(Param);
                        OnFocusChanged(this, new BrowserEventArgs(ComponentName));
                    }
                    break;
                case OCBRNM_FOCUSRECYCLE:
                    if (OnFocusRecycle != null)
                    {
                        ERecycleDirection RecycleDirection = (ERecycleDirection)Param.ToInt32();
                        OnFocusRecycle(this, new FocusRecycleEventArgs(RecycleDirection));
                    }
                    break;
                case OCBRNM_PAGENOTFOUND:
                    if (OnPageNotFound != null)
                    {
                        string PageName = Marshal.PtrToStringUni(Param);
                        OnPageNotFound(this, new PageNotFoundEventArgs(PageName));
                    }
                    break;
                case OCBRNM_EDITORCLOSE:
                    if (OnEditorClose != null)
                    {
                        bool bAccept = (Param.ToInt32() != 0);
                        OnEditorClose(this, new EditorCloseEventArgs(bAccept));
                    }
                    break;
                case OCBRNM_DOACTION:
                    if (DoAction != null)
                    {
                        string Action = Marshal.PtrToStringUni(Param);
                        DoAction(this, new ActionEventArgs(Action));
                    }
                    break;
                case OCBRNM_BUTTONDOWN:
                    // Mouse notifications are always raised through the base mouse methods, with
                    // no null check. Coordinates are packed in decimal: x is Param divided by
                    // 10000 and y is the remainder divided by 10, so 1234567 gives x 123 and y
                    // 456; the last digit does not enter the coordinates, and the button is worked
                    // out separately from the full value. Click count and wheel delta are always
                    // 0.
                    OnMouseDown(new MouseEventArgs(TransferParamToButton(Param.ToInt64()),
                                                   0,
                                                   Param.ToInt32() / 10000,
                                                   Param.ToInt32() % 10000 / 10,
                                                   0
                                 ));
                    break;
                case OCBRNM_BUTTONUP:
                    OnMouseUp(new MouseEventArgs(TransferParamToButton(Param.ToInt64()),
                                                   0,
                                                   Param.ToInt32() / 10000,
                                                   Param.ToInt32() % 10000 / 10,
                                                   0
                                 ));
                    break;
                case OCBRNM_MOUSEMOVE:
                    OnMouseMove(new MouseEventArgs(TransferParamToButton(Param.ToInt64()),
                                                   0,
                                                   Param.ToInt32() / 10000,
                                                   Param.ToInt32() % 10000 / 10,
                                                   0
                                 ));
                    break;
                case OCBRNM_PAGESecurityErr_MakerID:
                    if (OnPageSecurityErr_MakerID != null)
                    {
                        string PageName = Marshal.PtrToStringUni(Param);
                        OnPageSecurityErr_MakerID(this, new PageSecurityErr_MakerIDEventArgs(PageName));
                    }
                    break;
                case OCBRNM_PAGESecurityErr_SerialNo:
                    if (OnPageSecurityErr_SerialNo != null)
                    {
                        string PageName = Marshal.PtrToStringUni(Param);
                        OnPageSecurityErr_SerialNo(this, new PageSecurityErr_SerialNoEventArgs(PageName));
                    }
                    break;
                case OCBRNM_PAGESecurityErr_MachineType:
                    if (OnPageSecurityErr_MachineType != null)
                    {
                        string PageName = Marshal.PtrToStringUni(Param);
                        OnPageSecurityErr_MachineType(this, new PageSecurityErr_MachineTypeEventArgs(PageName));
                    }
                    break;
                case OCBRNM_PAGESecurityErr_ModelInfo:
                    if (OnPageSecurityErr_ModelInfo != null)
                    {
                        string PageName = Marshal.PtrToStringUni(Param);
                        OnPageSecurityErr_ModelInfo(this, new PageSecurityErr_ModelInfoEventArgs(PageName));
                    }
                    break;
            }
        }
        // System Method //////////////////////////////////////////////////////////////////////////
        [Category("Behavior"), DefaultValue(EOpMode.Browser),
         Description("The browser operation mode.")]
        public EOpMode OpMode
        {
            set
            {
                // A message is sent only when the mode actually changes, so setting the same value
                // again does nothing on the native side.
                if (m_nOpMode != value)
                {
                    m_nOpMode = value;
                    Msg_PutInt32(OCBRM_PUTOPMODE, (int)m_nOpMode);
                }
            }
            get
            {
                return m_nOpMode;
            }
        }
        public string FocusName
        {
            get
            {
                // The focused component's name is queried from the window each time with room for
                // 128 characters, so nothing here is cached.
                return Msg_GetString(OCBRM_GETFOCUSNAME, 128);
            }
        }
        [Category("Appearance"), DefaultValue(1.0),
         Description("The browser Horizontal stretch.")]
        public double HStretch
        {
            set
            {
                // Only a changed value is stored and sent; it goes out as a truncated percentage,
                // so 0.755 becomes 75.
                if (m_HStretch != value)
                {
                    m_HStretch = value;
                    Msg_PutInt32(OCBRM_PUTHSTRETCH, (int)(m_HStretch * 100.0));
                }
            }
            get
            {
                return m_HStretch;
            }
        }
        [Category("Appearance"), DefaultValue(1.0),
         Description("The browser Horizontal stretch.")]
        public double VStretch
        {
            set
            {
                // Same rule as HStretch: only a changed value is stored and sent as a truncated
                // percentage.
                if (m_VStretch != value)
                {
                    m_VStretch = value;
                    Msg_PutInt32(OCBRM_PUTVSTRETCH, (int)(m_VStretch * 100.0));
                }
            }
            get
            {
                return m_VStretch;
            }
        }
        [Category("Appearance"), DefaultValue(typeof(Color), "Yellow"),
		Description("Specifies the caret color.")]
        public virtual Color CaretColor
        {
            set
            {
                // Colors are compared with Equals, so a named color and an ARGB color with the
                // same channels may not count as equal, and the message can be sent again.
                if (!m_CaretColor.Equals(value))
                {
                    m_CaretColor = value;
                    Msg_PutColor(OCBRM_PUTCARETCOLOR, m_CaretColor);
                }
            }
            get
            {
                return m_CaretColor;
            }
        }
        [Browsable(false),ReadOnly(true)]
        public string HintTextBlock
        {
            get
            {
                // Hint text is fetched from the window on each read with a 4096-character
                // capacity; picture and line hints below use 256.
                return Msg_GetString(OCBRM_GETHINTTEXTBLOCK, 4096);
            }
        }
        [Browsable(false), ReadOnly(true)]
        public string HintPicture
        {
            get
            {
                return Msg_GetString(OCBRM_GETHINTPICTURE, 256);
            }
        }
        [Browsable(false), ReadOnly(true)]
        public string HintLine
        {
            get
            {
                return Msg_GetString(OCBRM_GETHINTLINE, 256);
            }
        }
        [Browsable(false), ReadOnly(true)]
        public string PageUrl
        {
            get
            {
                // Page URL and page name are read live from the window, not cached, with
                // capacities of 256 and 128.
                return Msg_GetString(OCBRM_GETPAGEURL, 256);
            }
        }
        [Browsable(false), ReadOnly(true)]
        public string PageName
        {
            get
            {
                return Msg_GetString(OCBRM_GETPAGENAME, 128);
            }
        }
        [Browsable(false), ReadOnly(true)]
        public string SelXML
        {
            set
            {
                // SelXML is passed straight through in both directions with no cached copy; reads
                // use a 4096-character capacity.
                Msg_PutString(OCBRM_PUTSELXML, value);
            }
            get
            {
                return Msg_GetString(OCBRM_GETSELXML, 4096);
            }
        }
        [Browsable(false), ReadOnly(true)]
        public int RequestEditMode
        {
            set
            {
                // Unlike OpMode, this setter and the Namespace setter below send on every
                // assignment, even when the value is unchanged.
                m_nRequestEditMode = value;
                Msg_PutInt32(OCBRM_PUTREQUESTEDITMODE, m_nRequestEditMode);
            }
            get
            {
                return m_nRequestEditMode;
            }
        }
        [Browsable(false), ReadOnly(true)]
        public string Namespace
        {
            set
            {
                // The stored value is also what OnHandleCreated sends, so a namespace set before
                // the window exists still reaches it.
                m_Namespace = value;
                Msg_PutString(OCBRM_PUTNAMESPACE, m_Namespace);
            }
            get
            {
                return m_Namespace;
            }
        }
        [Browsable(false), ReadOnly(true)]
        public string Registered
        {
            get
            {
                // Read-only text queried from the window with a 4096-character capacity on each
                // access.
                return Msg_GetString(OCBRM_GETREGISTERED, 4096);
            }
        }
        [Browsable(false), ReadOnly(true)]
        public TComponentPropertyZone ComponentProperty
        {
            get
            {
                // The same TComponentPropertyZone instance, built in the constructor, is returned
                // for the control's whole life.
                return m_ComponentProperty;
            }
        }
        [Browsable(false), ReadOnly(true)]
        public TComponentValueZone ComponentValue
        {
            get
            {
                return m_ComponentValue;
            }
        }
        [Browsable(false), ReadOnly(false)]
        public bool RefreshEnabled
        {
            set
            {
                // Only a change is stored and sent; the stored value is sent again whenever a
                // handle is created.
                if (m_RefreshEnabled != value)
                {
                    m_RefreshEnabled = value;
                    Msg_PutBoolean(OCBRM_PUTREFRESHENABLED, m_RefreshEnabled);
                }
            }
            get
            {
                return m_RefreshEnabled;
            }
        }
        [Browsable(false), ReadOnly(false)]
        public bool CountRefresh
        {
            set
            {
                // Write-only and not cached: each assignment is sent at once and nothing is
                // replayed when a handle is created.
                Msg_PutBoolean(OCBRM_PUTCOUNTREFRESH, value);
            }
        }
        [Browsable(false), ReadOnly(false)]
        public int CountStorage
        {
            set
            {
                // Write-only and uncached like CountRefresh; the integer is sent as is.
                Msg_PutInt32(OCBRM_PUTCOUNTSTORAGE, value);
            }
        }
        // Property Zone Method ///////////////////////////////////////////////////////////////////
        public class TComponentPropertyZone
        {
            /// <summary>
            /// Holds the owning browser so that each indexer access uses the host's current handle.
            /// </summary>
            private OCBrowser m_Host;
            internal TComponentPropertyZone(OCBrowser Host)
            {
                m_Host = Host;
            }
            public string this[string PropertyName]
            {
                set
                {
                    // With no handle the assignment is silently dropped; nothing is queued for
                    // later.
                    if (m_Host.Handle != IntPtr.Zero)
                        OcUser.OCBrowser_PutProperty(m_Host.Handle, PropertyName, value);
                }
                get
                {
                    // Without a handle the read returns null rather than an empty string, so
                    // callers must handle both.
                    if (m_Host.Handle == IntPtr.Zero)
                        return null;
                    // A 65536-character buffer is allocated on every read, and its capacity is
                    // passed so the native call knows the limit.
                    System.Text.StringBuilder PropertyValue = new System.Text.StringBuilder(65536);
                    OcUser.OCBrowser_GetProperty(
                        m_Host.Handle,
                        PropertyName, PropertyValue, PropertyValue.Capacity);
                    return PropertyValue.ToString();
                }
            }
        };
        public class TComponentValueZone
        {
            private OCBrowser m_Host;
            internal TComponentValueZone(OCBrowser Host)
            {
                m_Host = Host;
            }
            public object this[string PropertyName]
            {
                set
                {
                    // Values travel as native variants: one is allocated, filled from the managed
                    // object, passed to OcUser.OCBrowser_PutValue, then freed once the call has
                    // returned. With no handle nothing is sent.
                    if (m_Host.Handle != IntPtr.Zero)
                    {
                        IntPtr pvarValue = JMarshal.AllocVariant();
                        JMarshal.VariantToPtr(value, pvarValue);
                        OcUser.OCBrowser_PutValue(m_Host.Handle, PropertyName, pvarValue);
                        JMarshal.FreeVariant(pvarValue);
                    }
                }
                get
                {
                    if (m_Host.Handle == IntPtr.Zero)
                        return null;
                    // A fresh variant receives the native value, is converted to a managed object,
                    // then freed; the converted object stays valid after the free. Returns null
                    // when there is no handle.
                    IntPtr pvarValue = JMarshal.AllocVariant();
                    OcUser.OCBrowser_GetValue(m_Host.Handle, PropertyName, pvarValue);
                    object Value = null;
                    JMarshal.PtrToVariant(pvarValue, ref Value);
                    JMarshal.FreeVariant(pvarValue);
                    return Value;
                }
            }
        };
        // Method /////////////////////////////////////////////////////////////////////////////////
        public virtual void LoadPage(string Filename, bool bShow)
        {
            // Returns quietly when the window has not been created yet, so a page loaded too early
            // is simply lost.
            if (Handle.Equals(IntPtr.Zero))
                return;
            // The file name is copied to unmanaged memory and freed right after SendMessage;
            // because SendMessage waits until the window has handled the message, the memory stays
            // valid for as long as the window uses it. wParam carries the show flag as 1 or 0.
            IntPtr pszFilename = JMarshal.StringToHGlobal(Filename);
            WinApi.SendMessage(Handle, OCBRM_LOADPAGE, new IntPtr(bShow ? 1 : 0), pszFilename);
            JMarshal.FreeHGlobal(pszFilename);
        }
        public void LoadXML(string PageXml)
        {
            if (Handle.Equals(IntPtr.Zero))
                return;
            IntPtr pszPageXml = JMarshal.StringToHGlobal(PageXml);
            // This overload sends page XML in lParam with a zero wParam.
            WinApi.SendMessage(Handle, OCBRM_LOADXML, IntPtr.Zero, pszPageXml);
            JMarshal.FreeHGlobal(pszPageXml);
        }
        public void LoadXML(string FileName, string PageXml)
        {
            if (Handle.Equals(IntPtr.Zero))
                return;
            // The two-argument form uses a different message, with the file name in wParam and the
            // XML in lParam; both buffers are freed only after the synchronous send.
            IntPtr pszPageXml = JMarshal.StringToHGlobal(PageXml);
            IntPtr pszFileName = JMarshal.StringToHGlobal(FileName);
            WinApi.SendMessage(Handle, OCBRM_LOADXMLPAGE, pszFileName, pszPageXml);
            JMarshal.FreeHGlobal(pszPageXml);
            JMarshal.FreeHGlobal(pszFileName);
        }
        public void SetFocusFirst()
        {
            // The control takes keyboard focus first so the native window can then move its inner
            // focus to the first component; the other focus methods follow the same order.
            Focus();
            Msg_ExecuteAction(OCBRM_SETFOCUSTOFIRST);
        }
        public void SetFocusLast()
        {
            Focus();
            Msg_ExecuteAction(OCBRM_SETFOCUSTOLAST);
        }
        public void ForwardFocus()
        {
            Focus();
            Msg_ExecuteAction(OCBRM_FORWARDFOCUS);
        }
        public void ExecuteAction(string Action)
        {
            // ExecuteAction and the methods below pass their string to Msg_ExecuteAction and do
            // not check the handle themselves, unlike LoadPage and NewPage.
            Msg_ExecuteAction(OCBRM_EXECUTEACTION, Action);
        }
        public void SetFocusTo(string ComponentName)
        {
            Focus();
            Msg_ExecuteAction(OCBRM_SETFOCUSTO, ComponentName);
        }
        public void ClearLocal(string PageName)
        {
            Msg_ExecuteAction(OCBRM_CLEARLOCAL, PageName);
        }
        public void DeleteSelection()
        {
            // Sends only the message code, with no argument.
            Msg_ExecuteAction(OCBRM_DELETESELECTION);
        }
        public void SavePage(string Filename)
        {
            Msg_ExecuteAction(OCBRM_SAVEPAGE, Filename);
        }
        public void NewPage(string PageName, string PageType)
        {
            // Like LoadPage, this returns with no effect when no handle exists; the names go
            // straight to OcUser.OCBrowser_NewPage.
            if (Handle == IntPtr.Zero)
                return;
            OcUser.OCBrowser_NewPage(Handle, PageName, PageType);
        }
        public void NewComponent(string ComponentName, string ComponentType)
        {
            // Returns with no effect when no handle exists; otherwise the component name and type
            // go straight to OcUser.OCBrowser_NewComponent.
            if (Handle == IntPtr.Zero)
                return;
            OcUser.OCBrowser_NewComponent(Handle, ComponentName, ComponentType);
        }
    };
};
