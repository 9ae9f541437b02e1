/*
 * Formats month, day and year as "Mar 9, 7" for months 1 to 12 and as "yr/mon/day" otherwise,
 * reusing one static StringBuilder that is cleared on every call.
 */
using System;
using System.Text;

namespace norrora
{
    class ManDate
    {
        private static StringBuilder _sb = new StringBuilder();
        /// <summary>
        /// Index 0 is a blank placeholder, so a month number indexes the table directly.
        /// </summary>
        static String[] kMonths = { "   ", "Jan", "Feb", "Mar", "Apr", "May", "June", "July", "Aug", "Sept", "Oct", "Nov", "Dec" };

        public static string DateToString(int mon, int day, int yr)
        {
            _sb.Clear();
            if ((mon > 12) || (mon < 1))
            {
                _sb.AppendFormat("{0}/{1}/{2}", yr, mon, day);
            }
            else
            {
                _sb.AppendFormat("{0} {1}, {2}", kMonths[mon], day, yr);
            }
            return _sb.ToString();
        }
    }
}
