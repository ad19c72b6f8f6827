/*
 * Tests CSVParser, which turns text into a map from each header to its column of values, and
 * JsonHelper, which writes and reads objects as JSON files. File inputs go through a
 * TempDirectory, and Lines converts "\n" to the platform newline before parsing.
 */
using System;
using System.IO;
using Xunit;

namespace Tests.SharedCode
{
    // Imported inside the namespace so the library's types win over the game's global types of
    // the same name (BuildHelper, SystemArguments).
    using global::SharedCode;

    public class CsvAndJsonTests
    {
        // Test input uses the platform's newline.
        private static string Lines(string text)
        {
            return text.Replace("\n", Environment.NewLine);
        }

        [Fact]
        public void ParseFromFile_MapsEachHeaderToItsColumnValues()
        {
            using var temp = new TempDirectory();
            // The blank line is skipped, because the name column holds only "game" and "tool". The
            // "tool" row has a single field.
            string path = temp.WriteFile("builds.csv", Lines("name,platform\ngame,Win64\n\ntool\n"));

            var columns = CSVParser.ParseFromFile(path, ",");

            Assert.Equal(new[] { "name", "platform" }, columns.Keys);
            Assert.Equal(new[] { "game", "tool" }, columns["name"]);
            // A row shorter than the header leaves null in the missing column.
            Assert.Equal(new[] { "Win64", null }, columns["platform"]);
            // A missing file gives null. No separator is passed here, so the default separator is
            // used.
            Assert.Null(CSVParser.ParseFromFile(temp.Combine("missing.csv")));
        }

        /// <summary>
        /// Two cases: empty text, and a data row with three fields under a two-field header. Both
        /// give null.
        /// </summary>
        [Theory]
        [InlineData("")]
        [InlineData("a;b\n1;2;3")]
        public void Parse_EmptyOrMalformedInput_ReturnsNull(string content)
        {
            Assert.Null(CSVParser.Parse(Lines(content)));
        }

        [Fact]
        public void Parse_SplitsOnAnyLineEnding()
        {
            // There is no separator argument, yet the ';' split works, so ';' is Parse's default.
            // The mixed "\r\n" and "\n" endings and the trailing "\r\n" still give exactly two
            // rows.
            var columns = CSVParser.Parse("name;platform\r\ngame;Win64\ntool;Linux\r\n");

            Assert.Equal(new[] { "name", "platform" }, columns.Keys);
            Assert.Equal(new[] { "Win64", "Linux" }, columns["platform"]);
        }

        private class JsonSample
        {
            public string Name { get; set; }
            public string Comment { get; set; }
            public BuildConfiguration Configuration { get; set; }
        }

        [Fact]
        public void JsonHelper_WritesEnumsByNameWithoutNulls_AndReadsThemBack()
        {
            using var temp = new TempDirectory();
            string path = temp.Combine("sample.json");

            // Comment is left null so that its absence from the JSON shows null properties are
            // omitted. Shipping should be written as the string "Shipping".
            JsonHelper.CreateJsonFile(path, new JsonSample { Name = "game", Configuration = BuildConfiguration.Shipping });
            string json = File.ReadAllText(path);
            var loaded = JsonHelper.LoadJsonFile<JsonSample>(path);

            Assert.Contains("\"Shipping\"", json);
            Assert.DoesNotContain(nameof(JsonSample.Comment), json);
            Assert.Equal("game", loaded.Name);
            Assert.Equal(BuildConfiguration.Shipping, loaded.Configuration);
        }
    }
}
