/*
 * Fades one display segment between white and red: each LED call sets oColor from a shared
 * counter, then LED(true) raises the counter toward m_iSetOffDelay and LED(false) lowers it toward
 * zero.
 */
using System.Drawing;

namespace ElraRex
{
    public class OneSegment
    {
        int m_iSetOffDelay = 10;       // [아주 중요] 숫자가 높으면 흐릿 클리어되는 시간이 길어진다.
        int m_iNowOffDelay = 0;

        Color m_Color = System.Drawing.Color.White;
        public System.Drawing.Color oColor
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public void LedON()
        {
            // The color uses the counter from before this call's step. With a delay of 10, calls
            // starting from 0 show white, then (255,128,128), then red, because the counter goes
            // 0, 5, 10.
            int iColor = m_iNowOffDelay * 255 / m_iSetOffDelay;
            oColor = System.Drawing.Color.FromArgb(255, 255 - iColor, 255 - iColor );

            m_iNowOffDelay += 4;
            if (++m_iNowOffDelay > m_iSetOffDelay)
            {
                m_iNowOffDelay = m_iSetOffDelay;
            }
        }
        public void LedOFF()
        {
            int iColor = m_iNowOffDelay * 255 / m_iSetOffDelay;
            oColor = System.Drawing.Color.FromArgb(255, 255 - iColor, 255 - iColor);

            // Steps down by one per call, so fading fully takes ten calls while lighting fully
            // takes two.
            if (--m_iNowOffDelay <= 0)
            {
                m_iNowOffDelay = 0;
            }
        }
        public void LED(bool _b)
        {
            if (_b == true)
            {
                LedON();
            }
            else
            {
                LedOFF();
            }
        }
    }
}
