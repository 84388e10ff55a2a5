// Stands in for FarPoint Spread for Windows Forms: cell types (FarPoint.Win.Spread.CellType), which format a cell's value and parse what is typed into it.
using System;
using System.Globalization;

namespace FarPoint.Win.Spread.CellType
{
    /// <summary>Plain text cell; the base of the other cell types.</summary>
    public class EditBaseCellType
    {
        public bool WordWrap { get; set; }

        internal virtual string Format(object value)
        {
            return SheetView.FormatGeneral(value);
        }

        /// <summary>Turns typed text into a value; false when the text is not valid for this type.</summary>
        internal virtual bool TryParse(string text, out object value)
        {
            value = text.Length == 0 ? null : text;
            return true;
        }
    }

    public sealed class NumberCellType : EditBaseCellType
    {
        public int DecimalPlaces { get; set; } = 2;
        public double MaximumValue { get; set; } = 99999999999999;
        public double MinimumValue { get; set; } = -99999999999999;

        internal string NumberFormat
        {
            get { return DecimalPlaces > 0 ? "0." + new string('0', DecimalPlaces) : "0"; }
        }

        internal override string Format(object value)
        {
            if (value == null || value is string && ((string)value).Length == 0)
            {
                return string.Empty;
            }
            double d;
            if (value is string ? double.TryParse((string)value, NumberStyles.Any, CultureInfo.CurrentCulture, out d) : TryConvert(value, out d))
            {
                return d.ToString("F" + DecimalPlaces, CultureInfo.CurrentCulture);
            }
            return value.ToString();
        }

        internal override bool TryParse(string text, out object value)
        {
            value = null;
            if (text.Trim().Length == 0)
            {
                return true;
            }
            double d;
            if (!double.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out d) || d < MinimumValue || d > MaximumValue)
            {
                return false;
            }
            value = Math.Round(d, DecimalPlaces);
            return true;
        }

        private static bool TryConvert(object value, out double d)
        {
            try
            {
                d = Convert.ToDouble(value, CultureInfo.CurrentCulture);
                return true;
            }
            catch (Exception)
            {
                d = 0;
                return false;
            }
        }
    }

    public enum DateTimeFormat
    {
        ShortDate,
        UserDefined
    }

    public sealed class DateTimeCellType : EditBaseCellType
    {
        public DateTimeFormat DateTimeFormat { get; set; }
        public string UserDefinedFormat { get; set; } = string.Empty;

        internal string Pattern
        {
            get { return DateTimeFormat == DateTimeFormat.UserDefined && !string.IsNullOrEmpty(UserDefinedFormat) ? UserDefinedFormat : CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern; }
        }

        internal override string Format(object value)
        {
            return value is DateTime ? ((DateTime)value).ToString(Pattern, CultureInfo.CurrentCulture) : base.Format(value);
        }

        internal override bool TryParse(string text, out object value)
        {
            value = null;
            if (text.Trim().Length == 0)
            {
                return true;
            }
            DateTime d;
            if (DateTime.TryParseExact(text, Pattern, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out d) || DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out d))
            {
                value = d;
                return true;
            }
            return false;
        }
    }

    /// <summary>A cell whose value is picked from a list.</summary>
    public sealed class ComboBoxCellType : EditBaseCellType
    {
        public string[] Items { get; set; } = new string[0];
    }

    /// <summary>A cell shown as a link; clicking it raises FpSpread.HyperLinkClicked.</summary>
    public sealed class HyperLinkCellType : EditBaseCellType
    {
        public string Text { get; set; } = string.Empty;

        internal override string Format(object value)
        {
            return string.IsNullOrEmpty(Text) ? base.Format(value) : Text;
        }
    }
}
