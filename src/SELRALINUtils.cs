/*
 * Offers bit tests and updates on 32-bit words, trace logging and a debug-only exit. It also
 * splits a wire group after one wire is removed: RemoveOneWire relies on IsConnected to tell
 * whether a wire's extent overlaps another line in a group. SELRALINDisplayString holds a text, a
 * location and a visibility flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace ElraRex
{
    static class SELRALINUtils
    {
        public static bool IsTrue(UInt32 _uiData, BIT_NUM _uiData2)
        {
            // The BIT_NUM value is used as the mask itself, not as a bit position.
            return (System.Convert.ToBoolean(_uiData & (UInt32)_uiData2));
        }

        public static bool GetBitStatus(uint _uiData, uint _bit)
        {
            // _bit is a position, so bit 3 tests mask 8. C# uses only the low five bits of the
            // shift count, so 32 acts as 0.
            return (System.Convert.ToBoolean(_uiData & (1u << (int)_bit)));
        }

        public static uint SetBitStatus(uint _uiData, uint _bit, bool _b)
        {
            if (_b == true)
            {
                return (_uiData |  (1u << (int)_bit));
            }
            else
            {
                return (_uiData & (~(1u << (int)_bit)));
            }
        }

        /// <summary>
        /// Calls are dropped at compile time unless PORT_DEBUG is defined where they are made. When
        /// kept, the method logs the message and then exits the application.
        /// </summary>
        [System.Diagnostics.ConditionalAttribute("PORT_DEBUG")]
        public static void AutoStop(string _strMsg)
        {
            System.Diagnostics.Trace.Write("자동종료:" + _strMsg);
            System.Windows.Forms.Application.Exit();
        }

        // 라인 그룹에 속하는지 여부를 리턴해 줍니다.
        public static bool IsConnected(LineGroup _lg, Line _wire)
        {
            bool bRet = false;
            foreach (Line li in _lg.oItems)
            {
                if (li == _wire)
                {
                    continue;
                }
                // Each of the four tests rejects li when both wire endpoints lie strictly beyond
                // both of li's endpoints on one side, and only the extents on each axis are
                // compared. For example, li (0,0)-(10,0) and wire (10,0)-(10,5) pass all four
                // tests because of the equal 10 and 0, so they count as connected.
                if (_wire.LShape.X1 < li.LShape.X1 && _wire.LShape.X1 < li.LShape.X2)
                {
                    if (_wire.LShape.X2 < li.LShape.X1 && _wire.LShape.X2 < li.LShape.X2)
                    {
                        bRet = false;
                        continue;
                    }
                }


                if (_wire.LShape.X1 > li.LShape.X1 && _wire.LShape.X1 > li.LShape.X2)
                {
                    if (_wire.LShape.X2 > li.LShape.X1 && _wire.LShape.X2 > li.LShape.X2)
                    {
                        bRet = false;
                        continue;
                    }
                }

                if (_wire.LShape.Y1 < li.LShape.Y1 && _wire.LShape.Y1 < li.LShape.Y2)
                {
                    if (_wire.LShape.Y2 < li.LShape.Y1 && _wire.LShape.Y2 < li.LShape.Y2)
                    {
                        bRet = false;
                        continue;
                    }
                }

                if (_wire.LShape.Y1 > li.LShape.Y1 && _wire.LShape.Y1 > li.LShape.Y2)
                {
                    if (_wire.LShape.Y2 > li.LShape.Y1 && _wire.LShape.Y2 > li.LShape.Y2)
                    {
                        bRet = false;
                        continue;
                    }
                }
                bRet = true;
                break;
            }
            return (bRet);
        }

        public static LineGroup[] RemoveOneWire(LineGroup _lg, Line _l)
        {
            List<LineGroup> __lgRet = new List<LineGroup>();

            System.Diagnostics.Trace.Write("RemoveOneWire 라인 하나를 제거하겠습니다: " + _lg.oItems.Count.ToString());
            if (_lg.oItems.Contains(_l) == false)
            {
                System.Diagnostics.Trace.Write("    RemoveOneWire 그룹에 해당 wire가 없다. 그대로 돌려준다.");
                __lgRet.Add(_lg);
                return (__lgRet.ToArray());
            }

            // The passed group is changed in place and may itself be among the returned groups.
            _lg.oItems.Remove(_l);

            // With zero or one line left nothing can split, so the group comes back alone, even
            // when it is empty.
            if (_lg.oItems.Count <= 1)
            {
                __lgRet.Add(_lg);
                return (__lgRet.ToArray());
            }

            // 1 개이상 남은것 처리한다.
            LineGroup lg1 = new LineGroup();
            lg1.NewName();
            lg1.Add(_lg.oItems[0]);
            _lg.oItems.RemoveAt(0);
            __lgRet.Add(lg1);

            bool bAdd = false;
            // Grows lg1 from its seed line. Each pass moves the first remaining line that touches
            // lg1 and then restarts, so the scan never goes on over a list it has just changed. A
            // pass with no move ends the loop.
            do
            {
                bAdd = false;
                foreach (Line li in _lg.oItems)
                {
                    if (IsConnected(lg1, li) == true)
                    {
                        bAdd = true;
                        lg1.Add(li);
                        _lg.oItems.Remove(li);
                        break;
                    }
                }
            } while (bAdd == true);
            System.Diagnostics.Trace.Write("   하나제거하니 남는수: " + _lg.oItems.Count.ToString());
            // Lines not reached from the seed stay together in the original group as a second
            // result, without further splitting, so at most two groups are returned.
            if (_lg.oItems.Count > 0)
            {
                __lgRet.Add(_lg);
            }
            return __lgRet.ToArray();
        }

        public static void Debug(string _str)
        {
            System.Diagnostics.Trace.Write(_str);
        }

        public static void LOG(string _str)
        {
            System.Diagnostics.Trace.Write("[알림]" + _str);
        }

    }

    // SELRALIN 에서 사용하는 자체적으로 디스플레이 되는 String
    class SELRALINDisplayString
    {
        System.Drawing.Point m_Location = new System.Drawing.Point(0, 0);
        private string m_strText;

        bool m_bVisible = true;

        public bool Visible
        {
            get { return m_bVisible; }
            set { m_bVisible = value; }
        }


        public string Text
        {
            get { return m_strText; }
            set { m_strText = value; }
        }

        public System.Drawing.Point Location
        {
            get { return m_Location; }
            set { m_Location = value; }
        }
    }

}
