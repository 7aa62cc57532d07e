using epic.common;

namespace Utilites
{
    /// <summary>
    /// Money texts without the currency unit: absolute = every digit with '.' between thousands
    /// ("1.250.000"), relatively = short form ("1.25M", "500K").
    /// </summary>
    public static class MoneyHelper
    {
        public static string FormatNumberAbsolute(long money)
        {
            return money.formatNumber();
        }

        public static string FormatAbsoluteWithoutUnit(long money)
        {
            return money.formatNumber();
        }

        public static string FormatRelativelyWithoutUnit(long money)
        {
            return money.abbreviateNumber(2);
        }
    }
}
