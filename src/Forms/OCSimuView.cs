/*
 * Wraps a native path-simulation window as a control: it keeps its settings in fields, sends each
 * change to the native window as a numbered message, and sends the cached settings again once the
 * window handle exists. Readings such as line number, position, alarms and global variables are
 * not cached but fetched from the native side on each access. Native window events come back
 * through OnWindowEvent and are turned into .NET events. Struct data crosses the boundary in
 * unmanaged blocks that are allocated, filled or read, then freed within the same call.
 */
namespace Calleno.OpenCNC.Forms
{
#region include
	using System;
	using System.Windows.Forms;
	using System.ComponentModel;			// for Category, Description
	using System.Drawing;					// for Color
	using System.Runtime.InteropServices;	// for Marshal
#endregion

/// <summary>The OCSimuView control.</summary>
[DefaultEvent("OnComplete")]
public class OCSimuView : Control
{
#region Constant or Mail/Sub-Message Constant
	/// <summary>
	/// Message ids sent to the native window; each GET/PUT pair reads or writes one setting, and
	/// the rest trigger one-shot actions.
	/// </summary>
	const int OCPSM_GETVERTICALANGLE	= 0x0464;
	const int OCPSM_PUTVERTICALANGLE	= 0x0465;
	const int OCPSM_GETHORZONTALANGLE	= 0x0466;
	const int OCPSM_PUTHORZONTALANGLE	= 0x0467;
	const int OCPSM_GETCACHELEN			= 0x0468;
	const int OCPSM_PUTCACHELEN			= 0x0469;
	const int OCPSM_GETQUADRANT			= 0x046A;
	const int OCPSM_PUTQUADRANT			= 0x046B;
	const int OCPSM_GETOPMODE			= 0x046C;
	const int OCPSM_PUTOPMODE			= 0x046D;
	const int OCPSM_GETVIEWPOINTMODE	= 0x046E;
	const int OCPSM_PUTVIEWPOINTMODE	= 0x046F;
	const int OCPSM_GETRAPIDLINESTYLE	= 0x0470;
	const int OCPSM_PUTRAPIDLINESTYLE	= 0x0471;
	const int OCPSM_GETLINENO			= 0x0472;
	const int OCPSM_PUTLINENO			= 0x0473;
	const int OCPSM_GETFRAMECOLOR		= 0x0474;
	const int OCPSM_PUTFRAMECOLOR		= 0x0475;
	const int OCPSM_GETGRIDCOLOR		= 0x0476;
	const int OCPSM_PUTGRIDCOLOR		= 0x0477;
	const int OCPSM_GETGRIDVISIBLE		= 0x047E;
	const int OCPSM_PUTGRIDVISIBLE		= 0x047F;
	const int OCPSM_GETAUTOMARGIN		= 0x0480;
	const int OCPSM_PUTAUTOMARGIN		= 0x0481;
	const int OCPSM_GETMAINPROGRAM		= 0x0482;
	const int OCPSM_PUTMAINPROGRAM		= 0x0483;
	const int OCPSM_GETMARGIN			= 0x0484;
	const int OCPSM_PUTMARGIN			= 0x0485;
	const int OCPSM_GETALARMLIST		= 0x0486;
	const int OCPSM_GETGLOBALVAR		= 0x0487;
	const int OCPSM_PUTMDIBLOCKS		= 0x0488;
	const int OCPSM_GETSEQUENCENO		= 0x0489;
	const int OCPSM_GETPROGRAMNAME		= 0x048A;
	const int OCPSM_GETPOSITION			= 0x048B;
	const int OCPSM_CANCELZOOM			= 0x048C;
	const int OCPSM_TOGGLEZOOMFRAME		= 0x048D;
	const int OCPSM_ABORT				= 0x048E;
	const int OCPSM_STEP				= 0x048F;
	const int OCPSM_PLAY				= 0x0490;
	const int OCPSM_GETHOLECOUNT		= 0x0491;
	const int OCPSM_GETHOLELIST			= 0x0492;
	const int OCPSM_GETOBJECTMATRIX		= 0x0493;
	const int OCPSM_PUTOBJECTMATRIX		= 0x0494;
	const int OCPSM_LPTODP				= 0x0495;
	const int OCPSM_GETGRIDUNITMODE		= 0x0496;
	const int OCPSM_PUTGRIDUNITMODE		= 0x0497;
	const int OCPSM_GETCARETCOLOR		= 0x0498;
	const int OCPSM_PUTCARETCOLOR		= 0x0499;
	const int OCPSM_GETTEXTCOLOR		= 0x049A;
	const int OCPSM_PUTTEXTCOLOR		= 0x049B;
	const int OCPSM_REPLAY				= 0x049C;
	const int OCPSM_ZOOMBACK			= 0x049D;
	const int OCPSM_GETDRAWMODE			= 0x049E;
	const int OCPSM_PUTDRAWMODE			= 0x049F;
	const int OCPSM_PUTREFRESHENABLED	= 0x04A0;
	const int OCPSM_PLAYWITHMARGIN		= 0x04A1;
#endregion
#region Constant or Mail/Sub-Message Constant
	/// <summary>
	/// Event ids the native window reports through OnWindowEvent; only complete, alarm, auto-margin
	/// selection and mouse move are acted on.
	/// </summary>
	const uint OCPSEV_COMPLETE			= 1;
	const uint OCPSEV_ALARM				= 2;
	const uint OCPSEV_DRAWBEGIN			= 3;
	const uint OCPSEV_DRAWEND			= 4;
	const uint OCPSEV_SELECTAUTOMARGIN	= 5;
	const uint OCPSEV_ZOOMACCEPT		= 6;
	const uint OCPSEV_MOUSEMOVE			= 7;
#endregion

#region Internal Enumeration
/// <summary>
/// Values sent with OCPSM_PUTDRAWMODE; derived from OpMode, never set directly.
/// </summary>
private enum EDrawMode
{
	Simulation,
	DirectDraw,
	NoSimulation,
}
#endregion
#region Public Enumeration
/// <summary>
/// Numbering starts at 1, and the int value is sent to the native window as is.
/// </summary>
public enum EQuadrant
{
	One_RightUp = 1,
	Two_LeftUp,
	Three_LeftDown,
	Four_RightDown,
}
public enum EOpMode
{
	Simulation,
	Monitor,
	Browsing,
	DirectDraw,
	NoSimulation,
}
public enum EViewpointMode
{
	 XYZ_Space,
	 XY_Plane,
	 YZ_Plane,
	 ZX_Plane,
	 YX_Plane,
	 ZY_Plane,
	 XZ_Plane,
}
public enum ERapidStyle
{
	Transparent,
	Solid,
	Dash,
	Dot,
}
public enum EGridUnitMode
{
	Metric,
	Inch,
}
#endregion
#region Internal Structure
/// <summary>
/// Marshalled with Marshal.SizeOf and StructureToPtr, so the sequential field order (X, Y, then Z
/// pairs) is the layout the native side reads and writes.
/// </summary>
public struct TObjectMargin
{
	public double	Xmin;
	public double	Xmax;
	public double	Ymin;
	public double	Ymax;
	public double	Zmin;
	public double	Zmax;
	public TObjectMargin(double Xmin, double Xmax, double Ymin, double Ymax, double Zmin, double Zmax)
	{
		this.Xmin = Xmin;
		this.Xmax = Xmax;
		this.Ymin = Ymin;
		this.Ymax = Ymax;
		this.Zmin = Zmin;
		this.Zmax = Zmax;
	}
}
#endregion

private double					m_VerticalAngle;
private double					m_HorzontalAngle;
/// <summary>
/// Field initializers must match the DefaultValue attributes below, or the designer will treat the
/// defaults as changed values.
/// </summary>
private int						m_CacheLen = 128000;
private EQuadrant				m_Quadrant = EQuadrant.One_RightUp;
private EOpMode					m_OpMode;
private EViewpointMode			m_ViewpointMode;
private ERapidStyle				m_RapidStyle = ERapidStyle.Dot;
private Color					m_FrameColor = Color.Yellow;
private Color					m_GridColor = Color.LightGray;
private Color					m_TextColor = Color.LightGray;
private Color					m_CaretColor = Color.Yellow;
private bool					m_GridVisible = true;
private bool					m_AutoMargin = true;
private EGridUnitMode			m_GridUnitMode;
/// <summary>
/// The zone objects are created once in the constructor and share this control as host, so all of
/// them talk to the same window handle.
/// </summary>
private TPositionZone			m_Position;
private TSimuAlarmZone			m_Alarm;
private TGlobalVariableZone		m_GlobalVar;
private bool					m_RefreshEnabled = true;


/// <summary>
/// The class-name string goes to the base constructor; the colors and border set here match the
/// DefaultValue attributes on the overridden properties.
/// </summary>
public OCSimuView() : base("WC_OCPATHSIMU")
{
	m_Position = new TPositionZone(this);
	m_Alarm = new TSimuAlarmZone(this);
	m_GlobalVar = new TGlobalVariableZone(this);
	BorderStyle = BorderStyle.Fixed3D;
	BackColor = Color.Black;
	ForeColor = Color.LightGreen;
}
/// <summary>
/// Setters skip a send when the value is unchanged, so fields that still hold their initial values
/// would never reach the native window; sending them all here after the handle exists closes that
/// gap. LineNo, MainProgram and MDIBlocks are not cached and are not re-sent.
/// </summary>
protected override void OnHandleCreated(EventArgs e)
{
	base.OnHandleCreated(e);
	Msg_PutDouble(OCPSM_PUTVERTICALANGLE, m_VerticalAngle);
	Msg_PutDouble(OCPSM_PUTHORZONTALANGLE, m_HorzontalAngle);
	Msg_PutInt32(OCPSM_PUTCACHELEN, m_CacheLen);
	Msg_PutInt32(OCPSM_PUTQUADRANT, (int)m_Quadrant);
	// The op mode also decides the draw mode: NoSimulation maps to NoSimulation, DirectDraw maps
	// to DirectDraw, and every other op mode maps to Simulation.
	if (m_OpMode == EOpMode.NoSimulation)
	{
		Msg_PutInt32(OCPSM_PUTOPMODE, (int)EOpMode.NoSimulation);
		Msg_PutInt32(OCPSM_PUTDRAWMODE, (int)EDrawMode.NoSimulation);		// for run-time draw mode usuage only
	}
	else if (m_OpMode == EOpMode.DirectDraw)
	{
		Msg_PutInt32(OCPSM_PUTOPMODE, (int)EDrawMode.DirectDraw);
		Msg_PutInt32(OCPSM_PUTDRAWMODE, (int)EDrawMode.DirectDraw);			// for run-time draw mode usuage only
	}
	else
	{
		Msg_PutInt32(OCPSM_PUTOPMODE, (int)m_OpMode);
		Msg_PutInt32(OCPSM_PUTDRAWMODE, (int)EDrawMode.Simulation);			// for run-time draw mode usuage only
	}
	Msg_PutInt32(OCPSM_PUTVIEWPOINTMODE, (int)m_ViewpointMode);
	Msg_PutInt32(OCPSM_PUTRAPIDLINESTYLE, (int)m_RapidStyle);
	Msg_PutColor(OCPSM_PUTFRAMECOLOR, m_FrameColor);
	Msg_PutColor(OCPSM_PUTGRIDCOLOR, m_GridColor);
	Msg_PutColor(OCPSM_PUTTEXTCOLOR, m_TextColor);
	Msg_PutColor(OCPSM_PUTCARETCOLOR, m_CaretColor);
	Msg_PutBoolean(OCPSM_PUTGRIDVISIBLE, m_GridVisible);
	Msg_PutBoolean(OCPSM_PUTAUTOMARGIN, m_AutoMargin);
	Msg_PutInt32(OCPSM_PUTGRIDUNITMODE, (int)m_GridUnitMode);
	Msg_PutBoolean(OCPSM_PUTREFRESHENABLED, m_RefreshEnabled);
}

#region Window Event
public event EventHandler	OnComplete;
public event EventHandler	OnAlarm;
public event EventHandler	OnSelectAutoMargin;

/// <summary>
/// Maps native event ids to the public events; each handler gets EventArgs.Empty, so subscribers
/// must query the control for details such as the alarm list.
/// </summary>
protected override void OnWindowEvent(uint Id, IntPtr Param)
{
	switch (Id)
	{
	case OCPSEV_COMPLETE:
		if (OnComplete != null)
			OnComplete(this, EventArgs.Empty);
		break;
	case OCPSEV_ALARM:
		if (OnAlarm != null)
			OnAlarm(this, EventArgs.Empty);
		break;
	case OCPSEV_SELECTAUTOMARGIN:
		if (OnSelectAutoMargin != null)
			OnSelectAutoMargin(this, EventArgs.Empty);
		break;
	case OCPSEV_MOUSEMOVE:
		// The native side packs the point into one number: X = Param / 10000 and Y = (Param %
		// 10000) / 10, so Param 1230450 gives X 123 and Y 45.
		OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, (int)Param / 10000, (int)((long)Param % 10000) / 10, 0));
		break;
	// These ids are received but deliberately produce no event.
	case OCPSEV_DRAWBEGIN:
	case OCPSEV_DRAWEND:
	case OCPSEV_ZOOMACCEPT:
	default:
		break;
	}
}
#endregion

