/// <summary>
/// Shared enumerations for board run states, pin kinds, single-bit masks, display pin names, line
/// editing modes and signal states.
/// </summary>
enum BOARD_STATUS { STOP, RUN, PAUSE, RESUME, STEP }
enum PIN_TYPE { Normal, VCC, GND }

namespace ElraRex
{
    public enum BIT_NUM : int
    {
        /// <summary>
        /// Each member is the single bit 1 &lt;&lt; n, so BIT0 to BIT7 OR together to 0xFF.
        /// </summary>
        BIT0 = 0x1, BIT1 = 0x2, BIT2 = 0x4, BIT3 = 0x8, BIT4 = 0x10,
        BIT5 = 0x20, BIT6 = 0x40, BIT7 = 0x80, BIT8 = 0x100, BIT9 = 0x200
    }
    enum CLCD_PIN_NAME { VSS, VDD, Vd, RS, RW, E, D0, D1, D2, D3, D4, D5, D6, D7, A, K }
    enum LINE_MODE { None, Move, EDGE1_SEL, EDGE2_SEL }
    enum PARTPIN_INPUTTYPE { Name = 0x01 };
    enum RS_STATUS { UNKNOWN, DATA, INSTRUCTION, };
    enum RW_STATUS { UNKNOWN, READ, WRITE, };
}
