/*
 * A two-pin resistor part drawn as a zigzag. The constructor sets the resistance to 1000, the size
 * to 6 by 2 grid cells, and seven placeholder points that the PartLocation setter overwrites with
 * the zigzag. In DoWork, when either pin has new input or is flagged as changed, each pin sends
 * the voltage received on the other pin, plus that pin's RValue with this part's resistance added.
 * It then snapshots both inputs and clears the flags. InitRun, which ReConnected calls, clears the
 * outputs and forces the next DoWork to send.
 */
using System.Diagnostics;
using Microsoft.VisualBasic.PowerPacks;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Windows.Forms;


namespace ElraRex
{
    class PartRegister : Part
    {
        PartPin partPin1 = new PartPin();
        PartPin partPin2 = new PartPin();

        public
        PartRegister()
        {
            oPartsValue.RValue = 1000;
            this.PartName = "REGISTER";
            PartSize = new Size(6, 2); //6, 2   
            PartGrid.DisUnitName.Visible = false;
            PartGrid.VisiblePinName = false;
            base.BorderStyle = DashStyle.Custom;
            // The negative half-cell gap puts the zigzag peaks at GridSize/2 below the top and the
            // valleys at GridSize/2 above the bottom.
            PartSizeGap = new Size(0, -GridSize / 2);
            
            // Exactly seven entries are needed because the PartLocation setter writes indices 0 to
            // 6 by position.
            DrawLIneList.Add(new Point(0, 0));
            DrawLIneList.Add(new Point(100, 100));
            DrawLIneList.Add(new Point(0, 100));
            DrawLIneList.Add(new Point(100, 0));
            DrawLIneList.Add(new Point(100, 0));
            DrawLIneList.Add(new Point(100, 0));
            DrawLIneList.Add(new Point(100, 0));

            partPin1.PinLocation = new System.Drawing.Point(0, 1);
            partPin1.Name = "1";
            AddPartPin(partPin1);
            
            partPin2.PinLocation = new System.Drawing.Point(-1, 1);
            partPin2.Name = "2";
            AddPartPin(partPin2);
        }
        public
        override Point PartLocation
        {
            get { return PartGrid.PartLocation; }
            set
            {
                PartGrid.PartLocation = value;
                base.Location = new System.Drawing.Point(PartGrid.PartLocation.X * GridSize, PartGrid.PartLocation.Y * GridSize);

                // Example: with GridSize 10, Location (30,40) and Height 20, the gap is -5 and the
                // points are (30,50), (40,55), (50,45), (60,55), (70,45), (80,55), (90,50).
                int iX = Location.X;
                int iY = Location.Y;
                int i = 0;
                //  저항 회로는 직선이 아닌 반드시 가는 길과 가지 않는 길을 명확하게 해줘야함
                DrawLIneList[i++] = new Point(iX, iY + GridSize);
                DrawLIneList[i++] = new Point(iX + GridSize, iY + (Height) + PartSizeGap.Height);
                DrawLIneList[i++] = new Point(iX + GridSize*2, iY + -PartSizeGap.Height);
                DrawLIneList[i++] = new Point(iX + GridSize*3, iY + (Height) + PartSizeGap.Height);
                DrawLIneList[i++] = new Point(iX + GridSize*4, iY + -PartSizeGap.Height);
                DrawLIneList[i++] = new Point(iX + GridSize*5, iY + (Height) + PartSizeGap.Height);
                DrawLIneList[i++] = new Point(iX + GridSize*6, iY + GridSize);
            }
        }
        public
        override Shape[] GetAllShape()
        {
            List<Shape> _list = new List<Shape>();
            // The part is returned as a single shape; its pins are not separate shapes.
            _list.Add(this);

            return _list.ToArray();
        }
        public
        override void SetParent(ShapeContainer _c)
        {
            this.Parent = _c;
        }

        public
        override void InitRun()
        {
            // Resets only outputs and marks both pins changed, so the next DoWork sends again;
            // the Rx snapshots are kept.
            partPin1.TxPartsValue.Clear();
            partPin2.TxPartsValue.Clear();
            partPin1.ValueChange = true;
            partPin2.ValueChange = true;
        }
        // 핀1의 입력 값을 핀2의 값으로 뿌려주고
        // 핀2의 입력 값을 핀1의 값으로 뿌려줌 이 과정은
        // 핀1이 들어온 값이 이전 값과 다르거나 핀2가 들어온 값이 이전 값과 다를때 일어나며 이때 이전값을 갱신함
        // 설계된 전자부품의 영향에 따라서 값이 팽창하거나 감소할 수 있음
        public
        override int DoWork()
        {
            // Does nothing unless either pin received something new since the last snapshot, or
            // InitRun marked the pins changed.
            if (!partPin1.ValueChange && !partPin2.ValueChange &&
                partPin1.RxBeforePartsValue.IsSame(partPin1.RxPartsValue) &&
                partPin2.RxBeforePartsValue.IsSame(partPin2.RxPartsValue))
            {
            }
            else
            {
                // Extra tracing only for the units named R1 or R2.
                if (PartGrid.UnitName == "R1" || PartGrid.UnitName == "R2")
                {
                    Trace.Write("REGISTER [" + PartGrid.UnitName + "]");
                }
                // pv1 and pv2 refer to the pins' live Rx objects, not copies.
                PartsValue pv1 = partPin1.RxPartsValue;
                PartsValue pv2 = partPin2.RxPartsValue;
                Trace.Write("    " + this.UnitName + ":pv1StartVoltage:" + pv1.StartVoltage.ToString());
                Trace.Write("    RegisterValue:" + pv1.RValue.ToString());
                Trace.Write("    pv2: " + pv2.ToString());
                // Example: pin1 receives 5V with RValue 0 and pin2 receives 0V with RValue 0, so
                // pin1 sends 0V with 1000 and pin2 sends 5V with 1000.
                partPin1.TxPartsValue.StartVoltage = pv2.StartVoltage;
                partPin1.TxPartsValue.RValue = pv2.RValue + oPartsValue.RValue;
                // SetValue pushes this pin's Tx into the Rx of its connected pins; the argument
                // itself is not what gets sent.
                partPin1.SetValue(partPin1.TxPartsValue.StartVoltage);
                partPin2.TxPartsValue.StartVoltage = pv1.StartVoltage;
                partPin2.TxPartsValue.RValue = pv1.RValue + oPartsValue.RValue;
                partPin2.SetValue(partPin2.TxPartsValue.StartVoltage);

                // The snapshot is taken after sending, so a later call with unchanged inputs skips
                // the whole branch.
                partPin1.RxBeforePartsValue.Copy(partPin1.RxPartsValue);
                partPin2.RxBeforePartsValue.Copy(partPin2.RxPartsValue);
                partPin1.ValueChange = false;
                partPin2.ValueChange = false;
            }

            // Returns 1 whether or not anything was sent.
            return 1;
        }
        public
        override void ReConnected(PartPin _pPin)
        {
            // A new connection gets cleared outputs and a guaranteed send on the next DoWork.
            InitRun();
        }
        public
        override void Selected(bool _b)
        {
            if (_b)
            {
                this.BorderColor = System.Drawing.Color.Aqua;
                this.BorderStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            }
            else
            {
                this.BorderStyle = System.Drawing.Drawing2D.DashStyle.Custom;
            }
        }
        public 
        override void SetSkinNumber(int _num)
        {
        }
    }
}
