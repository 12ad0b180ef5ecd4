using System;
using System.Drawing;
using System.Windows.Forms;

namespace ElraRex
{
    /// <summary>
    /// ArrayCount SevenSegment digits side by side. oSegments[0] is the rightmost digit. The
    /// display settings are passed on to every digit.
    /// </summary>
    public class SevenSegment4 : UserControl
    {
        private SevenSegment[] m_Segments = new SevenSegment[0];
        private bool m_bDecimalShow = false;
        private Padding m_ElementPadding = new Padding(0);
        private int m_iElementWidth = 10;
        private float m_fItalicFactor = 0F;

        public SevenSegment[] oSegments
        {
            get { return m_Segments; }
        }
        /// <summary>
        /// Setting the count builds that many new digits.
        /// </summary>
        public int ArrayCount
        {
            get { return m_Segments.Length; }
            set
            {
                Controls.Clear();
                m_Segments = new SevenSegment[value];
                for (int i = 0; i < value; i++)
                {
                    m_Segments[i] = new SevenSegment();
                    Controls.Add(m_Segments[i]);
                }
                ApplyElements();
            }
        }
        public bool DecimalShow
        {
            get { return m_bDecimalShow; }
            set { m_bDecimalShow = value; ApplyElements(); }
        }
        /// <summary>
        /// Space around each digit.
        /// </summary>
        public Padding ElementPadding
        {
            get { return m_ElementPadding; }
            set { m_ElementPadding = value; ApplyElements(); }
        }
        public int ElementWidth
        {
            get { return m_iElementWidth; }
            set { m_iElementWidth = value; ApplyElements(); }
        }
        public float ItalicFactor
        {
            get { return m_fItalicFactor; }
            set { m_fItalicFactor = value; ApplyElements(); }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ApplyElements();
        }

        /// <summary>
        /// Passes the settings on and lays the digits out from the right edge, each an equal share
        /// of the width.
        /// </summary>
        private void ApplyElements()
        {
            int iWidth = m_Segments.Length == 0 ? 0 : Width / m_Segments.Length;
            for (int i = 0; i < m_Segments.Length; i++)
            {
                SevenSegment _segment = m_Segments[i];
                _segment.DecimalShow = m_bDecimalShow;
                _segment.Padding = m_ElementPadding;
                _segment.ElementWidth = m_iElementWidth;
                _segment.ItalicFactor = m_fItalicFactor;
                _segment.Bounds = new Rectangle(Width - (i + 1) * iWidth, 0, iWidth, Height);
            }
        }
    }
}
