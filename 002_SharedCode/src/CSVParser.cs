/*
 * Turns separator-delimited text into a column map: the first non-empty line supplies the keys,
 * and every later line fills one slot in each key's array. ParseFromFile only checks that the file
 * exists and is not empty before handing its text to Parse. Both methods return null instead of
 * throwing when there is nothing to parse or parsing fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SharedCode
{
    public static class CSVParser
    {
        public static Dictionary<string, string[]> ParseFromFile(string filePath, string separator = ";")
        {
            if (!File.Exists(filePath))
            {
                return null;
            }
            
            var content = File.ReadAllText(filePath);

            if (content.IsNullOrEmtpy())
            {
                return null;
            }
            
            return Parse(content, separator);
        }
        
        public static Dictionary<string, string[]> Parse(string content, string separator = ";")
        {
            if (content.IsNullOrEmtpy())
            {
                return null;
            }
            
            try
            {
                // Lines split on "\r\n", "\n" or "\r". Quoted separators are not handled.
                var lines = content.Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries);
                // Each column array gets one slot per data row, with blank lines already removed.
                // For "a;b\n1;2\n3;4" the arrays have length 2 and end as a=[1,3], b=[2,4]. A
                // duplicate header makes Add throw, so the whole parse returns null.
                var columns = new Dictionary<string, string[]>();

                for (var i = 0; i < lines.Length; i++)
                {
                    var lineElements = lines[i].Split(separator);

                    if (i == 0)
                    {
                        // add columns with header names
                        for (var j = 0; j < lineElements.Length; j++)
                        {
                            columns.Add(lineElements[j], new string[lines.Length - 1]);
                        }
                    }
                    else
                    {
                        // add line content to correct columns
                        for (var j = 0; j < lineElements.Length; j++)
                        {
                            // Fields are placed by position. A row with fewer fields leaves the
                            // remaining column slots null, while a row with more fields than
                            // headers throws, so the whole result becomes null.
                            columns.ElementAt(j).Value[i - 1] = lineElements[j];
                        }
                    }
                }

                return columns;
            }
            catch (Exception exception)
            {
                Log.Error("Error parsing CSV: " + exception.Message);
                return null;
            }
        }
    }
}
