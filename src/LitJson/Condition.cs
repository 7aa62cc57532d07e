/*
 * Five internal LitJson states numbered 0 to 4. InArray is the zero default.
 */
namespace LitJson
{
    internal enum Condition
    {
        InArray = 0,
        InObject = 1,
        NotAProperty = 2,
        Property = 3,
        Value = 4
    }
}
