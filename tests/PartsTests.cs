using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic.PowerPacks;
using Xunit;

namespace ElraRex.Tests
{
    /// <summary>
    /// The displays and the MCU's own rules. Pins are driven as a wire joins them: a sending pin
    /// with the part's pin among its ConnectingPin.
    /// </summary>
    public class PartsTests
    {
        static void Drive(PartPin _pin, double _dVolt)
        {
            PartPin driver = new PartPin();
            driver.ConnectingPin.Add(_pin);
            driver.TxPartsValue.StartVoltage = _dVolt;
            driver.SetValue(_dVolt);
        }

        [Fact]
        public void Fnd5101aSegmentsLightWhereTheirPinIsLow()
        {
            using (frmMain main = new frmMain())
            {
                Part fnd = Bench.Place(main, "FND5101A", 10, 5);
                Part high = Bench.Place(main, "POWER", 2, 6);
                Part low = Bench.Place(main, "POWER", 2, 8);
                low.PartGrid.Voltage = 0;
                Bench.Wire(main.BOARD, high, "0", fnd, "I1");
                Bench.Wire(main.BOARD, low, "0", fnd, "I2");
                RectangleShape a = ((FNDPartPin)Bench.Pin(fnd, "I1")).oLed;
                RectangleShape b = ((FNDPartPin)Bench.Pin(fnd, "I2")).oLed;
                try
                {
                    Bench.Menu(main, "Simulation", "Run");
                    Assert.True(Bench.WaitFor(() => b.FillColor == Color.Red));
                    Assert.Equal(Color.White, a.FillColor);
                }
                finally
                {
                    Bench.Menu(main, "Simulation", "Stop");
                }
            }
        }

