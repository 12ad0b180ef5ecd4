/*
 * Draws a 16×2 character LCD made of 5×8 dot cells and scales it to fill the control's area inside
 * its padding. Callers either write one character cell from a packed bit pattern with SetValue, or
 * change m_DotData directly. DataClear blanks every dot. SetValue and DataClear call Invalidate,
 * and Paint redraws the whole grid from m_DotData. Dots set to 0 are painted white and any other
 * value is painted red.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;


namespace ElraRex
{
    public partial class CtrlCLcd16x2 : UserControl
    {
        /// <summary>
        /// Logical drawing width in grid pixels: 16 characters × 5 dots × 2 pixels, plus 16
        /// one-pixel gaps, which gives 176.
        /// </summary>
        private int gridWidth = 16 * 5 * 2 + 16;
        /// <summary>
        /// Logical drawing height: 2 rows × 8 dots × 2 pixels, plus 2 gaps, which gives 34.
        /// </summary>
        private int gridHeight = 2 * 8 * 2 + 2;
        private readonly Size CharCount = new Size(16, 2);
        private readonly Size DotCount = new Size(5, 8);
        /// <summary>
        /// Indexed as [character column, character row, dot column, dot row]. Paint treats 0 as an
        /// unlit dot and any other value as a lit dot.
        /// </summary>
        public Byte[, ,,] m_DotData = new Byte[16, 2, 5, 8];
        
        public CtrlCLcd16x2()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Reads the low 40 bits of _fontdata, least significant bit first, filling one 5-dot row
        /// before moving to the next. Bit 0 sets dot (0,0), bit 4 sets dot (4,0) and bit 5 sets dot
        /// (0,1). Higher bits are ignored. An x outside 0–15 or a y outside 0–1 throws
        /// IndexOutOfRangeException.
        /// </summary>
        public void SetValue(int x, int y, UInt64 _fontdata)
        {
            for (int j = 0; j < DotCount.Height; j++)
            {
                for (int i = 0; i < DotCount.Width; i++)
                {
                    m_DotData[x, y, i, j] = 0x01UL == _fontdata % 2UL ? (Byte)1 : (Byte)0;
                    _fontdata = _fontdata / 2UL;
                }
            }
            this.Invalidate();
        }
        public void DataClear()
        {
            for (int x = 0; x < CharCount.Width; x++)
            {
                for (int y = 0; y < CharCount.Height; y++)
                {
                    for (int i = 0; i < DotCount.Width; i++)
                    {
                        for (int j = 0; j < DotCount.Height; j++)
                        {
                            m_DotData[x, y, i, j] = 0;
                        }
                    }
                }
            }
            this.Invalidate();
        }

        private void CtrlCLcd16x2_Load(object sender, EventArgs e)
        {
            // Turns on double-buffered user painting so that the full redraw on each Invalidate
            // does not flicker.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            
            
        }

        private void CtrlCLcd16x2_Resize(object sender, EventArgs e)
        {
            // The scale mapping in Paint depends on the control's size, so any resize needs a full
            // repaint.
            this.Invalidate();
        }

        private void CtrlCLcd16x2_Paint(object sender, PaintEventArgs e)
        {
            RectangleF rtGrid = new RectangleF(0, 0, gridWidth, gridHeight);
            RectangleF rtDisplay = new RectangleF(this.Padding.Left, this.Padding.Top, this.Width - this.Padding.Left - this.Padding.Right, this.Height - this.Padding.Top - this.Padding.Bottom);
            // Maps the fixed 176×34 grid onto the padded client rectangle, so every coordinate
            // below is in grid pixels, whatever the control's real size.
            GraphicsContainer con = e.Graphics.BeginContainer(rtDisplay, rtGrid, GraphicsUnit.Pixel);

            for (int i = 0; i < CharCount.Width; i++)
            {
                for (int j = 0; j < CharCount.Height; j++)
                {
                    for (int x = 0; x < DotCount.Width; x++)
                    {
                        for (int y = 0; y < DotCount.Height; y++)
                        {
                            // Each character is 11 pixels wide (5 dots × 2, plus a 1-pixel gap).
                            // For example, character 1, dot 2 starts at 11 + 4 = 15, and the last
                            // dot ends at pixel 175.
                            int x1 = i * (DotCount.Width * 2 + 1) + x * 2;
                            // Each character row is 17 pixels high (8 dots × 2, plus a 1-pixel
                            // gap). For example, row 1, dot 7 starts at 17 + 14 = 31.
                            int y1 = j * (DotCount.Height * 2 + 1) + y * 2;
                            Rectangle rect = new Rectangle(x1, y1, 2, 2);
                            if (m_DotData[i, j, x, y] == 0)
                            {
                                e.Graphics.FillRectangle(Brushes.White, rect);
                            }
                            else
                            {
                                e.Graphics.FillRectangle(Brushes.Red, rect);
                            }
                        }
                    }
                }
            }

            e.Graphics.EndContainer(con);
        }
    }
}
