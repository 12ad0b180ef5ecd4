/*
 * Positions and clears a 16-by-2 character LCD made of 5x8 character cells. The Cell list starts
 * empty and must be filled by the caller. ApplyPostion insets the display two grid units from the
 * part's corner and passes that origin, with a dot pitch of CellWidth, down to every character.
 */
using System.Collections.Generic;
using System.Drawing;

using ElraRex.Properties;

namespace ElraRex
{
    class ShapeLCDCell_16x2
    {
        public readonly int CellXCount = 16;
        public readonly int CellYCount = 2;
        public readonly int CellWidth = 3;

        private int m_iGridSize = ElraRex.Properties.Settings.Default.GRID_SIZE;
        private List<ShapeLCDCell_5x8> m_Cell = new List<ShapeLCDCell_5x8>();
        private Point m_ptLocation = new Point(0, 0);

        public int GridSize
        {
            set { m_iGridSize = value; }
            get { return m_iGridSize; }
        }
        public List<ShapeLCDCell_5x8> Cell
        {
            set { m_Cell = value; }
            get { return m_Cell; }
        }
        public Point Location
        {
            set { m_ptLocation = value; }
            get { return m_ptLocation; }
        }

        public ShapeLCDCell_16x2()
        {
        }

        public void ApplyPostion(Point _partLoc)
        {
            Location = new Point(_partLoc.X + GridSize * 2, _partLoc.Y + GridSize * 2);
            foreach (ShapeLCDCell_5x8 cell in Cell)
            {
                // Each character uses its own CellLocation to pick its slot, so a character left
                // at (0,0) lands on the first one.
                cell.ApplyPostion(Location, CellWidth);
            }
        }

        public void DataClear()
        {
            foreach (ShapeLCDCell_5x8 cell in Cell)
            {
                cell.DataClear();
            }
        }

    }
}
