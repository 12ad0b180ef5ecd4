using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic.PowerPacks;

namespace ElraRex
{
    /// <summary>
    /// 16x2 character LCD module. Its 16 pins lie along the bottom edge in CLCD_PIN_NAME order and
    /// its controller takes an HD44780-style 8-bit bus; the characters show on a CtrlCLcd16x2.
    /// </summary>
    class PartCLCDABC016002E57 : Part
    {
        CtrlCLcd16x2 m_ctrlLcd = new CtrlCLcd16x2();
        /// <summary>
        /// DDRAM address: 0x00-0x0F is line 1, 0x40-0x4F line 2.
        /// </summary>
        int m_iAddress = 0;
        bool m_bIncrement = true;
        bool m_bBeforeE = false;

        public PartCLCDABC016002E57()
        {
            PartName = "CLCD_ABC016002E57";
            PartSize = new Size(48, 16);
            // Constructing a font fills the shared glyph table.
            new LCDFont();

            foreach (CLCD_PIN_NAME ePin in Enum.GetValues(typeof(CLCD_PIN_NAME)))
            {
                PartPin _p = new PartPin();
                // Like a module's header: one pin every two grid units along the bottom edge.
                _p.PinLocation = new Point(4 + (int)ePin * 2, -1);
                _p.Name = ePin.ToString();
                AddPartPin(_p);
            }

            m_ctrlLcd.Name = "ctrlCLcd16x2";
            m_ctrlLcd.Size = new Size(44 * GridSize, 17 * GridSize / 2);
        }

        public override Point PartLocation
        {
            get { return PartGrid.PartLocation; }
            set
            {
                PartGrid.PartLocation = value;
                Location = new Point(PartGrid.PartLocation.X * GridSize, PartGrid.PartLocation.Y * GridSize);
                // The display sits two grid units in from the part's corner.
                m_ctrlLcd.Location = new Point((PartLocation.X + 2) * GridSize, (PartLocation.Y + 2) * GridSize);
            }
        }
        public override Shape[] GetAllShape()
        {
            List<Shape> _list = new List<Shape>();
            _list.Add(this);
            return _list.ToArray();
        }
        public override List<Control> GetAllControls()
        {
            List<Control> _list = new List<Control>();
            _list.Add(m_ctrlLcd);
            return _list;
        }
        public override void SetParent(ShapeContainer _c)
        {
            this.Parent = _c;
            m_ctrlLcd.Parent = _c;
        }
        public override void SetSkinNumber(int _num)
        {
        }

        public override void InitRun()
        {
            m_iAddress = 0;
            m_bIncrement = true;
            m_bBeforeE = false;
            InvokeLcd(m_ctrlLcd.DataClear);
        }

        /// <summary>
        /// A pin is high when the level it receives is above TTL_MIDDLE_VOLTAGE.
        /// </summary>
        private bool IsHigh(CLCD_PIN_NAME _pin)
        {
            return PartPins[(int)_pin].RxPartsValue.StartVoltage > TTL_MIDDLE_VOLTAGE;
        }

        /// <summary>
        /// The controller latches D0-D7 on the falling edge of E while RW is low (a write): RS
        /// low is an instruction, RS high is data. A read changes nothing.
        /// </summary>
        public override int DoWork()
        {
            bool bE = IsHigh(CLCD_PIN_NAME.E);
            if (m_bBeforeE && !bE && !IsHigh(CLCD_PIN_NAME.RW))
            {
                int iData = 0;
                for (int i = 0; i < 8; i++)
                {
                    if (IsHigh(CLCD_PIN_NAME.D0 + i))
                    {
                        iData |= 1 << i;
                    }
                }
                if (IsHigh(CLCD_PIN_NAME.RS))
                {
                    WriteData(iData);
                }
                else
                {
                    WriteInstruction(iData);
                }
            }
            m_bBeforeE = bE;
            return 1;
        }

        /// <summary>
        /// Clear display, return home, entry mode set and set DDRAM address act; the other
        /// instructions are accepted and change nothing.
        /// </summary>
        private void WriteInstruction(int _iCode)
        {
            if ((_iCode & 0x80) != 0)
            {
                m_iAddress = _iCode & 0x7F;
            }
            else if (_iCode >= 0x08)
            {
            }
            else if (_iCode >= 0x04)
            {
                m_bIncrement = (_iCode & 0x02) != 0;
            }
            else if (_iCode >= 0x02)
            {
                m_iAddress = 0;
            }
            else if (_iCode == 0x01)
            {
                m_iAddress = 0;
                InvokeLcd(m_ctrlLcd.DataClear);
            }
        }

        /// <summary>
        /// The glyph goes to the current address, when that address is on the screen, and the
        /// address moves on by the entry mode.
        /// </summary>
        private void WriteData(int _iCode)
        {
            int x = m_iAddress & 0x3F;
            int y = m_iAddress >> 6;
            if (x < 16)
            {
                InvokeLcd(delegate { m_ctrlLcd.SetValue(x, y, LCDFont.LCD_FONT[_iCode]); });
            }
            m_iAddress = (m_iAddress + (m_bIncrement ? 1 : -1)) & 0x7F;
        }

        /// <summary>
        /// Runs on the display's own thread, as ShapeLed.SetColor does.
        /// </summary>
        private void InvokeLcd(MethodInvoker _method)
        {
            if (m_ctrlLcd.InvokeRequired)
            {
                m_ctrlLcd.Invoke(_method);
            }
            else
            {
                _method();
            }
        }
    }
}
