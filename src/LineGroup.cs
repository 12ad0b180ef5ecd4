/*
 * A named set of wire lines that form one electrical net. Assigning Value fans the group's
 * TxPartsValue out to the pins of every line, skipping pins whose UnitName equals InputUnitName,
 * and tags each reached pin with this group's name as its input line. NewName builds a
 * time-plus-random name, IsConnected hands the test to SELRALINUtils, and Add, AddWireGroup and
 * Copy fill the line list by reference.
 */
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;

namespace ElraRex
{
    class LineGroup
    {
        public
        string InputUnitName = "";
        public
        string InputPinName = "";
        PartsValue m_TxPartsValue = new PartsValue();
        public PartsValue TxPartsValue
        {
            get { return m_TxPartsValue; }
            set { m_TxPartsValue = value; }
        }

        double m_dValue = 0;
        public double Value
        {
            get { return m_dValue; }
            set
            {
                m_dValue = value;
                foreach (Line _o in oItems)
                {
                    foreach (PartPin _p in _o.PartPins)
                    {
                        // Pins of the unit that drives the group are skipped, so the driver does
                        // not receive its own output.
                        if (InputUnitName != _p.UnitName)
                        {
                            _p.InputLineName = this.Name;
                            _p.RxPartsValue.Copy(this.TxPartsValue);
                            // PartPin's setter does not store this number; it copies that pin's
                            // own TxPartsValue into each pin in its ConnectingPin list.
                            _p.Value = value;
                        }
                    }
                }
            }
        }

        string m_strName = "";
        public
        string Name
        {
            get { return m_strName; }
            set
            {
                // An empty name is only traced; it is still assigned.
                if (string.IsNullOrEmpty(value))
                {
                    Trace.Write("GroupName empty");
                }
                m_strName = value;
            }
        }

        List<Line> m_Lines = new List<Line>();
        public
        List<Line> oItems
        {
            get { return m_Lines; }
            set { m_Lines = value; }
        }

        System.Random m_random = new System.Random();
        
        public 
        LineGroup()
        { 
        }

        public
        LineGroup(string _strName)
        {
            Name = _strName;
        }
        public
        override string ToString()
        {
            string _strText = "";
            _strText += "LIneGroup: " + Name + ", Count: " + oItems.Count().ToString();

            return _strText;
        }
        public
        void NewName()
        {
            int _iR = m_random.Next(0, 100);
            // The name is "L", then the current UTC file time, then a random number from 0 to 99
            // with no padding, then "L".
            Name = "L" + System.DateTime.Now.ToFileTimeUtc().ToString() + _iR.ToString() + "L";
        }
        
        public
        void Add(Line _l)
        {
            oItems.Add(_l);
        }
        public
        void AddWireGroup(LineGroup _lg)
        {
            // Passing this group itself would add to oItems while enumerating it, which List
            // rejects with an exception.
            foreach (Line _o in _lg.oItems)
            {
                Add(_o);
            }
        }
        public 
        void Clear()
        {
            oItems.Clear();
        }
        public
        bool IsConnected(Line _wire)
        {
            return SELRALINUtils.IsConnected(this, _wire);
        }
        public 
        void Copy(LineGroup _lg)
        {
            // Only the name and line list are taken; TxPartsValue, Value and InputUnitName stay as
            // they were, and the Line objects are shared with the source group.
            Name = _lg.Name;
            oItems.Clear();
            oItems.AddRange(_lg.oItems);
        }
    }
}
