// Stand-in for ToolsFun.StrFun: atoi reads the integer that a text begins with, 0 when none.
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace ToolsFun
{
    public static class StrFun
    {
        public static int atoi(string pValue)
        {
            Match lo_Match = Regex.Match(pValue ?? string.Empty, @"^\s*[+-]?\d+");
            return lo_Match.Success ? int.Parse(lo_Match.Value, NumberStyles.AllowLeadingWhite | NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture) : 0;
        }

        public static int atoi(object pValue)
        {
            return atoi(Convert.ToString(pValue, CultureInfo.InvariantCulture));
        }
    }
}
