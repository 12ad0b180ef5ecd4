/*
 * Simulates a single LED with cathode pin C on the left edge and anode pin A on the right edge,
 * drawn as a ShapeLed lamp that follows the part. DoWork recalculates only when either pin's
 * received value differs from the value seen last time, then records the new values. ReCalculate
 * turns the lamp red or white from the voltage across the pins and the series resistance.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic.PowerPacks;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
namespace ElraRex
{
    class PartLed1 : Part
    {
        PartPin partPinA = new PartPin();
        PartPin partPinC = new PartPin();
        ShapeLed m_ShapeLed = new ShapeLed();

        /// <summary>
        /// 보드에다가 부품을 초기화 시킨다.
        /// </summary>
        public PartLed1()
        {
            PartName = "LED1";
            PartSize = new Size(4, 2);
            PartGrid.VisiblePinName = false;
            PartGrid.DisUnitName.Location = new Point(15, 2);
            PartGrid.DisUnitName.Visible = false;
            base.BorderStyle = DashStyle.Custom;
            partPinC.PinLocation = new Point(0, 1);
            partPinC.Name = "C";
            AddPartPin(partPinC);
            partPinA.PinLocation = new Point(-1, 1);
            partPinA.Name = "A";
            AddPartPin(partPinA);
            InitRun();

        }
        /// <summary>
        /// Also moves the lamp shape, which is positioned in grid cells from the same location.
        /// </summary>
        public override Point PartLocation
        {

            get { return PartGrid.PartLocation; }
            set
            {
                PartGrid.PartLocation = value;
                Location = new Point(PartGrid.PartLocation.X * GridSize, PartGrid.PartLocation.Y * GridSize);
                m_ShapeLed.ApplyPostion(PartLocation);
            }
        }

        #region "Abstract"
        public override Shape[] GetAllShape()
        {
            List<Shape> _list = new List<Shape>();
            _list.Add(this);
            _list.AddRange(m_ShapeLed.GetAllShape());
            return _list.ToArray();
        }

        public override void SetParent(ShapeContainer _c)
        {
            this.Parent = _c;
            m_ShapeLed.Parent = _c;
        }

        /// <summary>
        /// The received and previous values are left unequal (0.001 against 0.000, and 4.999
        /// against 4.998), so the first DoWork sees a change and runs ReCalculate.
        /// </summary>
        public override void InitRun()
        {
            partPinC.SetValue(0.000);
            partPinC.TxPartsValue.Clear();
            partPinC.RxPartsValue.StartVoltage = 0.001;
            partPinC.RxBeforePartsValue.StartVoltage = 0.000;
            partPinA.SetValue(4.9);
            partPinA.TxPartsValue.Clear();
            partPinA.RxPartsValue.StartVoltage = 4.999;
            partPinA.RxBeforePartsValue.StartVoltage = 4.998;
            m_ShapeLed.LedOFF();
        }
        private delegate void DelegateDoWork();
        /// <summary>
        /// Always returns 1, whether or not anything was recalculated.
        /// </summary>
        public override int DoWork()
        {
            if (partPinA.RxBeforePartsValue.IsSame(partPinA.RxPartsValue) == false || partPinC.RxBeforePartsValue.IsSame(partPinC.RxPartsValue) == false)
            {
                ReCalculate();
                partPinA.RxBeforePartsValue.Copy(partPinA.RxPartsValue);
                partPinC.RxBeforePartsValue.Copy(partPinC.RxPartsValue);
            }
            return 1;
        }
        double m_dLoadVoltage, m_dLoadCurrent;
        /// <summary>
        /// Subtracts a 0.7 V forward drop from anode minus cathode, clamps the result at zero, and
        /// divides by the sum of the two pin resistances. With 5 V through 220 ohms on the anode
        /// and 0 V on the cathode, 4.3 V gives about 0.0195 A, which passes both the 0.002 A and 2
        /// V tests and lights the lamp; a 2.5 V anode leaves 1.8 V and stays off. A total
        /// resistance of zero returns early and leaves the lamp as it was, and a reversed voltage
        /// turns it off.
        /// </summary>
        public void ReCalculate()
        {
            PartsValue _pvAnode, _pvCathode;
            //LED자체의 Vf값이 나왔다고 치면
            //저항을 구하기위해서 lED에걸리는 전압외에는 다 저항만 남았다고 
            //하자. 그럼 해석하기 쉽다.
            _pvCathode = partPinC.RxPartsValue;
            _pvAnode = partPinA.RxPartsValue;
            m_dLoadVoltage = _pvAnode.StartVoltage - _pvCathode.StartVoltage;
            double dTotalR = _pvAnode.RValue + _pvCathode.RValue;
            if (m_dLoadVoltage >= 0)
            {
                m_dLoadVoltage -= 0.7; //LED의 정방향전압이다.
                if (m_dLoadVoltage < 0.0)
                {
                    m_dLoadVoltage = 0.0;
                }
                if (0.0 == dTotalR)
                {
                    System.Diagnostics.Trace.Write("dTotalR 이면 안된다. 숏트다.");
                    return;
                }
                m_dLoadCurrent = m_dLoadVoltage / dTotalR;
                //지금 LedON() 함수로 제어하고 있다.
                if (m_dLoadCurrent >= 0.002 && m_dLoadVoltage >= 2)
                {
                    m_ShapeLed.LedON();
                }
                else
                {
                    m_ShapeLed.LedOFF();
                }
            }
            else
            {
                m_ShapeLed.LedOFF();
                System.Diagnostics.Trace.Write("Led 쪽 전압이 낮다:" + m_dLoadVoltage.ToString());
            }
        }
        /// <summary>
        /// A new line on either pin resets both pins to their start values and recomputes the lamp
        /// at once.
        /// </summary>
        public override void ReConnected(PartPin _p)
        {
            System.Diagnostics.Trace.Write("LED ReConnect");
            InitRun();
            ReCalculate();
        }

        /// <summary>
        /// Selection shows as a dashed border; deselecting goes back to the custom style.
        /// </summary>
        public override void Selected(bool _b)
        {
            if (_b)
            {
                BorderColor = Color.Aqua;
                base.BorderStyle = DashStyle.Dash;
            }
            else
            {
                base.BorderStyle = DashStyle.Custom;

            }
        }
        public override void SetSkinNumber(int _num)
        {
        }
        #endregion
    }
}
