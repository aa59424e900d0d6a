/*
 * Formats gold, prices and quest counts for the UI with thousands separators: 1234567 gives
 * "1,234,567" whatever the device's culture.
 */
using System.Globalization;

public static class Currency
{
    public static string currency(long n)
    {
        return n.ToString("N0", CultureInfo.InvariantCulture);
    }
}
