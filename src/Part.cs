/*
 * Serves as the abstract base for every circuit part placed on the board. The part's saved state
 * (grid location, pins, unit name, values) lives in a PartProperty, and grid units become pixels
 * through GridSize whenever location or size is set. A line is tied to a pin when one of its
 * endpoints matches the pin's board-grid position; the pin's line group and the line's pin list
 * then both record the link, and ReConnected lets the subclass react. Part_Paint draws pin stubs,
 * names, the unit name and the part value around the shape, and ParseHexaData fills the Micom
 * program memory. Subclasses supply their shapes, parent wiring, start state and per-cycle work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.Security.Cryptography;
using Microsoft.VisualBasic.PowerPacks;
/************************************************************
 * 처음 쓰는 부품이면 부품을 디자인한 후 부품마다 정의해야 한다. 
 * **********************************************************/


namespace ElraRex
{
    /// <summary>
    /// 파츠의 디자인 성격
    /// </summary>

    abstract class Part :  RectangleShape
    {
        /// <summary>
        /// Raised from Part_MouseDoubleClick with this part as the sender.
        /// </summary>
        public event eventMouseDoubleClick eMouseDoubleClick; //더블클릭시 호출 할 함수
        /// <summary>
        /// Logic-level voltages in volts, kept as public fields so each part instance can read or
        /// change its own copy.
        /// </summary>
        public double TTL_HIGH_VOLTAGE = 5.0;
        public double TTL_MIDDLE_VOLTAGE = 2.5;
        public double TTL_LOW_VOLTAGE = 0.0;
        protected int WorkPeriod = 10;  //10ms마다 
        protected int NowWorkCount = 0;
        private int m_iUseCycle;
        /// <summary>
        /// Holds the program memory and program counter that NowPC, MemoryData and ParseHexaData
        /// read and write.
        /// </summary>
        private Micom m_Micom = new Micom();
        private frmMain m_Main;
        /// <summary>
        /// Backs most public properties (location, shadow location, pins, unit name, parts value),
        /// so replacing PartGrid swaps all of them at once.
        /// </summary>
        private PartProperty m_PartProperty = new PartProperty();  //저장되는 데이타 
        /// <summary>
        /// Part size in grid cells; the PartSize setter derives the pixel Size from it.
        /// </summary>
        private Size m_PartSize = new Size(10, 10);
        /// <summary>
        /// Pixel correction added to the derived pixel size; with this default, a 4 by 2 part at a
        /// grid size of 10 comes out 40 by 19 pixels.
        /// </summary>
        private Size m_PartSizeGap = new Size(0, -1);
        private string m_strPartName = "";
        private bool m_bPartSelected = false;
        /// <summary>
        /// Pixels per grid cell, read from the application settings when the part is created.
        /// </summary>
        private int m_iGridSize = Properties.Settings.Default.GRID_SIZE;
        /// <summary>
        /// Points of an extra polyline, which Part_Paint draws only once the list holds at least
        /// two points.
        /// </summary>
        private List<Point> m_ptLIneList = new List<Point>();
        #region "abstract"
        public abstract Microsoft.VisualBasic.PowerPacks.Shape[] GetAllShape();

        public abstract void SetParent(Microsoft.VisualBasic.PowerPacks.ShapeContainer _c);
        public abstract void InitRun();
        public abstract int DoWork();

