/*
 * Models a push-button switch part whose single pin outputs TTL high while idle and low while
 * pressed. The pin owns a rectangle shape that acts as the button, and that shape's mouse events
 * drive the voltage through SetValueTTL. When the part moves, the location setter repositions the
 * button. GetAllShape and SetParent both include the button, so it is drawn in the same container
 * as the part.
 */
using System;
using System.Drawing;
using Microsoft.VisualBasic.PowerPacks;
using System.Windows.Forms;

namespace ElraRex
{
    class PartSwitch01 : Part
    {
        // SW Part's Pin
        private SwitchPartPin partPin = new SwitchPartPin();


        public PartSwitch01()
        {
            PartName = "SWITCH01";
            PartSize = new Size(6, 6);
            partPin.PinLocation = new Point(0, 3);                // Pin의 위치는 항상 0에서 (가로)
            partPin.Name = "I0";
            // This is the button's offset inside the part, in grid cells, and ApplyPostion uses it
            // to place the button.
            partPin.PartLocationInPart = new Point(1, 1);                // 버튼을 그릴 위치
            AddPartPin(partPin);
            // Calling InitRun here gives the pin a high output before any run starts.
            InitRun();
        }
        public override System.Drawing.Point PartLocation
        {
            get
            {
                return PartGrid.PartLocation;
            }
            set
            {
                PartGrid.PartLocation = value;
                base.Location = new Point(PartGrid.PartLocation.X * GridSize, PartGrid.PartLocation.Y * GridSize);
                // The loop casts every pin to SwitchPartPin, so any pin added to this part must be
                // of that type.
                foreach (SwitchPartPin p in PartPins)
                {
                    p.ApplyPostion( PartLocation );
                }
            }
        }

        public override Microsoft.VisualBasic.PowerPacks.Shape[] GetAllShape()
        {
            System.Collections.Generic.List<Shape> objs = new System.Collections.Generic.List<Shape>();
            foreach (PartPin p in PartPins)
            {
                if (p is SwitchPartPin)
                {
                    SwitchPartPin sp = p as SwitchPartPin;
                    objs.Add(sp.oButton);
                }
            }
            objs.Add(this);
            return objs.ToArray();
        }

        public override void SetParent(ShapeContainer _c)
        {
            this.Parent = _c;

            foreach (PartPin p in PartPins)
            {
                if (p is SwitchPartPin)
                {
                    SwitchPartPin sp = p as SwitchPartPin;
                    // The button must share the part's container, or it would not appear with the
                    // part.
                    sp.oButton.Parent = _c;
                }
            }
        }
        public override void InitRun()
        {
            // TxPartsValue is cleared before the start voltage is set, so no earlier values
            // remain.
            partPin.TxPartsValue.Clear();
            partPin.TxPartsValue.StartVoltage = TTL_HIGH_VOLTAGE;
            // This setter also repaints the button in its released colour and sets Value from the
            // high-voltage resource.
            partPin.SetValueTTL = true;
            partPin.SetValue(TTL_HIGH_VOLTAGE);
        }
        public override int DoWork()
        {
            // DoWork only acknowledges the flag, because voltage changes come from the button's
            // mouse events.
            if (PartGrid.m_bPartsValueChanged)
            {
                PartGrid.m_bPartsValueChanged = false;
            }
            return 0;
        }
        public override void ReConnected(PartPin _p)
        {
        }
        public override void Selected(bool _b)
        {
        }
        public override void SetSkinNumber(int _num)
        {
        }

    }
    /// <summary>
    /// A pin that carries its own push-button shape, whose presses switch the pin between the TTL
    /// low and high resource voltages.
    /// </summary>
    class SwitchPartPin : PartPin
    {
        // PushButton
        private RectangleShape m_Button     = new RectangleShape();
        public RectangleShape oButton
        {
            get
            {
                return m_Button;
            }
            set {
                m_Button = value;
            }
        }
        private Point m_LocationInPart = new Point(0, 0);
        public SwitchPartPin()
        {
            this.oButton.BackStyle = BackStyle.Opaque;
            this.oButton.FillColor = System.Drawing.SystemColors.ControlLightLight;
            this.oButton.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.oButton.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.oButton.BorderWidth = 1;
            if (this.oButton.BorderWidth < 1)
            {
                this.oButton.BorderWidth = 1;
            }
            // This starting location is replaced by ApplyPostion once the part's location is set.
            this.oButton.Location = new System.Drawing.Point(32, 421);
            // The button is four cells plus two thirds of a cell wide and tall, using integer
            // division; with a GridSize of 12 that is 48 + 8 = 56 pixels.
            this.oButton.Size = new System.Drawing.Size(GridSize * 4 + GridSize / 3 * 2, GridSize * 4 + GridSize / 3 * 2);
            oButton.MouseDown += new MouseEventHandler(oButton_MouseDown);
            oButton.MouseUp += new MouseEventHandler(oButton_MouseUp);
            oButton.MouseLeave += new EventHandler(oButton_MouseLeave);
            
            SetValueTTL = true;
        }
        void oButton_MouseDown(object sender, MouseEventArgs e)
        {
            System.Diagnostics.Trace.Write("oButton_MouseDown");
            // Pressing the button drives the pin low.
            SetValueTTL = false;
        }
        void oButton_MouseUp(object sender, MouseEventArgs e)
        {
            System.Diagnostics.Trace.Write("oButton_MouseUp");
            SetValueTTL = true;
        }
        void oButton_MouseLeave(object sender, EventArgs e)
        {
            // Leaving the button restores high, so the pin does not stay low when the mouse is
            // released outside it.
            SetValueTTL = true;
        }
        // switch On/Off
        public bool SetValueTTL
        {
            set
            {
                // True gives the released colour and the high voltage, false gives the pressed
                // colour and the low voltage. Both voltages are parsed from resource strings and
                // written to StartVoltage and Value.
                if (value)
                {
                    // on
                    this.oButton.FillColor = System.Drawing.SystemColors.ControlLightLight;
                    this.TxPartsValue.StartVoltage = Convert.ToDouble(ElraRex.Properties.Resources.TTL_HIGH_5V);

                    Value = Convert.ToDouble(ElraRex.Properties.Resources.TTL_HIGH_5V);
                }
                else
                {
                    // off
                    this.oButton.FillColor = System.Drawing.SystemColors.ControlLight;
                    this.TxPartsValue.StartVoltage = Convert.ToDouble(ElraRex.Properties.Resources.TTL_LOW_0V);

                    Value = Convert.ToDouble(ElraRex.Properties.Resources.TTL_LOW_0V);
                }
            }
        }

        public Point PartLocationInPart
        {
            get
            {
                return m_LocationInPart;
            }
            set
            {
                m_LocationInPart = value;
            }
        }

        public void ApplyPostion( Point _partLoc )
        {
            // The button sits at part plus offset in cells, shifted up and left by a third of a
            // cell; a part at (10,5) with offset (1,1) and a GridSize of 12 gives (128,68).
            this.oButton.Location = new Point((_partLoc.X + m_LocationInPart.X) * GridSize - (GridSize / 3), (_partLoc.Y + m_LocationInPart.Y) * GridSize - (GridSize / 3));
        }
    }
}
