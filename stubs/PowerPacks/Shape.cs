/*
 * Stand-in for the Visual Basic Power Packs line and shape controls (Microsoft.VisualBasic.PowerPacks),
 * which no package registry serves. It holds only the members that ElraRex calls, written from those
 * callers: shapes drawn by a ShapeContainer, which also hands them the mouse.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Microsoft.VisualBasic.PowerPacks
{
    public enum FillStyle { Transparent, Solid }
    public enum BackStyle { Transparent, Opaque }

    /// <summary>
    /// A shape drawn on its Parent container. Changing how it looks repaints the container.
    /// </summary>
    public abstract class Shape
    {
        ShapeContainer m_Parent;
        bool m_bVisible = true;
        Color m_BorderColor = SystemColors.WindowText;
        int m_iBorderWidth = 1;
        DashStyle m_BorderStyle = DashStyle.Solid;

        public string Name { get; set; } = "";
        public Cursor Cursor { get; set; } = Cursors.Default;
        public bool Enabled { get; set; } = true;
        public AccessibleRole AccessibleRole { get; set; }
        public Color SelectionColor { get; set; }

        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event MouseEventHandler MouseDoubleClick;
        public event EventHandler MouseLeave;
        public event KeyPressEventHandler KeyPress;
        public event PaintEventHandler Paint;

        /// <summary>
        /// Setting the parent moves the shape into that container's Shapes.
        /// </summary>
        public ShapeContainer Parent
        {
            get { return m_Parent; }
            set
            {
                if (m_Parent == value)
                    return;
                if (m_Parent != null)
                    m_Parent.Shapes.Remove(this);
                if (value != null)
                    value.Shapes.Add(this);
            }
        }
        internal void SetParentOnly(ShapeContainer _c)
        {
            m_Parent = _c;
        }
        public bool Visible
        {
            get { return m_bVisible; }
            set { Change(ref m_bVisible, value); }
        }
        public Color BorderColor
        {
            get { return m_BorderColor; }
            set { Change(ref m_BorderColor, value); }
        }
        public int BorderWidth
        {
            get { return m_iBorderWidth; }
            set { Change(ref m_iBorderWidth, value); }
        }
        public DashStyle BorderStyle
        {
            get { return m_BorderStyle; }
            set { Change(ref m_BorderStyle, value); }
        }

        protected void Change<T>(ref T _field, T _value)
        {
            if (Equals(_field, _value))
                return;
            _field = _value;
            Invalidate();
        }

        /// <summary>
        /// Smallest rectangle around the shape, in container coordinates.
        /// </summary>
        internal abstract Rectangle Bounds { get; }
        internal abstract bool HitTest(Point _p);
        protected abstract void DrawShape(Graphics _g);

        /// <summary>
        /// DashStyle.Custom draws no border.
        /// </summary>
        protected Pen CreateBorderPen()
        {
            if (BorderStyle == DashStyle.Custom)
                return null;
            Pen pen = new Pen(BorderColor, BorderWidth);
            pen.DashStyle = BorderStyle;
            return pen;
        }

        internal void Draw(Graphics _g, Rectangle _clip)
        {
            GraphicsState state = _g.Save();
            DrawShape(_g);
            Paint?.Invoke(this, new PaintEventArgs(_g, _clip));
            _g.Restore(state);
        }

        internal void OnMouseDown(MouseEventArgs e) { MouseDown?.Invoke(this, e); }
        internal void OnMouseUp(MouseEventArgs e) { MouseUp?.Invoke(this, e); }
        internal void OnMouseDoubleClick(MouseEventArgs e) { MouseDoubleClick?.Invoke(this, e); }
        internal void OnMouseLeave() { MouseLeave?.Invoke(this, EventArgs.Empty); }

        /// <summary>
        /// Safe from any thread: another thread's call is posted to the container's thread.
        /// </summary>
        public void Invalidate()
        {
            ShapeContainer c = m_Parent;
            if (c == null)
                return;
            if (c.InvokeRequired)
                c.BeginInvoke(new MethodInvoker(c.Invalidate));
            else
                c.Invalidate();
        }

        public void Refresh()
        {
            ShapeContainer c = m_Parent;
            if (c == null)
                return;
            if (c.InvokeRequired)
                c.Invoke(new MethodInvoker(c.Refresh));
            else
                c.Refresh();
        }
    }

    /// <summary>
    /// A shape with a location and a size, filled with BackColor and then FillColor.
    /// </summary>
    public abstract class SimpleShape : Shape
    {
        Point m_Location = new Point(0, 0);
        Size m_Size = new Size(75, 23);
        Color m_BackColor = SystemColors.Control;
        BackStyle m_BackStyle = BackStyle.Transparent;
        Color m_FillColor = Color.Black;
        FillStyle m_FillStyle = FillStyle.Transparent;

        public Point Location
        {
            get { return m_Location; }
            set { Change(ref m_Location, value); }
        }
        public Size Size
        {
            get { return m_Size; }
            set { Change(ref m_Size, value); }
        }
        public int Width
        {
            get { return Size.Width; }
            set { Size = new Size(value, Size.Height); }
        }
        public int Height
        {
            get { return Size.Height; }
            set { Size = new Size(Size.Width, value); }
        }
        public int Left
        {
            get { return Location.X; }
            set { Location = new Point(value, Location.Y); }
        }
        public int Top
        {
            get { return Location.Y; }
            set { Location = new Point(Location.X, value); }
        }
        public int Right
        {
            get { return Left + Width; }
        }
        public int Bottom
        {
            get { return Top + Height; }
        }
        public Color BackColor
        {
            get { return m_BackColor; }
            set { Change(ref m_BackColor, value); }
        }
        public BackStyle BackStyle
        {
            get { return m_BackStyle; }
            set { Change(ref m_BackStyle, value); }
        }
        public Color FillColor
        {
            get { return m_FillColor; }
            set { Change(ref m_FillColor, value); }
        }
        public FillStyle FillStyle
        {
            get { return m_FillStyle; }
            set { Change(ref m_FillStyle, value); }
        }

        internal override Rectangle Bounds
        {
            get { return new Rectangle(Location, Size); }
        }
        internal override bool HitTest(Point _p)
        {
            return Left <= _p.X && _p.X <= Right && Top <= _p.Y && _p.Y <= Bottom;
        }
        protected override void DrawShape(Graphics _g)
        {
            Rectangle r = new Rectangle(Left, Top, Math.Max(Width - 1, 0), Math.Max(Height - 1, 0));
            if (BackStyle == BackStyle.Opaque)
                using (Brush b = new SolidBrush(BackColor))
                    Fill(_g, b, r);
            if (FillStyle == FillStyle.Solid)
                using (Brush b = new SolidBrush(FillColor))
                    Fill(_g, b, r);
            using (Pen pen = CreateBorderPen())
            {
                if (pen != null)
                    Outline(_g, pen, r);
            }
        }
        protected abstract void Fill(Graphics _g, Brush _b, Rectangle _r);
        protected abstract void Outline(Graphics _g, Pen _p, Rectangle _r);
    }

    public class RectangleShape : SimpleShape
    {
        protected override void Fill(Graphics _g, Brush _b, Rectangle _r)
        {
            _g.FillRectangle(_b, _r.X, _r.Y, _r.Width + 1, _r.Height + 1);
        }
        protected override void Outline(Graphics _g, Pen _p, Rectangle _r)
        {
            _g.DrawRectangle(_p, _r);
        }
    }

    public class OvalShape : SimpleShape
    {
        protected override void Fill(Graphics _g, Brush _b, Rectangle _r)
        {
            _g.FillEllipse(_b, _r);
        }
        protected override void Outline(Graphics _g, Pen _p, Rectangle _r)
        {
            _g.DrawEllipse(_p, _r);
        }
    }

    /// <summary>
    /// A straight line from (X1, Y1) to (X2, Y2).
    /// </summary>
    public class LineShape : Shape
    {
        int m_iX1, m_iY1, m_iX2, m_iY2;

        public int X1 { get { return m_iX1; } set { Change(ref m_iX1, value); } }
        public int Y1 { get { return m_iY1; } set { Change(ref m_iY1, value); } }
        public int X2 { get { return m_iX2; } set { Change(ref m_iX2, value); } }
        public int Y2 { get { return m_iY2; } set { Change(ref m_iY2, value); } }

        internal override Rectangle Bounds
        {
            get
            {
                return Rectangle.FromLTRB(Math.Min(X1, X2), Math.Min(Y1, Y2), Math.Max(X1, X2), Math.Max(Y1, Y2));
            }
        }
        /// <summary>
        /// A point within a few pixels of the line hits it.
        /// </summary>
        internal override bool HitTest(Point _p)
        {
            double dx = X2 - X1, dy = Y2 - Y1;
            double len2 = dx * dx + dy * dy;
            double t = len2 == 0 ? 0 : Math.Max(0, Math.Min(1, ((_p.X - X1) * dx + (_p.Y - Y1) * dy) / len2));
            double ex = X1 + t * dx - _p.X, ey = Y1 + t * dy - _p.Y;
            return Math.Sqrt(ex * ex + ey * ey) <= Math.Max(3, BorderWidth);
        }
        protected override void DrawShape(Graphics _g)
        {
            using (Pen pen = CreateBorderPen())
            {
                if (pen != null)
                    _g.DrawLine(pen, X1, Y1, X2, Y2);
            }
        }
    }
}
