using System;
using System.IO;
using System.Linq;
using System.Reflection;
using G2Map;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace G2Map.Tests
{
    /// <summary>
    /// Writes a synthetic Crystal (English v1.0) image holding just what the loader reads: two
    /// banks of maps (0.0 with events of every kind), a tileset of two tiles, area names,
    /// creature names and a wild record for map 0.0.
    /// </summary>
    public static class TestImage
    {
        public const uint Attributes = 0x95000, Events = 0x95200, Blocks = 0x95100;
        public const uint WarpRecord = Events + 3, TriggerRecord = WarpRecord + 6, PersonRecord = TriggerRecord + 8 + 7;
        public const uint WildRecord = 0x2A5E9;

        /// <summary>
        /// The tests' files and settings, removed when the tests end.
        /// </summary>
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "g2map-tests-" + Guid.NewGuid().ToString("N"));

        static TestImage()
        {
            Directory.CreateDirectory(Folder);
            AppDomain.CurrentDomain.DomainUnload += (s, e) => Directory.Delete(Folder, true);
            // Configuration keeps its file under the user's configuration folder: here, the tests' own.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Folder);
            Program.Localize = new Localizer(LocalizationFile);
        }

        public static string LocalizationFile
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "XML", "Localization.xml"); }
        }

        public static void Setup()
        {
            Configuration.Culture = "en-US";
            Configuration.LastROM = string.Empty;
        }

        static ushort Pointer(uint offset)
        {
            return (ushort)(0x4000 | (offset & 0x3FFF));
        }

        static void Put(byte[] data, uint offset, params int[] values)
        {
            for (int i = 0; i < values.Length; i++)
                data[offset + i] = (byte)values[i];
        }

        static void Put16(byte[] data, uint offset, ushort value)
        {
            Put(data, offset, value & 0xFF, value >> 8);
        }

        static void PutText(byte[] data, uint offset, string text)
        {
            foreach (char c in text)
                data[offset++] = (byte)(c == ' ' ? 0x7F : 0x80 + c - 'A');
            data[offset] = 0x50;
        }

        public static void FixChecksum(byte[] data)
        {
            int sum = 0;
            for (int i = 0x134; i <= 0x14C; i++)
                sum = sum - data[i] - 1;
            data[0x14D] = (byte)sum;
        }

        /// <summary>
        /// A map header and its attributes: tileset 0, the attributes at attributes, the events
        /// in bank 0x25.
        /// </summary>
        static void PutMap(byte[] data, uint header, uint attributes, int location, int width, int height, uint blocks, uint events)
        {
            Put(data, header, 0x25, 0, 1);
            Put16(data, header + 3, Pointer(attributes));
            Put(data, header + 5, location, 0, 0, 0);
            Put(data, attributes, 0, height, width, 0x25);
            Put16(data, attributes + 4, Pointer(blocks));
            Put(data, attributes + 6, 0x25);
            Put16(data, attributes + 9, Pointer(events));
        }

        public static byte[] Build()
        {
            var data = new byte[0x200000];
            Put(data, 0x08, 0xC3, 0x63, 0x2D);
            Put(data, 0x40, 0xC3, 0x83, 0x02);
            Put(data, 0x148, 0x06);
            Put(data, 0x14A, 0x01);
            FixChecksum(data);

            // Tileset 0: tiles in bank 0x30, blocks and collision in 0x31, palette map in 19.
            Put(data, 0x4D596, 0x30, 0x00, 0x40, 0x31, 0x00, 0x40, 0x31, 0x00, 0x50, 0x00, 0x40, 0, 0, 0x00, 0x40);
            Put(data, 0x4D596 + 15 + 11, 1);
            // Tile 0 all shade 1, tile 1 all shade 2.
            Put(data, 0xC0000, 0x4F, 0xFF, 0x00, 0x4F, 0x00, 0xFF, 0xFF);
            // Block 0 of tile 0, block 1 of tile 1.
            for (int i = 0; i < 16; i++)
                data[0xC4000 + 16 + i] = 1;
            // Tile 0 palette 2, tile 1 palette 3.
            Put(data, 0x4C000, 0x32);
            // Day (set 1): palette 2 colour 1 red, palette 3 colour 2 green.
            Put16(data, 0xB319 + 64 + 2 * 4 * 2 + 2, 0x001F);
            Put16(data, 0xB319 + 64 + 3 * 4 * 2 + 4, 0x03E0);

            // Area names: the table's entry i stands 4 * (i - 1) bytes from its offset.
            string[] areas = { "NEW BARK TOWN", "ROUTE", "" };
            for (int i = 0; i < areas.Length; i++)
            {
                uint name = (uint)(0x1CB000 + i * 16);
                Put16(data, (uint)(0x1CA8C9 + (i - 1) * 4), Pointer(name));
                PutText(data, name, areas[i]);
            }

            // Creature names, 10 bytes each.
            PutText(data, 0x53384, "CHIKORITA");
            PutText(data, 0x53384 + 10, "BAYLEEF");

            // Two banks: 0 with maps 0.0 and 0.1, 1 with map 1.0, then no more valid headers.
            Put16(data, 0x94000, Pointer(0x94004));
            Put16(data, 0x94002, Pointer(0x94004 + 18));
            for (uint i = 0x94004 + 27; i < 0x94100; i++)
                data[i] = 0xFF;
            PutMap(data, 0x94004, Attributes, 1, 2, 2, Blocks, Events);
            PutMap(data, 0x94004 + 9, Attributes + 12, 0, 1, 1, Blocks + 4, Events + 0x40);
            PutMap(data, 0x94004 + 18, Attributes + 24, 1, 3, 2, Blocks, Events + 0x40);
            // Map 0.0: blocks 0 1 / 1 0; map 0.1: block 200, past the tileset's 128 blocks.
            Put(data, Blocks, 0, 1, 1, 0, 200);
            // Events: filler, one warp, one trigger, one sign, one person.
            Put(data, WarpRecord - 1, 1, 1, 2, 1, 1, 2);
            Put(data, TriggerRecord - 1, 1, 0, 3, 1, 0, 0x21, 0x43, 0, 0);
            Put(data, TriggerRecord + 8, 1, 4, 4, 0, 0, 0);
            Put(data, PersonRecord - 1, 1, 5, 2 + 4, 3 + 4, 0, 0, 0, 0, 0, 0, 0x67, 0x45, 0xFF, 0xFF);

            // Wild encounters of map 0.0 (stored plus one): rates, then 21 (level, species) pairs.
            Put(data, WildRecord, 1, 1, 10, 20, 30);
            for (uint i = 0; i < 21; i++)
                Put(data, WildRecord + 5 + i * 2, 3, 1 + (int)(i % 2));
            return data;
        }

        public static string Write(byte[] data = null)
        {
            string path = Path.Combine(Folder, Guid.NewGuid().ToString("N") + ".gbc");
            File.WriteAllBytes(path, data ?? Build());
            return path;
        }
    }
}