        /// <summary>
        /// Red pixels in the top and the bottom third of a drawn digit: segment a and segment d.
        /// </summary>
        static Tuple<bool, bool> LitTopAndBottom(SevenSegment _digit)
        {
            using (Bitmap bmp = new Bitmap(_digit.Width, _digit.Height))
            {
                _digit.DrawToBitmap(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
                Func<int, int, bool> red = (y0, y1) =>
                {
                    for (int y = y0; y < y1; y++)
                        for (int x = 0; x < bmp.Width; x++)
                        {
                            Color c = bmp.GetPixel(x, y);
                            if (c.R > 200 && c.G < 160 && c.B < 160)
                                return true;
                        }
                    return false;
                };
                return Tuple.Create(red(0, bmp.Height / 3), red(bmp.Height * 2 / 3, bmp.Height));
            }
        }

        [Fact]
        public void Fnd4401ShowsEachMultiplexedDigitFromItsCommon()
        {
            PartFND4401ASR2 fnd = new PartFND4401ASR2();
            SevenSegment4 display = (SevenSegment4)fnd.GetAllControls().Single();
            string[] segments = { "I11", "I7", "I4", "I2", "I1", "I10", "I5", "I3" };  // a to g, dp
            string[] commons = { "12", "9", "8", "6" };
            // Three rounds: common 12 with segment a low (lit), then common 9 with segment d.
            for (int round = 0; round < 3; round++)
            {
                for (int digit = 0; digit < 2; digit++)
                {
                    for (int i = 0; i < segments.Length; i++)
                        Drive(Bench.Pin(fnd, segments[i]), i == digit * 3 ? 0 : 5);
                    for (int i = 0; i < commons.Length; i++)
                        Drive(Bench.Pin(fnd, commons[i]), i == digit ? 5 : 0);
                    for (int step = 0; step < 9797; step++)
                        fnd.DoWork();
                }
            }
            Assert.Equal(Tuple.Create(true, false), LitTopAndBottom(display.oSegments[3]));
            Assert.Equal(Tuple.Create(false, true), LitTopAndBottom(display.oSegments[2]));
            Assert.Equal(Tuple.Create(false, false), LitTopAndBottom(display.oSegments[1]));
            Assert.Equal(Tuple.Create(false, false), LitTopAndBottom(display.oSegments[0]));
        }

        /// <summary>
        /// One bus cycle: RS, RW and D0-D7 set, then E high and low, a DoWork at each level.
        /// </summary>
        static void Cycle(PartCLCDABC016002E57 _lcd, bool _bRS, bool _bRW, int _iData)
        {
            Drive(_lcd.PartPins[(int)CLCD_PIN_NAME.RS], _bRS ? 5 : 0);
            Drive(_lcd.PartPins[(int)CLCD_PIN_NAME.RW], _bRW ? 5 : 0);
            for (int i = 0; i < 8; i++)
                Drive(_lcd.PartPins[(int)CLCD_PIN_NAME.D0 + i], (_iData >> i & 1) == 1 ? 5 : 0);
            Drive(_lcd.PartPins[(int)CLCD_PIN_NAME.E], 5);
            _lcd.DoWork();
            Drive(_lcd.PartPins[(int)CLCD_PIN_NAME.E], 0);
            _lcd.DoWork();
        }
        static ulong Glyph(Part _lcd, int _x, int _y)
        {
            CtrlCLcd16x2 ctrl = (CtrlCLcd16x2)_lcd.GetAllControls().Single();
            ulong ret = 0;
            for (int j = 7; j >= 0; j--)
                for (int i = 4; i >= 0; i--)
                    ret = ret * 2 + ctrl.m_DotData[_x, _y, i, j];
            return ret;
        }

        [Fact]
        public void LcdPutsDataAtTheDdramAddress()
        {
            PartCLCDABC016002E57 lcd = new PartCLCDABC016002E57();
            Assert.Equal(Enum.GetNames(typeof(CLCD_PIN_NAME)), lcd.PartPins.Select(p => p.Name));
            lcd.InitRun();
            Cycle(lcd, false, false, 0x01);
            Cycle(lcd, true, false, 'H');
            Cycle(lcd, true, false, 'I');
            Cycle(lcd, false, false, 0xC5);
            Cycle(lcd, true, false, 'W');
            Assert.Equal(LCDFont.LCD_FONT['H'], Glyph(lcd, 0, 0));
            Assert.Equal(LCDFont.LCD_FONT['I'], Glyph(lcd, 1, 0));
            Assert.Equal(LCDFont.LCD_FONT['W'], Glyph(lcd, 5, 1));
            Assert.Equal(0UL, Glyph(lcd, 2, 0));
            Assert.Equal(0UL, Glyph(lcd, 0, 1));
        }

        [Fact]
        public void LcdEntryModeHomeClearAndReads()
        {
            PartCLCDABC016002E57 lcd = new PartCLCDABC016002E57();
            lcd.InitRun();
            Cycle(lcd, true, false, 'A');
            Cycle(lcd, true, false, 'B');
            Cycle(lcd, false, false, 0x02);     // return home
            Cycle(lcd, true, false, 'C');
            Cycle(lcd, false, false, 0x04);     // entry mode: decrement
            Cycle(lcd, false, false, 0x85);
            Cycle(lcd, true, false, 'X');
            Cycle(lcd, true, false, 'Y');
            Cycle(lcd, false, false, 0x38);     // function set: accepted, no change
            Cycle(lcd, true, true, 'Z');        // a read changes nothing
            Assert.Equal(LCDFont.LCD_FONT['C'], Glyph(lcd, 0, 0));
            Assert.Equal(LCDFont.LCD_FONT['B'], Glyph(lcd, 1, 0));
            Assert.Equal(LCDFont.LCD_FONT['X'], Glyph(lcd, 5, 0));
            Assert.Equal(LCDFont.LCD_FONT['Y'], Glyph(lcd, 4, 0));
            Assert.Equal(0UL, Glyph(lcd, 3, 0));

            // E held high is no cycle.
            Drive(lcd.PartPins[(int)CLCD_PIN_NAME.E], 5);
            lcd.DoWork();
            lcd.DoWork();
            Cycle(lcd, false, false, 0x01);     // clear
            for (int x = 0; x < 16; x++)
                Assert.Equal(0UL, Glyph(lcd, x, 0));
            Cycle(lcd, true, false, 'Q');
            Assert.Equal(LCDFont.LCD_FONT['Q'], Glyph(lcd, 0, 0));
        }

        /// <summary>
        /// hello_lcd.hex clears the display, writes "HELLO" on line 1 and "WORLD" from 0x40, with
        /// D0-D7 on port C and RS, RW, E on PD7, PD6, PD5.
        /// </summary>
        [Fact]
        public void McuProgramWritesTwoLinesOnTheLcd()
        {
            using (frmMain main = new frmMain())
            {
                Part mcu = Bench.Place(main, "ATMEGA128", 2, 2);
                mcu.SetSkinName("PC_PD");
                mcu.PartGrid.HexaFileName = Bench.Data("hello_lcd.hex");
                Part lcd = Bench.Place(main, "CLCD_ABC016002E57", 30, 50);
                Bench.Wire(main.BOARD, mcu, "PD7", lcd, "RS");
                Bench.Wire(main.BOARD, mcu, "PD6", lcd, "RW");
                Bench.Wire(main.BOARD, mcu, "PD5", lcd, "E");
                for (int i = 0; i < 8; i++)
                    Bench.Wire(main.BOARD, mcu, "PC" + i, lcd, "D" + i);
                try
                {
                    Bench.Menu(main, "Simulation", "Run");
                    Assert.True(Bench.WaitFor(() => Glyph(lcd, 4, 1) == LCDFont.LCD_FONT['D']));
                    for (int i = 0; i < 5; i++)
                    {
                        Assert.Equal(LCDFont.LCD_FONT["HELLO"[i]], Glyph(lcd, i, 0));
                        Assert.Equal(LCDFont.LCD_FONT["WORLD"[i]], Glyph(lcd, i, 1));
                    }
                }
                finally
                {
                    Bench.Menu(main, "Simulation", "Stop");
                }
            }
        }

        [Fact]
        public void Timer0CompareMatchCallsTheHandler()
        {
            using (frmMain main = new frmMain())
            {
                Part mcu = Bench.Place(main, "ATMEGA128", 2, 2);
                mcu.PartGrid.HexaFileName = Bench.Data("timer0.hex");
                try
                {
                    Bench.Menu(main, "Simulation", "Run");
                    Assert.True(Bench.WaitFor(() => Bench.Pin(mcu, "PA0").TxPartsValue.StartVoltage == 5));
                    Assert.Equal(0, Bench.Pin(mcu, "PA1").TxPartsValue.StartVoltage);
                }
                finally
                {
                    Bench.Menu(main, "Simulation", "Stop");
                }
            }
        }

        /// <summary>
        /// neg_ror.hex sets ports A and C as outputs, then writes NEG 1 to PORTA and 0x02 rotated
        /// right through a set carry to PORTC. A start address record follows its code.
        /// </summary>
        [Fact]
        public void ProgramWritesNegAndRorResultsToThePorts()
        {
            using (frmMain main = new frmMain())
            {
                Part mcu = Bench.Place(main, "ATMEGA128", 2, 2);
                mcu.PartGrid.HexaFileName = Bench.Data("neg_ror.hex");
                try
                {
                    Bench.Menu(main, "Simulation", "Run");
                    Assert.True(Bench.WaitFor(() => main.BOARD.RunTime > 10));
                    Func<string, double> volt = _strPin => Bench.Pin(mcu, _strPin).TxPartsValue.StartVoltage;
                    Assert.Equal(new double[] { 5, 5, 5, 0 }, new[] { "PA1", "PA7", "PC7", "PC1" }.Select(volt));
                }
                finally
                {
                    Bench.Menu(main, "Simulation", "Stop");
                }
            }
        }

        [Fact]
        public void SkinNamesPickTheMcuPinLayout()
        {
            PartATMEGA128 mcu = new PartATMEGA128();
            mcu.SetSkinName("PC_PD");
            Assert.Equal(new Size(14, 39), mcu.PartSize);
            Assert.Equal(48, mcu.PartPins.Count);
            Assert.Equal(new Point(-1, 2), Bench.Pin(mcu, "PD7").PinLocation);
            Assert.Equal(new Point(-1, 21), Bench.Pin(mcu, "PC0").PinLocation);
            Assert.Equal(new Point(-1, -1), Bench.Pin(mcu, "PA0").PinLocation);

            mcu.SetSkinName("PORTE");
            Assert.Equal(new Point(-1, 2), Bench.Pin(mcu, "PE0").PinLocation);
            Assert.Equal(new Point(-1, -1), Bench.Pin(mcu, "PC0").PinLocation);

            // An unknown name falls back to the basic skin.
            mcu.SetSkinName("Unknown");
            Assert.Equal(new Size(14, 81), mcu.PartSize);
            Assert.Equal(new Point(-1, 2), Bench.Pin(mcu, "PA0").PinLocation);
            Assert.Equal("Unknown", mcu.PartGrid.SkinName);
        }
    }
}
