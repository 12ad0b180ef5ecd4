/*
 * Models one segment LED of a part as a filled rectangle shape whose screen position, size and
 * colour this class sets. Position is the part's grid position plus this pin's offset, scaled by
 * GridSize. Led picks the colour from a voltage level, and every colour change goes through
 * SetColor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VBPowerPack = Microsoft.VisualBasic.PowerPacks;
using ElraRex.Properties;

namespace ElraRex
{
    class FNDPartPin : PartPin
    {
        private Point m_LocationInPart = new Point(0, 0);
        private VBPowerPack.RectangleShape m_Led = new VBPowerPack.RectangleShape();

        /// <summary>
        /// Write-only. Horizontal is four grid units long by half a unit thick, and vertical swaps
        /// the two. The half uses integer division, so GridSize 5 gives a thickness of 2.
        /// </summary>
        public bool Vertical
        {
            set
            {
                if (value)
                {
                    oLed.Size = new Size(GridSize / 2, GridSize * 4);
                }
                else
                {
                    oLed.Size = new Size(GridSize * 4, GridSize / 2);
                }
            }
        }
        public Point PartLocationInPart
        {
            set { m_LocationInPart = value; }
            get { return m_LocationInPart; }
        }
        public VBPowerPack.RectangleShape oLed
        {
            set { m_Led = value; }
            get { return m_Led; }
        }

        public FNDPartPin()
            : base()
        {
            m_Led.AccessibleRole = AccessibleRole.None;
            m_Led.FillStyle = VBPowerPack.FillStyle.Solid;
            m_Led.BorderWidth = 1;
            if (m_Led.BorderWidth < 1)
                m_Led.BorderWidth = 1;
            m_Led.Location = new System.Drawing.Point(32, 421);
            m_Led.SelectionColor = System.Drawing.SystemColors.ControlLight;
            Vertical = false;

            LedOFF();
        }

        public void ApplyPostion(Point _partLoc)
        {
            // Both points are in grid units and are summed before scaling: a part at (2,3) with
            // offset (1,0) and GridSize 10 gives pixel location (30,30).
            m_Led.Location = new Point((_partLoc.X + m_LocationInPart.X) * GridSize, (_partLoc.Y + m_LocationInPart.Y) * GridSize);
        }

        public void Led(double _d)
        {
            // The LED is active-low: a level above the threshold turns the segment off, and a
            // level equal or lower turns it on.
            if (_d > Convert.ToDouble(Resources.TTL_LOW_0V))
            {
                LedOFF();
            }
            else
            {
                LedON();
            }
        }

        public void Led()
        {
            if (Value > Convert.ToDouble(Resources.TTL_LOW_0V))
            {
                LedOFF();
            }
            else
            {
                LedON();
            }
        }

        public void LedON()
        {
            SetColor(Color.Red);
        }

        public void LedOFF()
        {
            SetColor(Color.White);
        }

        delegate void DelegateSetColor(Color _c);
        public void SetColor(Color _c)
        {
            if (oLed.Parent != null)
            {
                // Off the UI thread, SetColor re-invokes itself on the parent's thread and
                // returns, so the colour is only written there. With no parent it writes at once.
                if (oLed.Parent.InvokeRequired)
                {
                    DelegateSetColor func = SetColor;
                    oLed.Parent.Invoke(func, _c);
                    return;
                }
            }

            oLed.BorderColor = _c;
            oLed.FillColor = _c;
        }
    }
}
