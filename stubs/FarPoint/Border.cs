// Stands in for FarPoint Spread for Windows Forms: cell borders (FarPoint.Win).
using System.Drawing;

namespace FarPoint.Win
{
    /// <summary>A border drawn around a cell.</summary>
    public interface IBorder
    {
    }

    /// <summary>A solid line of one colour and thickness on the chosen sides of a cell.</summary>
    public sealed class LineBorder : IBorder
    {
        internal readonly Color Color;
        internal readonly int Thickness;
        internal readonly bool Left, Top, Right, Bottom;

        public LineBorder(Color color, int thickness) : this(color, thickness, true, true, true, true)
        {
        }

        public LineBorder(Color color, int thickness, bool left, bool top, bool right, bool bottom)
        {
            Color = color;
            Thickness = thickness;
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }
}
