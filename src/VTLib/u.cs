/*
 * Conversion helpers that turn null, DBNull and unreadable input into "", 0 or DateTime.MinValue
 * instead of throwing, plus extensions that the data classes and forms call on strings, rows and
 * dates; dates in text are read day first and written as dd/MM/yy.
 */
using System;
using System.Data;
using System.Globalization;
using System.Text;

namespace VTLib
{
    /// <summary>
    /// Value helpers of the maker's library: conversions that never throw, and the string,
    /// row and date extensions that the forms call.
    /// </summary>
    public static class u
    {
        // Dates are read day first, as the portal and the forms write them.
        static readonly string[] dateFormats = { "dd/MM/yyyy", "dd/MM/yy", "dd-MM-yyyy" };

        public static DateTime toDate(object o)
        {
            if (o is DateTime) return (DateTime)o;
            // Only the exact formats are read: a DateTime passes straight through, but text in any
            // other order, or with a time, gives DateTime.MinValue.
            DateTime dt;
            if (DateTime.TryParseExact(toStr(o).Trim(), dateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                return dt;
            return DateTime.MinValue;
        }

        public static int toInt(object o)
        {
            // Read as a double and cut toward zero: "12.9" with or without quotes gives 12, "-3.7"
            // gives -3, and "1,200" gives 0 because thousand separators are refused.
            double d;
            if (double.TryParse(toStr(o).Trim().Trim('"'), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                return (int)d;
            return 0;
        }

        public static string toStr(object o)
        {
            return isNull(o) ? "" : o.ToString();
        }

        public static bool isNull(object o)
        {
            return o == null || o is DBNull;
        }

        public static string getGUID()
        {
            return Guid.NewGuid().ToString();
        }

        public static string ddDate(object o)
        {
            // Unreadable input gives MinValue, shown as 01/01/01.
            return toDate(o).ddDate();
        }

        public static string ddDate(this DateTime dt)
        {
            return dt.ToString("dd/MM/yy", CultureInfo.InvariantCulture);
        }

        public static string[] split(this string s, string separator)
        {
            // Empty entries are kept: "a,,b" split on "," gives three parts.
            return s.Split(new[] { separator }, StringSplitOptions.None);
        }

        public static bool contains(this string s, string value)
        {
            return s.Contains(value);
        }

        public static string StringValue(this DataRow rw, string column)
        {
            return toStr(rw[column]);
        }

        public static DateTime DateValue(this DataRow rw, string column)
        {
            return toDate(rw[column]);
        }

        public static double TotalMilliseconds(this DateTime dt)
        {
            // The Kind of dt is not looked at, so local and UTC values are both measured from the
            // 1970 start as they stand.
            return (dt - new DateTime(1970, 1, 1)).TotalMilliseconds;
        }
    }

    public class StringBuilderEx
    {
        StringBuilder sb;
        public StringBuilderEx() : this(0) { }
        public StringBuilderEx(int capacity)
        {
            sb = new StringBuilder(capacity);
        }
        public StringBuilderEx Apd(string s)
        {
            sb.Append(s);
            return this;
        }
        public string GetString()
        {
            return sb.ToString();
        }
    }
}
