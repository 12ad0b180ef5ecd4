/*
 * Models a fixed-voltage supply part with a single output pin. The constructor sets the grid
 * voltage to 5.0, hides the pin and unit labels, and registers the pin. InitRun pushes the grid's
 * voltage onto that pin. DoWork re-runs InitRun once each time the grid's change flag is raised,
 * and ReConnected re-runs it when a pin is connected again.
 */
using System.Drawing;
using Microsoft.VisualBasic.PowerPacks;
using System.Windows.Forms;

namespace ElraRex
{
    class PartPower : Part
    {
        // Power Part's Pin
        private PartPin partPinVCC = new PartPin();


        public PartPower()
        {
            PartGrid.Voltage = 5.0;
            PartGrid.VisiblePinName = false;
            PartGrid.DisUnitName.Visible = false;


            PartName = "POWER";
            // Size and pin location are in grid cells, not pixels.
            PartSize = new Size(4, 2);
            partPinVCC.PinLocation = new Point(0, 1);                // Pin의 위치는 항상 0에서 (가로)
            partPinVCC.Name = "0";
            AddPartPin(partPinVCC);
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
                // Pixels are grid cells times GridSize, so cell (3,2) with a GridSize of 10 lands
                // at (30,20).
                base.Location = new Point(PartGrid.PartLocation.X * GridSize, PartGrid.PartLocation.Y * GridSize);
            }
        }

        public override Microsoft.VisualBasic.PowerPacks.Shape[] GetAllShape()
        {
            System.Collections.Generic.List<Shape> objs = new System.Collections.Generic.List<Shape>();
            // The supply draws only itself and has no extra shapes.
            objs.Add(this);
            return objs.ToArray();
        }

        public override void SetParent(ShapeContainer _c)
        {
            this.Parent = _c;
        }
        public override void InitRun()
        {
            // Output Power Value Set
            partPinVCC.TxPartsValue.StartVoltage = PartGrid.Voltage;
            partPinVCC.SetValue( PartGrid.oPartsValue.StartVoltage );
        }
        public override int DoWork()
        {
            if (PartGrid.m_bPartsValueChanged)
            {
                InitRun();
                // Clearing the flag after InitRun means the voltage is pushed again only on the
                // next change.
                PartGrid.m_bPartsValueChanged = false;
            }
            return 0;
        }
        public override void ReConnected(PartPin _p)
        {
            // Re-sending the output lets the newly connected pin receive the supply voltage.
            InitRun();
            System.Diagnostics.Trace.Write("POWER re Connected");
        }
        public override void SetSkinNumber(int _num)
        {
        }

    }
}
