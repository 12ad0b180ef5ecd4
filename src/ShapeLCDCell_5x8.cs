/*
 * Represents one LCD character as a 5-column by 8-row array of dots, built in the constructor with
 * each dot holding its column and row. The indexer maps a linear index to a dot in row-major
 * order, and SetFont loads a bit pattern through it. ApplyPostion places the character on the
 * display and then places every dot relative to it.
 */
using System;
using System.Drawing;
using VBPowerPack = Microsoft.VisualBasic.PowerPacks;
using ElraRex.Properties;

namespace ElraRex
{
    class ShapeLCDCell_5x8
    {
        private readonly int CellLength = 5;
        private readonly int CellHeight = 8;
        private int m_iGridSize = ElraRex.Properties.Settings.Default.GRID_SIZE;
        private Point m_ptCellLocation = new Point(0, 0);
        private Point m_ptLocation = new Point(0, 0);
        private ShapeLCDCell[,] m_Cell = new ShapeLCDCell[5, 8];

        public int GridSize
        {
            set { m_iGridSize = value; }
            get { return m_iGridSize; }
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
        public ShapeLCDCell[,] Cell
        {
            set { m_Cell = value; }
            get { return m_Cell; }
        }

        public ShapeLCDCell_5x8()
        {
            for (int y = 0; y < CellHeight; ++y)
            {
                for (int x = 0; x < CellLength; ++x)
                {
                    Cell[x, y] = new ShapeLCDCell();
                    Cell[x, y].CellLocation = new Point(x, y);
                }
            }

        }

        public int Length { get { return CellLength * CellHeight; } }

        public ShapeLCDCell this[int index]
        {
            get
            {
                // Row-major with five dots per row: index 12 gives column 2, row 2. Indexes of 40
                // and up, or negative ones, fall outside the array and throw.
                int x = index % 5;
                int y = index / 5;
                return Cell[x, y];
            }
            set
            {
                int x = index % 5;
                int y = index / 5;
                Cell[x, y] = value;
            }
        }

        public void SetFont(ulong _fontdata)
        {
            // Bits are taken lowest first, so bit i of the value drives dot i. For example, 0b101
            // lights dots 0 and 2 of the top row and clears the rest, and only the low 40 bits are
            // read.
            for (int i = 0; i < Length; ++i)
            {
                this[i].DataBit = 1 == _fontdata % 2;
                _fontdata /= 2;
            }
        }

        public void ApplyPostion(Point _partLoc, int _CellWidth)
        {
            // Characters step 6 dots across and 11 down, leaving one empty dot column and three
            // empty dot rows between them. With pitch 3, character (1,1) sits 18 pixels right and
            // 33 down from the display origin.
            Location = new Point(_partLoc.X + CellLocation.X * _CellWidth * 6, _partLoc.Y + CellLocation.Y * _CellWidth * 11);

            ShapeLCDCell cell;
            // The loops use the array's actual bounds, so every dot of whatever array Cell holds
            // is visited.
            int iUpperX = Cell.GetUpperBound(0);
            int iUpperY = Cell.GetUpperBound(1);
            int iLowerX = Cell.GetLowerBound(0);
            int iLowerY = Cell.GetLowerBound(1);
            for (int x = iLowerX; x <= iUpperX; ++x)
            {
                for (int y = iLowerY; y <= iUpperY; ++y)
                {
                    cell = Cell[x, y];
                    cell.ApplyPostion(Location, _CellWidth);
                }
            }
        }

        public void DataClear()
        {
            ShapeLCDCell cell;
            int iUpperX = Cell.GetUpperBound(0);
            int iUpperY = Cell.GetUpperBound(1);
            int iLowerX = Cell.GetLowerBound(0);
            int iLowerY = Cell.GetLowerBound(1);
            for (int x = iLowerX; x <= iUpperX; ++x)
            {
                for (int y = iLowerY; y <= iUpperY; ++y)
                {
                    cell = Cell[x, y];
                    cell.DataClear();
                }
            }
        }
    }
}
