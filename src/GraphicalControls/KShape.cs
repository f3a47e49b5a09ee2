using System.Drawing;
using System.Windows.Forms;

namespace KCards.GraphicalControls
{
    /// <summary>
    /// Draws one shape in its ForeColor, LineWidth wide, over its fill colour.
    /// </summary>
    public class KShape : Control
    {
        public enum ShapeType { Rectangle, Ellipse, HorizontalLine, VerticalLine, TopBottomBox, LeftRightBox }

        private ShapeType m_Shape;
        private int m_LineWidth = 1;
        private bool m_Transparent;

        public KShape()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public ShapeType Shape
        {
            get { return m_Shape; }
            set { m_Shape = value; Invalidate(); }
        }

        public int LineWidth
        {
            get { return m_LineWidth; }
            set { m_LineWidth = value; Invalidate(); }
        }

        /// <summary>
        /// The fill is the control's BackColor, the colour the property box's back palette sets.
        /// </summary>
        public Color FillColor
        {
            get { return BackColor; }
            set { BackColor = value; }
        }

        /// <summary>
        /// Leaves the fill unpainted, so the card's colour shows through.
        /// </summary>
        public bool Transparent
        {
            get { return m_Transparent; }
            set { m_Transparent = value; Invalidate(); }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (m_Transparent && Parent != null) e.Graphics.Clear(Parent.BackColor);
            else base.OnPaintBackground(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The outline is inset by half the pen, so every line lies inside the bounds.
            Rectangle r = new Rectangle(m_LineWidth / 2, m_LineWidth / 2, Width - m_LineWidth, Height - m_LineWidth);
            using (Pen pen = new Pen(ForeColor, m_LineWidth))
            {
                switch (m_Shape)
                {
                    case ShapeType.Rectangle: e.Graphics.DrawRectangle(pen, r); break;
                    case ShapeType.Ellipse: e.Graphics.DrawEllipse(pen, r); break;
                    case ShapeType.HorizontalLine: e.Graphics.DrawLine(pen, 0, Height / 2, Width, Height / 2); break;
                    case ShapeType.VerticalLine: e.Graphics.DrawLine(pen, Width / 2, 0, Width / 2, Height); break;
                    case ShapeType.TopBottomBox:
                        e.Graphics.DrawLine(pen, 0, r.Top, Width, r.Top);
                        e.Graphics.DrawLine(pen, 0, r.Bottom, Width, r.Bottom);
                        break;
                    case ShapeType.LeftRightBox:
                        e.Graphics.DrawLine(pen, r.Left, 0, r.Left, Height);
                        e.Graphics.DrawLine(pen, r.Right, 0, r.Right, Height);
                        break;
                }
            }
        }
    }
}