        public abstract void SetSkinNumber(int _num);
        #endregion
        #region "프로퍼티"
        public int UseCycle
        {
            get { return m_iUseCycle; }
            set { m_iUseCycle = value; }
        }
        public frmMain oMain
        {
            get { return m_Main; }
            set { m_Main = value; }
        }
        /// <summary>
        /// Reads through oMain, so oMain must be assigned before this is used.
        /// </summary>
        public Board BOARD
        {
            get
            {
                return oMain.BOARD;
            }
        }
        /// <summary>
        /// Reads and writes the same PartGrid.oPartsValue that oRxPartsValue below also uses.
        /// </summary>
        public PartsValue oPartsValue
        {
            get { return PartGrid.oPartsValue; }
            set { PartGrid.oPartsValue = value; }
        }
        public PartsValue   oRxPartsValue
        {
            get { return PartGrid.oPartsValue; }
            set { PartGrid.oPartsValue = value; }
        }
        public Micom oMicom
        {
            get { return m_Micom; }
            set { m_Micom = value; }
        }
        public int NowPC
        {

            get { return oMicom.NowPC; }
            set { oMicom.NowPC = value; }
        }
        public List<uint> MemoryData
        {
            get { return oMicom.ProgramMemory; }
            set { oMicom.ProgramMemory = value; }
        }
        public PartProperty PartGrid
        {

            get { return m_PartProperty; }
            set { m_PartProperty = value; }
        }
        /// <summary>
        /// Stored in grid cells. The setter also moves the shape to grid times GridSize, so (3, 5)
        /// at a grid size of 10 puts the shape at pixel (30, 50); subclasses override it to move
        /// their extra shapes along.
        /// </summary>
        public virtual Point PartLocation
        {

            get { return PartGrid.PartLocation; }
            set
            {

                PartGrid.PartLocation = value;
                Location = new Point(PartGrid.PartLocation.X * GridSize, PartGrid.PartLocation.Y * GridSize);
            }
        }
        /// <summary>
        /// Only stored; unlike PartLocation, it does not move the shape.
        /// </summary>
        public virtual Point PartShadowLocation
        {

            get { return PartGrid.PartShadowLocation; }
            set
            {
                PartGrid.PartShadowLocation = value;
            }
        }
        /// <summary>
        /// Setting it repaints the border through Selected, which subclasses may override.
        /// </summary>
        public bool PartSelected
        {

            get { return m_bPartSelected; }
            set
            {
                m_bPartSelected = value;
                Selected(m_bPartSelected);
            }
        }
        /// <summary>
        /// The setter recomputes the pixel Size as cells times GridSize plus PartSizeGap, using
        /// GridSize and PartSizeGap as they stand at that moment.
        /// </summary>
        public Size PartSize
        {

            get { return m_PartSize; }
            set
            {
                m_PartSize = value;
                Size = new Size((m_PartSize.Width) * GridSize + PartSizeGap.Width, (m_PartSize.Height) * GridSize + PartSizeGap.Height);
            }
        }
        public Size PartSizeGap
         {

            get { return m_PartSizeGap; }
            set { m_PartSizeGap = value; }
        }
        public List<PartPin> PartPins
        {

            get { return PartGrid.PartPins; }
            set { PartGrid.PartPins = value; }
        }
        public string PartName
        {

            get { return m_strPartName; }
            set { m_strPartName = value; }
        }
        /// <summary>
        /// Setting it also stamps the name onto every pin currently in PartPins.
        /// </summary>
        public string UnitName
        {

            get { return PartGrid.UnitName; }
            set
            {
                PartGrid.UnitName = value;
                foreach (PartPin pin in this.PartPins)
                {
                    pin.UnitName = PartGrid.UnitName;
                }
            }
        }
        /// <summary>
        /// Changing it later neither moves nor resizes the shape; only the next PartLocation or
        /// PartSize assignment uses the new value.
        /// </summary>
        public int GridSize
        {

            get { return m_iGridSize; }
            set { m_iGridSize = value; }
        }
        public List<Point> DrawLIneList
        {

            get { return m_ptLIneList; }
            set { m_ptLIneList = value; }
        }
        #endregion
        /// <summary>
        /// Hooks up painting and double-click handling, and shows the move cursor over the part.
        /// </summary>
        public Part()
        {
            this.Paint += Part_Paint;
            this.MouseDoubleClick += Part_MouseDoubleClick;
            this.KeyPress += Part_KeyPress;
            this.Cursor = Cursors.SizeAll;
        }
        private void Part_KeyPress(object sender, KeyPressEventArgs e)
        {
        }
        /// <summary>
        /// 파츠 복사
        /// </summary>
        /// <param name="_p"></param>
        public void PartCopy(Part _p)
        {
            this.PartLocation = _p.PartLocation;
            this.PartSize = _p.PartSize;
            this.PartPins = _p.PartPins;
            this.PartName = _p.PartName;
            this.UnitName = _p.UnitName;
            this.GridSize = _p.GridSize;
            // The copy gets properties of its own, so moving or renaming it leaves _p as it is.
            PartGrid = _p.PartGrid.Copy();
            this.KeyPress += Part_KeyPress;
        }

