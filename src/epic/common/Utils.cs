using System;
using System.Collections;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace epic.common
{
    /// <summary>
    /// Number, text and time helpers. Money is written with '.' between thousands
    /// ("1.234.567"); StringToLong / StringToInt read such text back.
    /// </summary>
    public static class Utils
    {
        public static string formatNumber(this long number)
        {
            string digits = Math.Abs((decimal)number).ToString(CultureInfo.InvariantCulture);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < digits.Length; i++)
            {
                if (i > 0 && (digits.Length - i) % 3 == 0)
                    sb.Append('.');
                sb.Append(digits[i]);
            }
            return number < 0 ? "-" + sb : sb.ToString();
        }

        /// <summary>
        /// Rounded to a whole number first.
        /// </summary>
        public static string formatNumber(this double number)
        {
            return formatNumber((long)Math.Round(number));
        }

        /// <summary>
        /// Short form with K / M / B and at most the given decimals ("1.5K", "12M"); below 1000 the
        /// plain number.
        /// </summary>
        public static string abbreviateNumber(this long number, int decimals = 1)
        {
            string[] units = { "", "K", "M", "B", "T" };
            decimal value = Math.Abs((decimal)number);
            int unit = 0;
            while (value >= 1000 && unit < units.Length - 1)
            {
                value /= 1000;
                unit++;
            }
            value = Math.Round(value, Math.Max(0, decimals), MidpointRounding.AwayFromZero);
            if (value >= 1000 && unit > 0 && unit < units.Length - 1)
            {
                value /= 1000;
                unit++;
            }
            string text = value.ToString("0." + new string('#', Math.Max(0, decimals)), CultureInfo.InvariantCulture);
            return (number < 0 ? "-" : "") + text + units[unit];
        }

        /// <summary>
        /// Keeps the digits (and a leading minus); anything that is not a number gives 0.
        /// </summary>
        public static long StringToLong(this string s)
        {
            if (string.IsNullOrEmpty(s))
                return 0;
            StringBuilder sb = new StringBuilder();
            string trimmed = s.Trim();
            if (trimmed.StartsWith("-"))
                sb.Append('-');
            foreach (char c in trimmed)
            {
                if (c >= '0' && c <= '9')
                    sb.Append(c);
            }
            long value;
            return long.TryParse(sb.ToString(), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        public static int StringToInt(this string s)
        {
            long value = StringToLong(s);
            return value > int.MaxValue || value < int.MinValue ? 0 : (int)value;
        }

        /// <summary>
        /// Cuts a longer text to maxLength characters followed by "..".
        /// </summary>
        public static string StringMaxLength(this string s, int maxLength)
        {
            if (s == null || s.Length <= maxLength)
                return s;
            return s.Substring(0, maxLength) + "..";
        }

        /// <summary>
        /// "mm:ss", or "hh:mm:ss" from one hour on; negative counts as 0.
        /// </summary>
        public static string GetFormattedTime(long seconds)
        {
            if (seconds < 0)
                seconds = 0;
            long h = seconds / 3600, m = seconds / 60 % 60, sec = seconds % 60;
            return h > 0 ? string.Format("{0:00}:{1:00}:{2:00}", h, m, sec) : string.Format("{0:00}:{1:00}", m, sec);
        }

        /// <summary>
        /// Seconds as a two-digit count ("05"); from a minute on as "m:ss".
        /// </summary>
        public static string SecondsTimeFormatted(long seconds)
        {
            if (seconds < 0)
                seconds = 0;
            return seconds < 60 ? seconds.ToString("00") : string.Format("{0}:{1:00}", seconds / 60, seconds % 60);
        }

        /// <summary>
        /// Runs action after the given seconds of game time, as a coroutine of owner (so it is
        /// dropped if owner is destroyed or deactivated first).
        /// </summary>
        public static void delayTime(MonoBehaviour owner, float seconds, Action action)
        {
            owner.StartCoroutine(DelayTime(seconds, action));
        }

        private static IEnumerator DelayTime(float seconds, Action action)
        {
            yield return new WaitForSeconds(seconds);
            if (action != null)
                action();
        }
    }
}
