/*
 * Four date-time modes numbered 0 to 3. Local is the default.
 */
namespace Newtonsoft.Json.Converters
{
    public enum JsonDateTimeSerializationMode
    {
        Local,
        Utc,
        Unspecified,
        RoundtripKind
    }
}
