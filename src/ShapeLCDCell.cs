/*
 * Holds the state and pixel position of one dot of a character-LCD cell. Its on/off bit selects a
 * red or white brush, and its position is the owner's pixel origin offset by its column and row
 * times a dot pitch.
 */
using System.Drawing;
using VBPowerPack = Microsoft.VisualBasic.PowerPacks;

using ElraRex.Properties;

namespace ElraRex
{
    class ShapeLCDCell
    {
        private Brush m_brush = Brushes.Red;
        private int m_iGridSize = ElraRex.Properties.Settings.Default.GRID_SIZE;
        private bool m_DataBit = true;
        private Point m_ptCellLocation = new Point(0, 0);
        private Point m_ptLocation = new Point(0, 0);

        public Brush oBrush
        {
            set { m_brush = value; }
            get { return m_brush; }
        }
        public int GridSize
        {
            set { m_iGridSize = value; }
            get { return m_iGridSize; }
        }
        public bool DataBit
        {
            set
            {
                // Keeps the brush in step with the bit: set means red, cleared means white.
                m_DataBit = value;
                if (m_DataBit)
                    oBrush = Brushes.Red;
                else
                    oBrush = Brushes.White;
            }
            get { return m_DataBit; }
        }
        public Point CellLocation
        {
            set { m_ptCellLocation = value; }
            get { return m_ptCellLocation; }
        }
        public Point Location
        {
            set { m_ptLocation = value; }
            get { return m_ptLocation; }
        }

        public ShapeLCDCell()
        {
            CellLocation = new Point(0, 0);
        }

        public void ApplyPostion(Point _partLoc, int _CellWidth)
        {
            // This is pixel arithmetic, not grid units: origin (100,50), dot (2,3) and pitch 3
            // give (106,59).
            Location = new Point(_partLoc.X + CellLocation.X * _CellWidth, _partLoc.Y + CellLocation.Y * _CellWidth);
        }

        public void DataClear()
        {
            // Clearing goes through the DataBit setter, so the brush turns white as well.
            DataBit = false;
        }

    }
}
