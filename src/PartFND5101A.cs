/*
 * Models a seven-segment display part. It builds eight FNDPartPin inputs, one for each segment a–g
 * plus one more, each with an LED shape placed inside the part. Setting PartLocation moves the
 * part and each pin's LED together. GetAllShape and SetParent handle the part shape and every LED
 * as a single group. On each simulation step, DoWork refreshes each pin's LED and records the
 * pin's current value as its previous value whenever the two differ.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Microsoft.VisualBasic.PowerPacks;

namespace ElraRex
{
    /// <summary>
    /// PartFND5101A
    /// </summary>
    class PartFND5101A : Part
    {
        private UInt64 m_iNowTick = 0;
        
        public PartFND5101A()
        {
            PartName = "FND5101A";
            // The size is in grid cells; the pins below use grid coordinates within this 10×18
            // area.
            PartSize = new Size(10, 18);

            // j counts only the pins actually created, so the eight pins are stacked at y = 2, 4,
            // … 16 with no gaps left by the skipped numbers.
            int j = 1;
            for (int i = 1; i <= 10; i++)
            {
                // Pin numbers 3 and 8 are skipped, so the pins are named I1, I2, I4, I5, I6, I7,
                // I9 and I10.
                if (3 == i || 8 == i)
                {
                    continue;
                }
                FNDPartPin p = new FNDPartPin();
                p.PinLocation = new Point(0, j * 2);
                p.Name = "I" + i.ToString();
                p.ePartPinValueInput += new eventPartPinValueInput(partPin_ePartPinValueInput);

                // Each segment gets a position, and optionally a vertical orientation, in
                // half-scale units that are doubled below.
                if (1 == i)
                {
                    //a
                    p.Vertical = true;
                    p.PartLocationInPart = new Point(2, 4);
                }
                else if (2 == i) //b
                {
                    p.PartLocationInPart = new Point(2, 6);
                }
                else if (3 == i)
                {
                    p.oLed.Visible = false;
                }
                else if (4 == i) //c
                {
                    p.Vertical = true;
                    p.PartLocationInPart = new Point(4, 4);
                }
                else if (5 == i)
                {
                    p.oLed.Visible = false;
                }
                else if (6 == i) //d
                {
                    p.Vertical = true;
                    p.PartLocationInPart = new Point(4, 2);
                }
                else if (7 == i) //e
                {
                    p.PartLocationInPart = new Point(2, 2);
                }
                else if (8 == i)
                {
                    p.oLed.Visible = false;
                }
                else if (9 == i) //f
                {
                    p.Vertical = true;
                    p.PartLocationInPart = new Point(2, 2);
                }
                else if (10 == i) //g
                {
                    p.PartLocationInPart = new Point(2, 4);
                }

                // Doubles the position into grid cells; for example, segment a's (2,4) becomes
                // (4,8).
                p.PartLocationInPart = new Point(p.PartLocationInPart.X * 2,
                                                 p.PartLocationInPart.Y * 2);
                
                AddPartPin(p);
                j++;
            }

        }
        /// <summary>
        /// Stores the grid position, sets the pixel Location as grid × GridSize, and moves each
        /// pin's LED. The foreach casts every pin to FNDPartPin, which holds because the
        /// constructor adds only that type.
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
                this.Location = new Point(PartGrid.PartLocation.X * GridSize, PartGrid.PartLocation.Y * GridSize);
                foreach (FNDPartPin p in PartPins)
                {
                    p.ApplyPostion(PartLocation);
                }
            }
        }
        /// <summary>
        /// The part shape comes first, followed by one LED shape for each FNDPartPin.
        /// </summary>
        public override Shape[] GetAllShape()
        {
            List<Shape> listS = new List<Shape>();
            listS.Add(this);

            foreach (PartPin p in PartPins)
            {
                if (p is FNDPartPin)
                {
                    FNDPartPin fndP = p as FNDPartPin;
                    listS.Add(fndP.oLed);
                }
            }

            return listS.ToArray();
        }
        /// <summary>
        /// Each LED must share the part's container, or it would not be drawn with the part.
        /// </summary>
        public override void SetParent(ShapeContainer _c)
        {
            this.Parent = _c;
            foreach (PartPin p in PartPins)
            {
                if (p is FNDPartPin)
                {
                    FNDPartPin fndP = p as FNDPartPin;
                    fndP.oLed.Parent = _c;
                }
            }
        }
        public override void InitRun()
        {
        }
        /// <summary>
        /// Led() is called before the value copy, so it still sees the previous value from the last
        /// step. Always returns 1.
        /// </summary>
        public override int DoWork()
        {
            foreach (FNDPartPin p in PartPins)
            {
                p.Led();

                if (!p.IsSameAsBeforeValue())
                {
                    p.RxBeforePartsValue.Copy(p.RxPartsValue);
                }
            }
            return 1;
        }
        /// <summary>
        /// InitRun is empty here, so reconnecting resets nothing.
        /// </summary>
        public override void ReConnected(PartPin _p)
        {
            this.InitRun();
        }
        public override void SetSkinNumber(int _num)
        {

        }
        private void partPin_ePartPinValueInput(PartPin sender)
        {

        }

     
    }
}
