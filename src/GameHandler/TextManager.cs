using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace G2Map.GameHandler
{
    /// <summary>
    /// The games' character tables, read from an XML file: a Run gives its characters to
    /// consecutive codes from Start on, a Char one text to one Code, and Base takes over another
    /// table's codes first.
    /// </summary>
    public class TextManager
    {
        const byte Terminator = 0x50;

        Dictionary<string, Dictionary<byte, string>> tables = new Dictionary<string, Dictionary<byte, string>>();

        public TextManager(string filename)
        {
            var elements = XDocument.Load(filename, LoadOptions.PreserveWhitespace).Root.Elements("Table").ToList();
            // Tables are read in file order, so a Base must stand above the tables built on it.
            foreach (var tableElement in elements)
            {
                var table = new Dictionary<byte, string>();
                var baseName = (string)tableElement.Attribute("Base");
                if (baseName != null)
                    table = new Dictionary<byte, string>(tables[baseName]);

                foreach (var run in tableElement.Elements("Run"))
                {
                    byte code = ParseCode(run, "Start");
                    foreach (char c in run.Value)
                        table[code++] = c.ToString();
                }
                foreach (var single in tableElement.Elements("Char"))
                    table[ParseCode(single, "Code")] = single.Value;

                tables.Add((string)tableElement.Attribute("Name"), table);
            }
        }

        static byte ParseCode(XElement element, string attribute)
        {
            return byte.Parse((string)element.Attribute(attribute), NumberStyles.HexNumber);
        }

        /// <summary>
        /// Decodes by the named table: length -1 reads up to the terminator 0x50, else at most
        /// length bytes, ending at the terminator when stopAtTerminator. An unknown code gives '?'.
        /// </summary>
        public string ReadString(string table, byte[] data, uint offset, bool stopAtTerminator, int length)
        {
            var codes = tables[table];
            var result = new StringBuilder();
            for (uint i = offset; (length == -1 || i < offset + length) && i < data.Length; i++)
            {
                if (data[i] == Terminator && (stopAtTerminator || length == -1))
                    break;
                string text;
                result.Append(codes.TryGetValue(data[i], out text) ? text : "?");
            }
            return result.ToString();
        }
    }
}
