/*
 * A voltage paired with an unsigned resistance value, passed between pins. Comparing, copying and
 * clearing always handle both fields together. RValue carries Category and Description attributes
 * for display in a property grid.
 */
using System.ComponentModel;

namespace ElraRex
{
	class PartsValue
    {
        double m_dStartVoltage = 0;
        public
        double StartVoltage
        {
            get { return m_dStartVoltage; }
            set { m_dStartVoltage = value; }
        }

        uint m_uiRegisterValue = 0;
        [Category("Value")]
        [Description("Value")]
        public
        uint RValue
        {
            get { return m_uiRegisterValue; }
            set { m_uiRegisterValue = value; }
        }

        public PartsValue()
        {
        }
        public PartsValue(PartsValue _pv)
        {
            StartVoltage = _pv.StartVoltage;
            RValue = _pv.RValue;
        }
        public
        bool IsSame(PartsValue _p)
        {
            // The voltages are compared exactly as doubles, with no tolerance.
            if (StartVoltage != _p.StartVoltage)
                return false;
            if (RValue != _p.RValue)
                return false;

            return true;
        }
        public
        void Copy(PartsValue _pv)
        {
            StartVoltage = _pv.StartVoltage;
            RValue = _pv.RValue;
        }
        public 
        void Clear()
        {
            StartVoltage = 0;
            RValue = 0;
        }
        public
        override string ToString()
        {
            // For example, 5 and 1000 give "5V, 1000R, ", including the trailing comma and space.
            return StartVoltage.ToString() + "V, " + RValue.ToString() + "R, ";
        }
    }
}
