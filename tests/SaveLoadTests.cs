using System.IO;
using System.Linq;
using Xunit;

namespace ElraRex.Tests
{
    public class SaveLoadTests
    {
        static string[] PartRows(Board _board)
        {
            return _board.Parts.Select(p => string.Join("|", p.PartName, p.UnitName, p.PartLocation, p.PartGrid.Voltage, p.PartGrid.HexaFileName, p.PartGrid.SkinName)).ToArray();
        }
        static string[] WireRows(Board _board)
        {
            return _board.oWireGroups.SelectMany(g => g.oItems.Select(l => g.Name + ":" + l.LShape.EdgePt1 + "-" + l.LShape.EdgePt2)).ToArray();
        }

        [Fact]
        public void SavedBoardOpensAsTheSameParts()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ElraRexSaveLoad");
            string file = Path.Combine(dir, "board.ini");
            Directory.CreateDirectory(dir);
            File.Delete(file);
            using (frmMain saved = new frmMain())
            using (frmMain opened = new frmMain())
            {
                Part mcu = Bench.Place(saved, "ATMEGA128", 2, 2);
                mcu.SetSkinName("PC_PD");
                mcu.PartGrid.HexaFileName = Bench.Data("pinb_to_porta.hex");
                Part power = Bench.Place(saved, "POWER", 30, 5);
                power.PartGrid.Voltage = 3.3;
                Part led = Bench.Place(saved, "LED1", 30, 10);
                Bench.Wire(saved.BOARD, mcu, "PD7", power, "0");
                Bench.Wire(saved.BOARD, mcu, "PD5", led, "C");
                saved.BOARD.SaveAll(file);

                // A part moved and saved again replaces its values in the file.
                led.PartLocation = new System.Drawing.Point(31, 12);
                saved.BOARD.SaveAll();

                opened.BOARD.LoadAll(file);
                Assert.Equal(PartRows(saved.BOARD), PartRows(opened.BOARD));
                Assert.Equal(WireRows(saved.BOARD), WireRows(opened.BOARD));
                Assert.Same(opened, opened.BOARD.Parts[0].oMain);
                Assert.Equal(new[] { "PD5", "PD7" }, opened.BOARD.Parts[0].PartPins.Where(p => p.oLineGroup.oItems.Count > 0).Select(p => p.Name));

                // A file that isn't there opens as an empty board.
                opened.BOARD.LoadAll(Path.Combine(dir, "missing.ini"));
                Assert.Empty(opened.BOARD.Parts);
                Assert.Empty(opened.BOARD.oWireGroups);
            }
        }

        [Fact]
        public void UnitNamesWithoutDigitsOpenRenamedApart()
        {
            string file = Path.Combine(Path.GetTempPath(), "ElraRexUnitNames.ini");
            File.WriteAllText(file, string.Join("\n",
                "[PART]", "COUNT=2",
                "[PART000]", "PartName=LED1", "UnitName=LED", "PartLocation.X=10", "PartLocation.Y=10",
                "[PART001]", "PartName=POWER", "UnitName=LED", "PartLocation.X=30", "PartLocation.Y=5", ""));
            using (frmMain main = new frmMain())
            {
                main.BOARD.LoadAll(file);
                Assert.Equal(new[] { "LED1|LED", "POWER|L1" }, main.BOARD.Parts.Select(p => p.PartName + "|" + p.UnitName));
            }
        }
    }
}
