namespace ElraRex
{
    /// <summary>
    /// Simulation settings of the main window: the MCU clock.
    /// </summary>
    class Setup
    {
        int m_iMainClockHz = 16000000;
        public
        int MainClockHz
        {
            get { return m_iMainClockHz; }
            set { m_iMainClockHz = value; }
        }
        /// <summary>
        /// µs per clock: 16 MHz gives 0.0625.
        /// </summary>
        public
        float OneClockTimeUs
        {
            get { return 1000000f / MainClockHz; }
        }
    }
}
