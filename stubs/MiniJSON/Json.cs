// Stand-in for the MiniJSON library (MiniJSON.Json): its data model, parsed and written by System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSON
{
    public static class Json
    {
        /// <summary>
        /// Objects become Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;, integers long, other
        /// numbers double; true/false bool; null null. Text that is not valid JSON gives null.
        /// </summary>
        public static object Deserialize(string json)
        {
            if (json == null) return null;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(json))
                    return ToObject(doc.RootElement);
            }
            catch (JsonException) { return null; }
        }

        static object ToObject(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var dict = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject()) dict[p.Name] = ToObject(p.Value);
                    return dict;
                case JsonValueKind.Array:
                    var list = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray()) list.Add(ToObject(item));
                    return list;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                case JsonValueKind.Number:
                    string raw = e.GetRawText();
                    if (raw.IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && e.TryGetInt64(out long l)) return l;
                    return double.Parse(raw, NumberStyles.Float, CultureInfo.InvariantCulture);
                default: return null;
            }
        }

        /// <summary>
        /// Writes dictionaries (keys via ToString), lists and arrays, strings, bools, null, numbers
        /// (floats round-trip, invariant culture), enums as numbers, chars as strings, and anything
        /// else as the string of its ToString().
        /// </summary>
        public static string Serialize(object obj)
        {
            using (var stream = new MemoryStream())
            {
                var options = new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
                using (var writer = new Utf8JsonWriter(stream, options)) Write(writer, obj);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        static void Write(Utf8JsonWriter w, object value)
        {
            switch (value)
            {
                case null: w.WriteNullValue(); break;
                case string s: w.WriteStringValue(s); break;
                case bool b: w.WriteBooleanValue(b); break;
                case char c: w.WriteStringValue(c.ToString()); break;
                case IDictionary dict:
                    w.WriteStartObject();
                    foreach (DictionaryEntry entry in dict)
                    {
                        w.WritePropertyName(entry.Key.ToString());
                        Write(w, entry.Value);
                    }
                    w.WriteEndObject();
                    break;
                case IList list:
                    w.WriteStartArray();
                    foreach (object item in list) Write(w, item);
                    w.WriteEndArray();
                    break;
                case Enum en:
                    if (Convert.GetTypeCode(en) == TypeCode.UInt64) w.WriteNumberValue(Convert.ToUInt64(en));
                    else w.WriteNumberValue(Convert.ToInt64(en));
                    break;
                case float f: WriteReal(w, f, f.ToString("R", CultureInfo.InvariantCulture)); break;
                case double d: WriteReal(w, d, d.ToString("R", CultureInfo.InvariantCulture)); break;
                case decimal m: w.WriteNumberValue(m); break;
                case ulong ul: w.WriteNumberValue(ul); break;
                case sbyte or byte or short or ushort or int or uint or long:
                    w.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
                    break;
                default: w.WriteStringValue(value.ToString()); break;
            }
        }

        // NaN and infinities have no JSON form; they are written as null so the output stays valid JSON.
        static void WriteReal(Utf8JsonWriter w, double d, string text)
        {
            if (double.IsFinite(d)) w.WriteRawValue(text);
            else w.WriteNullValue();
        }
    }
}