        /// <summary>
        /// 파츠가 선짝연결이 되었을때 반응하기 위함
        /// 최초 로드할때는 아직 라인이 그려지기 전이라서 조합하기가 힘들다
        /// 라인이 해제 될때도 마찬태지
        /// </summary>
        /// <param name="_p"></param>
        public virtual void ReConnected(PartPin _p)
        {
        }
        /// <summary>
        /// The base returns a new empty list on each call.
        /// </summary>
        public virtual List<Control> GetAllControls()
        {
            List<Control> _listControls = new List<Control>();
            return _listControls;
        }
        public virtual void SetSkinName(string _strName)
        {
        }
        /// <summary>
        /// 해당 파츠가 선택 되었을때 반응
        /// 보드에서 담당
        /// </summary>
        /// <param name="_b"></param>
        public virtual void Selected(bool _b)
        {
            if (_b)
            {
                BorderColor = Color.Aqua;
            }
            else
            {
                BorderColor = Color.Black;
            }
        }

        /// <summary>
        /// 해당 파츠가 더블 클릭되었을때 반응
        /// 보드에서 담당
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Part_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Trace.Write("Part_MouseDoubleClick");
            eMouseDoubleClick(this, e);
        }

        /// <summary>
        /// 그리드로만 연산한다.
        /// 지금 이넘의 셸의 좌표는 그리드 * 사이즈 한 값이라서 
        /// </summary>
        /// <param name="_x"></param>
        /// <param name="_y"></param>
        /// <returns></returns>
        public bool HitTestGridPos(int _x, int _y)
        {
            if ((PartLocation.X <= _x) & PartLocation.X + PartSize.Width >= _x)
            {
                if ((PartLocation.Y <= _y) & PartLocation.Y + PartSize.Height >= _y)
                {
                    return true;
                }
            }
            return false;
        }
        public bool HitTestGridPos(Point _p)
        {
            return HitTestGridPos(_p.X, _p.Y);
        }


