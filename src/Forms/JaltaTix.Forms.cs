using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;


namespace Calleno.OpenCNC.Forms
{
	/// <summary>
	/// The ActionEventArgs with Action string.
	/// </summary>
	public class ActionEventArgs : EventArgs
	{
		/// <summary>
		/// Get Action string.
		/// </summary>
		public string Action;

		/// <summary>
		/// Constructor for ActionEventArgs.
		/// </summary>
		/// <param name="Action">Set the Action string.</param>
		public ActionEventArgs(string Action):base()
		{
			this.Action = Action;
		}
	}

	/// <summary>
	/// Fenubar control.
	/// </summary>
	[DefaultEvent("DoAction")]
	public class OCFenuBar : Control
	{
		#region message and notify
		private const int OCFBM_PUTNUMOFBUTTON = 1424;
		private const int OCFBM_GETNUMOFBUTTON = 1425;
		private const int OCFBM_PUTFENUXML = 1426;
		private const int OCFBM_GETFENUXML = 1427;
		private const int OCFBM_PUTGROUPNAME = 1428;
		private const int OCFBM_GETGROUPNAME = 1429;
		private const int OCFBM_PUTROOTFENU = 1430;
		private const int OCFBM_GETROOTFENU = 1431;
		private const int OCFBM_PUTKEYPREVIEW = 1432;
		private const int OCFBM_GETKEYPREVIEW = 1433;
		private const int OCFBM_LINKTO = 1434;
		private const int OCFBM_GETBUTTONSTATE = 1436;
		private const int OCFBM_PUTBUTTONSTATE = 1437;
		private const int OCFBM_GETBUTTONVISIBLE = 1438;
		private const int OCFBM_PUTBUTTONVISIBLE = 1439;
		private const int OCFBM_GETBUTTONTEXTOVERPIC = 1440;
		private const int OCFBM_PUTBUTTONTEXTOVERPIC = 1441;
		private const int OCFBM_GETBUTTONBACKCOLOR = 1442;
		private const int OCFBM_PUTBUTTONBACKCOLOR = 1443;
		private const int OCFBM_GETBUTTONHOLDDOWN = 1444;
		private const int OCFBM_PUTBUTTONHOLDDOWN = 1445;
		private const int OCFBM_GETBUTTONPICTURE = 1446;
		private const int OCFBM_PUTBUTTONPICTURE = 1447;
		private const int OCFBM_GETBUTTONLIGHTON = 1448;
		private const int OCFBM_PUTBUTTONLIGHTON = 1449;
		private const int OCFBM_GETACTIVEFENU = 1450;
		private const int OCFBM_GETBUTTONCAPTION = 1451;
		private const int OCFBM_PUTBUTTONCAPTION = 1452;
		private const int OCFBM_GETBUTTONFORECOLOR = 1453;
		private const int OCFBM_PUTBUTTONFORECOLOR = 1454;
		private const int OCFBM_PUTUSERLEVEL = 1455;
		private const int OCFBM_GETUSERLEVEL = 1456;
		private const int OCFBM_PUTBUTTONUSERLEVEL = 1457;
		private const int OCFBM_GETBUTTONUSERLEVEL = 1458;
		private const int OCFBM_GETTITLE = 1461;
		private const int OCFBM_ADDEXTENDXML = 1462;
		private const int OCFBM_PUTBUTTONACTIONS = 1463;
		private const int OCFBM_GETBUTTONACTIONS = 1464;
		private const int OCFBM_PUTBUTTONLINK = 1465;
		private const int OCFBM_GETBUTTONLINK = 1466;
		private const int OCFBM_PUTBUTTONACTION = 1467;
		private const int OCFBM_GETBUTTONACTION = 1468;
		private const int OCFBM_PUTALIGNMENT = 1469;
		private const int OCFBM_PUTBUTTON3D = 1470;
		private const int OCFBM_PUTLEVEL3D = 1471;
		private const int OCFBM_PUTNOFUNC = 1472;
		private const int OCFBM_PUTNOLR = 1473;
		private const int OCFBM_PUTBIGLR = 1474;
		private const int OCFBM_PUTTEXTOVERPIC = 1475;
		private const uint OCFBNM_DOACTION = 1;
		private const uint OCFBNM_KEYDOWN = 2;
		private const uint OCFBNM_KEYUP = 3;
		private const uint OCFBNM_REQUESTEXECUTE = 4;
		private const uint OCFBNM_SETFOCUS = 5;
		private const int FORMCLUBMSG_LOWKEYDOWN = 3023;
		private const int FORMCLUBMSG_LOWKEYUP = 3022;
		#endregion