#region Inherited Properties
/// <summary>
/// The overrides only attach designer attributes; storage stays in the base class.
/// </summary>
[DefaultValue(BorderStyle.Fixed3D)]
[Category("Appearance")]
[Description("Specifies the border style.")]
public override BorderStyle BorderStyle
{
	get { return base.BorderStyle;  }
	set { base.BorderStyle = value; }
}
[DefaultValue(typeof(Color), "Black")]
[Category("Appearance")]
[Description("Specifies the background color.")]
public override Color BackColor
{
	get { return base.BackColor;  }
	set { base.BackColor = value; }
}
[DefaultValue(typeof(Color), "LightGreen")]
[Category("Appearance")]
[Description("Specifies the foreground color.")]
public override Color ForeColor
{
	get { return base.ForeColor;  }
	set { base.ForeColor = value; }
}
#endregion

#region Internal Properties
/// <summary>
/// The getter returns the cached field, not the native value, so it reflects only what was last set
/// through this wrapper.
/// </summary>
[Browsable(false)]
[ReadOnly(true)]
public double VerticalAngle
{
	get { return m_VerticalAngle; }
	set
	{
		if (m_VerticalAngle == value)
			return;
		m_VerticalAngle = value;
		Msg_PutDouble(OCPSM_PUTVERTICALANGLE, m_VerticalAngle);
	}
}
[Browsable(false)]
[ReadOnly(true)]
public double HorzontalAngle
{
	get { return m_HorzontalAngle; }
	set
	{
		if (m_HorzontalAngle == value)
			return;
		m_HorzontalAngle = value;
		Msg_PutDouble(OCPSM_PUTHORZONTALANGLE, m_HorzontalAngle);
	}
}
/// <summary>
/// Like the other cached settings, an equal value is ignored and a new one is sent at once as well
/// as on handle creation.
/// </summary>
[DefaultValue(128000)]
[Category("Behavior")]
[Description("The cache buffer size in bytes.")]
public int CacheLen
{
	get { return m_CacheLen; }
	set
	{
		if (m_CacheLen == value)
			return;
		m_CacheLen = value;
		Msg_PutInt32(OCPSM_PUTCACHELEN, m_CacheLen);
	}
}
[DefaultValue(EQuadrant.One_RightUp)]
[Category("Behavior")]
[Description("The drawing coordinate orientation.")]
public EQuadrant Quadrant
{
	get { return m_Quadrant; }
	set
	{
		if (m_Quadrant == value)
			return;
		m_Quadrant = value;
		Msg_PutInt32(OCPSM_PUTQUADRANT, (int)m_Quadrant);
	}
}
/// <summary>
/// Sends both the op mode and the derived draw mode, using the same mapping as OnHandleCreated;
/// keep the two in step when adding modes.
/// </summary>
[DefaultValue(EOpMode.Simulation)]
[Category("Behavior")]
[Description("The simuview operation mode.")]
public EOpMode OpMode
{
	get { return m_OpMode; }
	set
	{
		if (m_OpMode == value)
			return;
		m_OpMode = value;
		if (m_OpMode == EOpMode.NoSimulation)
		{
			Msg_PutInt32(OCPSM_PUTOPMODE, (int)EOpMode.NoSimulation);
			Msg_PutInt32(OCPSM_PUTDRAWMODE, (int)EDrawMode.NoSimulation);
		}
		else if (m_OpMode == EOpMode.DirectDraw)
		{
			Msg_PutInt32(OCPSM_PUTOPMODE, (int)EDrawMode.DirectDraw);
			Msg_PutInt32(OCPSM_PUTDRAWMODE, (int)EDrawMode.DirectDraw);
		}
		else
		{
			Msg_PutInt32(OCPSM_PUTOPMODE, (int)m_OpMode);
			Msg_PutInt32(OCPSM_PUTDRAWMODE, (int)EDrawMode.Simulation);
		}
	}
}
[DefaultValue(EViewpointMode.XYZ_Space)]
[Category("Behavior")]
[Description("The viewpoint mode.")]
public EViewpointMode ViewpointMode
{
	get { return m_ViewpointMode; }
	set
	{
		if (m_ViewpointMode == value)
			return;
		m_ViewpointMode = value;
		Msg_PutInt32(OCPSM_PUTVIEWPOINTMODE, (int)m_ViewpointMode);
	}
}
[DefaultValue(ERapidStyle.Dot)]
[Category("Appearance")]
[Description("The rapid movement drawing line style.")]
public ERapidStyle RapidStyle
{
	get { return m_RapidStyle; }
	set
	{
		if (m_RapidStyle == value)
			return;
		m_RapidStyle = value;
		Msg_PutInt32(OCPSM_PUTRAPIDLINESTYLE, (int)m_RapidStyle);
	}
}
/// <summary>
/// Read through a direct native call and returns 0 before the handle exists; the setter sends the
/// message without caching, so the value is not restored when the handle is recreated.
/// </summary>
[Browsable(false)]
[ReadOnly(true)]
public int LineNo
{
	get
	{
		if (Handle == IntPtr.Zero)
			return 0;
		return OcUser.OCPathSimu_GetLineNo(Handle);
	}
	set { Msg_PutInt32(OCPSM_PUTLINENO, value); }
}
[DefaultValue(typeof(Color), "Yellow")]
[Category("Appearance")]
[Description("Specifies the coordinate frame color.")]
public Color FrameColor
{
	get { return m_FrameColor;  }
	set
	{
		if (m_FrameColor == value)
			return;
		m_FrameColor = value;
		Msg_PutColor(OCPSM_PUTFRAMECOLOR, m_FrameColor);
	}
}
[DefaultValue(typeof(Color), "LightGray")]
[Category("Appearance")]
[Description("Specifies the grid color.")]
public Color GridColor
{
	get { return m_GridColor;  }
	set
	{
		if (m_GridColor == value)
			return;
		m_GridColor = value;
		Msg_PutColor(OCPSM_PUTGRIDCOLOR, m_GridColor);
	}
}
[DefaultValue(typeof(Color), "LightGray")]
[Category("Appearance")]
[Description("Specifies the text color.")]
public Color TextColor
{
	get { return m_TextColor;  }
	set
	{
		if (m_TextColor == value)
			return;
		m_TextColor = value;
		Msg_PutColor(OCPSM_PUTTEXTCOLOR, m_TextColor);
	}
}
[DefaultValue(typeof(Color), "Yellow")]
[Category("Appearance")]
[Description("Specifies the caret color.")]
public Color CaretColor
{
	get { return m_CaretColor;  }
	set
	{
		if (m_CaretColor == value)
			return;
		m_CaretColor = value;
		Msg_PutColor(OCPSM_PUTCARETCOLOR, m_CaretColor);
	}
}
[DefaultValue(true)]
[Category("Appearance")]
[Description("Specifies whether grid indicator appearance.")]
public bool GridVisible
{
	get { return m_GridVisible;  }
	set
	{
		if (m_GridVisible == value)
			return;
		m_GridVisible = value;
		Msg_PutBoolean(OCPSM_PUTGRIDVISIBLE, m_GridVisible);
	}
}
[DefaultValue(true)]
[Category("Behavior")]
[Description("Whether enable auto margin function.")]
public bool AutoMargin
{
	get { return m_AutoMargin;  }
	set
	{
		if (m_AutoMargin == value)
			return;
		m_AutoMargin = value;
		Msg_PutBoolean(OCPSM_PUTAUTOMARGIN, m_AutoMargin);
	}
}
[DefaultValue(EGridUnitMode.Metric)]
[Category("Appearance")]
[Description("Specifies the grid unit mode.")]
public EGridUnitMode GridUnitMode
{
	get { return m_GridUnitMode;  }
	set
	{
		if (m_GridUnitMode == value)
			return;
		m_GridUnitMode = value;
		Msg_PutInt32(OCPSM_PUTGRIDUNITMODE, (int)m_GridUnitMode);
	}
}
/// <summary>
/// Not cached on either side; the getter reads back up to a length of 128 from the native window.
/// </summary>
[Browsable(false)]
[ReadOnly(true)]
public string MainProgram
{
	get { return Msg_GetString(OCPSM_GETMAINPROGRAM, 128); }
	set { Msg_PutString(OCPSM_PUTMAINPROGRAM, value); }
}
/// <summary>
/// The getter gives an all-zero margin when there is no handle; otherwise it allocates an unmanaged
/// block of the struct's size, lets the native window fill it, copies it back and frees it.
/// </summary>
[Browsable(false)]
[ReadOnly(true)]
public TObjectMargin ObjectMargin
{
	get
	{
		TObjectMargin	ObjMargin = new TObjectMargin(0, 0, 0, 0, 0, 0);
		if (Handle != IntPtr.Zero)
		{
			IntPtr		Param = JMarshal.AllocHGlobal(Marshal.SizeOf(ObjMargin));
			WinApi.SendMessage(Handle, OCPSM_GETMARGIN, IntPtr.Zero, Param);
			ObjMargin = (TObjectMargin)Marshal.PtrToStructure(Param, typeof(TObjectMargin));
			JMarshal.FreeHGlobal(Param);
		}
		return ObjMargin;
	}
	// With no handle the value is dropped silently, since nothing caches it for OnHandleCreated.
	set
	{
		if (Handle != IntPtr.Zero)
		{
			IntPtr		Param = JMarshal.AllocHGlobal(Marshal.SizeOf(value));
			Marshal.StructureToPtr(value, Param, false);
			WinApi.SendMessage(Handle, OCPSM_PUTMARGIN, IntPtr.Zero, Param);
			JMarshal.FreeHGlobal(Param);
		}
	}
}
[Browsable(false)]
[ReadOnly(true)]
public int SequenceNo
{
	get
	{
		if (Handle == IntPtr.Zero)
			return 0;
		return OcUser.OCPathSimu_GetSequenceNo(Handle);
	}
}
/// <summary>
/// Returns null before the handle exists; otherwise the native call writes into an 80-character
/// StringBuilder, with its capacity passed as the limit.
/// </summary>
[Browsable(false)]
[ReadOnly(true)]
public string ProgramName
{
	get
	{
		if (Handle == IntPtr.Zero)
			return null;
		System.Text.StringBuilder	ProgName = new System.Text.StringBuilder(80);
		OcUser.OCPathSimu_GetProgramName(Handle, ProgName, ProgName.Capacity);
		return ProgName.ToString();
	}
}
/// <summary>
/// Write-only: the block text is sent straight to the native window and is not kept.
/// </summary>
[Browsable(false)]
[ReadOnly(true)]
public string MDIBlocks
{
	set { Msg_PutString(OCPSM_PUTMDIBLOCKS, value); }
}
[Browsable(false)]
[ReadOnly(true)]
public TPositionZone Position
{
	get { return m_Position; }
}
[Browsable(false)]
[ReadOnly(true)]
public TSimuAlarmZone Alarm
{
	get { return m_Alarm; }
}
[Browsable(false)]
[ReadOnly(true)]
public TGlobalVariableZone GlobalVar
{
	get { return m_GlobalVar; }
}
/// <summary>
/// Unlike the other hidden properties this one is marked ReadOnly(false), and it is cached and
/// re-sent on handle creation.
/// </summary>
[Browsable(false)]
[ReadOnly(false)]
public bool RefreshEnabled
{
	get { return m_RefreshEnabled; }
	set
	{
		if (m_RefreshEnabled == value)
			return;
		m_RefreshEnabled = value;
		Msg_PutBoolean(OCPSM_PUTREFRESHENABLED, m_RefreshEnabled);
	}
}
#endregion

