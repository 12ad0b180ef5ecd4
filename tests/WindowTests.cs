/*
 * Checks the main window's start state, its library tree and the about box. The library lists
 * eight parts in a fixed order. Double-clicking each entry places one part of that kind on the
 * board in the same order. The tests read the board's part list, its shape container and the clock
 * setup directly.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ElraRex.Tests
{
    public class WindowTests
    {
        [Fact]
        public void StartShowsTheLibraryBesideTheBoard()
        {
            using (frmMain main = new frmMain())
            {
                TreeView tree = main.Controls.OfType<TreeView>().Single();
                Assert.Equal(new[] { "ATMEGA128", "FND5101A", "PartFND4401ASR2", "CLCD_ABC016002E57", "SWITCH01", "LED1", "REGISTER", "POWER" },
                    tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Contains(main.BOARD, main.Controls.Cast<Control>());
                // The board is the parent of its own shape container, so part shapes draw on the
                // board.
                Assert.Same(main.BOARD, main.BOARD.oShapeContainer.Parent);
                Assert.Equal(16000000, main.oSetup.MainClockHz);
                // At 16,000,000 Hz one clock lasts 1 / 16 = 0.0625 microseconds.
                Assert.Equal(0.0625f, main.BOARD.OneClockTimeUs);
            }
        }

        [Fact]
        public void DoubleClickingALibraryEntryPlacesANewPart()
        {
            using (frmMain main = new frmMain())
            {
                TreeView tree = main.Controls.OfType<TreeView>().Single();
                foreach (TreeNode node in tree.Nodes[0].Nodes)
                {
                    tree.SelectedNode = node;
                    Bench.DoubleClick(tree, 10, 10);
                }
                // The root names no part: nothing is placed.
                tree.SelectedNode = tree.Nodes[0];
                Bench.DoubleClick(tree, 10, 10);

                Assert.Equal(new[] { "ATMEGA128", "FND5101A", "PartFND4401ASR2", "CLCD_ABC016002E57", "SWITCH01", "LED1", "REGISTER", "POWER" },
                    main.BOARD.Parts.Select(p => p.PartName));
                // Index 5 is LED1, the sixth library entry.
                Part led = main.BOARD.Parts[5];
                Assert.IsType<PartLed1>(led);
                Assert.Same(main, led.oMain);
                Assert.Equal(new Point(40, 32), led.Location);
                Assert.Contains(led, main.BOARD.oShapeContainer.Shapes);
                // Each of the eight placed parts gets its own unit name.
                Assert.Equal(8, main.BOARD.Parts.Select(p => p.UnitName).Distinct().Count());
            }
        }

        [Fact]
        public void AboutShowsTheProgramAndItsVersion()
        {
            using (FrmAbout about = new FrmAbout())
            {
                about.Show();
                // Both the title and one label carry the version from the application settings.
                Assert.Equal("WATSIM " + Properties.Settings.Default.VERSION, about.Text);
                Assert.Contains(about.Controls.OfType<Label>(), l => l.Text == "버전: " + Properties.Settings.Default.VERSION);
            }
        }
    }
}
