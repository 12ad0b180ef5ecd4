/*
 * A minimal part with a single input pin named I0 at its local origin and a size of 5 by 5. Its
 * position is kept in grid units and mirrored to a pixel location for drawing, and it supplies
 * itself as its only shape. Each DoWork call consumes pending input changes by clearing the pins'
 * change flags and returns 1.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic.PowerPacks;
using System.Drawing;
using System.Windows.Forms;

namespace ElraRex
{
    class PartBasicClass : Part
    {
        public PartBasicClass()
        {
            PartName = "PartBasic";
            PartSize = new Size(5, 5);
            if (true)
            {//입력핀 설정
                PartPin _p = new PartPin();
                _p.PinLocation = new Point(0, 0);
                _p.Name = "I0";
                AddPartPin(_p);
            }

        }
        /// <summary>
        /// The grid position is the stored value; the setter also updates the pixel Location by
        /// multiplying by GridSize, so grid (3, 2) with GridSize 10 places the shape at (30, 20).
        /// </summary>
        public override Point PartLocation
        {
            get
            {
                return PartGrid.PartLocation;
            }
            set
            {
                PartGrid.PartLocation = value;
                base.Location = new Point(PartGrid.PartLocation.X * GridSize, PartGrid.PartLocation.Y * GridSize);
            }
        }
        public override Microsoft.VisualBasic.PowerPacks.Shape[] GetAllShape()
        {
            List<Microsoft.VisualBasic.PowerPacks.Shape> _shape = new List<Microsoft.VisualBasic.PowerPacks.Shape>();
            _shape.Add(this);
            return _shape.ToArray();
        }
        public override void SetParent(ShapeContainer _c)
        {
            Parent = _c;
            foreach (PartPin _p in PartPins)
            {
            }
        }

        public override void InitRun()
        {
            
        }
        public override int DoWork()
        {
            foreach (PartPin _p in PartPins)
            {
                // Clearing the flag means the same change is not seen again on the next DoWork
                // call.
                if (_p.ValueChange)
                {//입력에 변화가 일어나 동작하므로 

                    _p.ValueChange = false;

                }
            }
            return 1;
        }
        /// <summary>
        /// Any reconnection of a pin runs the initialisation step again.
        /// </summary>
        public override void ReConnected(PartPin _p)
        {
            InitRun();
        }
        public override void Selected(bool _b)
        {

        }
        public override void SetSkinNumber(int _num)
        {

        }
    }
}
