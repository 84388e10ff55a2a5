using System;
using System.Globalization;
using System.Text;

internal static class ValueConverter
{
    // Key of the reversible transform behind Encrypt/Decrypt.
    private static readonly byte[] CipherKey = { 0x41, 0x6C, 0x73, 0x61, 0x56, 0x65, 0x6C, 0x17, 0x2B, 0x5E };

    // Text of a value; null and DBNull give an empty string.
    public static string ToText(object value)
    {
        if (value == null || value is DBNull)
        {
            return string.Empty;
        }
        return value.ToString();
    }

    // Whole number of a value; booleans give 1 or 0, anything that is no number gives 0.
    public static int ToInteger(object value)
    {
        if (value == null || value is DBNull)
        {
            return 0;
        }
        if (value is bool)
        {
            return (bool)value ? 1 : 0;
        }
        if (!(value is string) && value is IConvertible)
        {
            try
            {
                return Convert.ToInt32(value, CultureInfo.CurrentCulture);
            }
            catch (Exception)
            {
                return 0;
            }
        }
        string text = ToText(value).Trim();
        int result;
        if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
        {
            return result;
        }
        double number = ToDouble(text);
        if (number >= int.MinValue && number <= int.MaxValue)
        {
            return Convert.ToInt32(number);
        }
        return 0;
    }

    // Flag of a value: true, "true" (any case) and any non-zero number are true; the rest is false.
    public static bool ToBoolean(object value)
    {
        if (value is bool)
        {
            return (bool)value;
        }
        string text = ToText(value).Trim();
        bool flag;
        if (bool.TryParse(text, out flag))
        {
            return flag;
        }
        return ToDouble(value) != 0;
    }

    // True when the value is null, DBNull or gives an empty text.
    public static bool IsEmpty(object value)
    {
        return ToText(value).Length == 0;
    }

    // True when the value is null, DBNull or gives a text of white space only.
    public static bool IsBlank(object value)
    {
        return ToText(value).Trim().Length == 0;
    }

    // Floating-point number of a value; anything that is no number gives 0.
    public static double ToDouble(object value)
    {
        if (value == null || value is DBNull)
        {
            return 0;
        }
        if (!(value is string) && value is IConvertible)
        {
            try
            {
                return Convert.ToDouble(value, CultureInfo.CurrentCulture);
            }
            catch (Exception)
            {
                return 0;
            }
        }
        string text = ToText(value).Trim();
        double result;
        if (double.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out result)
            || double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out result))
        {
            return result;
        }
        return 0;
    }

    // Decimal number of a value; anything that is no number gives 0.
    public static decimal ToDecimal(object value)
    {
        if (value == null || value is DBNull)
        {
            return 0;
        }
        if (!(value is string) && value is IConvertible)
        {
            try
            {
                return Convert.ToDecimal(value, CultureInfo.CurrentCulture);
            }
            catch (Exception)
            {
                return 0;
            }
        }
        string text = ToText(value).Trim();
        decimal result;
        if (decimal.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out result)
            || decimal.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out result))
        {
            return result;
        }
        return 0;
    }

    // Date of a value; anything that is no date gives DateTime.MinValue (callers test Year < 1800).
    public static DateTime ToDateTime(object value)
    {
        if (value is DateTime)
        {
            return (DateTime)value;
        }
        string text = ToText(value).Trim();
        DateTime result;
        if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out result)
            || DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
        {
            return result;
        }
        return DateTime.MinValue;
    }

    // Text of a value to put between single quotes in SQL.
    public static string ToSqlText(object value)
    {
        return SqlEscaper.Escape(ToText(value));
    }

    // Reversible obfuscation of registry and exe.config names and values:
    // the UTF-8 bytes XOR the key, written as upper-case hexadecimal.
    public static string Encrypt(string value)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
        StringBuilder result = new StringBuilder(bytes.Length * 2);
        for (int i = 0; i < bytes.Length; i++)
        {
            result.Append(((byte)(bytes[i] ^ CipherKey[i % CipherKey.Length])).ToString("X2", CultureInfo.InvariantCulture));
        }
        return result.ToString();
    }

    // Inverse of Encrypt; text that Encrypt cannot have made gives an empty string.
    public static string Decrypt(string value)
    {
        string text = value ?? string.Empty;
        if (text.Length % 2 != 0)
        {
            return string.Empty;
        }
        byte[] bytes = new byte[text.Length / 2];
        for (int i = 0; i < bytes.Length; i++)
        {
            byte item;
            if (!byte.TryParse(text.Substring(i * 2, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out item))
            {
                return string.Empty;
            }
            bytes[i] = (byte)(item ^ CipherKey[i % CipherKey.Length]);
        }
        try
        {
            return new UTF8Encoding(false, true).GetString(bytes);
        }
        catch (ArgumentException)
        {
            return string.Empty;
        }
    }
}
