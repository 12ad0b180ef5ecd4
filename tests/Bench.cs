using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ElraRex.Tests
{
    /// <summary>
    /// Lays boards out as the main window does: library parts at grid locations, wires between
    /// grid points, the window's menu and the board's mouse.
    /// </summary>
    static class Bench
    {
        static int s_iWire = 0;

        public static Part Place(frmMain _main, string _strName, int _x, int _y)
        {
            Part p = PartLib.FindPart(_strName);
            p.oMain = _main;
            p.PartLocation = new Point(_x, _y);
            _main.BOARD.AddPart(p);
            return p;
        }
        public static PartPin Pin(Part _p, string _strName)
        {
            return _p.PartPins.First(pp => pp.Name == _strName);
        }
        public static Point PinAt(Part _p, string _strName)
        {
            return _p.CalPinLocToBoardGrid(Pin(_p, _strName).PinLocation);
        }
        /// <summary>
        /// A wire's default name comes from the clock, so wires made in one tick would share a
        /// group; each gets a name of its own here.
        /// </summary>
        public static Line Wire(Board _board, Point _p1, Point _p2)
        {
            Line l = new Line();
            l.Name = "W" + (++s_iWire);
            l.LShape.EdgePt1 = _p1;
            l.LShape.EdgePt2 = _p2;
            _board.AddWire(l);
            return l;
        }
        public static Line Wire(Board _board, Part _p1, string _strPin1, Part _p2, string _strPin2)
        {
            return Wire(_board, PinAt(_p1, _strPin1), PinAt(_p2, _strPin2));
        }
        public static void Menu(frmMain _main, string _strMenu, string _strItem)
        {
            ToolStripMenuItem menu = _main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().First(i => i.Text.Replace("&", "") == _strMenu);
            menu.DropDownItems.OfType<ToolStripMenuItem>().First(i => i.Text.Replace("&", "") == _strItem).PerformClick();
        }
        /// <summary>
        /// Pumps the window's messages while it waits, since parts repaint through it.
        /// </summary>
        public static bool WaitFor(Func<bool> _condition, int _iMs = 10000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!_condition())
            {
                if (sw.ElapsedMilliseconds > _iMs)
                    return false;
                Application.DoEvents();
                Thread.Sleep(5);
            }
            return true;
        }
        public static string Data(string _strFile)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", _strFile);
        }

        static void Mouse(Control _c, string _strMethod, int _x, int _y, MouseButtons _button)
        {
            typeof(Control).GetMethod(_strMethod, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(_c, new object[] { new MouseEventArgs(_button, 1, _x, _y, 0) });
        }
        public static void Press(Board _board, int _x, int _y)
        {
            Mouse(_board.oShapeContainer, "OnMouseDown", _x, _y, MouseButtons.Left);
        }
        public static void Drag(Board _board, int _x, int _y)
        {
            Mouse(_board.oShapeContainer, "OnMouseMove", _x, _y, MouseButtons.Left);
        }
        public static void Release(Board _board, int _x, int _y)
        {
            Mouse(_board.oShapeContainer, "OnMouseUp", _x, _y, MouseButtons.Left);
        }
        public static void DoubleClick(Control _c, int _x, int _y)
        {
            Mouse(_c, "OnMouseDoubleClick", _x, _y, MouseButtons.Left);
        }
    }
}
