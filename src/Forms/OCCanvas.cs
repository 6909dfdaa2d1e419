/*
 * Presents a native canvas window as a control and keeps each view setting in a field of its own.
 * Each setter stores a changed value and hands it to a base message helper. OnHandleCreated hands
 * every cached value over again, so a new window gets the values held here. Drawing calls go to
 * OcUser with the window handle and do nothing while there is no handle. Native notifications
 * arrive through OnWindowEvent, which raises OnZoomAccept or feeds a packed position to
 * OnMouseMove.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Calleno.OpenCNC.Forms
{
    [DefaultEvent("OnComplete")]
    public class OCCanvas : Control
    {
        /// <summary>
        /// Values are cast to int and sent as they are, so they can't be renumbered. There is no
        /// zero member, so the field below is set to One_RightUp rather than left at the default of
        /// zero.
        /// </summary>
        public enum EQuadrant
        {
            One_RightUp = 1,
            Two_LeftUp = 2,
            Three_LeftDown = 3,
            Four_RightDown = 4
        };
        public enum EViewpointMode
        {
            XYZ_Space = 0,
            XY_Plane = 1,
            YZ_Plane = 2,
            ZX_Plane = 3,
            YX_Plane = 4,
            ZY_Plane = 5,
            XZ_Plane = 6
        };
        /// <summary>
        /// Like the other two enums, it is sent as its int value, so the numbering is part of what
        /// the window receives.
        /// </summary>
        public enum ELineStyle
        {
            Transparent = 0,
            Solid = 1,
            Dash = 2,
            Dot = 3
        };
        /// <summary>
        /// These numbers are the message ids that are actually sent, and each setting has a GET and
        /// PUT pair next to each other. Changing a value here changes which request the window
        /// gets.
        /// </summary>
        const int OCCVSM_GETVERTICALANGLE = 1724;
        const int OCCVSM_PUTVERTICALANGLE = 1725;
        const int OCCVSM_GETHORZONTALANGLE = 1726;
        const int OCCVSM_PUTHORZONTALANGLE = 1727;
        const int OCCVSM_GETQUADRANT = 1728;
        const int OCCVSM_PUTQUADRANT = 1729;
        const int OCCVSM_GETVIEWPOINTMODE = 1730;
        const int OCCVSM_PUTVIEWPOINTMODE = 1731;
        const int OCCVSM_GETLINESTYLE = 1732;
        const int OCCVSM_PUTLINESTYLE = 1733;
        const int OCCVSM_GETFRAMECOLOR = 1734;
        const int OCCVSM_PUTFRAMECOLOR = 1735;
        const int OCCVSM_GETGRIDCOLOR = 1736;
        const int OCCVSM_PUTGRIDCOLOR = 1737;
        const int OCCVSM_GETMARGIN = 1738;
        const int OCCVSM_PUTMARGIN = 1739;
        const int OCCVSM_CANCELZOOM = 1740;
        const int OCCVSM_TOGGLEZOOMFRAME = 1741;
        const int OCCVSM_GETOBJECTMATRIX = 1742;
        const int OCCVSM_PUTOBJECTMATRIX = 1743;
        const int OCCVSM_LPTODP = 1744;
        const int OCCVSM_GETCARETCOLOR = 1745;
        const int OCCVSM_PUTCARETCOLOR = 1746;
        const int OCCVSM_GETTEXTCOLOR = 1747;
        const int OCCVSM_PUTTEXTCOLOR = 1748;
        const int OCCVSM_GETFILLCOLOR = 1749;
        const int OCCVSM_PUTFILLCOLOR = 1750;
        const int OCCVSM_ZOOMBACK = 1751;

        /// <summary>
        /// These ids are compared against the Id given to OnWindowEvent. Only OCPSEV_ZOOMACCEPT and
        /// OCPSEV_MOUSEMOVE are acted on; this class ignores any other id.
        /// </summary>
        const uint OCPSEV_COMPLETE = 1;
        const uint OCPSEV_ALARM = 2;
        const uint OCPSEV_DRAWBEGIN = 3;
        const uint OCPSEV_DRAWEND = 4;
        const uint OCPSEV_SELECTAUTOMARGIN = 5;
        const uint OCPSEV_ZOOMACCEPT = 6;
        const uint OCPSEV_MOUSEMOVE = 7;

        /// <summary>
        /// Marshal copies the six doubles in declaration order, so the field order is the layout
        /// the margin messages read and write. Marshal.SizeOf gives 48 bytes for it.
        /// </summary>
        public struct TObjectMargin
        {
            public double Xmin;
            public double Xmax;
            public double Ymin;
            public double Ymax;
            public double Zmin;
            public double Zmax;

            public TObjectMargin(double Xmin, double Xmax, double Ymin, double Ymax, double Zmin, double Zmax)
            {
                this.Xmin = Xmin;
                this.Xmax = Xmax;
                this.Ymin = Ymin;
                this.Ymax = Ymax;
                this.Zmin = Zmin;
                this.Zmax = Zmax;
            }
        };


        /// <summary>
        /// These cached settings are what the getters return and OnHandleCreated sends. The
        /// initializers of the designer-visible ones match their DefaultValue attributes.
        /// </summary>
        double m_VerticalAngle = 0;
        double m_HorzontalAngle = 0;
        EQuadrant m_Quadrant = EQuadrant.One_RightUp;
        EViewpointMode m_ViewpointMode = EViewpointMode.XYZ_Space;
        ELineStyle m_LineStyle = ELineStyle.Solid;
        Color m_FrameColor = System.Drawing.Color.Yellow;
        Color m_FillColor = System.Drawing.Color.Black;
        Color m_GridColor = System.Drawing.Color.LightGray;
        Color m_TextColor = System.Drawing.Color.LightGray;
        Color m_CaretColor = System.Drawing.Color.Yellow;

        /// <summary>
        /// Sets the same values named in the DefaultValue attributes of the overridden properties
        /// below, so the designer treats them as unchanged and doesn't serialize them.
        /// </summary>
        public OCCanvas()
            : base("WC_OCCANVAS")
        {
            this.BorderStyle = BorderStyle.Fixed3D;

            this.BackColor = Color.Black;
            this.ForeColor = Color.LightGreen;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // Runs after the base has created the handle and sends every cached setting, including
            // any assigned before the window existed.
            Msg_PutDouble(OCCVSM_PUTVERTICALANGLE, m_VerticalAngle);
            Msg_PutDouble(OCCVSM_PUTHORZONTALANGLE, m_HorzontalAngle);
            Msg_PutInt32(OCCVSM_PUTQUADRANT, (int)m_Quadrant);
            Msg_PutInt32(OCCVSM_PUTVIEWPOINTMODE, (int)m_ViewpointMode);
            Msg_PutInt32(OCCVSM_PUTLINESTYLE, (int)m_LineStyle);
            Msg_PutColor(OCCVSM_PUTFRAMECOLOR, m_FrameColor);
            Msg_PutColor(OCCVSM_PUTFILLCOLOR, m_FillColor);
            Msg_PutColor(OCCVSM_PUTGRIDCOLOR, m_GridColor);
            Msg_PutColor(OCCVSM_PUTTEXTCOLOR, m_TextColor);
            Msg_PutColor(OCCVSM_PUTCARETCOLOR, m_CaretColor);
        }


        /// <summary>
        /// Backing delegate for OnZoomAccept; OnWindowEvent calls it directly.
        /// </summary>
        EventHandler m_OnZoomAccept;

        public event EventHandler OnZoomAccept
        {

            // Synchronized makes add and remove lock on this instance, so two threads subscribing
            // at once can't lose a handler in the += read-modify-write.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]

            add
            {

                m_OnZoomAccept += value;
            }

            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]

            remove
            {

                m_OnZoomAccept -= value;
            }
        }

        protected override void OnWindowEvent(uint Id, IntPtr Param)
        {

            switch (Id)
            {

                // Raised with EventArgs.Empty; Param is not read for this id.
                case OCPSEV_ZOOMACCEPT:

                    if (m_OnZoomAccept != null)
                    {

                        m_OnZoomAccept(this, EventArgs.Empty);

                    }

                    break;

                case OCPSEV_MOUSEMOVE:

                    // Param packs x times 10000 plus y times 10. For Param 1234567, x is 1234567 /
                    // 10000 = 123 and y is 4567 / 10 = 456. The last digit is dropped, so y stays
                    // below 1000, and buttons, clicks and delta are always zero.
                    OnMouseMove(new System.Windows.Forms.MouseEventArgs
                    (

                        System.Windows.Forms.MouseButtons.None,
                        0,
                        (int)Param / 10000,
                        (int)((long)Param % 10000L) / 10,
                        0

                    ));

                    break;


            }

        }

        #region Overridable Properties

        /// <summary>
        /// Overridden only to attach designer attributes. The DefaultValue matches the constructor,
        /// so the designer skips serializing it and Reset returns to it; BackColor and ForeColor
        /// below follow the same pattern.
        /// </summary>
        [Description("Specifies the border style.")]
        [Category("Appearance")]
        [DefaultValue(typeof(BorderStyle), "Fixed3D")]
        public override System.Windows.Forms.BorderStyle BorderStyle
        {
            get { return base.BorderStyle; }

            set
            {
                base.BorderStyle = value;
            }
        }

        [Description("Specifies the background color.")]
        [Category("Appearance")]
        [DefaultValue(typeof(Color), "Black")]
        public override Color BackColor
        {
            get { return base.BackColor; }

            set
            {
                base.BackColor = value;
            }
        }

        [Description("Specifies the foreground color.")]
        [Category("Appearance")]
        [DefaultValue(typeof(Color), "LightGreen")]
        public override Color ForeColor
        {
            get { return base.ForeColor; }

            set
            {
                base.ForeColor = value;
            }
        }

        #endregion

        #region Customized Properties

        /// <summary>
        /// Hidden from the property grid and read-only there, but still settable from code. Its
        /// only paths to the window are this setter and OnHandleCreated.
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        public double VerticalAngle
        {

            get { return m_VerticalAngle; }

            set
            {
                // An unchanged value returns before any message is sent. The comparison is exact
                // double equality, so a value that differs only by rounding is still sent.
                if (m_VerticalAngle == value) return;

                m_VerticalAngle = value;
                Msg_PutDouble(OCCVSM_PUTVERTICALANGLE, m_VerticalAngle);

            }
        }

        [Browsable(false)]
        [ReadOnly(true)]
        public double HorzontalAngle
        {
            get { return m_HorzontalAngle; }

            set
            {
                if (m_HorzontalAngle == value) return;

                m_HorzontalAngle = value;
                Msg_PutDouble(OCCVSM_PUTHORZONTALANGLE, m_HorzontalAngle);

            }
        }

        [Category("Behavior")]
        [DefaultValue(EQuadrant.One_RightUp)]
        [Description("The drawing coordinate orientation.")]
        public EQuadrant Quadrant
        {
            get { return m_Quadrant; }

            set
            {
                if (m_Quadrant == value) return;

                m_Quadrant = value;
                // The cast value is sent without a range check, so a cast integer outside 1 to 4
                // reaches the window as it is.
                Msg_PutInt32(OCCVSM_PUTQUADRANT, (int)m_Quadrant);

            }
        }

        [Category("Behavior")]
        [DefaultValue(EViewpointMode.XYZ_Space)]
        [Description("The viewpoint mode.")]
        public EViewpointMode ViewpointMode
        {
            get { return m_ViewpointMode; }

            set
            {
                if (m_ViewpointMode == value) return;

                m_ViewpointMode = value;
                Msg_PutInt32(OCCVSM_PUTVIEWPOINTMODE, (int)m_ViewpointMode);

            }
        }



        [Category("Appearance")]
        [DefaultValue(ELineStyle.Solid)]
        [Description("The drawing line style.")]
        public ELineStyle LineStyle
        {
            get { return m_LineStyle; }

            set
            {
                if (m_LineStyle == value) return;

                m_LineStyle = value;
                Msg_PutInt32(OCCVSM_PUTLINESTYLE, (int)m_LineStyle);

            }
        }

        [Category("Appearance")]
        [DefaultValue(typeof(Color), "Yellow")]
        [Description("Specifies the coordinate frame color.")]
        public Color FrameColor
        {
            get { return m_FrameColor; }

            set
            {
                // Color equality also compares whether a color is named, so Color.Yellow and
                // FromArgb with the same bits count as different and trigger a send.
                if (m_FrameColor == value) return;

                m_FrameColor = value;
                Msg_PutColor(OCCVSM_PUTFRAMECOLOR, m_FrameColor);

            }
        }

        [Category("Appearance")]
        [DefaultValue(typeof(Color), "Black")]
        [Description("Specifies the fill color.")]
        public Color FillColor
        {
            get { return m_FillColor; }

            set
            {
                if (m_FillColor == value) return;

                m_FillColor = value;
                Msg_PutColor(OCCVSM_PUTFILLCOLOR, m_FillColor);

            }
        }

        [Category("Appearance")]
        [DefaultValue(typeof(Color), "LightGray")]
        [Description("Specifies the grid color.")]
        public Color GridColor
        {
            get { return m_GridColor; }

            set
            {
                if (m_GridColor == value) return;

                m_GridColor = value;
                Msg_PutColor(OCCVSM_PUTGRIDCOLOR, m_GridColor);

            }
        }

        [Category("Appearance")]
        [DefaultValue(typeof(Color), "LightGray")]
        [Description("Specifies the text color.")]
        public Color TextColor
        {
            get { return m_TextColor; }

            set
            {
                if (m_TextColor == value) return;

                m_TextColor = value;
                Msg_PutColor(OCCVSM_PUTTEXTCOLOR, m_TextColor);

            }
        }


        [Category("Appearance")]
        [DefaultValue(typeof(Color), "Yellow")]
        [Description("Specifies the caret color.")]
        public Color CaretColor
        {
            get { return m_CaretColor; }

            set
            {
                if (m_CaretColor == value) return;

                m_CaretColor = value;
                Msg_PutColor(OCCVSM_PUTCARETCOLOR, m_CaretColor);

            }
        }

        /// <summary>
        /// Nothing is cached for this property. The getter asks the window on every read, and the
        /// setter only sends, so a value set with no handle is lost and a read with no handle
        /// returns all zeros.
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        public TObjectMargin ObjectMargin
        {
            get
            {
                TObjectMargin Margin = new TObjectMargin(0, 0, 0, 0, 0, 0);

                if (Handle != IntPtr.Zero)
                {
                    // The buffer is sized from the struct so there is room for all six doubles. It
                    // is freed only after the result has been copied out.
                    IntPtr pData = JMarshal.AllocHGlobal(Marshal.SizeOf(Margin));

                    // The margin travels by pointer in the last parameter and is read back into
                    // the struct after the call returns.
                    WinApi.SendMessage(Handle, OCCVSM_GETMARGIN, IntPtr.Zero, pData);
                    Margin = (TObjectMargin)Marshal.PtrToStructure(pData, typeof(TObjectMargin));


                    JMarshal.FreeHGlobal(pData);
                }

                return Margin;

            }

            set
            {
                if (Handle != IntPtr.Zero)
                {

                    IntPtr pData = JMarshal.AllocHGlobal(Marshal.SizeOf(value));


                    // fDeleteOld is false because the buffer is fresh and the struct holds only
                    // doubles, so there is nothing old to release.
                    Marshal.StructureToPtr(value, pData, false);
                    WinApi.SendMessage(Handle, OCCVSM_PUTMARGIN, IntPtr.Zero, pData);

                    JMarshal.FreeHGlobal(pData);
                }
            }
        }

        #endregion

        #region Main Methods

        public void BeginDraw()
        {
            // Without a handle this returns silently; the other draw methods below follow the same
            // rule.
            if (this.Handle.Equals(IntPtr.Zero)) return;

            OcUser.OCCanvas_BeginDraw(this.Handle);
        }

        public void EndDraw()
        {
            if (this.Handle.Equals(IntPtr.Zero)) return;

            OcUser.OCCanvas_EndDraw(this.Handle);
        }

        public void FillCircle
        (
            double cx,
            double cy,
            double cz,
            double radius
        )
        {
            if (this.Handle.Equals(IntPtr.Zero)) return;

            // The centre coordinates and radius are passed on without any conversion here.
            OcUser.OCCanvas_FillCircle(this.Handle, cx, cy, cz, radius);
        }

        public void DrawGrid()
        {
            if (this.Handle.Equals(IntPtr.Zero)) return;

            OcUser.OCCanvas_DrawGrid(this.Handle);
        }

        public void DrawFrame()
        {
            if (this.Handle.Equals(IntPtr.Zero)) return;

            OcUser.OCCanvas_DrawFrame(this.Handle);
        }

        public void CancelZoom()
        {
            // Unlike the draw calls there is no handle check here; the base helper receives only
            // the action id.
            Msg_ExecuteAction(OCCVSM_CANCELZOOM);
        }

        public void ZoomBack()
        {
            Msg_ExecuteAction(OCCVSM_ZOOMBACK);
        }

        public void ToggleZoomFrame()
        {
            Msg_ExecuteAction(OCCVSM_TOGGLEZOOMFRAME);
        }


        #endregion

    }

}
