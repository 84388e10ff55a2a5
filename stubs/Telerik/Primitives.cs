// Stands in for Telerik UI for WinForms (Telerik.WinControls.Primitives): the fill, border and text
// parts of an element, plain objects that a control reads when it paints.
using System.Drawing;

namespace Telerik.WinControls.Primitives
{
    public class FillPrimitive : VisualElement
    {
        public int NumberOfColors { get; set; } = 1;

        public GradientStyles GradientStyle { get; set; }
    }

    public class BorderPrimitive : VisualElement
    {
        private float width = 1f;

        public BorderBoxStyle BoxStyle { get; set; }

        /// <summary>The width of all sides; setting it sets each side.</summary>
        public float Width
        {
            get { return width; }
            set
            {
                width = value;
                LeftWidth = TopWidth = RightWidth = BottomWidth = value;
                OnElementPropertyChanged("Width");
            }
        }

        public float LeftWidth { get; set; } = 1f;

        public float TopWidth { get; set; } = 1f;

        public float RightWidth { get; set; } = 1f;

        public float BottomWidth { get; set; } = 1f;

        public Color LeftColor { get; set; } = Color.Empty;

        public Color TopColor { get; set; } = Color.Empty;

        public Color RightColor { get; set; } = Color.Empty;

        public Color BottomColor { get; set; } = Color.Empty;

        /// <summary>Draws the border inside the rectangle with the colours and widths set.</summary>
        internal void Paint(Graphics g, Rectangle rect, Color defaultColor)
        {
            if (!IsShown || rect.Width <= 0 || rect.Height <= 0)
            {
                return;
            }
            Color main = HasLocalValue(ForeColorProperty) ? ForeColor : defaultColor;
            if (BoxStyle == BorderBoxStyle.SingleBorder && LeftColor.IsEmpty && TopColor.IsEmpty && RightColor.IsEmpty && BottomColor.IsEmpty)
            {
                DrawSide(g, main, LeftWidth, rect.Left, rect.Top, rect.Left, rect.Bottom - 1);
                DrawSide(g, main, TopWidth, rect.Left, rect.Top, rect.Right - 1, rect.Top);
                DrawSide(g, main, RightWidth, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1);
                DrawSide(g, main, BottomWidth, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
                return;
            }
            DrawSide(g, LeftColor.IsEmpty ? main : LeftColor, LeftWidth, rect.Left, rect.Top, rect.Left, rect.Bottom - 1);
            DrawSide(g, TopColor.IsEmpty ? main : TopColor, TopWidth, rect.Left, rect.Top, rect.Right - 1, rect.Top);
            DrawSide(g, RightColor.IsEmpty ? main : RightColor, RightWidth, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1);
            DrawSide(g, BottomColor.IsEmpty ? main : BottomColor, BottomWidth, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
        }

        private static void DrawSide(Graphics g, Color color, float width, int x1, int y1, int x2, int y2)
        {
            if (width <= 0 || color.A == 0)
            {
                return;
            }
            using (Pen pen = new Pen(color, width))
            {
                pen.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;
                g.DrawLine(pen, x1, y1, x2, y2);
            }
        }
    }

    public class TextPrimitive : VisualElement
    {
        public ContentAlignment TextAlignment { get; set; } = ContentAlignment.MiddleLeft;

        public ContentAlignment Alignment { get; set; } = ContentAlignment.MiddleLeft;
    }
}