        /// <summary>
        /// 그리드로만 연산한다.
        /// 라인라인만 연산 시킨다.
        /// </summary>
        /// <param name="_p"></param>
        /// <returns></returns>
        public bool HitTestLineGrid(Point _p)
        {
            return HitTestLineGrid(_p.X, _p.Y);
        }
        /// <summary>
        /// 그리드로만 연산한다.
        /// 라인라인만 연산 시킨다.
        /// </summary>
        /// <param name="_p"></param>
        /// <returns></returns>
        public bool HitTestLineGrid(int _x, int _y)
        {
            if (HitTestGridPos(_x, _y))
            {
                if (PartLocation.X == _x || PartLocation.X + PartSize.Width == _x)
                {
                    return true;
                }
                if (PartLocation.Y == _y || PartLocation.Y + PartSize.Height == _y)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 최초 테스트시에만 사용한다.
        /// </summary>
        /// <param name="_l"></param>
        public bool CheckLineNAutoAddLine(Line _l)
        {
            if (HitTestLineGrid(_l.LShape.EdgePt1))
            {
                foreach (PartPin partpin in this.PartPins)
                {
                    // Pin positions are relative to the part, so they are moved to board grid
                    // cells before being compared with the line end.
                    if (CalPinLocToBoardGrid(partpin.PinLocation) == _l.LShape.EdgePt1)
                    {
                        // The first line to reach a pin names its group; later lines keep that
                        // name.
                        if (String.IsNullOrEmpty(partpin.oLineGroup.Name))
                        {
                            partpin.oLineGroup.Name = _l.Name;
                        }
                        partpin.oLineGroup.Add(_l);
                        _l.PartPins.Add(partpin);
                        ReConnected(partpin);
                        return true;
                    }
                }
            }
            // End 1 on the outline but on no pin still leaves end 2 to check.
            if (HitTestLineGrid(_l.LShape.EdgePt2))
            {
                foreach (PartPin partpin in this.PartPins)
                {
                    if (CalPinLocToBoardGrid(partpin.PinLocation) == _l.LShape.EdgePt2)
                    {
                        if (String.IsNullOrEmpty(partpin.oLineGroup.Name))
                        {
                            partpin.oLineGroup.Name = _l.Name;
                        }
                        partpin.oLineGroup.Add(_l);
                        _l.PartPins.Add(partpin);
                        ReConnected(partpin);
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 파일로드할때 사용함
        /// </summary>
        /// <param name="_l"></param>
        /// <param name="_lg"></param>
        /// <returns></returns>
        public bool CheckLineNAutoAddLine(Line _l, LineGroup _lg)
        {
            if (HitTestLineGrid(_l.LShape.EdgePt1))
            {
                foreach (PartPin partpin in this.PartPins)
                {
                    if (CalPinLocToBoardGrid(partpin.PinLocation) == _l.LShape.EdgePt1)
                    {
                        if (partpin.Name == "PD5")
                        {
                            Trace.Write("PD5");
                        }
                        if (String.IsNullOrEmpty(partpin.oLineGroup.Name))
                        {
                            partpin.oLineGroup.Name = _l.Name;
                        }
                        partpin.oLineGroup.Copy(_lg);
                        _l.PartPins.Add(partpin);
                        ReConnected(partpin);
                        return true;
                    }
                }
            }
            // End 1 on the outline but on no pin still leaves end 2 to check.
            if (HitTestLineGrid(_l.LShape.EdgePt2))
            {
                foreach (PartPin partpin in this.PartPins)
                {
                    if (CalPinLocToBoardGrid(partpin.PinLocation) == _l.LShape.EdgePt2)
                    {
                        if (partpin.Name == "PD5")
                        {
                            Trace.Write("PD5");
                        }
                        if (String.IsNullOrEmpty(partpin.oLineGroup.Name))
                        {
                            partpin.oLineGroup.Name = _l.Name;
                        }
                        partpin.oLineGroup.Copy(_lg);
                        _l.PartPins.Add(partpin);
                        ReConnected(partpin);
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 서로 상대적인 핀의 좌표를 보드으 좌표로 변경
        /// </summary>
        /// <param name="_p"></param>
        /// <returns></returns>
        public Point CalPinLocToBoardGrid(Point _p)
        {
            int iX = _p.X == -1 ? PartSize.Width : _p.X;
            int iY = _p.Y == -1 ? PartSize.Height : _p.Y;
            iX += PartLocation.X;
            iY += PartLocation.Y;
            return new Point(iX, iY);
        }
        /// <summary>
        /// 파츠에 핀을 추가
        /// </summary>
        /// <param name="_partPin"></param>
        public void AddPartPin(PartPin _partPin)
        {
            PartPins.Add(_partPin);
        }
        /// <summary>
        /// 헥사 파일 데이타를 프로그램 메모리에 올린다
        /// </summary>
        /// <param name="_strData"></param>
        public void ParseHexaData(string _strData)
        {
            Trace.Write("_strData:" + _strData.Length.ToString());
            foreach (string item in _strData.Split(Convert.ToChar("\n")))
            {
                if (String.IsNullOrEmpty(item))
                {
                    return;
                }
                if (item.Length < 8)
                {
                    return;
                }
                if(item.IndexOf(":04023000F8")>=0)
                {
                    Trace.Write("dddd");
                }
                UInt32 _uiLineLength = Convert.ToByte(item.Substring(1, 2), 16);
                // The byte address is halved into a word index, since each program memory entry
                // holds two bytes; 0x0100 becomes word 0x80.
                UInt32 _uiAdress = Convert.ToUInt32(item.Substring(3, 4), 16) / 2;
                UInt32 _uiRecordType = Convert.ToByte(item.Substring(7, 2), 16);
                // Only data records (type 00) hold program words; address and end records do not.
                if (_uiRecordType != 0)
                {
                    continue;
                }
                // One word per two data bytes; an odd trailing byte is dropped by the integer
                // division.
                for (int iPos = 0; iPos < _uiLineLength / 2; iPos++)
                {
                    // Bytes come low byte first, so the second byte of each pair is shifted into
                    // the high half: data 0C 94 gives 0x940C.
                    UInt32 _uiData = (UInt32)(Convert.ToUInt16((item.Substring((9 + iPos * 4 + 2), 2)), 16) << 8);
                    _uiData += Convert.ToUInt16((item.Substring((9 + iPos * 4), 2)), 16);
                    oMicom.ProgramMemory[(int)(_uiAdress + iPos)] = _uiData;
                }
            }
        }

        /// <summary>
        /// Draws in the container's coordinates, so every point is offset from the shape's pixel
        /// Location. Each pin gets a stub line of its Length from the edge its location names: left
        /// (X is 0), right (X is -1) or bottom (Y is -1). The pin name is drawn beside the stub
        /// when VisiblePinName is set.
        /// </summary>
        private void Part_Paint(object sender, PaintEventArgs e)
        {
            Point ptMain = Location;
            string stPartValue = "";
            int iTextPosX = 0;
            int iTextPosY = 0;
            Point ptStart = new Point(0, 0);
            Point ptEnd = new Point(0, 0);
            Point ptText = new Point(0, 0);
            StringFormat _stringFormat = new StringFormat();
            float _RotateAngle = 0f;
            Font _font = new Font("굴림", 10f, FontStyle.Regular);
            foreach (PartPin _partpin in PartPins)
            {
                Pen pen = Pens.Blue;
                // Only a bottom-edge pin's name is rotated; the pins after it start level again.
                _RotateAngle = 0f;
                // A pin at (-1, -1) has no single edge to stand on and is not drawn.
                if ((_partpin.PinLocation.X == -1 && _partpin.PinLocation.Y == -1))
                {
                    continue;
                }
                if (_partpin.PinLocation.X == 0)
                {
                    ptStart.X = ptMain.X;
                    ptStart.Y = _partpin.PinLocation.Y * GridSize + ptMain.Y;
                    ptEnd.X = ptStart.X + _partpin.Length;
                    ptEnd.Y = ptStart.Y;
                    ptText = new Point(ptEnd.X, ptStart.Y - GridSize);
                }
                else if (_partpin.PinLocation.X == -1)
                {
                    // Right-edge pins end on the right border, so the stub starts Length pixels
                    // inside it and the name runs right to left from there.
                    ptStart.X = ptMain.X + Width - _partpin.Length;
                    ptStart.Y = _partpin.PinLocation.Y * GridSize + ptMain.Y;
                    ptEnd.X = ptStart.X + _partpin.Length;
                    ptEnd.Y = ptStart.Y;
                    ptText = new Point(ptStart.X, ptStart.Y - GridSize);
                    _stringFormat.FormatFlags = StringFormatFlags.DirectionRightToLeft;
                }
                if (_partpin.PinLocation.Y == 0)
                {
                    _stringFormat.FormatFlags = StringFormatFlags.DirectionRightToLeft;
                }
                else if (_partpin.PinLocation.Y == -1)
                {
                    // Bottom-edge pins rise Length pixels from the bottom border, and their name
                    // is drawn turned by 90 degrees.
                    ptStart.X = ptMain.X + _partpin.PinLocation.X * GridSize;
                    ptStart.Y = ptMain.Y + Height;
                    ptEnd.X = ptStart.X;
                    ptEnd.Y = ptStart.Y - _partpin.Length;
                    ptText = new Point(ptEnd.X - GridSize, ptEnd.Y);
                    _RotateAngle = 90;
                }
                e.Graphics.DrawLine(pen, ptStart, ptEnd);
                if (PartGrid.VisiblePinName == true)
                {
                    if (0f != _RotateAngle)
                    {
                        // The origin is moved to the text point and rotated, the name is drawn at
                        // the new origin, and both steps are undone in reverse order so later pins
                        // and text are drawn untransformed.
                        e.Graphics.TranslateTransform(ptText.X, ptText.Y);
                        e.Graphics.RotateTransform(-_RotateAngle);
                        e.Graphics.DrawString(_partpin.Name, _font, Brushes.Black, 0f, 0f, _stringFormat);
                        e.Graphics.RotateTransform(_RotateAngle);
                        e.Graphics.TranslateTransform(-ptText.X, -ptText.Y);
                    }
                    else
                    {
                        e.Graphics.DrawString(_partpin.Name, _font, Brushes.Black, ptText, _stringFormat);
                    }
                }
            }
            if (DrawLIneList.Count >= 2)
            {
                e.Graphics.DrawLines(Pens.Blue, DrawLIneList.ToArray());
            }
                if (PartGrid.DisUnitName.Visible)
                {
                    Point _pt2 = new Point(Location.X + PartGrid.DisUnitName.Location.X, Location.Y + PartGrid.DisUnitName.Location.Y);
                    e.Graphics.DrawString(UnitName, _font, Brushes.Black, _pt2);
                }

            iTextPosX = Location.X + GridSize;
            iTextPosY = Location.Y + GridSize / 2;
            // A positive resistance is shown as the plain number below 1000, and otherwise divided
            // by 1000 with a K. Only when the resistance is not positive is a positive start
            // voltage shown in volts instead.
            if (oPartsValue.RValue > 0) //저항의 값을 표시해준다.
            {
                if (oPartsValue.RValue < 1000)
                {
                    stPartValue = oPartsValue.RValue.ToString();
                }
                else
                {
                    stPartValue = (oPartsValue.RValue / 1000).ToString() + "K";
                }
                e.Graphics.DrawString(stPartValue, _font, Brushes.Black, iTextPosX, iTextPosY);
            }
            else if (oPartsValue.StartVoltage > 0.0) //전압값을 표시해준다.
            {
                e.Graphics.DrawString(oPartsValue.StartVoltage.ToString() + "V", _font, Brushes.Black, iTextPosX, iTextPosY);
            }
            // A failed hex load is flagged on the part itself, at the left border halfway down.
            if (PartGrid.IsHexaFileGood == false)
            {
                Point _pt3 = new Point(Location.X, Location.Y + Height / 2);
                e.Graphics.DrawString("HEXA ERROR", _font, Brushes.Black, _pt3);
            }
            // The font and StringFormat are created on every paint, so they are released here.
            _font.Dispose();
            _stringFormat.Dispose();
            e.Dispose();
        }

        public double RunTime
        {
            get { return BOARD.RunTime; }
        }
        delegate void DelegateRefreshView();
        /// <summary>
        /// Can be called from any thread: off the UI thread it re-runs itself through the
        /// container's Invoke. It then invalidates a 50 by 50 pixel area at the container's
        /// top-left corner, and the shape itself. Nothing happens while the part has no container.
        /// </summary>
        public void RefreshView()
        {
            if (this.Parent != null)
            {
                if (this.Parent.InvokeRequired)
                {
                    DelegateRefreshView _delegateRefreshView = new DelegateRefreshView(RefreshView);
                    this.Parent.Invoke(_delegateRefreshView);
                }
                else
                {
                    this.Parent.Invalidate(new Rectangle(0, 0, 50, 50));
                    this.Invalidate();
                }
            }
        }
    }
}
