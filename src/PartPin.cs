/*
 * A connection point on a part. Each pin holds three PartsValue records: Rx is what it received,
 * RxBefore is a snapshot of the last handled Rx, and Tx is what it sends. Writing Value copies
 * this pin's Tx into the Rx of every pin in ConnectingPin. Reading Value returns the lowest
 * StartVoltage among those pins' Tx values. Parts compare Rx with RxBefore to decide whether to
 * act, then take a new snapshot.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ElraRex
{
    class PartPin
    {
        /// <summary>
        /// The starting grid size is read from the application settings.
        /// </summary>
        int m_iGridSize = Properties.Settings.Default.GRID_SIZE;
        public
        int GridSize
        {
            get { return m_iGridSize; }
            set { m_iGridSize = value; }
        }

        List<PartPin> m_ConnectingPin = new List<PartPin>();
        public
        List<PartPin> ConnectingPin
        {
            get { return m_ConnectingPin; }
            set { m_ConnectingPin = value; }
        }

        public event eventPartPinValueInput ePartPinValueInput;

        PartsValue m_RxPartsValue = new PartsValue();
        PartsValue m_RxBeforePartsValue = new PartsValue();
        PartsValue m_TxPartsValue = new PartsValue();

        double m_dChangingLastTime = 0;  
        public
        double ChangingLastTime
        {
            get { return m_dChangingLastTime; }
            set { m_dChangingLastTime = value; }
        }
        public
        PartsValue RxPartsValue
        {
            get { return m_RxPartsValue; }
            set { m_RxPartsValue = value; }
        }
        public
        PartsValue RxBeforePartsValue
        {
            get { return m_RxBeforePartsValue; }
            set { m_RxBeforePartsValue = value; }
        }
        public
        PartsValue TxPartsValue
        {
            get { return m_TxPartsValue; }
            set { m_TxPartsValue = value; }
        }

        /// <summary>
        /// True only when both the voltage and RValue match the last snapshot.
        /// </summary>
        public
        bool IsSameAsBeforeValue()
        {
            return RxPartsValue.IsSame(RxBeforePartsValue);
        }
        public
        void BackupBeforeData()
        {
            RxBeforePartsValue.Copy(RxPartsValue);
        }
        /// <summary>
        /// Also records when the change was handled; ToString("TTL") prints this time.
        /// </summary>
        public
        void BackupBeforeData(double _dTime)
        {
            RxBeforePartsValue.Copy(RxPartsValue);
            ChangingLastTime = _dTime;
        }
        int iLength = 6;
        public
        int Length
        {
            get { return iLength; }
            set { iLength = value; }
        }

        /// <summary>
        /// Starts true, so a new pin counts as changed the first time its part's DoWork runs.
        /// </summary>
        bool m_bValueChange = true;
        public
        bool ValueChange
        {
            get { return m_bValueChange; }
            set { m_bValueChange = value; }
        }

   
        string m_strPinName = "";
        public
        string Name
        {
            get { return m_strPinName; }
            set { m_strPinName = value; }
        }
        public 
        string InputLineName = "";
        string m_strPinNum = "";
        public 
        string PinNum
        {
            get { return m_strPinNum; }
            set { m_strPinNum = value; } 
        }

        // 출력핀에서 입력핀으로 전압이 전달됨
        protected double m_dValue = 0;

        public 
        double Value
        {
            // Reading gives the level the pin receives, as ReadValue() gives it.
            get { return ReadValue(); }
            // The assigned number is not stored; connected pins receive this pin's TxPartsValue,
            // so callers set Tx before assigning.
            set
            {
                foreach(PartPin _o in ConnectingPin)
                {
                    _o.RxPartsValue.Copy(this.TxPartsValue);
                }
            }
        }
        public
        bool ValueTTL
        {
            
            get
            {
                // High only when the level read is strictly above the TTL_LOW_0V resource value; a
                // level equal to it reads as low.
                if (Value > System.Convert.ToDouble(Properties.Resources.TTL_LOW_0V))
                    return true;

                return false;
            }
            set
            {
                if (value == true)
                    Value = System.Convert.ToDouble(Properties.Resources.TTL_HIGH_5V);
                else
                    Value = System.Convert.ToDouble(Properties.Resources.TTL_LOW_0V);
            }
        }

        public
        double ReadValue()
        {
            // -1 marks "no value yet": the first connected pin seeds the level and any lower Tx
            // voltage replaces it, so Tx voltages 5, 0 and 3.3 give 0. With no connected pins the
            // result is 0.
            double dRValue = -1;
            foreach (PartPin _o in ConnectingPin)
            {
                if(-1 == dRValue)
                {
                    dRValue = _o.TxPartsValue.StartVoltage;
                    continue;
                }

                if(_o.TxPartsValue.StartVoltage < dRValue)
                {
                    dRValue = _o.TxPartsValue.StartVoltage;
                    continue;
                }
            }

            if (-1 == dRValue)
                dRValue = 0;

            return dRValue;
        }

        /// <summary>
        /// Each pin starts with its own group named "G".
        /// </summary>
        LineGroup m_Lines = new LineGroup("G");
        public
        LineGroup oLineGroup
        {
            get { return m_Lines; }
            set { m_Lines = value; }
        }

        Point m_PinLocation = new Point(0, 0);
        public
        Point PinLocation
        {
            get { return m_PinLocation; }
            set { m_PinLocation = value; }
        }
        string m_strUnitName="";

        public 
        string UnitName
        {
            get { return m_strUnitName; }
            set { m_strUnitName = value; }
        }

        public
        PartPin(PARTPIN_INPUTTYPE _type, string _Name)
        {
            // Name is set only for the Name input type; other types leave Name empty.
            if (PARTPIN_INPUTTYPE.Name == _type)
            {
                Name = _Name;
            }
        }
        public
        void SetValue(double _d)
        {
            // Clears the input-line tag before pushing Tx, so the pin is not shown as fed by a
            // group.
            InputLineName = "";
            Value = _d;
        }
        public
        PartPin()
        {
        }
        public
        PartPin(string _strUnitName)
        {
            UnitName = _strUnitName;
        }

        public 
        override string ToString()
        {
            return "PartPin: " + Name + ", gName: " + oLineGroup.Name + ", count: " + oLineGroup.oItems.Count.ToString();
        }
        public
        string ToString(string _option)
        {
            if (_option == "TTL")
            {
                // The "TTL" form shows the change time in microseconds, the received voltage and
                // the received RValue.
                return ChangingLastTime.ToString() + "uS, " + RxPartsValue.StartVoltage.ToString() + "V, " + RxPartsValue.RValue.ToString() + "R";
            }
            else
            {
                return this.ToString();
            }
        }
    }
}
