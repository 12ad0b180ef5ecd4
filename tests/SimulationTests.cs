/*
 * Drives whole boards through the main window's Simulation menu and checks the results through
 * part pins, LED colors, and the board's run time and run thread. Each test builds a fresh
 * frmMain, places and wires parts with the Bench helpers, clicks Run, then polls with
 * Bench.WaitFor until a condition holds. Every test that clicks Run clicks Stop in a finally
 * block, so a failed assertion does not leave a run going into the next test. LedCircuit and
 * SwitchBoard build the two shared layouts. The switch tests press and release at one fixed board
 * pixel inside the switch's button.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ElraRex.Tests
{
    /// <summary>
    /// Boards run from the window's Simulation menu, as a user runs them.
    /// </summary>
    public class SimulationTests
    {
        /// <summary>
        /// LED1 (10,20) anode - REGISTER (20,20) - POWER (30,20).
        /// </summary>
        static PartLed1 LedCircuit(frmMain _main, uint _uiOhm, double _dVolt = 5)
        {
            PartLed1 led = (PartLed1)Bench.Place(_main, "LED1", 10, 20);
            Part register = Bench.Place(_main, "REGISTER", 20, 20);
            Part power = Bench.Place(_main, "POWER", 30, 20);
            // The resistance goes into the register part's own values, and the supply level goes
            // into POWER's grid settings.
            register.oPartsValue.RValue = _uiOhm;
            power.PartGrid.Voltage = _dVolt;
            // The LED's anode goes to the register's pin 1, and the register's pin 2 goes to
            // POWER's pin 0, so the supply reaches the LED only through the resistance.
            Bench.Wire(_main.BOARD, led, "A", register, "1");
            Bench.Wire(_main.BOARD, register, "2", power, "0");
            return led;
        }
        static Color LedColor(PartLed1 _led)
        {
            // The second entry of the part's shape list is read as the LED body; its fill color is
            // what the tests treat as lit (Red) or dark (White).
            return ((ShapeLed)_led.GetAllShape()[1]).FillColor;
        }

        [Fact]
        public void RunReconnectsTheWiresAndLightsAnLedFedThroughAResistor()
        {
            using (frmMain main = new frmMain())
            {
                PartLed1 led = LedCircuit(main, 1000);
                // Before Run the anode has no connecting pins, so the red LED below shows that Run
                // itself made the connection.
                Assert.Empty(Bench.Pin(led, "A").ConnectingPin);
                try
                {
                    Bench.Menu(main, "Simulation", "Run");
                    // (5 - 0.7) V / 1 kOhm is 4.3 mA, above the 2 mA that the next test treats as
                    // the lighting level, so the LED must turn red.
                    Assert.True(Bench.WaitFor(() => LedColor(led) == Color.Red));
                }
                finally
                {
                    Bench.Menu(main, "Simulation", "Stop");
                }
            }
        }

        /// <summary>
        /// (1 - 0.7) V / 1 kOhm is 0.3 mA. The second run starts from the LED's own reset level,
        /// 4.999 V, which would light it until the resistor sends the supply's level again.
        /// </summary>
        [Fact]
        public void AnLedBelowTwoMilliampsStaysDarkOnASecondRun()
        {
            using (frmMain main = new frmMain())
            {
                PartLed1 led = LedCircuit(main, 1000, 1);
                PartPin anode = Bench.Pin(led, "A");
                // Two passes, because the second run is the case the summary describes.
                for (int iRun = 0; iRun < 2; ++iRun)
                {
                    try
                    {
                        Bench.Menu(main, "Simulation", "Run");
                        // Waits until the anode holds the supply's 1 V and the 1000 ohm
                        // resistance, so the color below is judged on what the resistor sent and
                        // not on the reset level.
                        Assert.True(Bench.WaitFor(() => anode.RxPartsValue.StartVoltage == 1 && anode.RxPartsValue.RValue == 1000));
                        // The condition never holds and the result is ignored, so this call only
                        // gives the run thread time to act on the new values before the color is
                        // read.
                        Bench.WaitFor(() => false, 200);
                        Assert.Equal(Color.White, LedColor(led));
                    }
                    finally
                    {
                        // Stopping in each pass makes the second Run start a new run instead of
                        // finding one already going.
                        Bench.Menu(main, "Simulation", "Stop");
                    }
                }
            }
        }

        /// <summary>
        /// An ATMEGA128 at (2,2) with the skin and HEX program given, and SWITCH01 at (30,21) on
        /// the input pin. The switch's button sits at pixel (246,174), 37 px square.
        /// </summary>
        static Part SwitchBoard(frmMain _main, string _strHex, string _strSkin, string _strIn)
        {
            Part mcu = Bench.Place(_main, "ATMEGA128", 2, 2);
            mcu.SetSkinName(_strSkin);
            // Bench.Data turns the bare file name into the path that the MCU loads its program
            // from.
            mcu.PartGrid.HexaFileName = Bench.Data(_strHex);
            Part sw = Bench.Place(_main, "SWITCH01", 30, 21);
            // The MCU pin named by _strIn is wired to the switch's I0, so the program reads the
            // switch on that pin.
            Bench.Wire(_main.BOARD, mcu, _strIn, sw, "I0");
            return mcu;
        }

        /// <summary>
        /// pinb_to_porta.hex copies PINB to PORTA over and over, with the switch on PB0 and POWER
        /// on PB1.
        /// </summary>
        [Fact]
        public void ProgramReadsPortBPinsWhileTheSwitchIsHeld()
        {
            using (frmMain main = new frmMain())
            {
                Board board = main.BOARD;
                Part mcu = SwitchBoard(main, "pinb_to_porta.hex", "Default", "PB0");
                Part power = Bench.Place(main, "POWER", 30, 25);
                // Tying PB1 to POWER holds that input high for the whole run, which gives a fixed
                // bit beside the switch's bit.
                Bench.Wire(board, mcu, "PB1", power, "0");
                PartPin pa0 = Bench.Pin(mcu, "PA0"), pa1 = Bench.Pin(mcu, "PA1"), pa2 = Bench.Pin(mcu, "PA2");
                try
                {
                    Bench.Menu(main, "Simulation", "Run");
                    // With the switch released, PB0 and PB1 both read high, so PA0 and PA1 go to 5
                    // V, while PA2 stays 0 because nothing drives PB2.
                    Assert.True(Bench.WaitFor(() => pa0.TxPartsValue.StartVoltage == 5 && pa1.TxPartsValue.StartVoltage == 5));
                    Assert.Equal(0, pa2.TxPartsValue.StartVoltage);
                    // A program that loaded and runs leaves the hex file marked good.
                    Assert.True(mcu.PartGrid.IsHexaFileGood);

                    // (260,190) lies inside the button square, which spans x 246 to 283 and y 174
                    // to 211.
                    Bench.Press(board, 260, 190);
                    // Holding the switch pulls PB0 low, so PA0 drops to 0 while PA1, fed from PB1,
                    // stays at 5 V.
                    Assert.True(Bench.WaitFor(() => pa0.TxPartsValue.StartVoltage == 0));
                    Assert.Equal(5, pa1.TxPartsValue.StartVoltage);
                    Bench.Release(board, 260, 190);
                    Assert.True(Bench.WaitFor(() => pa0.TxPartsValue.StartVoltage == 5));
                }
                finally
                {
                    Bench.Menu(main, "Simulation", "Stop");
                }
            }
        }

        /// <summary>
        /// pind_to_portc.hex copies PIND to PORTC over and over. sbis_pinb0_to_pa0.hex sets PA0
        /// when SBIS finds PB0 set and clears it otherwise.
        /// </summary>
        [Theory]
        [InlineData("pind_to_portc.hex", "PC_PD", "PD0", "PC0")]
        [InlineData("sbis_pinb0_to_pa0.hex", "Default", "PB0", "PA0")]
        public void ProgramFollowsTheSwitchThroughPindAndSbis(string _strHex, string _strSkin, string _strIn, string _strOut)
        {
            using (frmMain main = new frmMain())
            {
                // Each case supplies the hex file, the skin, the input pin wired to the switch and
                // the output pin the program drives.
                PartPin output = Bench.Pin(SwitchBoard(main, _strHex, _strSkin, _strIn), _strOut);
                try
                {
                    Bench.Menu(main, "Simulation", "Run");
                    // The output must start at 5 V with the switch released, drop to 0 while it is
                    // held, and return to 5 V on release, both for the copy loop and for the SBIS
                    // branch.
                    Assert.True(Bench.WaitFor(() => output.TxPartsValue.StartVoltage == 5));
                    Bench.Press(main.BOARD, 260, 190);
                    Assert.True(Bench.WaitFor(() => output.TxPartsValue.StartVoltage == 0));
                    Bench.Release(main.BOARD, 260, 190);
                    Assert.True(Bench.WaitFor(() => output.TxPartsValue.StartVoltage == 5));
                }
                finally
                {
                    Bench.Menu(main, "Simulation", "Stop");
                }
            }
        }

        [Fact]
        public void PauseHoldsTheRunAndStopEndsIt()
        {
            using (frmMain main = new frmMain())
            {
                Board board = main.BOARD;
                Part mcu = Bench.Place(main, "ATMEGA128", 2, 2);
                mcu.PartGrid.HexaFileName = Bench.Data("pinb_to_porta.hex");
                try
                {
                    Bench.Menu(main, "Simulation", "Run");
                    // Run time above 10 shows the run thread has advanced before Pause is tried.
                    Assert.True(Bench.WaitFor(() => board.RunTime > 10));

                    Bench.Menu(main, "Simulation", "Pause");
                    // Lets the pause settle before the run time and program counter are sampled.
                    Bench.WaitFor(() => false, 100);
                    double dPaused = board.RunTime;
                    int iPausedPC = mcu.NowPC;
                    Bench.WaitFor(() => false, 300);
                    // Over the following wait, neither the run time nor the MCU's program counter
                    // may move.
                    Assert.Equal(dPaused, board.RunTime);
                    Assert.Equal(iPausedPC, mcu.NowPC);

                    // Run after Pause must move the same board's time past the paused value.
                    Bench.Menu(main, "Simulation", "Run");
                    Assert.True(Bench.WaitFor(() => board.RunTime > dPaused));
                }
                finally
                {
                    Bench.Menu(main, "Simulation", "Stop");
                }
                // After Stop the board no longer holds a run thread.
                Assert.Null(board.ThreadRun);
            }
        }

        /// <summary>
        /// Each Run reconnects the wires while the run thread sends through them.
        /// </summary>
        [Fact]
        public void RunClickedDuringARunLeavesTheRunGoing()
        {
            using (frmMain main = new frmMain())
            {
                Board board = main.BOARD;
                SwitchBoard(main, "pinb_to_porta.hex", "Default", "PB0");
                try
                {
                    // 300 quick Run clicks, each reconnecting the wires while the run thread sends
                    // through them; the run must keep advancing and its thread stay alive
                    // afterwards.
                    for (int i = 0; i < 300; ++i)
                    {
                        Bench.Menu(main, "Simulation", "Run");
                        Bench.WaitFor(() => false, 5);
                    }
                    double dTime = board.RunTime;
                    Assert.True(Bench.WaitFor(() => board.RunTime > dTime));
                    Assert.True(board.ThreadRun.IsAlive);
                }
                finally
                {
                    Bench.Menu(main, "Simulation", "Stop");
                }
            }
        }

        [Fact]
        public void PartsPlacedAndDeletedDuringARunLeaveTheRunGoing()
        {
            using (frmMain main = new frmMain())
            {
                Board board = main.BOARD;
                Part mcu = Bench.Place(main, "ATMEGA128", 2, 2);
                mcu.PartGrid.HexaFileName = Bench.Data("pinb_to_porta.hex");
                // The window holds exactly one TreeView, and the children of its first root are
                // the library entries.
                TreeView tree = main.Controls.OfType<TreeView>().Single();
                tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "LED1");
                try
                {
                    Bench.Menu(main, "Simulation", "Run");
                    Assert.True(Bench.WaitFor(() => board.RunTime > 10));
                    // Each pass places a new LED by double-clicking the library, selects the last
                    // part on the board and deletes it with the Delete key, all while the run goes
                    // on.
                    for (int i = 0; i < 50; ++i)
                    {
                        Bench.DoubleClick(tree, 10, 10);
                        board.Parts.Last().PartSelected = true;
                        board.DoKeyDown(board, new KeyEventArgs(Keys.Delete));
                    }
                    // One more placement leaves a single LED beside the MCU, which the final
                    // part-name check expects.
                    Bench.DoubleClick(tree, 10, 10);
                    double dTime = board.RunTime;
                    Assert.True(Bench.WaitFor(() => board.RunTime > dTime));
                    Assert.True(board.ThreadRun.IsAlive);
                    Assert.Equal(new[] { "ATMEGA128", "LED1" }, board.Parts.Select(p => p.PartName));
                }
                finally
                {
                    Bench.Menu(main, "Simulation", "Stop");
                }
            }
        }

        [Fact]
        public void AMissingHexFileMarksTheMcuBad()
        {
            using (frmMain main = new frmMain())
            {
                Part mcu = Bench.Place(main, "ATMEGA128", 2, 2);
                // Points at a hex file that does not exist; after Run, the MCU's IsHexaFileGood
                // must turn false.
                mcu.PartGrid.HexaFileName = Bench.Data("missing.hex");
                try
                {
                    Bench.Menu(main, "Simulation", "Run");
                    Assert.True(Bench.WaitFor(() => !mcu.PartGrid.IsHexaFileGood));
                }
                finally
                {
                    Bench.Menu(main, "Simulation", "Stop");
                }
            }
        }
    }
}
