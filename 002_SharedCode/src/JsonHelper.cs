/*
 * Serializes and deserializes JSON with one shared option set: indented output, enums written and
 * read as names, and null properties left out when writing. Loading and saving go through
 * whole-file reads and writes.
 */
using System.IO;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SharedCode
{
    public static class JsonHelper
    {
        public static readonly JsonSerializerOptions DefaultJsonSerializerOptions = new JsonSerializerOptions
        {
            WriteIndented = true,
            Converters = { new JsonStringEnumConverter() },
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
        };

        public static void CreateJsonFile(string filePath, object data, Encoding encoding = null)
        {
            string jsonData = JsonSerializer.Serialize(data, DefaultJsonSerializerOptions);

            if (encoding != null)
            {
                File.WriteAllText(filePath, jsonData, encoding);
            }
            else
            {
                // Without an encoding, File.WriteAllText writes UTF-8 without a byte order mark.
                File.WriteAllText(filePath, jsonData);
            }
        }

        public static T LoadJsonFile<T>(string filePath)
        {
            var fileContent = File.ReadAllText(filePath);
            return LoadJson<T>(fileContent);
        }

        public static T LoadJson<T>(string json)
        {
            // Malformed JSON throws JsonException. Property names are matched case-sensitively,
            // since the options keep that default.
            return JsonSerializer.Deserialize<T>(json, DefaultJsonSerializerOptions);
        }
    }
}
