using System;
using System.Drawing;
using System.Windows.Forms;

namespace ElraRex
{
    /// <summary>
    /// 메인 화면: the parts library beside the board, a menu with the board's jobs and the run time.
    /// </summary>
    class frmMain : Form
    {
        private System.ComponentModel.IContainer components;
        private Board m_Board;
        private Setup m_Setup = new Setup();
        private TreeView m_treePartLib;
        private MenuStrip m_menuMain;
        private StatusStrip m_statusMain;
        private ToolStripStatusLabel m_lblRunTime;
        private Timer m_timerRunTime;

        public Board BOARD
        {
            get { return m_Board; }
        }
        public Setup oSetup
        {
            get { return m_Setup; }
        }

        public frmMain()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            m_Board = new Board(this);
            PartLibList _partLibList = new PartLibList();
            m_treePartLib = _partLibList.ToTreeView();
            m_menuMain = new MenuStrip();
            m_statusMain = new StatusStrip();
            m_lblRunTime = new ToolStripStatusLabel();
            m_timerRunTime = new Timer(components);
            SuspendLayout();

            m_Board.Dock = DockStyle.Fill;
            m_Board.oShapeContainer.Location = new Point(0, 0);
            m_Board.oShapeContainer.Size = new Size(1600, 1200);
            m_Board.Controls.Add(m_Board.oShapeContainer);
            m_Board.AddSelectRectangle();

            m_treePartLib.Dock = DockStyle.Left;
            m_treePartLib.Width = 200;
            _partLibList.eMouseDoubleClick += new eventMouseDoubleClick(PartLib_MouseDoubleClick);

            ToolStripMenuItem _menuFile = new ToolStripMenuItem("&File");
            _menuFile.DropDownItems.Add("&New", null, new EventHandler(menuNew_Click));
            _menuFile.DropDownItems.Add("&Open...", null, new EventHandler(menuOpen_Click));
            _menuFile.DropDownItems.Add("&Save", null, new EventHandler(menuSave_Click));
            _menuFile.DropDownItems.Add("Save &As...", null, new EventHandler(menuSaveAs_Click));
            _menuFile.DropDownItems.Add(new ToolStripSeparator());
            _menuFile.DropDownItems.Add("E&xit", null, new EventHandler(menuExit_Click));
            ToolStripMenuItem _menuEdit = new ToolStripMenuItem("&Edit");
            _menuEdit.DropDownItems.Add("Add &Wire", null, new EventHandler(menuAddWire_Click));
            _menuEdit.DropDownItems.Add("&Delete", null, new EventHandler(menuDelete_Click));
            ToolStripMenuItem _menuSimulation = new ToolStripMenuItem("&Simulation");
            _menuSimulation.DropDownItems.Add("&Run", null, new EventHandler(menuRun_Click));
            _menuSimulation.DropDownItems.Add("&Pause", null, new EventHandler(menuPause_Click));
            _menuSimulation.DropDownItems.Add("S&top", null, new EventHandler(menuStop_Click));
            ToolStripMenuItem _menuHelp = new ToolStripMenuItem("&Help");
            _menuHelp.DropDownItems.Add("&About", null, new EventHandler(menuAbout_Click));
            m_menuMain.Items.AddRange(new ToolStripItem[] { _menuFile, _menuEdit, _menuSimulation, _menuHelp });

            m_lblRunTime.Text = "RunTime: 0 us";
            m_statusMain.Items.Add(m_lblRunTime);

            // The status line shows the board's run time while it runs.
            m_timerRunTime.Interval = 200;
            m_timerRunTime.Tick += new EventHandler(timerRunTime_Tick);
            m_timerRunTime.Start();

            ClientSize = new Size(1024, 768);
            Controls.Add(m_Board);
            Controls.Add(m_treePartLib);
            Controls.Add(m_statusMain);
            Controls.Add(m_menuMain);
            MainMenuStrip = m_menuMain;
            Name = "frmMain";
            Text = "ElraRex";
            FormClosing += new FormClosingEventHandler(frmMain_FormClosing);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// The library hands a new part, or null for a name that is no part.
        /// </summary>
        private void PartLib_MouseDoubleClick(Part _part, MouseEventArgs e)
        {
            if (_part == null)
            {
                return;
            }
            _part.oMain = this;
            // Puts the part's shapes where its grid location says.
            _part.PartLocation = _part.PartLocation;
            BOARD.AddPart(_part);
        }

        /// <summary>
        /// Stops the run and waits for its last pass, answering the parts' calls to the window
        /// meanwhile, so the board is not cleared or disposed under it.
        /// </summary>
        private void StopRun()
        {
            System.Threading.Thread _thread = BOARD.ThreadRun;
            BOARD.ThreadAbort();
            while (_thread != null && !_thread.Join(10))
            {
                Application.DoEvents();
            }
        }
        private void menuNew_Click(object sender, EventArgs e)
        {
            StopRun();
            BOARD.Clear();
            BOARD.AddSelectRectangle();
            BOARD.WATSIMFileName = "";
        }
        private void menuOpen_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "Board (*.ini)|*.ini|All files (*.*)|*.*";
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    StopRun();
                    BOARD.LoadAll(dlg.FileName);
                }
            }
        }
        /// <summary>
        /// The first save asks for a file name.
        /// </summary>
        private void menuSave_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(BOARD.WATSIMFileName))
            {
                menuSaveAs_Click(sender, e);
                return;
            }
            BOARD.SaveAll();
        }
        private void menuSaveAs_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = "Board (*.ini)|*.ini|All files (*.*)|*.*";
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    BOARD.SaveAll(dlg.FileName);
                }
            }
        }
        private void menuExit_Click(object sender, EventArgs e)
        {
            Close();
        }
        private void menuAddWire_Click(object sender, EventArgs e)
        {
            BOARD.AddWire(new Line());
        }
        private void menuDelete_Click(object sender, EventArgs e)
        {
            BOARD.RemoveSelectedItems();
        }
        /// <summary>
        /// Pins reach each other only through the wires as they are now, so the board is
        /// reconnected before it runs.
        /// </summary>
        private void menuRun_Click(object sender, EventArgs e)
        {
            BOARD.ReConnectAllParts();
            BOARD.WireReconnect();
            BOARD.Start();
        }
        private void menuPause_Click(object sender, EventArgs e)
        {
            BOARD.Pause();
        }
        private void menuStop_Click(object sender, EventArgs e)
        {
            StopRun();
        }
        private void menuAbout_Click(object sender, EventArgs e)
        {
            using (FrmAbout _frmAbout = new FrmAbout())
            {
                _frmAbout.ShowDialog(this);
            }
        }
        private void timerRunTime_Tick(object sender, EventArgs e)
        {
            m_lblRunTime.Text = "RunTime: " + BOARD.RunTime.ToString("0.####") + " us";
        }
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            StopRun();
        }
    }
}
