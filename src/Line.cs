/*
 * Holds one wire placed on the board. It owns a grid-snapped line shape and passes the shape's
 * events out as wire-level events. A mouse press on the shape raises eSelectedWire with this wire.
 * When the shape raises its clear-connection event, the wire logs it and raises eReConnection with
 * itself. The wire also keeps a name, a start offset and the list of part pins it is attached to,
 * and converts pixel positions to grid cells.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic.PowerPacks;

namespace ElraRex
{
    /// <summary>
    /// 보드에 배치되는 선
    /// </summary>
    class Line
    {
        /// <summary>
        /// Created along with the wire; the constructor sets its look, position and event handlers.
        /// </summary>
        SELRALINLineShape m_LShape = new SELRALINLineShape();
        string m_strName = "";
        Label lblLineName = new Label();
        bool m_bIsUserName = false;
       
        /// <summary>
        /// 선의 이름은 자동으로 생성 되며 사용자가 바꿀순있다
        /// </summary>
        eventReConnection m_eReConnection;
        /// <summary>
        /// Backing delegates for the custom event accessors; each one stays null until a handler is
        /// added.
        /// </summary>
        eventSelectedWire m_eSelectedWire;

        #region Event

        public event eventReConnection eReConnection
        {
            add { m_eReConnection += value; }
            remove { m_eReConnection -= value; }
        }

        public event eventSelectedWire eSelectedWire
        {
            add { m_eSelectedWire += value; }
            remove { m_eSelectedWire -= value; }
        }

        #endregion
        #region Gets And Sets

        public SELRALINLineShape LShape
        {
            get { return m_LShape; }
            set { m_LShape = value; }
        }
        public bool IsUserName
        {
            get { return m_bIsUserName; }
            set { m_bIsUserName = value; }
        }

        public string Name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }
        Point m_ptStart = new Point(0, 0);
        public Point StartPt
        {
            get { return m_ptStart; }
            set { m_ptStart = value; }
        }

        private List<PartPin> m_Pins = new List<PartPin>();
        public List<PartPin> PartPins
        {
            get { return m_Pins; }
            set { m_Pins = value; }
        }
        
        #endregion
      
        /// <summary>
        /// 보드에 올라가는 선 
        /// </summary>
        public Line()
        {
            m_LShape.BorderColor = System.Drawing.Color.Black;
            m_LShape.BorderWidth = 1;
            m_LShape.Cursor = System.Windows.Forms.Cursors.SizeAll;
            m_LShape.Name = "lineShape1";
          
            // Both handlers are attached once here, so the shape's events reach this wire for as
            // long as it exists.
            m_LShape.MouseDown += new System.Windows.Forms.MouseEventHandler(LShape_MouseDown);
            m_LShape.eClearPartConnection += new eventClearPartConnection(LShape_eClearPartConnection);

            // The name is generated from the current UTC file time, so two wires created within
            // the same clock tick get the same name.
            Name = "L" + DateTime.Now.ToFileTimeUtc().ToString();
            // These are grid coordinates. The shape multiplies them by its own GridSize; with the
            // default of 8, the wire runs from pixel (24,24) to (72,24).
            m_LShape.EdgePt1 = new Point(3, 3);
            m_LShape.EdgePt2 = new Point(9, 3);

        }

        void LShape_MouseDown(object sender, MouseEventArgs e)
        {
            if (null != m_eSelectedWire)
            {
                m_eSelectedWire(this);
            }    
        }

        /// <summary>
        /// Read from settings once, when the wire is constructed. Later changes to the setting do
        /// not affect an existing wire.
        /// </summary>
        int m_iGridSize = Properties.Settings.Default.GRID_SIZE;
        public int GridSize
        {
            get { return m_iGridSize; }
            set { m_iGridSize = value; }
        }
        /// <summary>
        /// Converts a pixel point to a grid cell using integer division, adding StartPt.Y to Y
        /// only. For example, with GridSize 8, _p = (20,5) and StartPt.Y = 11, the result is (2,2).
        /// </summary>
        public Point LocationToPartLocation(Point _p)
        {
            return new Point((_p.X / GridSize), ((_p.Y + StartPt.Y) / GridSize));

        }
        /// <summary>
        /// Same conversion, but first adds the offset _p2 to _p.
        /// </summary>
        public Point LocationToPartLocation(Point _p, Point _p2)
        {
            return new Point(((_p.X + _p2.X) / GridSize), ((_p.Y + _p2.Y + StartPt.Y) / GridSize));

        }
        
        /// <summary>
        /// Turns the shape's parameterless event into eReConnection, which carries this wire as its
        /// argument.
        /// </summary>
        void LShape_eClearPartConnection()
        {
            System.Diagnostics.Trace.Write("LShape_eClearPartConnection");
            if( null != m_eReConnection)
            {
                m_eReConnection(this);
            }
            

        }
    }
}