		private TFenuButtonZone m_FenuButton;
		private int m_NumOfButton = 8;
		private string m_FenuXML;
		private string m_GroupName;
		private string m_RootFenu;
		private bool m_KeyPreview;
		private int m_UserLevel = 99;

		private DoActionEventHandler m_DoAction;

		/// <summary>
		/// Constructor for OCFenubar.
		/// </summary>
		public OCFenuBar():base("WC_OCFENU")
		{
			m_FenuButton = new TFenuButtonZone(this);
		}

		/// <summary>
		/// These code will be done when Handle created.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnHandleCreated(EventArgs e)
		{
			// The cached settings are pushed only after the handle exists. Property setters used
			// before then store the value, and it is sent here.
			base.OnHandleCreated(e);
			Msg_PutString(OCFBM_PUTFENUXML, m_FenuXML);
			Msg_PutString(OCFBM_PUTGROUPNAME, m_GroupName);
			Msg_PutString(OCFBM_PUTROOTFENU, m_RootFenu);
			Msg_PutInt32(OCFBM_PUTNUMOFBUTTON, m_NumOfButton);
			Msg_PutInt32(OCFBM_PUTKEYPREVIEW, m_KeyPreview ? 1 : 0);
			Msg_PutInt32(OCFBM_PUTUSERLEVEL, m_UserLevel);
		}

		bool m_bHookTouch = false;
		/// <summary>
		/// Binding context has been changed.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnBindingContextChanged(EventArgs e)
		{
			base.OnBindingContextChanged(e);

			// The Load handler is attached at most once, the first time the control sits under a
			// Form; binding-context changes before that are ignored.
			if (!m_bHookTouch)
			{
				System.Windows.Forms.Control c = this.TopLevelControl;
				if (c is Form)
				{
					((Form)c).Load += new EventHandler(FormLoadHandler);
					m_bHookTouch = true;
				}
			}
		}

		/// <summary>
		/// The handler only detaches itself, so it runs once per form load.
		/// </summary>
		private void FormLoadHandler(object sender, EventArgs e)
		{
			System.Windows.Forms.Control c = this.TopLevelControl;
			if (c is Form)
			{
				((Form)c).Load -= new EventHandler(FormLoadHandler);
			}
		}

		/// <summary>
		/// When action clicked, it occurs.
		/// </summary>
		public event DoActionEventHandler DoAction 
		{ 
			// Synchronized accessors lock on the instance while subscribers are added or removed.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add 
			{
				m_DoAction += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_DoAction -= value;
			}
		}

		/// <summary>
		/// Message operator for the window events.
		/// </summary>
		/// <param name="Id"></param>
		/// <param name="Param"></param>
		protected override void OnWindowEvent(uint Id, IntPtr Param)
		{
			switch (Id)
			{
				case OCFBNM_DOACTION:
				{
					if (m_DoAction != null)
					{
						// Param points to a UTF-16 action string from the native window; it is
						// read only when at least one subscriber exists.
						String Action = Marshal.PtrToStringUni(Param);
						m_DoAction(this, new ActionEventArgs(Action));
					}
					break;
				}
				case OCFBNM_KEYDOWN:
				{
					// The base handlers are called directly because this class overrides OnKeyDown
					// and OnKeyUp with empty bodies. Key events therefore reach subscribers only
					// by this path.
					base.OnKeyDown(new KeyEventArgs((Keys)Param.ToInt32()));
					break;
				}
				case OCFBNM_KEYUP:
				{
					base.OnKeyUp(new KeyEventArgs((Keys)Param.ToInt32()));
					break;
				}
				case OCFBNM_REQUESTEXECUTE:
					break;
				//Request set to focus.
				case OCFBNM_SETFOCUS:
					// Passes null as the event args, so GotFocus subscribers must accept a null
					// argument.
					OnGotFocus(null);
					break;
			}
		}

