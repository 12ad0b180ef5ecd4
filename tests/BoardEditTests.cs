using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ElraRex.Tests
{
    /// <summary>
    /// Selecting, dragging, deleting and wiring with the board's mouse and keys. The grid is 8 px.
    /// </summary>
    public class BoardEditTests
    {
        [Fact]
        public void BoxSelectionSelectsWhatTheBoxTouches()
        {
            using (frmMain main = new frmMain())
            {
                Board board = main.BOARD;
                Part power = Bench.Place(main, "POWER", 10, 10);
                Part led = Bench.Place(main, "LED1", 40, 10);
                Line wire = Bench.Wire(board, new Point(10, 30), new Point(20, 30));

                // From empty board across the POWER (80..112, 80..95) and the wire (80..160, 240).
                Bench.Press(board, 60, 60);
                Assert.True(board.SelectRectangle.Visible);
                Bench.Drag(board, 200, 250);
                Assert.True(power.PartSelected);
                Assert.False(led.PartSelected);
                Assert.True(wire.LShape.LineSelected);
                Assert.Equal(new Rectangle(60, 60, 140, 190), new Rectangle(board.SelectRectangle.Location, board.SelectRectangle.Size));
                Bench.Release(board, 200, 250);
                Assert.False(board.SelectRectangle.Visible);

                // A press on a part selects it alone and starts no box.
                Bench.Press(board, 330, 85);
                Assert.False(board.SelectRectangle.Visible);
                Assert.Equal(new[] { led }, board.GetSelectParts());
                Assert.Empty(board.GetSelectLines());
            }
        }

        [Fact]
        public void DragMovesBySnappedGridStepsAndEscapePutsItBack()
        {
            using (frmMain main = new frmMain())
            {
                Board board = main.BOARD;
                Part power = Bench.Place(main, "POWER", 10, 10);

                Bench.Press(board, 85, 85);
                Bench.Drag(board, 90, 85);
                Assert.Equal(new Point(10, 10), power.PartLocation);
                Bench.Drag(board, 106, 94);
                Assert.Equal(new Point(12, 11), power.PartLocation);
                Assert.Equal(new Point(96, 88), power.Location);

                board.DoKeyDown(board, new KeyEventArgs(Keys.Escape));
                Assert.Equal(new Point(10, 10), power.PartLocation);
                Assert.False(power.PartSelected);

                // Released, the move stays and Escape has nothing to put back.
                Bench.Press(board, 85, 85);
                Bench.Drag(board, 101, 85);
                Bench.Release(board, 101, 85);
                board.DoKeyDown(board, new KeyEventArgs(Keys.Escape));
                Assert.Equal(new Point(12, 10), power.PartLocation);
            }
        }

        [Fact]
        public void DeleteRemovesTheSelectedPartsAndWires()
        {
            using (frmMain main = new frmMain())
            {
                Board board = main.BOARD;
                Part power = Bench.Place(main, "POWER", 10, 10);
                Part led = Bench.Place(main, "LED1", 40, 10);
                Line wire = Bench.Wire(board, new Point(10, 30), new Point(20, 30));

                Bench.Press(board, 85, 85);
                Bench.Release(board, 85, 85);
                wire.LShape.LineSelected = true;
                board.DoKeyDown(board, new KeyEventArgs(Keys.Delete));

                Assert.Equal(new[] { led }, board.Parts);
                Assert.DoesNotContain(power, board.oShapeContainer.Shapes);
                Assert.DoesNotContain(wire.LShape, board.oShapeContainer.Shapes);
                Assert.Contains(led, board.oShapeContainer.Shapes);
            }
        }

        [Fact]
        public void DraggedWireEndsJoinPinsAndTouchingWiresOneNet()
        {
            using (frmMain main = new frmMain())
            {
                Board board = main.BOARD;
                Part power = Bench.Place(main, "POWER", 30, 20);
                Part register = Bench.Place(main, "REGISTER", 10, 20);
                Bench.Menu(main, "Edit", "Add Wire");
                Line first = board.oWireGroups.Single().oItems.Single();

                // The new wire runs from (3,3) to (9,3): its end 1 handle is at pixel (24,24).
                Bench.Press(board, 24, 24);
                Assert.Equal(LINE_MODE.EDGE1_SEL, first.LShape.LineMode);
                Bench.Drag(board, 24 + 8 * 13, 24 + 8 * 18);
                Bench.Release(board, 24 + 8 * 13, 24 + 8 * 18);
                Assert.Equal(Bench.PinAt(register, "2"), first.LShape.EdgePt1);

                // A second wire from the first one's end 2 to the POWER pin.
                Line second = Bench.Wire(board, new Point(9, 3), Bench.PinAt(power, "0"));
                second.LShape.LineSelected = true;
                Bench.Release(board, 0, 0);
                Assert.Single(board.oWireGroups, g => g.oItems.Count > 0);

                board.ReConnectAllParts();
                board.WireReconnect();
                Assert.Contains(Bench.Pin(power, "0"), Bench.Pin(register, "2").ConnectingPin);
                Assert.Contains(Bench.Pin(register, "2"), Bench.Pin(power, "0").ConnectingPin);
            }
        }

        /// <summary>
        /// The REGISTER's right edge meets the POWER's left edge, pin on pin at (30,21); the wire
        /// starts on both outlines at (30,20), where neither has a pin.
        /// </summary>
        [Fact]
        public void AWireEndOnAPinJoinsItWhenTheOtherEndIsOnTheOutline()
        {
            using (frmMain main = new frmMain())
            {
                Board board = main.BOARD;
                Part register = Bench.Place(main, "REGISTER", 24, 20);
                Part power = Bench.Place(main, "POWER", 30, 20);
                Bench.Wire(board, new Point(30, 20), Bench.PinAt(power, "0"));

                board.ReConnectAllParts();
                board.WireReconnect();
                Assert.Equal(new[] { Bench.Pin(power, "0") }, Bench.Pin(register, "2").ConnectingPin);
            }
        }

        [Fact]
        public void AWireDroppedAcrossThreeNetsJoinsThemInOne()
        {
            using (frmMain main = new frmMain())
            {
                Board board = main.BOARD;
                Line[] nets = { Bench.Wire(board, new Point(10, 5), new Point(10, 8)),
                                Bench.Wire(board, new Point(14, 5), new Point(14, 8)),
                                Bench.Wire(board, new Point(18, 5), new Point(18, 8)) };
                Line across = Bench.Wire(board, new Point(8, 6), new Point(20, 6));
                across.LShape.LineSelected = true;
                Bench.Release(board, 0, 0);

                LineGroup net = Assert.Single(board.oWireGroups, g => g.oItems.Count > 0);
                Assert.Equal(nets.Concat(new[] { across }).OrderBy(l => l.Name), net.oItems.OrderBy(l => l.Name));
            }
        }
    }
}
