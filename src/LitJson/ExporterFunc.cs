/*
 * Export callbacks in two forms: an internal form that takes object, and a public generic form
 * that takes the value as T.
 */
namespace LitJson
{
    internal delegate void ExporterFunc(object obj, JsonWriter writer);

    public delegate void ExporterFunc<T>(T obj, JsonWriter writer);
}
