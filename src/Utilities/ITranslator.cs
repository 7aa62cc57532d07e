namespace Utilities
{
    /// <summary>
    /// Translation service used by TransString. Translator is set by the app; Loc returns null or
    /// empty when it has no translation, and the caller then keeps the format text.
    /// </summary>
    public interface ITranslator
    {
        static ITranslator Translator
        {
            get; set;
        }

        string Loc(string format, string language);
    }
}
