/*
 * Defines TransString, a format string with optional parameters that is translated per language on
 * demand, and its attached Json.NET converter, which writes the translated text. Translation looks
 * the format up through ITranslator.Translator.Loc and translates any nested TransString
 * parameters with the same language. It then fills the parameters in with string.Format.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Utilities;

namespace GameProtocol.Protocol
{
    [JsonConverter(typeof (TransStringJsonSerializer))]
    public sealed class TransString : MessageParameter
    {
        /// <summary>
        /// Both fields are readonly, so a TransString cannot change after construction; Parameters
        /// is null when only a format is given.
        /// </summary>
        public readonly string Format;
        public readonly object[] Parameters;

        public TransString() : this(string.Empty)
        {
        }

        public TransString(string format)
        {
            Format = format;
            Parameters = null;
        }

        public TransString(string format, params object[] parameters)
        {
            Format = format;
            Parameters = parameters;
        }

        public string Translate(string langue)
        {
            if (string.IsNullOrEmpty(Format))
            {
                return string.Empty;
            }
            // An empty language skips both lookup and formatting and returns the raw Format, even
            // when Parameters are present.
            if (string.IsNullOrEmpty(langue))
            {
                return Format;
            }
            var res = ITranslator.Translator.Loc(Format, langue);
            // Falls back to Format when the lookup yields null or empty.
            res = string.IsNullOrEmpty(res) ? Format : res;
            if (Parameters == null || Parameters.Length == 0)
            {
                return res;
            }
            var paramater = new object[Parameters.Length];
            for (var i = 0; i < paramater.Length; i++)
            {
                if (Parameters[i] is TransString)
                {
                    paramater[i] = ((TransString) Parameters[i]).Translate(langue);
                }
                else
                {
                    paramater[i] = Parameters[i];
                }
            }
            // A mismatch such as "{1}" with one parameter throws FormatException; the stack trace
            // is logged and the translated but unformatted text is returned.
            try
            {
                return string.Format(res, paramater);
            }
            catch (Exception e)
            {
                LogMng.Log("a", e.StackTrace);
                return res;
            }
        }

        public static implicit operator TransString(string format)
        {
            return new TransString(format);
        }

        /// <summary>
        /// Translates with the Language field inherited from MessageParameter, which is "vn" unless
        /// changed.
        /// </summary>
        public static implicit operator string(TransString trans)
        {
            return trans.Translate(trans.Language);
        }
    }

    internal class TransStringJsonSerializer : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var transString = (TransString) value;
            // The language is whatever string the caller put in the serializer's
            // StreamingContext.Context. A null context gives a null language, so the untranslated
            // format is written.
            var lan = (string) serializer.Context.Context;


            serializer.Serialize(writer, transString.Translate(lan));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
            JsonSerializer serializer)
        {
            throw new Exception("not use Serialize for TransString");
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType.IsSubclassOf(typeof (TransString));
        }
    }
}
