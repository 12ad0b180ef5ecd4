/*
 * Models a four-digit seven-segment display part with eight segment inputs and four digit-common
 * pins, drawn by a SevenSegment4 control placed next to the part's own shape. The constructor lays
 * out the pins and sets up the control, while PartLocation and SetParent keep that control
 * positioned with the part and in the same ShapeContainer. DoWork acts only once per WorkPeriod
 * calls. When any pin has changed, it packs the eight input voltages into one byte and writes it
 * to each digit whose common pin is above the on level, and 0xFF to the others. InitRun, Selected
 * and SetSkinNumber do nothing in this part.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.VisualBasic.PowerPacks;
using System.Drawing.Drawing2D;

namespace ElraRex
{
    class PartFND4401ASR2 : Part
    {
        public PartFND4401ASR2()
        {
            // DoWork acts only on every 9797th call.
            this.WorkPeriod = 9797;     /* Part Working Period*/
            this.NowWorkCount = 0;      /* Current Working Count */
            this.PartName = "PartFND4401ASR2";  /* Part Name */
            this.PartSize = new Size(24, 18);

            // iInputNum sets each pin's row (y = 2, 4, ..., 16) and iInputName its label, which
            // skips 6, 8 and 9, so the eight labels are I1, I2, I3, I4, I5, I7, I10 and I11.
            int iInputNum = 1;
            int iInputName = 1;
            for (int iLoop = 1; iLoop <= 8; iLoop++)
            {
                PartPin ppTmp = new PartPin();
                ppTmp.PinLocation = new Point(0, iInputNum++ * 2);
                ppTmp.Name = "I" + iInputName.ToString();
                this.AddPartPin(ppTmp);
                iInputName++;
                // Skipping happens after the increment: after I5 the counter goes from 6 to 7, and
                // after I7 it goes 8 to 9 to 10 because the two later checks chain.
                if (iInputName == 6)
                {
                    iInputName++;
                }
                if (iInputName == 8)
                {
                    iInputName++;
                }
                if (iInputName == 9)
                {
                    iInputName++;
                }
            }

            // Four common pins sit along the top edge at y = -1, five cells apart from x = 6;
            // their names 12, 9, 8 and 6 are the numbers the input labels skip or never reach.
            ppCommon1 = new PartPin();
            ppCommon1.PinLocation = new Point(6, -1);
            ppCommon1.Name = "12";
            AddPartPin(ppCommon1);

            ppCommon2 = new PartPin();
            ppCommon2.PinLocation = new Point(11, -1);
            ppCommon2.Name = "9";
            AddPartPin(ppCommon2);

            ppCommon3 = new PartPin();
            ppCommon3.PinLocation = new Point(16, -1);
            ppCommon3.Name = "8";
            AddPartPin(ppCommon3);

            ppCommon4 = new PartPin();
            ppCommon4.PinLocation = new Point(21, -1);
            ppCommon4.Name = "6";
            AddPartPin(ppCommon4);

            // DoWork writes oSegments[0] to [3], one per common pin, so the control is set to four
            // digits.
            sevenSegment41.ArrayCount = 4;
            sevenSegment41.DecimalShow = true;
            sevenSegment41.ElementPadding = new System.Windows.Forms.Padding(4);
            sevenSegment41.ElementWidth = 10;
            sevenSegment41.ItalicFactor = 0F;
            sevenSegment41.Name = "sevenSegment41";
            sevenSegment41.Size = new System.Drawing.Size(141, 72);
            sevenSegment41.TabIndex = 10;
        }
        /// <summary>
        /// Common pins are kept as fields so DoWork can test them directly instead of through a
        /// PartPins index.
        /// </summary>
        PartPin ppCommon1 = new PartPin();
        PartPin ppCommon2 = new PartPin();
        PartPin ppCommon3 = new PartPin();
        PartPin ppCommon4 = new PartPin();


        /// <summary>
        /// The control is handed out through GetAllControls, kept apart from the part's own shape,
        /// and moved by the PartLocation setter.
        /// </summary>
        SevenSegment4 sevenSegment41 = new SevenSegment4();

        private void seg_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

        }

        /// <summary>
        /// Location is kept in grid cells and converted to pixels by GridSize, and the getter
        /// returns the grid value, not the pixel Location. With GridSize 10, setting (3, 5) puts
        /// the part at pixel (30, 50) and the display at ((3+4)*10, (5+2)*10) = (70, 70).
        /// </summary>
        public override Point PartLocation
        {
            set
            {
                this.PartGrid.PartLocation = value;
                this.Location = new Point(this.PartGrid.PartLocation.X * GridSize, this.PartGrid.PartLocation.Y * GridSize);
                
                foreach (PartPin p in this.PartPins)
                {
                }
                // This reads PartLocation back through the getter, so it must come after PartGrid
                // is updated above.
                sevenSegment41.Location = new Point((PartLocation.X + 4) * GridSize, (PartLocation.Y + 2) * GridSize);
                this.Invalidate();
            }
            get
            {
                return this.PartGrid.PartLocation;
            }
        }
        /// <summary>
        /// Only the part itself is returned; the display comes from GetAllControls instead.
        /// </summary>
        public override Shape[] GetAllShape()
        {
            List<Shape> lstTmp = new List<Shape>();
            lstTmp.Add(this);
            return lstTmp.ToArray();
        }

        public override List<Control> GetAllControls()
        {
            List<Control> lstTmp = new List<Control>();
            lstTmp.Add(this.sevenSegment41);
            return lstTmp;
        }

        /// <summary>
        /// Puts the part and its display control in the same ShapeContainer, so both are drawn on
        /// one surface.
        /// </summary>
        public override void SetParent(ShapeContainer _c)
        {
            this.Parent = _c;
            List<Control> lstTmp = GetAllControls();
            foreach (Control c in lstTmp)
            {
                c.Parent = _c;
            }
        }

        /// <summary>
        /// The part holds no run state to reset; ReConnected still calls this.
        /// </summary>
        public override void InitRun()
        {
        }

        /// <summary>
        /// A pin counts as high only when its StartVoltage is strictly above 2, so exactly 2.0
        /// reads as low.
        /// </summary>
        double m_dLedOnLevel = 2d;

        /// <summary>
        /// Returns 0 on idle calls and 1 on each work call, whether or not any pin changed.
        /// NowWorkCount is pre-incremented, so starting from 0, calls 1 to 9796 return 0 and call
        /// 9797 resets it and does the work.
        /// </summary>
        public override int DoWork()
        {
            if ((++NowWorkCount) < this.WorkPeriod)
                return 0;
            NowWorkCount = 0;

            // Every pin is checked without stopping early, so each changed pin has its new value
            // backed up and is compared against that on the next work call; one change anywhere
            // refreshes all four digits.
            bool bInputChanged = false;
            int iValueByte = 0;

            if (!PartPins[7].IsSameAsBeforeValue())
            {
                PartPins[7].BackupBeforeData();
                bInputChanged = true;
            }
            if (!PartPins[6].IsSameAsBeforeValue())
            {
                PartPins[6].BackupBeforeData();
                bInputChanged = true;
            }
            if (!PartPins[5].IsSameAsBeforeValue())
            {
                PartPins[5].BackupBeforeData();
                bInputChanged = true;
            }
            if (!PartPins[4].IsSameAsBeforeValue())
            {
                PartPins[4].BackupBeforeData();
                bInputChanged = true;
            }
            if (!PartPins[3].IsSameAsBeforeValue())
            {
                PartPins[3].BackupBeforeData();
                bInputChanged = true;
            }
            if (!PartPins[2].IsSameAsBeforeValue())
            {
                PartPins[2].BackupBeforeData();
                bInputChanged = true;
            }
            if (!PartPins[1].IsSameAsBeforeValue())
            {
                PartPins[1].BackupBeforeData();
                bInputChanged = true;
            }
            if (!PartPins[0].IsSameAsBeforeValue())
            {
                PartPins[0].BackupBeforeData();
                bInputChanged = true;
            }
            if (!ppCommon1.IsSameAsBeforeValue())
            {
                ppCommon1.BackupBeforeData();
                bInputChanged = true;
            }
            if (!ppCommon2.IsSameAsBeforeValue())
            {
                ppCommon2.BackupBeforeData();
                bInputChanged = true;
            }
            if (!ppCommon3.IsSameAsBeforeValue())
            {
                ppCommon3.BackupBeforeData();
                bInputChanged = true;
            }
            if (!ppCommon4.IsSameAsBeforeValue())
            {
                ppCommon4.BackupBeforeData();
                bInputChanged = true;
            }

            // Bits 0 to 7 come from PartPins[7], [5], [3], [1], [0], [6], [4] and [2] in that
            // order. Example: with only [7] and [5] above 2, the byte is 1 | 2 = 3.
            if (bInputChanged)
            {
                //PartPins[7] Pin : A
                if (PartPins[7].RxPartsValue.StartVoltage > m_dLedOnLevel)
                    iValueByte |= 1;
                else
                    iValueByte &= ~1;
                if (PartPins[5].RxPartsValue.StartVoltage > m_dLedOnLevel)
                    iValueByte |= 2;
                else
                    iValueByte &= ~2;
                if (PartPins[3].RxPartsValue.StartVoltage > m_dLedOnLevel)
                    iValueByte |= 4;
                else
                    iValueByte &= ~4;
                if (PartPins[1].RxPartsValue.StartVoltage > m_dLedOnLevel)
                    iValueByte |= 8 ;
                else
                    iValueByte &= ~8;

                if (PartPins[0].RxPartsValue.StartVoltage > m_dLedOnLevel)
                    iValueByte |= 16;
                else
                    iValueByte &= ~16;

                if (PartPins[6].RxPartsValue.StartVoltage > m_dLedOnLevel)
                    iValueByte |= 32;
                else
                    iValueByte &= ~32;
                if (PartPins[4].RxPartsValue.StartVoltage > m_dLedOnLevel)
                    iValueByte |= 64;
                else
                    iValueByte &= ~64;
                if (PartPins[2].RxPartsValue.StartVoltage > m_dLedOnLevel)
                    iValueByte |= 128;
                else
                    iValueByte &= ~128;
            }
            // Each common pin picks what its digit gets: above the threshold it receives the
            // packed byte, otherwise 0xFF. Commons map in reverse order, ppCommon1 to oSegments[3]
            // through ppCommon4 to oSegments[0].
            if (bInputChanged)
            {
                if (ppCommon1.RxPartsValue.StartVoltage > m_dLedOnLevel)
                {
                    this.sevenSegment41.oSegments[3].SetSetmentValue(iValueByte, true);
                }
                else
                {
                    this.sevenSegment41.oSegments[3].SetSetmentValue( (int)BIT_NUM.BIT0 | (int)BIT_NUM.BIT1
                        | (int)BIT_NUM.BIT2 | (int)BIT_NUM.BIT3 | (int)BIT_NUM.BIT4
                        | (int)BIT_NUM.BIT5 | (int)BIT_NUM.BIT6 | (int)BIT_NUM.BIT7, true);
                }
                if (ppCommon2.RxPartsValue.StartVoltage > m_dLedOnLevel)
                {
                    this.sevenSegment41.oSegments[2].SetSetmentValue(iValueByte, true);
                }
                else
                {
                    this.sevenSegment41.oSegments[2].SetSetmentValue((int)BIT_NUM.BIT0 | (int)BIT_NUM.BIT1
                        | (int)BIT_NUM.BIT2 | (int)BIT_NUM.BIT3 | (int)BIT_NUM.BIT4
                        | (int)BIT_NUM.BIT5 | (int)BIT_NUM.BIT6 | (int)BIT_NUM.BIT7, true);
                }
                if (ppCommon3.RxPartsValue.StartVoltage > m_dLedOnLevel)
                {
                    this.sevenSegment41.oSegments[1].SetSetmentValue(iValueByte, true);
                }
                else
                {
                    this.sevenSegment41.oSegments[1].SetSetmentValue((int)BIT_NUM.BIT0 | (int)BIT_NUM.BIT1
                        | (int)BIT_NUM.BIT2 | (int)BIT_NUM.BIT3 | (int)BIT_NUM.BIT4
                        | (int)BIT_NUM.BIT5 | (int)BIT_NUM.BIT6 | (int)BIT_NUM.BIT7, true);
                }
                if (ppCommon4.RxPartsValue.StartVoltage > m_dLedOnLevel)
                {
                    this.sevenSegment41.oSegments[0].SetSetmentValue(iValueByte, true);
                }
                else
                {
                    this.sevenSegment41.oSegments[0].SetSetmentValue((int)BIT_NUM.BIT0 | (int)BIT_NUM.BIT1
                        | (int)BIT_NUM.BIT2 | (int)BIT_NUM.BIT3 | (int)BIT_NUM.BIT4
                        | (int)BIT_NUM.BIT5 | (int)BIT_NUM.BIT6 | (int)BIT_NUM.BIT7, true);
                }
            }
            
    
            return 1;
        }

        /// <summary>
        /// A new connection on any pin only reruns InitRun, which does nothing here; DoWork's
        /// change checks then see the new values.
        /// </summary>
        public override void ReConnected(PartPin _p)
        {
            this.InitRun();
        }

        /// <summary>
        /// Selection changes nothing in this part's appearance.
        /// </summary>
        public override void Selected(bool _b)
        {
        }

        /// <summary>
        /// The skin number is ignored; this part has a single look.
        /// </summary>
        public override void SetSkinNumber(int _num)
        {
        }
    }
}
