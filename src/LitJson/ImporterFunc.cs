/*
 * Import converters in two forms: an internal object-to-object form, and a public typed form from
 * TJson to TValue.
 */
namespace LitJson
{
    internal delegate object ImporterFunc(object input);

    public delegate TValue ImporterFunc<TJson, TValue>(TJson input);
}
