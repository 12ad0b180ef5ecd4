/*
 * Draws an LED lamp as an oval plus a thin bar beside it, both placed from the owning part's grid
 * location plus a cell offset. Color changes go through SetColor, which moves to the UI thread
 * when needed and paints both shapes the same color.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic.PowerPacks;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
namespace ElraRex
{
    class ShapeLed : OvalShape
    {
        int m_iGridSize = Properties.Settings.Default.GRID_SIZE;
        RectangleShape m_Bar = new RectangleShape();
        public int GridSize
        {
            get { return m_iGridSize; }
            set { m_iGridSize = value; }
        }
        public RectangleShape oBAR
        {
            get { return m_Bar; }
            set { m_Bar = value; }
        }
        /// <summary>
        /// Offset of the lamp within its part, in grid cells.
        /// </summary>
        Point m_LocationInPart = new Point(1, 0);
        public ShapeLed()
        {
            // Starting pixel position; ApplyPostion replaces it.
            Location = new Point(31, 275);
            Name = "ovalShape1";
            Size = new Size(12, 12);
            FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;

            oBAR.BackStyle = Microsoft.VisualBasic.PowerPacks.BackStyle.Opaque;
            oBAR.BorderStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            oBAR.FillColor = SystemColors.ControlLightLight;
            oBAR.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            oBAR.FillStyle = FillStyle.Solid;
            oBAR.BorderWidth = 1;
            if (oBAR.BorderWidth < 1)
            {
                oBAR.BorderWidth = 1;
            }
            // The bar is 2 pixels wide and two grid cells tall.
            oBAR.Size = new Size(2, GridSize * 2);

        }

        public Point PartLocationInPart
        {
            get { return m_LocationInPart; }
            set { m_LocationInPart = value; }
        }
        /// <summary>
        /// Converts grid cells to pixels: a part at (10, 5) with offset (1, 0) and a grid size of
        /// 10 puts the oval at (110, 50) and the bar 3 pixels to its left at (107, 50).
        /// </summary>
        public void ApplyPostion(Point _partLoc)
        {
            Location = new Point((_partLoc.X + m_LocationInPart.X) * GridSize, (_partLoc.Y + m_LocationInPart.Y) * GridSize);
            oBAR.Location = new Point((_partLoc.X + m_LocationInPart.X) * GridSize - 3, (_partLoc.Y + m_LocationInPart.Y) * GridSize);
            
        }
        public void Led()
        {

        }
        public void LedON()
        {
            SetColor(Color.Red);
    }
        public void LedOFF()
        {
            SetColor(Color.White);
        }
        /// <summary>
        /// 30 이면 30%이다.
        /// </summary>
        /// <param name="iPercent"></param>
        public void LedON(int iPercent)
        {
            SetColor(Color.FromArgb(iPercent * 255 / 100, 0, 0));
        }
        delegate void DelegateSetColor(Color _c);
        /// <summary>
        /// When the container belongs to another thread, the call re-enters itself through Invoke
        /// so the colors are changed on the UI thread. Without a container, it sets them directly.
        /// </summary>
        public void SetColor(Color _c)
        {
            if (this.Parent != null && this.Parent.InvokeRequired)
            {
                DelegateSetColor _dSetColor = new DelegateSetColor(SetColor);
                this.Parent.Invoke(_dSetColor, _c);
            }
            else
            {
                this.BorderColor = _c;
                this.FillColor = _c;
                oBAR.BorderColor = _c;
                oBAR.FillColor = _c;
            }
        }
        /// <summary>
        /// Returns the oval and the bar so the owner can add both to a container.
        /// </summary>
        public Shape[] GetAllShape()
        {
            List<Shape> _list = new List<Shape>();
            _list.Add(this);
            _list.Add(oBAR);
            return _list.ToArray();
        }
    }
}