#region Property Zone
/// <summary>
/// Indexed view of axis positions; Length is a fixed 16, and the index is passed unchanged to the
/// native call, which returns 0 for every index before a handle exists.
/// </summary>
public class TPositionZone
{
	private const int NUMOF_AXIS = 16;
	private OCSimuView	m_Host;
	internal TPositionZone(OCSimuView Host) { m_Host = Host; }
	public int Length { get { return NUMOF_AXIS; } }
	public int this[int index]
	{
		get
		{
			if (m_Host.Handle == IntPtr.Zero)
				return 0;
			return OcUser.OCPathSimu_GetPosition(m_Host.Handle, index);
		}
	}
}
public class TSimuAlarmZone
{
	private OCSimuView	m_Host;
	internal TSimuAlarmZone(OCSimuView Host) { m_Host = Host; }
	/// <summary>
	/// Asks for at most 10 alarms: the limit goes in wParam, the native window fills the buffer and
	/// returns the count, and only that many entries are converted. For example, a return of 3
	/// gives a 3-element array. It returns null when there is no handle, no alarm or the allocation
	/// fails.
	/// </summary>
	public TAlarmInfo[] Dump()
	{
		if (m_Host.Handle == IntPtr.Zero)
			return null;
		int	AlarmLimit = 10;
		IntPtr	lpParam = JMarshal.AllocHGlobal(AlarmLimit * JMarshal.SizeOfAlarmInfo);
		if (lpParam != IntPtr.Zero)
		{
			TAlarmInfo[] AlarmList = null;
			int	nAlarmCount = WinApi.SendMessage(m_Host.Handle, OCPSM_GETALARMLIST, new IntPtr(AlarmLimit), lpParam).ToInt32();
			if (nAlarmCount > 0)
			{
				AlarmList = new TAlarmInfo[nAlarmCount];
				if (AlarmList != null)
					JMarshal.PtrToAlarmInfo(lpParam, AlarmList, nAlarmCount);
			}
			JMarshal.FreeHGlobal(lpParam);
			return AlarmList;
		}
		return null;
	}
}
/// <summary>
/// Length comes from the kernel API capacity, not from the view window.
/// </summary>
public class TGlobalVariableZone
{
	private OCSimuView	m_Host;
	internal TGlobalVariableZone(OCSimuView Host) { m_Host = Host; }
	public int Length { get { return CKrnlAPI.NcGlobalGetCapacity();} }
	public object this[int index]
	{
		// Each read allocates one variant-sized buffer, has the native call fill it, converts it
		// into a one-element object array and frees the buffer before returning the element. It
		// returns null only when the allocation fails.
		get
		{
			IntPtr	lpParam = JMarshal.AllocHGlobal(JMarshal.SizeOfTOcVariant);
			if (lpParam != IntPtr.Zero)
			{
				object[]	objVarList = new object[1];
				OcUser.OCPathSimu_GetGlobalVar(m_Host.Handle, index, lpParam);
				JMarshal.PtrToTOcVariant(lpParam, objVarList, 1);
				JMarshal.FreeHGlobal(lpParam);
				return objVarList[0];
			}
			return null;
		}
	}
}
#endregion

