/*
 * Conversion helpers for form and database values. The string checks trim the text and try to
 * parse it in the current culture, and each is paired with a Parse version that throws on bad
 * input. The object helpers turn null or DBNull into a fixed default before calling Convert.
 */
using System;
using System.Web;

namespace MethodExtensions
{
    public static class StringMethods
    {
        public static bool IsInteger(this string s)
        {
            int i;
            // Null gives false, and " 42 " is trimmed to "42" and passes.
            return s != null && int.TryParse(s.Trim(), out i);
        }

        public static int ToInt32(this string s)
        {
            // Trims and then parses, so callers check IsInteger first, and a null string throws on
            // Trim.
            return int.Parse(s.Trim());
        }

        public static bool IsDate(this string s)
        {
            DateTime d;
            return s != null && DateTime.TryParse(s.Trim(), out d);
        }

        public static DateTime ToDateTime(this string s)
        {
            return DateTime.Parse(s.Trim());
        }

        public static string HtmlEncode(this string s)
        {
            return HttpUtility.HtmlEncode(s);
        }
    }

    public static class ObjectMethods
    {
        public static bool NullToTrueValue(this object o)
        {
            if (o == null || o == DBNull.Value)
                return true;
            // Any non-null value goes to Convert.ToBoolean, so "True" or 1 gives true and "yes"
            // throws a FormatException.
            return Convert.ToBoolean(o);
        }

        public static bool NullToFalseValue(this object o)
        {
            if (o == null || o == DBNull.Value)
                return false;
            return Convert.ToBoolean(o);
        }

        public static string NullToEmptyString(this object o)
        {
            if (o == null || o == DBNull.Value)
                return string.Empty;
            return o.ToString();
        }

        public static int NullToZero(object o)
        {
            if (o == null || o == DBNull.Value)
                return 0;
            return Convert.ToInt32(o);
        }
    }
}