		/// <summary>
		/// When get key down event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
		}

		/// <summary>
		/// When get key up event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnKeyUp(KeyEventArgs e)
		{
		}
		
		/// <summary>
		/// The number for function key buttons.
		/// </summary>
		[Description("The number for function key buttons.")]
		[Category("Behavior"), DefaultValue(8)]
		public int NumOfButton
		{
			get { return m_NumOfButton;}
			set 
			{
				// Setters skip the message when the value is unchanged, so assigning the same
				// value never resends it to the native window.
				if (m_NumOfButton == value) return;
				m_NumOfButton = value;
				Msg_PutInt32(OCFBM_PUTNUMOFBUTTON, m_NumOfButton);
			}
		}

		/// <summary>
		/// Whether enable key preview.
		/// </summary>
		[Description("Whether enable key preview.")]
		[Category("Behavior")]
		[DefaultValue(false)]
		public bool KeyPreview
		{
			get { return m_KeyPreview; }
			set 
			{
				if (m_KeyPreview == value) return;
				m_KeyPreview = value;
				Msg_PutInt32(OCFBM_PUTKEYPREVIEW, value ? 1 : 0);
			}
		}

		/// <summary>
		/// The function key schema filename.
		/// </summary>
		[Description("The function key schema filename.")]
		[Category("Behavior")]
		[DefaultValue(null)]
		public string FenuXML
		{
			get { return m_FenuXML;}
			set 
			{
				if (m_FenuXML == value) return;
				m_FenuXML = value;
				Msg_PutString(OCFBM_PUTFENUXML, m_FenuXML);
			}
		}

		/// <summary>
		/// The group name for this OCFenuBar.
		/// </summary>
		[Browsable(false)]
		[ReadOnly(true)]
		public string GroupName
		{
			get { return m_GroupName; }
			set
			{
				if (m_GroupName == value) return;
				m_GroupName = value;
				Msg_PutString(OCFBM_PUTGROUPNAME, m_GroupName);
			}
		}

		/// <summary>
		/// The root fenu name.
		/// </summary>
		[Description("The root fenu name.")]
		[Category("Behavior")]
		[DefaultValue(null)]
		public string RootFenu
		{
			get { return m_RootFenu;}
			set 
			{ 
				if (m_RootFenu == value) return;
				m_RootFenu = value;
				Msg_PutString(OCFBM_PUTROOTFENU, m_RootFenu);
			}
		}

		/// <summary>
		/// The now fenu name.
		/// </summary>
		[Description("The now fenu name.")]
		[Category("Behavior")]
		[DefaultValue(null)]
		public string ActiveFenu
		{
			get 
			{ 
				// The active menu name is read with a 64-character capacity.
				return Msg_GetString(OCFBM_GETACTIVEFENU, 64);
			}
		}

		/// <summary>
		/// The alignment of text of fenubar.
		/// </summary>
		[Description("The alignment of text of fenubar.")]
		[Category("Behavior")]
		[DefaultValue(1)]
		public int Alignment
		{
			// Values outside 1 to 9 are dropped silently. This write-only property keeps no cached
			// copy, so it is not replayed when the handle is recreated.
			set { if (value < 1 || value > 9) return; Msg_PutInt32(OCFBM_PUTALIGNMENT, value); }
		}

		/// <summary>
		/// Whether display of buttons are 3D or not.
		/// </summary>
		[Description("Whether display of buttons are 3D or not.")]
		[Category("Behavior")]
		[DefaultValue(true)]
		public bool Button3D
		{
			set { Msg_PutBoolean(OCFBM_PUTBUTTON3D, value); }
		}

		/// <summary>
		/// The level of 3D of display.
		/// </summary>
		[Description("The level of 3D of display.")]
		[Category("Behavior")]
		[DefaultValue(4)]
		public int Level3D
		{
			// Accepts only 1 to 20; other values are ignored with no error.
			set { if (value < 1 || value > 20) return; Msg_PutInt32(OCFBM_PUTLEVEL3D, value); }
		}

