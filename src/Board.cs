/*
 * Provides a Windows Forms board that holds parts and wire groups on a PowerPacks ShapeContainer,
 * and lets the user select, drag, delete and restore them with the mouse and keyboard. A press
 * records each selected item's position as a shadow value, drag moves are snapped to GridSize,
 * Escape copies the shadow values back, and mouse-up clears them. Wires are sorted into LineGroup
 * objects that are split and merged as wires move. WireReconnect and ReConnectAllParts rebuild the
 * links between those groups and part pins. The board is saved to and loaded from an INI file at
 * WATSIMFileName through the kernel32 profile-string calls. A background thread steps every part
 * in a loop and adds to RunTime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualBasic.PowerPacks;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace ElraRex
{
    /// <summary>
    /// FuncThreadRun checks only for PAUSE, so RUN and STEP both let every part step on each pass;
    /// Pause sets PAUSE and Start sets RUN.
    /// </summary>
    enum BOARD_STATUS { RUN, STEP, PAUSE };
    class Board : Control
    {
        /// <summary>
        /// Raised through l_eSelectedWire, which AddWire and AddWireGroup hook to each Line they
        /// add, so a subscriber hears about any wire without hooking each line.
        /// </summary>
        public event eventSelectedWire eSelectedWire;

        /// <summary>
        /// Win32 INI-file writer; every shown call passes WATSIMFileName as the file, using
        /// sections PART, PARTnnn, WIRES and WIRESnnn.
        /// </summary>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        /// <summary>
        /// Win32 INI-file reader; it fills retVal and falls back to def when the key is absent.
        /// Only GetProfileString calls it.
        /// </summary>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// The rubber-band selection box; AddSelectRectangle gives it its parent and styling, and
        /// LoadPart calls that at the end of each load, after Clear has emptied the container's
        /// shapes.
        /// </summary>
        private RectangleShape m_SelectRectangle = new RectangleShape();

        public RectangleShape SelectRectangle
        {
            get { return m_SelectRectangle; }
            set { m_SelectRectangle = value; }
        }
        /// <summary>
        /// The fixed corner of the selection box: set by SelectClear(Point) on a press over empty
        /// space, and held while ShapeContainer_MouseMove stretches the box toward the pointer.
        /// </summary>
        private Point m_ptSelectStartPos = new Point(0, 0);
        public Point SelectStartPos
        {
            get { return m_ptSelectStartPos; }
            set { m_ptSelectStartPos = value; }
        }

        /// <summary>
        /// Setting the location reruns SelectedStateBySelectionBox, so a caller must set the box
        /// size first for the hit test to use the new extent.
        /// </summary>
        public Point SelectLocation
        {
            get { return SelectRectangle.Location; }
            set
            {
                SelectRectangle.Location = value;
                SelectedStateBySelectionBox();
            }
        }
        /// <summary>
        /// Deselects every part and every line in every group and collapses the box to zero size;
        /// SelectStartPos keeps its value.
        /// </summary>
        public void SelectClear()
        {
            SelectClearPart();
            SelectClearWire();
            SelectRectangle.Size = new Size(0, 0);
        }
        /// <summary>
        /// Also makes _p the new anchor corner for a box drag, as ShapeContainer_MouseDown does for
        /// a press on empty space.
        /// </summary>
        public void SelectClear(Point _p)
        {
            SelectClear();
            SelectStartPos = _p;
            SelectRectangle.Size = new Size(0, 0);
        }
        /// <summary>
        /// VerifyUnitName runs before _p joins Parts; after that, _p's own name would count as a
        /// clash and be renamed. A failure while adding the part's controls is swallowed, and its
        /// shapes are still added.
        /// </summary>
        public void AddPart(Part _p)
        {
            _p.SetParent(oShapeContainer);
            _p.eMouseDoubleClick += new eventMouseDoubleClick(OnPartMouseDoubleClick);
            _p.MouseDown += new MouseEventHandler(OnShapeMouseDown);
            _p.UnitName = VerifyUnitName(_p.UnitName);
            // A new list takes the part, so a run thread stepping the old list is not changed
            // under it; its next pass steps the new one.
            Parts = new List<Part>(Parts) { _p };
            try
            {
                oShapeContainer.Controls.AddRange(_p.GetAllControls().ToArray());
            }
            catch (Exception)
            {
            }
            oShapeContainer.Shapes.AddRange(_p.GetAllShape());
        }

        /// <summary>
        /// Takes the part's shapes and controls off the container, then replaces Parts with a copy
        /// lacking _p, as AddPart does when adding.
        /// </summary>
        public void RemovePart(Part _p)
        {
            foreach (Shape s in _p.GetAllShape())
            {
                oShapeContainer.Shapes.Remove(s);
            }
            foreach (Control c in _p.GetAllControls())
            {
                oShapeContainer.Controls.Remove(c);
            }
            List<Part> parts = new List<Part>(Parts);
            parts.Remove(_p);
            Parts = parts;
        }
        /// <summary>
        /// Removes the wire's shape, then swaps the group that holds it (the last match in
        /// oWireGroups) for whatever groups SELRALINUtils.RemoveOneWire returns, however many that
        /// is.
        /// </summary>
        public void RemoveLine(Line _l)
        {
            oShapeContainer.Shapes.Remove(_l.LShape);
            LineGroup ll = null;
            foreach (LineGroup l in oWireGroups)
            {
                if (l.oItems.Contains(_l))
                {
                    ll = l;
                }
            }
            List<LineGroup> divLG = new List<LineGroup>();
            divLG.AddRange(SELRALINUtils.RemoveOneWire(ll, _l));
            Trace.Write("divLG:" + divLG.Count);
            foreach (LineGroup i in divLG)
            {
                Trace.Write("   count:" + i.oItems.Count);
            }
            oWireGroups.Remove(ll);
            oWireGroups.AddRange(divLG);
        }
        /// <summary>
        /// Clears only the line flags; part selection is left as it is.
        /// </summary>
        public void SelectClearWire()
        {
            foreach (LineGroup lg in oWireGroups)
            {
                foreach (Line l in lg.oItems)
                {
                    l.LShape.LineSelected = false;
                }
            }

        }
        /// <summary>
        /// Returns a new array, so a caller such as DoKeyDown can remove lines while looping over
        /// the result without touching the lists being changed.
        /// </summary>
        public Line[] GetSelectLines()
        {
            List<Line> lines = new List<Line>();
            foreach (LineGroup lg in oWireGroups)
            {
                foreach (Line l in lg.oItems)
                {
                    if (l.LShape.LineSelected)
                    {
                        lines.Add(l);
                    }

                }
            }
            return lines.ToArray();

        }
        /// <summary>
        /// Clears only the part flags; line selection is left as it is.
        /// </summary>
        public void SelectClearPart()
        {
            foreach (Part p in Parts)
            {
                p.PartSelected = false;
            }
        }
        /// <summary>
        /// Returns a snapshot array; RemovePart replaces Parts during DoKeyDown's loop, and that
        /// loop is unaffected.
        /// </summary>
        public Part[] GetSelectParts()
        {
            List<Part> parts = new List<Part>();
            foreach (Part p in Parts)
            {
                if (p.PartSelected)
                {
                    parts.Add(p);
                }
            }
            return parts.ToArray();
        }
        /// <summary>
        /// Every part and line is set to true or false, not only added, so anything the box no
        /// longer touches is deselected, including items picked earlier with Ctrl.
        /// </summary>
        public void SelectedStateBySelectionBox()
        {
            foreach (Part p in Parts)
            {
                if (PartHitTest(p, SelectRectangle))
                {
                    p.PartSelected = true;
                }
                else
                {
                    p.PartSelected = false;
                }


            }
            foreach (LineGroup lg in oWireGroups)
            {
                foreach (Line l in lg.oItems)
                {
                    if (WireHitTest(l, SelectRectangle))
                    {
                        l.LShape.LineSelected = true;
                    }
                    else
                    {
                        l.LShape.LineSelected = false;
                    }


                }
            }
        }

        /// <summary>
        /// Overlap test with inclusive edges. For example, a part with Left 10 and Right 30 against
        /// a box whose Left is 30 gives no early false, so the test returns true.
        /// </summary>
        public bool PartHitTest(Part _part, RectangleShape _s)
        {
            if (_part.Right < _s.Left) return false;
            if (_part.Left > _s.Right) return false;
            if (_part.Bottom < _s.Top) return false;
            if (_part.Top > _s.Bottom) return false;
            return true;
        }

        /// <summary>
        /// Tests the wire's bounding box, not the segment itself: it rejects only when both ends
        /// lie beyond the same side of the box. A diagonal wire whose box corner overlaps the
        /// selection therefore counts as hit.
        /// </summary>
        public bool WireHitTest(Line _wire, RectangleShape _s)
        {
            if (_wire.LShape.X1 < _s.Left && _wire.LShape.X2 < _s.Left) return false;
            if (_wire.LShape.X1 > _s.Right && _wire.LShape.X2 > _s.Right) return false;
            if (_wire.LShape.Y1 < _s.Top && _wire.LShape.Y2 < _s.Top) return false;
            if (_wire.LShape.Y1 > _s.Bottom && _wire.LShape.Y2 > _s.Bottom) return false;
            return true;
        }

        /// <summary>
        /// Simulated time in microseconds, added to by FuncThreadRun and set to 0 when Start
        /// launches a new thread.
        /// </summary>
        private double m_dRunTime = 0;


        /// <summary>
        /// Every caller passes 255 as size, which matches the builder's capacity; a missing key
        /// yields def.
        /// </summary>
        private string GetProfileString(string section, string key, string def, int size, string filePath)
        {
            StringBuilder returnVal = new StringBuilder(255); // 리턴 받을 변수
            GetPrivateProfileString(section, key, def, returnVal, size, filePath);
            return returnVal.ToString();
        }

        
        public double RunTime
        {
            get { return m_dRunTime; }
            set { m_dRunTime = value; }
        }

        /// <summary>
        /// Starts as RUN, so a thread started before any Pause steps at once.
        /// </summary>
        private BOARD_STATUS m_BoardStatus = BOARD_STATUS.RUN;

        public BOARD_STATUS BoardStatus
        {
            get { return m_BoardStatus; }
            set { m_BoardStatus = value; }
        }
        public int RemainStepCount = 0;
        /// <summary>
        /// Read from the main form's setup on each access, so changes to the setup apply without
        /// touching the board.
        /// </summary>
        public int MainClockHz
        {
            get { return oMain.oSetup.MainClockHz; }

        }
        /// <summary>
        /// Clock period in microseconds; FuncThreadRun multiplies it by the cycle count of the
        /// clock part.
        /// </summary>
        public float OneClockTimeUs
        {
            get { return oMain.oSetup.OneClockTimeUs; }
        }
        /// <summary>
        /// FuncThreadRun keeps looping only while this field still refers to its own thread;
        /// setting it to null or to another thread ends that loop.
        /// </summary>
        private Thread m_threadRun = null;
        public Thread ThreadRun
        {
            get { return m_threadRun; }
            set { m_threadRun = value; }
        }



        private frmMain m_Main;
        public frmMain oMain
        {
            get { return m_Main; }
            set { m_Main = value; }
        }



        /// <summary>
        /// A single property dialog is reused for every part double-click.
        /// </summary>
        private FrmPartProperty m_FrmProPerty = new FrmPartProperty();
        public FrmPartProperty FrmProPerty
        {
            get { return m_FrmProPerty; }
            set { m_FrmProPerty = value; }
        }

        /// <summary>
        /// Hosts every part shape, wire shape and part control; the mouse and key handlers the
        /// board relies on are attached to it in the constructor.
        /// </summary>
        private ShapeContainer lineshapeContainer = new ShapeContainer();
        public ShapeContainer oShapeContainer
        {
            get { return lineshapeContainer; }
            set { lineshapeContainer = value; }
        }




        /// <summary>
        /// Path of the project INI file; SavePart returns without writing when it is empty, and
        /// SaveAll(string) and LoadAll set it.
        /// </summary>
        private string m_strWATSIMFileName = "";
        public string WATSIMFileName
        {
            get { return m_strWATSIMFileName; }
            set { m_strWATSIMFileName = value; }
        }

        /// <summary>
        /// Pixel step for drag snapping, also the divisor that turns pixel positions into the
        /// values given to PartLocation and EdgePt.
        /// </summary>
        private int m_iGridGap = Properties.Settings.Default.GRID_SIZE;
        private List<Part> m_Parts = new List<Part>();
        public List<Part> Parts
        {
            get { return m_Parts; }
            set { m_Parts = value; }
        }
        private List<LineGroup> m_WireGroups = new List<LineGroup>();
        public List<LineGroup> oWireGroups
        {
            get { return m_WireGroups; }
            set { m_WireGroups = value; }
        }
        private Point m_MouseDownPos = new Point(0, 0);
        /// <summary>
        /// Set by OnShapeMouseDown when a press hits a part or wire; ShapeContainer_MouseDown reads
        /// it to decide whether to open a selection box, then clears it.
        /// </summary>
        private bool m_bShapeMouseDown = false;
        /// <summary>
        /// The drag reference point; ShapeContainer_MouseMove advances it by each snapped step, so
        /// the remainder of a step carries into later moves.
        /// </summary>
        public Point MouseDownPos
        {
            get { return m_MouseDownPos; }
            set { m_MouseDownPos = value; }
        }

        public int GridSize
        {
            get { return m_iGridGap; }
            set { m_iGridGap = value; }
        }

        /// <summary>
        /// Turns on double-buffered user painting and routes the container's mouse and key events
        /// to the board's handlers.
        /// </summary>
        public Board(frmMain _main)
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);

            oMain = _main;

            // 
            // LineshapeContainer
            // 
            this.oShapeContainer.Size = new System.Drawing.Size(16, 16);
            this.oShapeContainer.AutoSize = false;
            this.oShapeContainer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.oShapeContainer.Dock = System.Windows.Forms.DockStyle.None;
            this.oShapeContainer.MouseDown += new MouseEventHandler(ShapeContainer_MouseDown);
            this.oShapeContainer.MouseMove += new MouseEventHandler(ShapeContainer_MouseMove);
            this.oShapeContainer.MouseUp += new MouseEventHandler(LineshapeContainer_MouseUp);
            this.oShapeContainer.KeyDown += new KeyEventHandler(LineshapeContainer_KeyDown);
        }

        void LineshapeContainer_KeyDown(object sender, KeyEventArgs e)
        {

            DoKeyDown(sender, e);
        }
        /// <summary>
        /// Public so other code can pass key presses in; Delete does the same work as
        /// RemoveSelectedItems, and Escape undoes an unreleased drag and then clears the selection.
        /// </summary>
        public void DoKeyDown(object sender, KeyEventArgs e)
        {
            Trace.Write("키 누름 DoKeyDown");
            if (e.KeyCode == Keys.Delete)
            {
                Trace.Write("DEL 키 누름");
                // The arrays are snapshots, so the removals inside these loops do not disturb the
                // iteration.
                foreach (Part p in GetSelectParts())
                {
                    RemovePart(p);
                }
                foreach (Line l in GetSelectLines())
                {
                    RemoveLine(l);
                }
                Trace.Write("라인 끊겼을 때도 reconnected 해 주자.");
            }
            else if (e.KeyCode == Keys.Escape)
            {

                Trace.Write("esc키 누름 DoKeyDown");
                // A shadow of (-1,-1) means no drag is pending for that part; any other value is
                // the position recorded at the press.
                foreach (Part p in GetSelectParts())
                {
                    Trace.Write("p.PartShadowLocation:" + p.PartShadowLocation);
                    if (p.PartShadowLocation != new Point(-1, -1))
                    {
                        p.PartLocation = p.PartShadowLocation;
                    }


                }
                foreach (Line l in GetSelectLines())
                {
                    SELRALINLineShape ls = l.LShape;
                    // A line is skipped only when both shadow ends are unset; if either is set,
                    // both ends are copied back.
                    if (ls.EdgeShadowPt1 == new Point(-1, -1) && ls.EdgeShadowPt2 == new Point(-1, -1))
                    {
                        continue;
                    }
                    ls.EdgePt1 = ls.EdgeShadowPt1;
                    ls.EdgePt2 = ls.EdgeShadowPt2;


                }
                SelectClear();
            }
        }



        /// <summary>
        /// Removes all selected parts first, then all selected lines, as the Delete key does.
        /// </summary>
        public void RemoveSelectedItems()
        {
            foreach (Part p in GetSelectParts())
            {
                RemovePart(p);
            }
            foreach (Line l in GetSelectLines())
            {
                RemoveLine(l);
            }
            Trace.Write("라인 끊겼을 때도 reconnected 해 주자.");
        }

        /// <summary>
        /// Only clears ThreadRun, which lets the run loop notice and end after its current pass.
        /// </summary>
        ~Board()
        {
            ThreadAbort();

        }
        /// <summary>
        /// Calling Start again while the thread runs only sets RUN, so it resumes after a Pause.
        /// The thread starts, and RunTime resets, only while the thread is still Unstarted, which
        /// means after ThreadAbort has cleared it or on the first call.
        /// </summary>
        public void Start()
        {
            if (ThreadRun == null)
            {
                ThreadRun = new Thread(new ThreadStart(FuncThreadRun));
            }


            BoardStatus = BOARD_STATUS.RUN;
            if (ThreadRun.ThreadState == System.Threading.ThreadState.Unstarted)
            {
                ThreadRun.Priority = ThreadPriority.Highest;
                // A run left going does not keep the program from closing.
                ThreadRun.IsBackground = true;
                ThreadRun.Start();
                RunTime = 0;
            }
        }
        /// <summary>
        /// FuncThreadRun sleeps in 1 ms steps while this holds, and no part steps.
        /// </summary>
        public void Pause()
        {
            BoardStatus = BOARD_STATUS.PAUSE;
        }
        public void Suspend()
        {
        }
        /// <summary>
        /// Clearing ThreadRun ends the run thread after its current pass, so the next Start builds
        /// a new thread and resets RunTime. The thread is not aborted: under Mono an abort can end
        /// it inside lock(this) with the lock still held, or crash the process on ARM64.
        /// </summary>
        public void ThreadAbort()
        {
            // Does nothing when no thread exists, so it is harmless to call twice, or from the
            // finalizer after an explicit call.
            if (ThreadRun != null)
            {
                ThreadRun = null;

            }
        }




        /// <summary>
        /// Only left presses count. A press that reached a shape leaves the current selection for
        /// that shape's handler, while a press on empty space clears the selection and anchors a
        /// new box at the press point.
        /// </summary>
        private void ShapeContainer_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                MouseDownPos = new Point(e.X, e.Y);
                // A press that reached no part or wire starts a selection box at the press point.
                SelectRectangle.Visible = !m_bShapeMouseDown;
                // The flag is reset here so the next press is judged afresh.
                m_bShapeMouseDown = false;
                if (SelectRectangle.Visible)
                {
                    SelectClear(MouseDownPos);
                    SelectRectangle.Location = MouseDownPos;
                }

                // Records where each selected line and part sits before the drag; Escape in
                // DoKeyDown copies these back, and mouse-up clears them.
                foreach (Shape s in oShapeContainer.Shapes)
                {
                    if (s is LineShape)
                    {
                        SELRALINLineShape ls = s as SELRALINLineShape;
                        if (ls.LineSelected)
                        {
                            ls.EdgeShadowPt1 = ls.EdgePt1;
                            ls.EdgeShadowPt2 = ls.EdgePt2;
                            Trace.Write("ls.EdgeShadowPt2:" + ls.EdgeShadowPt2);
                        }
                    }
                    else if (s is Part)
                    {
                        Part p = s as Part;
                        if (p.PartSelected)
                        {
                            p.PartShadowLocation = p.PartLocation;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// While the left button is down, the pointer either stretches the selection box or drags
        /// the selection in whole grid steps.
        /// </summary>
        private void ShapeContainer_MouseMove(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.PanNE;

            if (ThreadRun != null)
            {
                if (ThreadRun.ThreadState == System.Threading.ThreadState.Running)
                {
                    return;
                }
            }

            if (e.Button == MouseButtons.Left)
            {
                Cursor = Cursors.Hand;
                if (SelectRectangle.Visible)
                {
                    // The box spans the press point and the pointer and selects what it touches.
                    SelectRectangle.Size = new Size(Math.Abs(e.X - SelectStartPos.X), Math.Abs(e.Y - SelectStartPos.Y));
                    // Example: anchor (50,40) and pointer (20,70) give size (30,30) and location
                    // (20,40). Size is set first because the location setter runs the hit test.
                    SelectLocation = new Point(Math.Min(e.X, SelectStartPos.X), Math.Min(e.Y, SelectStartPos.Y));
                    return;
                }
                // Each axis moves only once the pointer is a full GridSize away from MouseDownPos.
                // With GridSize 10 and MouseDownPos.X 100, a pointer at 105 leaves p.X at 0, and a
                // pointer at 127 gives 27/10*10 = 20.
                Point p = new Point(0, 0);
                if (MouseDownPos.X + GridSize > e.X && MouseDownPos.X - GridSize < e.X) { }
                else
                {
                    // Integer division truncates toward zero, so a move of -27 with GridSize 10
                    // snaps to -20, matching the positive case.
                    p.X = (e.X - MouseDownPos.X) / GridSize * GridSize;
                }

                if (MouseDownPos.Y + GridSize > e.Y && MouseDownPos.Y - GridSize < e.Y) { }
                else
                {
                    p.Y = (e.Y - MouseDownPos.Y) / GridSize * GridSize;
                }
                foreach (Shape s in oShapeContainer.Shapes)
                {
                    if (s is LineShape)
                    {
                        SELRALINLineShape ls = s as SELRALINLineShape;
                        if (ls.LineSelected)
                        {
                            // LineMode picks which end follows the drag: only EdgePt1, only
                            // EdgePt2, or both ends for any other mode.
                            if (ls.LineMode == LINE_MODE.EDGE1_SEL)
                            {
                                Trace.Write("edg1 이동하겠다.");
                                // The value passed is the shifted pixel position divided by
                                // GridSize, e.g. X1 120 plus 20 with GridSize 10 gives 14.
                                ls.EdgePt1 = new Point((ls.X1 + p.X) / GridSize, (ls.Y1 + p.Y) / GridSize);
                            }
                            else if (ls.LineMode == LINE_MODE.EDGE2_SEL)
                            {
                                ls.EdgePt2 = new Point((ls.X2 + p.X) / GridSize, (ls.Y2 + p.Y) / GridSize);
                                Trace.Write("edg2 이동하겠다.");
                            }
                            else
                            {
                                ls.EdgePt1 = new Point((ls.X1 + p.X) / GridSize, (ls.Y1 + p.Y) / GridSize);
                                ls.EdgePt2 = new Point((ls.X2 + p.X) / GridSize, (ls.Y2 + p.Y) / GridSize);
                            }
                        }
                    }
                    else if (s is Part)
                    {
                        Part p1 = s as Part;
                        if (p1.PartSelected)
                        {
                            // The same pixel-to-grid division as for wires, applied to the part's
                            // pixel Location.
                            p1.PartLocation = new Point(
                                (p1.Location.X + p.X) / GridSize ,
                                (p1.Location.Y + p.Y) / GridSize );
                        }
                    }
                }
                // MouseDownPos advances only by the snapped step, e.g. from 100 to 120 for a
                // pointer at 127, so the leftover 7 pixels count toward the next step.
                MouseDownPos = new Point(MouseDownPos.X + p.X, MouseDownPos.Y + p.Y);
            }
        }
        /// <summary>
        /// Ends a box drag or an item drag. Selected wires lose their old part connections, and the
        /// shadow positions of all selected items are cleared.
        /// </summary>
        private void LineshapeContainer_MouseUp(object sender, MouseEventArgs e)
        {
            // The box is hidden before the early return, so it disappears even when the rest of
            // the handler is skipped.
            SelectRectangle.Visible = false;
            if (ThreadRun != null)
            {
                if (ThreadRun.ThreadState == System.Threading.ThreadState.Running)
                {
                    return;
                }
            }


            int selwirecnt = 0;
            foreach (Shape s in oShapeContainer.Shapes)
            {
                if (s is SELRALINLineShape)
                {
                    SELRALINLineShape ls = s as SELRALINLineShape;
                    if (ls.LineSelected)
                    {
                        Trace.Write("전에 연결된 부분을 다 끊자.");
                        Trace.Write("wire를 놓았으니 파트와 연결되었는지 검사하자.");
                        // The wire's previous part links are dropped here; the handler itself does
                        // not make new ones.
                        ls.ClearPartConnection();

                        // Clearing the shadows means a later Escape no longer undoes this drag.
                        ls.EdgeShadowPt1 = new Point(-1, -1);
                        ls.EdgeShadowPt2 = new Point(-1, -1);

                        selwirecnt++;
                    }
                }
                else if (s is Part)
                {
                    Part p = s as Part;
                    if (p.PartSelected)
                    {
                        p.PartShadowLocation = new Point(-1, -1);
                        Trace.Write("part 가 이동");
                    }
                }
            }

            Trace.Write(" 선택된 wire 수: " + selwirecnt);
        }
        /// <summary>
        /// Rebuilds every wire group from scratch and then refreshes each pin's ConnectingPin list.
        /// Lines whose two ends equal those of a line already kept are dropped first.
        /// </summary>
        public void WireReconnect()
        {
            if (oWireGroups.Count == 0)
            {
                return;
            }

            //1. 라인셀렉트만 집어 넣는데, 겹치는건 하나만 넣자.
            // 어차피 이제부터 연결은 Part에서 시작한다.
            List<Line> resLine = new List<Line>();
            foreach (LineGroup lg in oWireGroups)
            {
                foreach (Line l in lg.oItems)
                {
                    bool check = false;
                    // Endpoints are compared in order, so a line with its two ends swapped is not
                    // treated as a duplicate.
                    foreach (Line res in resLine)
                    {
                        //right, left, up, bottom 을 비교하자.
                        if (res.LShape.EdgePt1 == l.LShape.EdgePt1 && res.LShape.EdgePt2 == l.LShape.EdgePt2)
                        {
                            check = true;
                        }
                    }
                    if (check == false)
                    {
                        resLine.Add(l);
                    }
                }
            }

            //                     3. 컨넥션되는 라인을 찾아 간다.
            oWireGroups.Clear();
            bool recheck = false;
            // Each outer pass seeds a new group with the first leftover line and grows it until
            // nothing more connects; it ends when no lines are left.
            while (true)
            {
                LineGroup lg = new LineGroup();
                lg.NewName();
                lg.Name += oWireGroups.Count.ToString();
                lg.Add(resLine[0]);
                resLine.RemoveAt(0);
                oWireGroups.Add(lg);//list iterate 또 강제 종료를 방지하기 위해서 여기다 넣는다.
                recheck = true;
                // After each line is added the scan restarts, because removing from resLine
                // mid-foreach would end the loop with an exception, and a new line may connect
                // lines already passed over.
                while (true)
                {
                    recheck = false;
                    foreach (Line l in resLine)
                    {
                        if (SELRALINUtils.IsConnected(lg, l))
                        {
                            recheck = true;
                            lg.Add(l);
                            resLine.Remove(l);
                            break;//list iterate 강제 종료 방지
                        }
                    }
                    if (recheck == false)
                        break;
                }

                if (resLine.Count == 0)
                    break;

            }
            //맨 처음부터 다시 만들어 놨으니,Port에 다시 연결해 주자//속도저하요인...
            foreach (Part p in Parts)
            {
                // Each pin's peers are every other pin on any line of the pin's own group.
                foreach (PartPin pp in p.PartPins)
                {
                    // A new list takes the pins, so a run thread reading the old one is not
                    // changed under it.
                    List<PartPin> connectingPin = new List<PartPin>();

                    foreach (Line l in pp.oLineGroup.oItems)
                    {
                        foreach (PartPin pRxPin in l.PartPins)
                        {
                            // The pin itself is left out of its peer list, while a peer reached
                            // through several lines is added once for each of those lines.
                            if (pp == pRxPin) continue;
                            connectingPin.Add(pRxPin);
                        }
                    }
                    pp.ConnectingPin = connectingPin;
                }
            }
        }



        /// <summary>
        /// Empties Parts in place instead of replacing it, then clears every shape and control from
        /// the container, the selection box included.
        /// </summary>
        public void Clear()
        {
            Parts.Clear();
            oWireGroups.Clear();
            oShapeContainer.Shapes.Clear();
            oShapeContainer.Controls.Clear();
            SelectClear();
        }
        /// <summary>
        /// Hooks mouse, reconnection and selection events on each line and puts the line's shape on
        /// the container. The lines then join an existing group of the same name, or the whole
        /// group is added as a new one.
        /// </summary>
        public void AddWireGroup(LineGroup _lg)
        {
            foreach (Line l in _lg.oItems)
            {
                    l.LShape.MouseDown += new MouseEventHandler(OnShapeMouseDown);
                    l.eReConnection += new eventReConnection(l_eReConnection);
                    l.eSelectedWire += new eventSelectedWire(l_eSelectedWire);

                    oShapeContainer.Shapes.Add(l.LShape);
            }
            // Only the first group with a matching name receives the lines.
            foreach (LineGroup lg in oWireGroups)
            {
                if (lg.Name == _lg.Name)
                {
                    Trace.Write("같은 WireGroup가 있다.바로 추가하자.");
                    lg.AddWireGroup(_lg);
                    return;
                }
            }
            oWireGroups.Add(_lg);


        }
        /// <summary>
        /// Hooks the same three events as AddWireGroup and puts the shape on the container in both
        /// branches. The line joins the first group whose name equals the line's own name, or a new
        /// group of that name.
        /// </summary>
        public void AddWire(Line _l)
        {
            _l.LShape.MouseDown += new MouseEventHandler(OnShapeMouseDown);
            _l.eReConnection += new eventReConnection(l_eReConnection);
            _l.eSelectedWire += new eventSelectedWire(l_eSelectedWire);
            foreach (LineGroup lg in oWireGroups)
            {
                if (lg.Name == _l.Name)
                {
                    Trace.Write("같은 선이 있다.바로 추가하자.");
                    lg.Add(_l);
                    oShapeContainer.Shapes.Add(_l.LShape);
                    return;
                }
            }
            LineGroup lg1 = new LineGroup(_l.Name);
            lg1.Name = _l.Name;
            lg1.Add(_l);
            oWireGroups.Add(lg1);

            oShapeContainer.Shapes.Add(_l.LShape);

        }

        /// <summary>
        /// Re-files one moved wire: its group is split without it, and the wire then joins, merges
        /// or founds groups by what it now touches.
        /// </summary>
        public void ReconnectWire(Line _l)
        {
            Trace.Write("public void ReconnectWire(Line _l)");
            Trace.Write("Wire 에 새로 연결될때, 떨어질때 다 체크해야 한다.");
            //매번 다시 짤 필요가 없가. 관련된 wire만 체크하면 된다.

            //1. 이동된 wire는 wiregroups에서 추려낸다.
            LineGroup myLG = null;
            // If several groups hold the wire, the last one found is used.
            foreach (LineGroup lg in oWireGroups)
            {
                if (lg.oItems.Contains(_l))
                {
                    myLG = lg;

                }
            }
            List<LineGroup> divLG;
            // myLG is null for a wire in no group yet; that case skips the split.
            if (myLG != null)
            {
                divLG = new List<LineGroup>();
                divLG.AddRange(SELRALINUtils.RemoveOneWire(myLG, _l));
                Trace.Write("divLG:" + divLG.Count);
                foreach (LineGroup i in divLG)
                {
                    Trace.Write("   count:" + i.oItems.Count);
                }
                oWireGroups.Remove(myLG);
                oWireGroups.AddRange(divLG);
            }

            List<LineGroup> Checklg = new List<LineGroup>();
            foreach (LineGroup lg in oWireGroups)
            {
                if (lg.IsConnected(_l))
                {
                    Trace.Write("wire 연결됨:" + lg.Name);
                    Checklg.Add(lg);
                }
            }
            // A wire touching nothing gets a new group with a fresh name.
            if (Checklg.Count == 0)
            {
                Trace.Write("연결된게 없다.");
                LineGroup lg = new LineGroup();
                lg.NewName();
                lg.Add(_l);
                oWireGroups.Add(lg);
                return;
            }
            if (1 == Checklg.Count)
            {
                Trace.Write("1개에 겹친다.");
                Checklg[0].Add(_l);
                return;
            }
            // When two or more groups are touched, the other groups' wires move into the first
            // and those groups are left empty but stay in oWireGroups.
            if (2 <= Checklg.Count)
            {

                Trace.Write("2개에 겹친다. 메인이 될 그룹을 정하자");
                Checklg[0].Add(_l);
                for (int i = 1; i < Checklg.Count; i++)
                {
                    foreach (Line l in Checklg[i].oItems)
                    {
                        Checklg[0].Add(l);
                    }
                    Checklg[i].oItems.Clear();
                }
                return;
            }
        }

        /// <summary>
        /// Moves the wires of the group holding _l into _lg and gives the emptied group _lg's name.
        /// If no group holds _l, lg stays null, and the resulting exception is shown in a message
        /// box.
        /// </summary>
        private void ChangeGroupWire(LineGroup _lg, Line _l)
        {
            Trace.Write("사용자가 지정한 이름에 우선 순위를 두어야 한다.");
            LineGroup lg = null;
            foreach (LineGroup group in oWireGroups)
            {
                if (group.oItems.Contains(_l))
                {
                    lg = group;

                }
            }
            try
            {
                lg.Name = _lg.Name;
                _lg.oItems.AddRange(lg.oItems);
                lg.oItems.Clear();

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "WIRE 이동 중 에러 발생");
            }
        }





        /// <summary>
        /// Drops the line's links before re-filing it: every attached pin loses its received values
        /// and group contents, and the line forgets its pins.
        /// </summary>
        private void l_eReConnection(Line _l)
        {
            Trace.Write("라인 취소하고 다시 연결하자.");
            foreach (PartPin p in _l.PartPins)
            {
                p.RxPartsValue.Clear();
                p.oLineGroup.Clear();
            }
            _l.PartPins.Clear();
            ReconnectWire(_l);
        }

        /// <summary>
        /// Returns the first part with an exactly equal unit name, or null.
        /// </summary>
        public Part FindPartByUnitName(string _unitname)
        {
            foreach (Part p in this.Parts)
            {
                if (p.UnitName == _unitname)
                {
                    return p;
                }
            }
            return null;
        }

        /// <summary>
        /// When no part has the unit name, the null from FindPartByUnitName throws on the PartPins
        /// access; the catch turns that into a null result.
        /// </summary>
        public PartPin FindPartPinByUnitName(string _unitname, string _partpinname)
        {
            try
            {
                foreach (PartPin pp in FindPartByUnitName(_unitname).PartPins)
                {
                    if (pp.Name == _partpinname)
                    {
                        return pp;
                    }
                }
            }
            catch
            {
                return null;
            }
            return null;
        }
        /// <summary>
        /// Clears every pin's group, then offers each line of each group to every part through
        /// CheckLineNAutoAddLine, so the cost is parts times lines.
        /// </summary>
        public void ReConnectAllParts()
        {

            foreach (Part p in this.Parts)
            {
                foreach (PartPin pp in p.PartPins)
                {
                    pp.oLineGroup.Clear();
                }
            }
            foreach (LineGroup lg in oWireGroups)
            {
                // A group named "" or "G" is only traced; its lines are still processed.
                if (lg.Name == "" || lg.Name == "G")
                {
                    Trace.Write("WireGroup 가 공백이다.");
                }
                foreach (Line l in lg.oItems)
                {
                    l.PartPins.Clear();
                    foreach (Part p in this.Parts)
                    {
                        p.CheckLineNAutoAddLine(l, lg);
                    }
                }
            }
        }


        /// <summary>
        /// Relays a line's selection to eSelectedWire; nothing happens when no one has subscribed.
        /// </summary>
        void l_eSelectedWire(Line _l)
        {
            if (eSelectedWire != null)
            {
                eSelectedWire(_l);
            }
        }
        /// <summary>
        /// Selects every line of the first group with that name and leaves other selections as they
        /// are.
        /// </summary>
        public void SelectWires(string _wiregroupName)
        {
            foreach (LineGroup lg in oWireGroups)
            {
                if (lg.Name == _wiregroupName)
                {
                    foreach (Line l in lg.oItems)
                    {
                        l.LShape.LineSelected = true;
                    }
                    return;
                }
            }

        }
        /// <summary>
        /// Selects the named group, then traces its lines and their pins.
        /// </summary>
        public void WriteLineGroupList(string _wiregroupName)
        {
            SelectWires(_wiregroupName);
            foreach (LineGroup lg in oWireGroups)
            {
                if (lg.Name == _wiregroupName)
                {
                    Trace.Write("lgcount: " + lg.oItems.Count);
                    foreach (Line l in lg.oItems)
                    {
                        Trace.Write("l.Name: " + l.Name + "count: " + l.PartPins.Count);
                        foreach (PartPin pp in l.PartPins)
                        {
                            Trace.Write("      U: " + pp.UnitName + ", Name: " + pp.Name);
                        }
                    }
                    return;
                }
            }
        }
        /// <summary>
        /// Traces only the pins whose group has a non-empty name.
        /// </summary>
        public void WritePartPinList(string _unitName)
        {

            foreach (Part p in Parts)
            {
                if (p.UnitName == _unitName)
                {

                    Trace.Write("PART UnitName: " + _unitName);
                    foreach (PartPin pp in p.PartPins)
                    {
                        if (!string.IsNullOrEmpty(pp.oLineGroup.Name))
                        {
                            Trace.Write("    PartPin: " + pp.Name + ", LGName: " + pp.oLineGroup.Name + ", Count: " + pp.oLineGroup.oItems.Count);
                        }
                    }
                    return;
                }
            }
        }
        private void _p_MouseDown(object sender, MouseEventArgs e)
        {
        }
        /// <summary>
        /// Edits the part's PartGrid in a modal dialog; only on OK is the edited object taken back
        /// and its SkinName applied.
        /// </summary>
        private void OnPartMouseDoubleClick(Part sender, MouseEventArgs e)
        {
            FrmProPerty.SetObject(sender.PartGrid);
            if (DialogResult.OK == FrmProPerty.ShowDialog())
            {
                sender.PartGrid = FrmProPerty.pgridObject.SelectedObject as PartProperty;
                sender.SetSkinName(sender.PartGrid.SkinName);
            }
            Trace.Write("OnPartMouseDoubleClick");
        }
        /// <summary>
        /// Writes to the current WATSIMFileName; SavePart skips writing when that is empty.
        /// </summary>
        public void SaveAll()
        {
            SavePart();
            SaveWire();
        }
        public void SaveAll(string _strPath)
        {
            WATSIMFileName = _strPath;
            SavePart();
            SaveWire();
        }
        /// <summary>
        /// Order matters: Clear empties the board, LoadPart and LoadWire fill it, and
        /// ReConnectAllParts needs both parts and wires present to link pins to groups.
        /// </summary>
        public void LoadAll(string _strPath)
        {
            WATSIMFileName = _strPath;
            Clear();
            LoadPart();
            LoadWire();
            ReConnectAllParts();
        }




        /// <summary>
        /// Writes the count to section PART, then one section per part holding name, skin, unit
        /// name, optional hex file, grid position and voltage.
        /// </summary>
        public void SavePart()
        {
            if (string.IsNullOrEmpty(WATSIMFileName))
            {
                return;
            }
            {
                WritePrivateProfileString("PART", "COUNT", Parts.Count.ToString(), WATSIMFileName);
                int iPartCnt = 0;
                foreach (Part p in Parts)
                {
                    // D3 pads to at least three digits, e.g. index 7 gives "PART007", and LoadPart
                    // builds the same names.
                    string _sth = "PART" + iPartCnt.ToString("D3");
                    WritePrivateProfileString(_sth, "PartName", p.PartName, WATSIMFileName);
                    WritePrivateProfileString(_sth, "SkinName", p.PartGrid.SkinName, WATSIMFileName);
                    WritePrivateProfileString(_sth, "UnitName", p.UnitName, WATSIMFileName);

                    if (!string.IsNullOrEmpty(p.PartGrid.HexaFileName))
                    {
                        // A hex file in the project's folder is saved by name alone; LoadPart
                        // re-attaches the project folder to a bare name, so the pair stays
                        // portable.
                        if (Path.GetDirectoryName(p.PartGrid.HexaFileName) == Path.GetDirectoryName(WATSIMFileName))
                        {
                            WritePrivateProfileString(_sth, "HexaFileName", Path.GetFileName(p.PartGrid.HexaFileName), WATSIMFileName);

                        }
                        else
                        {
                            WritePrivateProfileString(_sth, "HexaFileName", p.PartGrid.HexaFileName, WATSIMFileName);
                        }
                    }
                    WritePrivateProfileString(_sth, "PartLocation.X", p.PartLocation.X.ToString(), WATSIMFileName);
                    WritePrivateProfileString(_sth, "PartLocation.Y", p.PartLocation.Y.ToString(), WATSIMFileName);
                    WritePrivateProfileString(_sth, "Voltage", p.PartGrid.Voltage.ToString(), WATSIMFileName);
                    iPartCnt++;
                }
            }
        }
        /// <summary>
        /// Writes the group count to section WIRES, then per group a section WIRESnnn with the
        /// group name, the wire count and one key WIREnnn per wire.
        /// </summary>
        public void SaveWire()
        {
            {
                WritePrivateProfileString("WIRES", "COUNT", oWireGroups.Count.ToString(), WATSIMFileName);
                int iLineCnt = 0;

                foreach (LineGroup lg in oWireGroups)
                {
                    string _sth = "WIRES" + iLineCnt.ToString("D3");
                    WritePrivateProfileString(_sth, "LINENAME", lg.Name, WATSIMFileName);
                    // Groups emptied by ReconnectWire are still written, with a count of 0.
                    WritePrivateProfileString(_sth, "WIRECOUNT", lg.oItems.Count.ToString(), WATSIMFileName);

                    int iWireCnt = 0;
                    foreach (Line l in lg.oItems)
                    {
                        string _stw = "WIRE" + iWireCnt.ToString("D3");
                        SELRALINLineShape ls = l.LShape;
                        StringBuilder sb = new StringBuilder();

                        // The format is "x1,y1|x2,y2", e.g. "3,4|10,4", which LoadWire splits on
                        // '|' and then ','.
                        sb.Append(ls.EdgePt1.X.ToString() + "," + ls.EdgePt1.Y.ToString());
                        sb.Append("|" + ls.EdgePt2.X.ToString() + "," + ls.EdgePt2.Y.ToString());

                        WritePrivateProfileString(_sth, _stw, sb.ToString(), WATSIMFileName);
                        iWireCnt++;
                    }
                    iLineCnt++;
                }
            }
        }
        /// <summary>
        /// The part count and coordinates go through Convert.ToInt16, so they must fit in
        /// -32768..32767. A part with a bad value or an unknown name is traced and skipped, and the
        /// parts after it are still read; a bad count reads no parts.
        /// </summary>
        public void LoadPart()
        {
            try
            {
                // A bad count throws here, before Parts.Clear, and jumps to the outer catch, so no
                // parts are read.
                int iPartCount = Convert.ToInt16(GetProfileString("PART", "COUNT", "0", 255, WATSIMFileName));
                Parts.Clear();
                for (int i = 0; i < iPartCount; i++)
                {
                    try
                    {
                        string _stw = "PART" + i.ToString("D3");
                        string partName = GetProfileString(_stw, "PartName", "NOPART", 255, WATSIMFileName);
                        // The part object comes from PartLib by its saved name; the name's value
                        // is then read again and stored on it.
                        Part p = PartLib.FindPart(partName);
                        p.oMain = oMain;
                        p.PartName = GetProfileString(_stw, "PartName", "NOPART", 255, WATSIMFileName);
                        p.SetSkinName(GetProfileString(_stw, "SkinName", "0", 255, WATSIMFileName));
                        p.UnitName = GetProfileString(_stw, "UnitName", "NOUNIT", 255, WATSIMFileName);
                        p.PartGrid.HexaFileName = GetProfileString(_stw, "HexaFileName", "", 255, WATSIMFileName);

                        string strHexaPath = GetProfileString(_stw, "HexaFileName", "", 255, WATSIMFileName);
                        if (!string.IsNullOrEmpty(strHexaPath))
                        {
                            // A stored path with no folder part is joined to the project file's
                            // folder with a backslash.
                            if (string.IsNullOrEmpty(Path.GetDirectoryName(strHexaPath)))
                            {
                                p.PartGrid.HexaFileName = Path.GetDirectoryName(WATSIMFileName) + "\\" + strHexaPath;
                            }
                            else
                            {
                                p.PartGrid.HexaFileName = strHexaPath;
                            }
                        }

                        p.PartLocation = new Point(
                            Convert.ToInt16(GetProfileString(_stw, "PartLocation.X", "0", 255, WATSIMFileName)),
                            Convert.ToInt16(GetProfileString(_stw, "PartLocation.Y", "0", 255, WATSIMFileName)));
                        p.PartGrid.Voltage = Convert.ToDouble(GetProfileString(_stw, "Voltage", "0", 255, WATSIMFileName));

                        AddPart(p);
                    }
                    catch (Exception ex)
                    {
                        // A bad value or an unknown part name skips that part alone.
                        Trace.Write("데이터를 읽어 오는데 이상한 데이터가 있습니다." + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.Write("데이터를 읽어 오는데 이상한 데이터가 있습니다." + ex.Message);
            }
            // Runs on success and on failure, re-attaching the selection box that Clear removed.
            AddSelectRectangle();

        }
        /// <summary>
        /// Each wire is named after its group. Groups with no wires are not added. A wire that does
        /// not parse is traced and skipped; a bad count ends the load, keeping the groups added
        /// before it.
        /// </summary>
        public void LoadWire()
        {
            try
            {
                oWireGroups.Clear();
                // A bad count throws before the loop and ends the load in the outer catch.
                int iLineCount = Convert.ToInt16(GetProfileString("WIRES", "COUNT", "0", 255, WATSIMFileName));
                for (int i = 0; i < iLineCount; i++)
                {
                    string _stw = "WIRES" + i.ToString("D3");
                    LineGroup lg = new LineGroup();
                    lg.Name = GetProfileString(_stw, "LINENAME", "0", 255, WATSIMFileName);

                    int iWireCount = Convert.ToInt16(GetProfileString(_stw, "WIRECOUNT", "0", 255, WATSIMFileName));
                    for (int w = 0; w < iWireCount; w++)
                    {
                        try
                        {
                            Line l = new Line();
                            string _strl = "WIRE" + w.ToString("D3");
                            string pts = GetProfileString(_stw, _strl, "0", 255, WATSIMFileName);

                            l.Name = lg.Name;//wire의 그룹이름이 wire의 이름이다.
                            int j = 0;
                            // Only the first two '|' pieces are used. A missing key yields "0",
                            // which has no ',' part, so indexing [1] throws and the wire is
                            // skipped.
                            foreach (string pt in pts.Split('|'))
                            {
                                if (j == 0)
                                {
                                    l.LShape.EdgePt1 = new Point(
                                        Convert.ToInt16(pt.Split(',')[0])
                                        , Convert.ToInt16(pt.Split(',')[1]));
                                }
                                else if (1 == j)
                                {
                                    l.LShape.EdgePt2 = new Point(
                                        Convert.ToInt16(pt.Split(',')[0])
                                        , Convert.ToInt16(pt.Split(',')[1]));
                                }
                                j++;
                            }
                            lg.Add(l);

                        }
                        catch (Exception ex)
                        {
                            // A malformed wire is skipped alone; later wires and groups still load.
                            Trace.Write("데이터를 읽어 오는데 이상한 데이터가 있습니다." + ex.Message);
                        }
                    }
                    if (lg.oItems.Count > 0)
                    {
                        AddWireGroup(lg);
                    }
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Styles the selection box, leaves it zero-sized and disabled, and attaches it to
        /// oShapeContainer.
        /// </summary>
        public void AddSelectRectangle()
        {
            RectangleShape s = SelectRectangle;
            s.BackColor = Color.Transparent;
            s.BorderColor = System.Drawing.SystemColors.Desktop;
            s.FillColor = System.Drawing.SystemColors.ButtonHighlight;
            s.Visible = true;
            s.Enabled = true;
            s.Name = "SelectRectangle";
            s.Size = new System.Drawing.Size(0, 0);
            s.Enabled = false;
            s.Parent = oShapeContainer;
        }
        /// <summary>
        /// Sets the flag that stops ShapeContainer_MouseDown from opening a box. Ctrl toggles the
        /// hit item; a plain press on an unselected item clears the selection first, while a press
        /// on an already selected item keeps the group so the drag moves all of it.
        /// </summary>
        private void OnShapeMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                MouseDownPos = new Point(e.X, e.Y);
                m_bShapeMouseDown = true;

                if (sender is SELRALINLineShape)
                {
                    SELRALINLineShape ls = sender as SELRALINLineShape;
                    // Only Ctrl on its own toggles; Ctrl with another modifier takes the
                    // plain-press path.
                    if (ModifierKeys == Keys.Control)
                    {
                        ls.LineSelected = !ls.LineSelected;
                    }
                    else
                    {
                        if (!ls.LineSelected)
                        {
                            SelectClear();
                        }
                        // The press point is shifted by the container's location before SetSelect
                        // gets it.
                        ls.SetSelect(new Point(
                            MouseDownPos.X + oShapeContainer.Location.X,
                            MouseDownPos.Y + oShapeContainer.Location.Y));
                    }


                }
                else if (sender is Part)
                {
                    Part p = sender as Part;
                    if (ModifierKeys == Keys.Control)
                    {
                        p.PartSelected = !p.PartSelected;
                    }
                    else
                    {
                        if (!p.PartSelected)
                        {
                            SelectClear();
                        }

                        p.PartSelected = true;
                    }

                }
                Trace.Write("BOARD OnShapeMouseDown Left");
            }
        }

        /// <summary>
        /// Makes unit names unique. An empty name becomes "U1". On a clash, the first character is
        /// kept and the digits in the whole name are read as a number and raised by one, e.g. "U1"
        /// becomes "U2", and the check repeats. A name with no digits reads as 0, so "LED" becomes
        /// "L1".
        /// </summary>
        private string VerifyUnitName(string _strData)
        {
            bool flag = false;
            if (string.IsNullOrEmpty(_strData))
            {
                _strData = "U1";
            }
            foreach (Part p in Parts)
            {
                if (p.UnitName == _strData)
                {
                    flag = true;
                    break;
                }
            }
            if (!flag)
            {
                return _strData;
            }
            // More examples: "U9" becomes "U10", and "R1A2" reads the digits "12" and becomes
            // "R13". The recursion repeats until no part holds the name.
            string newUN = _strData.Substring(0, 1) +
                (Convert.ToInt32("0" + System.Text.RegularExpressions.Regex.Replace(_strData, @"\D", ""))
                + 1).ToString();
            return VerifyUnitName(newUN);
        }

        /// <summary>
        /// The run loop never exits by itself; it ends only through ThreadAbort, when the thread is no
        /// longer the board's ThreadRun. Each pass steps every part once under lock(this), unless the
        /// board is paused. RunTime advances only from the first part named "U1": cycles used times
        /// the clock period in µs, e.g. 12 cycles at 0.0625 µs add 0.75.
        /// </summary>
        public void FuncThreadRun()
        {
            // Every part present at thread start is initialised here, and the first part named
            // "U1" becomes the clock source.
            Part clockPart = null;
            foreach (Part p in Parts)
            {
                p.InitRun();
                if (clockPart == null)
                {
                    if (p.UnitName == "U1")
                    {
                        clockPart = p;
                    }
                }

            }
            while (ThreadRun == Thread.CurrentThread)
            {
                // While paused no part steps and RunTime stands still; Start sets RUN again.
                if (BoardStatus == BOARD_STATUS.PAUSE)
                {
                    Thread.Sleep(1);
                    continue;
                }
                // All parts are stepped and RunTime is updated inside one lock(this), so any other
                // code locking the board sees whole passes only.
                lock (this)
                {
                    foreach (Part p in Parts)
                    {

                        p.DoWork();

                    }
                    if (clockPart != null)
                    {
                        RunTime += (clockPart.UseCycle * OneClockTimeUs);
                    }
                }
            }
        }


    }
}