#region Public Methods
/// <summary>
/// The action methods send a message with no data; the result depends on the native window's
/// current state.
/// </summary>
public void CancelZoom()
{
	Msg_ExecuteAction(OCPSM_CANCELZOOM);
}
public void ZoomBack()
{
	Msg_ExecuteAction(OCPSM_ZOOMBACK);
}
/// <summary>
/// Input focus returns to the view after toggling the frame.
/// </summary>
public void ToggleZoomFrame()
{
	Msg_ExecuteAction(OCPSM_TOGGLEZOOMFRAME);
	Focus();
}
public void Abort()
{
	Msg_ExecuteAction(OCPSM_ABORT);
}
public void Step()
{
	Msg_ExecuteAction(OCPSM_STEP);
}
public void Play()
{
	Msg_ExecuteAction(OCPSM_PLAY);
}
/// <summary>
/// Marshals the margin the same way as the ObjectMargin setter but sends the play-with-margin
/// message; it does nothing when no handle exists.
/// </summary>
public void Play(TObjectMargin margin)
{
	if (Handle != IntPtr.Zero)
	{
		IntPtr		Param = JMarshal.AllocHGlobal(Marshal.SizeOf(margin));
		Marshal.StructureToPtr(margin, Param, false);
		WinApi.SendMessage(Handle, OCPSM_PLAYWITHMARGIN, IntPtr.Zero, Param);
		JMarshal.FreeHGlobal(Param);
	}
}
public void Replay()
{
	Msg_ExecuteAction(OCPSM_REPLAY);
}
/// <summary>
/// N and L ranges are passed unchanged to the native call; without a handle the call is skipped.
/// </summary>
public void SetDrawRange(int nStart_N, int nEnd_N, int nStart_L, int nEnd_L)
{
	if (Handle != IntPtr.Zero)
		OcUser.OCPathSimu_SetDrawRange(Handle, nStart_N, nEnd_N, nStart_L, nEnd_L);
}
#endregion

}	// OCSimuView class
}	// Calleno.OpenCNC.Forms namespace