		/// <summary>
		/// Whether function numbers display or not.
		/// </summary>
		[Description("Whether function numbers display or not.")]
		[Category("Behavior")]
		[DefaultValue(false)]
		public bool NoFunc
		{
			set { Msg_PutBoolean(OCFBM_PUTNOFUNC, value); }
		}

		/// <summary>
		/// Whether previous and next buttons display or not.
		/// </summary>
		[Description("Whether previous and next buttons display or not.")]
		[Category("Behavior")]
		[DefaultValue(false)]
		public bool NoLR
		{
			set { Msg_PutBoolean(OCFBM_PUTNOLR, value); }
		}

		/// <summary>
		/// Whether previous and next buttons' size are doulbe or not.
		/// </summary>
		[Description("Whether previous and next buttons' size are doulbe or not.")]
		[Category("Behavior")]
		[DefaultValue(false)]
		public bool BigLR
		{
			set { Msg_PutBoolean(OCFBM_PUTBIGLR, value); }
		}

		/// <summary>
		/// Whether text is front over pic or not.
		/// </summary>
		[Description("Whether text is front over pic or not.")]
		[Category("Behavior")]
		[DefaultValue(false)]
		public bool TextOverPic
		{
			set { Msg_PutBoolean(OCFBM_PUTTEXTOVERPIC, value); }
		}

		/// <summary>
		/// The visual property of the function button for fenubar.
		/// </summary>
		[Browsable(false)]
		[ReadOnly(true)]
		public TFenuButtonZone Button
		{
			get { return m_FenuButton; }
		}

		/// <summary>
		/// The user level.
		/// </summary>
		[Description("User level.")]
		[Category("Behavior")]
		[DefaultValue(99)]
		public int UserLevel
		{
			get { return m_UserLevel; }
			set
			{
				if (m_UserLevel == value) return;
				m_UserLevel = value;
				Msg_PutInt32(OCFBM_PUTUSERLEVEL, m_UserLevel);
			}
		}
		/// <summary>
		/// Link to the special fenu.
		/// </summary>
		/// <param name="FenuName">Fenu name will link inner.</param>
		public void LinkTo(string FenuName)
		{
			Msg_ExecuteAction(OCFBM_LINKTO, FenuName);
		}

		/// <summary>
		/// Add fenu XML to extend fenu schema.
		/// </summary>
		/// <param name="FileName">The XML file name.</param>
		public void AddAttachXML(string FileName)
		{			
			// Same message as addExtendFenu with the flag at 0.
			Msg_PutNamedInt32(OCFBM_ADDEXTENDXML, FileName, 0);
		}

		/// <summary>
		/// Add fenu XML to extend fenu schema.
		/// </summary>
		/// <param name="FileName">The XML file name.</param>
		/// <param name="isModisy"> true, go first; false,go after parent.</param>
		public void addExtendFenu(string FileName, bool isModisy)
		{
			Msg_PutNamedInt32(OCFBM_ADDEXTENDXML, FileName, isModisy ? 1 : 0);
		}

		/// <summary>
		/// Get Fenu title by fenu name.
		/// </summary>
		/// <param name="XMLName">The Fenu name.</param>
		/// <returns>The title of the fenu.</returns>
		public string getTitle(string XMLName)
		{
			// A returned value of "Str::Name" is a resource key. Everything after the 5-character
			// prefix is looked up through ResMap, and that lookup can return null for an unknown
			// key.
			string Title = Msg_GetNamedString(OCFBM_GETTITLE, XMLName,
				64);
			if (Title == null)
				return "";
			// Length must exceed 5, so a bare "Str::" is returned as is.
			if (Title.Length > 5 && Title.Substring(0, 5) == "Str::")
				return ResMap.Lookup(Title.Substring(5));
			else 
				return Title;
		}

		/// <summary>
		/// Copy button in other fenu.
		/// </summary>
		/// <param name="srcBtnName">The source button.</param>
		/// <param name="desFenuName">The destiny fenu.</param>
		/// <param name="nDesPos">The index of button in the fenu.</param>
		public void CopyBtn(string srcBtnName, string desFenuName, int nDesPos)
		{
			OcUser.OCFenubar_CopyBtn(Handle ,srcBtnName, desFenuName, nDesPos);
		}

