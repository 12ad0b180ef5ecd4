/*
 * Draws a wire as a line whose two ends, EdgePt1 and EdgePt2, are held in grid cells and converted
 * to pixel coordinates by multiplying by GridSize. It works out the pixel bounding box and a 6×6
 * hit box around each end. SetSelect uses these boxes to decide whether a click grabbed an end or
 * the whole line, then marks the line selected, which turns it aqua. ClearPartConnection raises an
 * event that the owning wire listens for.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.VisualBasic.PowerPacks;
using System.Diagnostics;

namespace ElraRex
{
    /// <summary>
    /// 선라인
    /// </summary>
    class SELRALINLineShape : LineShape
    {
        /// <summary>
        /// Read once at construction. Changing GridSize later moves nothing until EdgePt1 or
        /// EdgePt2 is set again.
        /// </summary>
        private int m_iGridSize = Properties.Settings.Default.GRID_SIZE;
        private Point m_EdgePt1 = new Point();
        private Point m_EdgePt2 = new Point();
        private Point m_EdgeShadowPt1 = new Point();
        private Point m_EdgeShadowPt2 = new Point();

        private eventClearPartConnection m_eClearPartConnection;
        private LINE_MODE lineMode;
        private bool m_bLineSelected = false;

        #region Event

        public event eventClearPartConnection eClearPartConnection
        {
            add { m_eClearPartConnection += value; }
            remove { m_eClearPartConnection -= value; }
        }

        #endregion
        #region Get, Set

        public int GridSize
        {
            get { return m_iGridSize; }
            set { m_iGridSize = value; }
        }
        public SELRALINLineShape()
        {
            
        }
        public Point EdgePt1
        {
            get { return m_EdgePt1; }
            // Keeps the grid point and the pixel X1/Y1 in step; assigning X1 directly would leave
            // EdgePt1 out of date.
            set { m_EdgePt1 = value;
                this.X1 = m_EdgePt1.X * GridSize;
                this.Y1 = m_EdgePt1.Y * GridSize;
            }
        }
        public Point EdgePt2
        {
            get { return m_EdgePt2; }
            set { m_EdgePt2 = value;
                this.X2 = m_EdgePt2.X * GridSize;
                this.Y2 = m_EdgePt2.Y * GridSize;
            }
        }
        /// <summary>
        /// Only stored here; nothing in this class reads or uses it.
        /// </summary>
        public Point EdgeShadowPt1
        {
            get { return m_EdgeShadowPt1; }
            set { m_EdgeShadowPt1 = value; }
        }
        public Point EdgeShadowPt2
        {
            get { return m_EdgeShadowPt2; }
            set { m_EdgeShadowPt2 = value; }
        }
        public LINE_MODE LineMode
        {
            get { return lineMode; }
            set { lineMode = value; }
        }
        public bool LineSelected
        {
            get { return m_bLineSelected; }
            // Every assignment also recolours the line through the virtual Selected method.
            set {
                m_bLineSelected = value;
                Selected(value);
            }
        }
        #endregion
        public void MoveLine(Board _board)
        {
           
            
        }

        #region Initializ

        #region Windows Form Designer generated code

        /// <summary> 
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        void InitializeComponent()
        {
        }
        #endregion
        #endregion

        /// <summary>
        /// Has no effect if no handler is attached.
        /// </summary>
        public void ClearPartConnection()
        {
            if (null != m_eClearPartConnection)
            {
                m_eClearPartConnection();
            }
        }
        /// <summary>
        /// 라인의 그려질 길이와 크기를 얻어 온다..
        /// </summary>
        public Size GetVirtualSize()
        {
            // Pixel width and height of the span between the ends. For example, (3,3) to (9,3)
            // with grid 8 gives 48×0.
            Size s = new Size();

            s.Width = Math.Abs(EdgePt1.X - EdgePt2.X) * GridSize;
            s.Height = Math.Abs(EdgePt1.Y - EdgePt2.Y) * GridSize;
            
            return s;
        }
        /// <summary>
        /// 라인이 그려질 종점 위치..
        /// </summary>
        public Point GetVirtualLocation()
        {
            // Takes the smaller coordinate on each axis, so the ends can be in either order; the
            // example above gives (24,24).
            Point p = new Point();

            p.X = (EdgePt1.X > EdgePt2.X ? EdgePt2.X : EdgePt1.X) * GridSize;
            p.Y = (EdgePt1.Y > EdgePt2.Y ? EdgePt2.Y : EdgePt1.Y) * GridSize;

            return p;
        }

        public Rectangle GetRectangleEdge1()
        {
            // A 6×6 box centred on the end pixel. Because Right = Left + 6 and the tests use <=, a
            // click 3 pixels to either side still counts.
            int iMargin = 3;
            Rectangle r = new Rectangle();
            r.Location = new Point(EdgePt1.X * GridSize - iMargin, EdgePt1.Y * GridSize - iMargin);
            r.Size = new Size(iMargin * 2, iMargin * 2);

            return r;
        }

        public Rectangle GetRectangleEdge2()
        {
            int iMargin = 3;
            Rectangle r = new Rectangle();
            r.Location = new Point(EdgePt2.X * GridSize - iMargin, EdgePt2.Y * GridSize - iMargin);
            r.Size = new Size(iMargin * 2, iMargin * 2);

            return r;
        }
        public void SetSelect(Point _p)
        {
            // _p arrives relative to the line's bounding box and is moved into the same pixel
            // space as the edge boxes. For example, a click at (1,2) on the line above becomes
            // (25,26) and falls inside edge 1's box, which runs from 21 to 27.
            _p.X = _p.X + GetVirtualLocation().X;
            _p.Y = _p.Y + GetVirtualLocation().Y;
            

            Rectangle r1 = GetRectangleEdge1();
            Rectangle r2 = GetRectangleEdge2();

            // Edge 1 is checked first, so when both boxes overlap, as on a very short line, edge 1
            // wins.
            if (r1.Left <= _p.X && _p.X <= r1.Right 
                && r1.Top <= _p.Y && _p.Y <= r1.Bottom )
            {
                Trace.Write("==================1111 모서리다.");
                LineMode = LINE_MODE.EDGE1_SEL;
            }
            else if (r2.Left <= _p.X && _p.X <= r2.Right
                && r2.Top <= _p.Y && _p.Y <= r2.Bottom)
            {
                Trace.Write("==================2222 모서리다.");
                LineMode = LINE_MODE.EDGE2_SEL;
            }
            else
            {
                // A click outside both end boxes drags the whole line.
                LineMode = LINE_MODE.Move;
            }
            // Always marks the line selected, whichever mode was chosen.
            LineSelected = true;
        }
        public virtual void Selected(bool _b)
        {
            if (_b)
            {
                this.BorderColor = System.Drawing.Color.Aqua;
                
            }
            else
            {
                this.BorderColor = System.Drawing.Color.Black;
            }
        }
    }
}
