/*
 * Pretty-prints JSON text by parsing it into a generic object and serializing it back with
 * four-space indentation.
 */
using System.IO;
using Newtonsoft.Json;

namespace ClientCoreEx.JsonFile
{
    public class JsonConvertEx
    {
        public static string Format(string jsonText)
        {
            JsonSerializer jsonSerializer = new JsonSerializer();
            TextReader textReader = new StringReader(jsonText);
            JsonTextReader jsonTextReader = new JsonTextReader(textReader);
            object textObject = jsonSerializer.Deserialize(jsonTextReader);
            // A null result, as from empty input or a literal null, returns the original text
            // untouched; malformed JSON throws from Deserialize instead.
            if (textObject != null)
            {
                StringWriter stringWriter = new StringWriter();
                JsonTextWriter jsonTextWriter = new JsonTextWriter(stringWriter)
                {
                    Formatting = Formatting.Indented,
                    Indentation = 4,
                    IndentChar = ' '
                };
                jsonSerializer.Serialize(jsonTextWriter, textObject);
                return stringWriter.ToString();
            }
            else { return jsonText; }
        }
    }
}