		/// <summary>
		/// Send key down event.
		/// </summary>
		/// <param name="Key">The key will be sent.</param>
		public void SendKeyDown(Keys Key)
		{
			// Reading Handle creates the window if it does not yet exist, so this check passes
			// once a handle can be made.
			if (Handle.Equals(IntPtr.Zero)) return;

			// Sent synchronously to the bar's own window as a low-level key message, with the key
			// code in wParam.
			WinApi.SendMessage(Handle, FORMCLUBMSG_LOWKEYDOWN, new IntPtr((int)Key), IntPtr.Zero);
		}

		/// <summary>
		/// Send key up event.
		/// </summary>
		/// <param name="Key">The key will be sent.</param>
		public void SendKeyUp(Keys Key)
		{
			if (Handle.Equals(IntPtr.Zero)) return;

			WinApi.SendMessage(Handle, FORMCLUBMSG_LOWKEYUP, new IntPtr((int)Key), IntPtr.Zero);
		}

		/// <summary>
		/// Fenu button for fenubar
		/// </summary>
		public class TFenuButton
		{
			private OCFenuBar m_Host;
			private string m_ButtonName;

			internal TFenuButton(OCFenuBar aHost, string ButtonName)
			{
				m_Host = aHost;
				m_ButtonName = ButtonName;
			}

			/// <summary>
			/// Enabled of the fenu button.
			/// </summary>
			public bool Enabled
			{
				get 
				{ 
					// A zero default means an unknown button name reads as disabled.
					int State = m_Host.Msg_GetNamedInt32(OCFBM_GETBUTTONSTATE, m_ButtonName, 0);
					return State != 0 ? true:false;
				}
				set{ m_Host.Msg_PutNamedInt32(OCFBM_PUTBUTTONSTATE, m_ButtonName, value ? 1 : 0);}
			}

			/// <summary>
			/// Visible of the fenu button.
			/// </summary>
			public bool Visible
			{
				get 
				{ 
					int State = m_Host.Msg_GetNamedInt32(OCFBM_GETBUTTONVISIBLE, m_ButtonName, 0);
					return State != 0 ? true:false;
				}
				set { m_Host.Msg_PutNamedInt32(OCFBM_PUTBUTTONVISIBLE, m_ButtonName, value ? 1 : 0); }
			}

			/// <summary>
			/// Whether Text is visible OverPic
			/// </summary>
			public bool TextOverPic
			{
				get 
				{ 
					int State = m_Host.Msg_GetNamedInt32(OCFBM_GETBUTTONTEXTOVERPIC, m_ButtonName, 0);
					return State != 0 ? true:false;
				}
				set { m_Host.Msg_PutNamedInt32(OCFBM_PUTBUTTONTEXTOVERPIC, m_ButtonName, value ? 1 : 0); }
			}

			/// <summary>
			/// Force color of fenu button.
			/// </summary>
			public Color ForeColor
			{
				get 
				{ 
					// Color.FromArgb(0) gives a fully transparent black, which is the fallback
					// when the native window gives no answer.
					return m_Host.Msg_GetNamedColor(OCFBM_GETBUTTONFORECOLOR, m_ButtonName, Color.FromArgb(0));
				}
				set { m_Host.Msg_PutNamedColor(OCFBM_PUTBUTTONFORECOLOR, m_ButtonName, value); }
			}

			/// <summary>
			/// The background color of fenu button.
			/// </summary>
			public Color BackColor
			{
				get 
				{ 
					return m_Host.Msg_GetNamedColor(OCFBM_GETBUTTONBACKCOLOR, m_ButtonName, Color.FromArgb(0));
				}
				set { m_Host.Msg_PutNamedColor(OCFBM_PUTBUTTONBACKCOLOR, m_ButtonName, value); }
			}

			/// <summary>
			/// Whether the button hold down or not.
			/// </summary>
			public bool HoldDown
			{
				get 
				{ 
					int HoldDown = m_Host.Msg_GetNamedInt32(OCFBM_GETBUTTONHOLDDOWN, m_ButtonName, 0);
					return HoldDown != 0 ? true:false;
				}
				set { m_Host.Msg_PutNamedInt32(OCFBM_PUTBUTTONHOLDDOWN, m_ButtonName, value ? 1 : 0); }
			}

