/*
 * Holds the state of a simulated microcontroller: a register count, program memory as 32-bit
 * words, the current and previous program counter, and a global interrupt enable flag. InitRun is
 * the only logic.
 */
using System.Collections.Generic;

namespace ElraRex
{
    class Micom
    {
        short m_iGPRCount = 0;
        public
        short GPRCount
        {
            get { return m_iGPRCount; }
            set { m_iGPRCount = value; }
        }

        List<uint> m_uiMemoryData = new List<uint>();
        public
        List<uint> ProgramMemory
        {
            get { return m_uiMemoryData; }
            set { m_uiMemoryData = value; }
        }

        int m_iNowPC = 0; 
        public
        int NowPC
        {
            get { return m_iNowPC; }
            set { m_iNowPC = value; }
        }

        int m_iBeforePC = 0;
        public
        int BeforePC
        {
            get { return m_iBeforePC; }
            set { m_iBeforePC = value; }
        }
        public
        void InitRun()
        {
            // Rewinds both counters to zero; memory, register count and the interrupt flag are
            // left unchanged.
            NowPC = BeforePC = 0;
        }
        bool m_bTotalInterruptEnable = false;
        public
        bool TotalInterruptEnable
        {
            get { return m_bTotalInterruptEnable; }
            set { m_bTotalInterruptEnable = value; }
        }
    }
}