			/// <summary>
			/// Picture of fenu button.
			/// </summary>
			public string Picture
			{
				get 
				{ 
					// Picture, caption and link are limited to 64 characters; the actions text
					// allows 2048.
					return m_Host.Msg_GetNamedString(OCFBM_GETBUTTONPICTURE, m_ButtonName, 64);
				}
				set { m_Host.Msg_PutNamedString(OCFBM_PUTBUTTONPICTURE, m_ButtonName, value); }
			}

			/// <summary>
			/// Whether LightOn of fenu button is light.
			/// </summary>
			public bool LightOn
			{
				get 
				{ 
					int Light = m_Host.Msg_GetNamedInt32(OCFBM_GETBUTTONLIGHTON, m_ButtonName, 0);
					return Light != 0 ? true:false;
				}
				set { m_Host.Msg_PutNamedInt32(OCFBM_PUTBUTTONLIGHTON, m_ButtonName, value ? 1 : 0); }
			}

			/// <summary>
			/// Caption of fenu button.
			/// </summary>
			public string Caption
			{
				get 
				{ 
					string Caption = m_Host.Msg_GetNamedString(OCFBM_GETBUTTONCAPTION, m_ButtonName, 64);
					if (Caption == null)
						return "";
					// Captions follow the same "Str::" resource-key rule as getTitle, and can
					// likewise return null.
					if (Caption.Length > 5 && Caption.Substring(0, 5) == "Str::")
						return ResMap.Lookup(Caption.Substring(5));
					else 
						return Caption;
				}
				set { m_Host.Msg_PutNamedString(OCFBM_PUTBUTTONCAPTION, m_ButtonName, value); }
			}

			/// <summary>
			/// UserLevel restrict of fenu button.
			/// </summary>
			public int UserLevel
			{
				get
				{
					return m_Host.Msg_GetNamedInt32(OCFBM_GETBUTTONUSERLEVEL, m_ButtonName, 0);
				}
				set { m_Host.Msg_PutNamedInt32(OCFBM_PUTBUTTONUSERLEVEL, m_ButtonName, value); }
			}

			/// <summary>
			/// Actions occur when this button was clicked.
			/// </summary>
			public string Actions
			{
				get 
				{ 
					return m_Host.Msg_GetNamedString(OCFBM_GETBUTTONACTIONS, m_ButtonName, 2048);
				}
				set { m_Host.Msg_PutNamedString(OCFBM_PUTBUTTONACTIONS, m_ButtonName, value); }
			}

			/// <summary>
			/// Action occur when this button was clicked.
			/// </summary>
			public string Action
			{
				get 
				{ 
					return m_Host.Msg_GetNamedString(OCFBM_GETBUTTONACTION, m_ButtonName, 2048);
				}
				set { m_Host.Msg_PutNamedString(OCFBM_PUTBUTTONACTION, m_ButtonName, value); }
			}

			/// <summary>
			/// Fenu Link to.
			/// </summary>
			public string Link
			{
				get 
				{ 
					return m_Host.Msg_GetNamedString(OCFBM_GETBUTTONLINK, m_ButtonName, 64);
				}
				set { m_Host.Msg_PutNamedString(OCFBM_PUTBUTTONLINK, m_ButtonName, value); }
			}
         }

		/// <summary>
		/// FenuButtonZone for fenubar.
		/// </summary>
		public class TFenuButtonZone
		{
			private OCFenuBar m_Host;

			internal TFenuButtonZone(OCFenuBar aHost)
			{
				m_Host = aHost;
			}

			/// <summary>
			/// Access property of indexer
			/// </summary>
			/// <param name="Name">Index name of fenu button.</param>
			/// <returns>The access for the index fenu button.</returns>
			public TFenuButton this[string Name]
			{
				get {return new TFenuButton(m_Host, Name);}
			}
		}

		/// <summary>
		/// The delegate for do action event.
		/// </summary>
		public delegate void DoActionEventHandler(object sender, ActionEventArgs e);
	}
}
