/*
 * Tests the lower-level helpers: GSC decompression in GameBoy.TileCollection, ROM identity
 * matching, text-table decoding and the localizer's culture fallback. Decompressed bytes are read
 * from the collection's private raw field by reflection. ROM tests write a patched image through
 * TestImage and open it as a GameBoy.ROM. The localizer test saves a copy of the localization XML,
 * with an added de-DE language, under a new file name.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using G2Map.GameHandler;
using RHHelpers.Machine;
using Xunit;

namespace G2Map.Tests
{
    public class HelperTests
    {
        public HelperTests()
        {
            TestImage.Setup();
        }

        /// <summary>
        /// The raw bytes DecompressGSC leaves in the collection, cut at 64.
        /// </summary>
        static byte[] Unpack(params byte[] packed)
        {
            var tiles = new GameBoy.TileCollection(null);
            // Output stops at 64 bytes, as the long-form case below shows.
            tiles.DecompressGSC(packed, 0, 64);
            return (byte[])typeof(GameBoy.TileCollection).GetField("raw", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tiles);
        }

        [Fact]
        public void DecompressGSCRunsEachCommand()
        {
            // The top three bits of a command byte pick the command and the low five give the
            // length minus one: 0x22 is command 1 with length 3, so 7 repeats three times; 0x42
            // alternates two bytes and 0x61 writes two zeros. 0xFF ends the stream.
            Assert.Equal(new byte[] { 1, 2, 3 }, Unpack(0x02, 1, 2, 3, 0xFF));
            Assert.Equal(new byte[] { 7, 7, 7 }, Unpack(0x22, 7, 0xFF));
            Assert.Equal(new byte[] { 1, 2, 1 }, Unpack(0x42, 1, 2, 0xFF));
            Assert.Equal(new byte[] { 0, 0 }, Unpack(0x61, 0xFF));
            // Copies: from a distance back, from a position, bit-reversed, backwards.
            Assert.Equal(new byte[] { 1, 2, 1, 2 }, Unpack(0x01, 1, 2, 0x81, 0x81, 0xFF));
            // An offset byte with its high bit set counts back from the end of the output, as with
            // 0x81 above; with the high bit clear, two bytes give an absolute position, here
            // 0x0001, so the byte 2 is copied.
            Assert.Equal(new byte[] { 1, 2, 2 }, Unpack(0x01, 1, 2, 0x80, 0x00, 0x01, 0xFF));
            // Command 5 copies the byte at position 0, 0x01, with its bits reversed, giving 0x80.
            Assert.Equal(new byte[] { 0x01, 0x80 }, Unpack(0x00, 0x01, 0xA0, 0x80, 0xFF));
            // Command 6 reads backwards from position 1, giving 2 then 1. For 0xE5 0x01, (0xE5 >>
            // 2) & 7 = 1 picks the command, and ((0xE5 & 3) << 8 | 0x01) + 1 = 0x102 gives the
            // length.
            Assert.Equal(new byte[] { 1, 2, 2, 1 }, Unpack(0x01, 1, 2, 0xC1, 0x00, 0x01, 0xFF));
            // The long form: command 1, length 0x102, cut at 64.
            Assert.Equal(Enumerable.Repeat((byte)9, 64), Unpack(0xE5, 0x01, 9, 0xFF));
        }

        static GameBoy.ROM Image(byte[] data)
        {
            string path = TestImage.Write(data);
            return new GameBoy.ROM(path);
        }

        /// <summary>
        /// Only the version changes between calls; per the test below, identity fields above 0xFF
        /// are not compared with the image.
        /// </summary>
        static GameBoy.ROM.Identity Crystal(ushort version)
        {
            return new GameBoy.ROM.Identity("test", new GameBoy.ROM.Identity.Vectors(
                0xAAAAAAAAAAAAAAAAul, 0xC3632D0000000000ul, 0xAAAAAAAAAAAAAAAAul), null, 0xdead, 0xbeef, 0xdeaf, 0x0001, 0xf00d, version);
        }

        [Fact]
        public void IdentityRules()
        {
            var data = TestImage.Build();
            // Wildcard bytes and the fields above 0xFF ignore what the image holds.
            data[0x00] = 0x12;
            data[0x147] = 0x99;
            // The header checksum covers 0x134 to 0x14C, so changing 0x147 without fixing it would
            // make the image invalid; 0x00 lies outside that range.
            TestImage.FixChecksum(data);
            var rom = Image(data);
            var identity = Crystal(0);
            Assert.Equal(GameBoy.ROM.Identity.IdentityResult.Success, rom.Identify(ref identity));
            // A successful Identify keeps the very instance passed in as ActiveIdentity.
            Assert.Same(identity, rom.ActiveIdentity);
            Assert.Equal(GameBoy.ROM.Identity.Regions.International, identity.Region);

            var other = Crystal(1);
            Assert.Equal(GameBoy.ROM.Identity.IdentityResult.UnknownGame, rom.Identify(ref other));

            // An image shorter than its ROM-size byte gives is invalid.
            Array.Resize(ref data, 0x100000);
            // The identity that matched above is reused, so only the shorter length (0x100000
            // bytes) causes the failure.
            Assert.Equal(GameBoy.ROM.Identity.IdentityResult.ROMInvalid, Image(data).Identify(ref identity));
        }

        [Fact]
        public void TextDecoding()
        {
            string dir = Path.GetDirectoryName(typeof(Program).Assembly.Location);
            var text = new TextManager(Path.Combine(dir, "XML", "TextTables.xml"));
            byte[] data = { 0x80, 0xA1, 0xE1, 0xF7, 0x01, 0x50, 0x80 };

            // With the flag set and length -1, reading stops at 0x50; 0xE1 decodes to two
            // characters and the unmapped 0x01 becomes "?".
            Assert.Equal("AbPK1?", text.ReadString("English", data, 0, true, -1));
            Assert.Equal("Ab", text.ReadString("English", data, 0, true, 2));
            // With the flag clear, 0x50 does not stop reading and is decoded as "?".
            Assert.Equal("?A", text.ReadString("English", data, 5, false, 2));
            Assert.Equal("Aàé", text.ReadString("European1", new byte[] { 0x80, 0xBA, 0xEA }, 0, true, -1));
            // The table name picks the mapping, so 0x80 decodes differently in the Japanese table.
            Assert.Equal("アあ", text.ReadString("Japanese", new byte[] { 0x80, 0xB1 }, 0, true, -1));
        }

        [Fact]
        public void LocalizerFallsBackAndRejectsMissingKeys()
        {
            var doc = XDocument.Load(TestImage.LocalizationFile);
            doc.Root.Add(new XElement("Language", new XAttribute("Culture", "de-DE"),
                new XElement("Strings", new XElement("String", new XAttribute("Name", "MapSingular"), "Karte"))));
            // A GUID file name keeps each run from overwriting another run's copy.
            string path = Path.Combine(TestImage.Folder, Guid.NewGuid() + ".xml");
            doc.Save(path);
            var localizer = new Localizer(path);

            Assert.Equal("Karte", localizer.GetString("de-DE", "MapSingular"));
            // A related culture finds the language; a key it lacks comes from en-US.
            Assert.Equal("Karte", localizer.GetString("de-AT", "MapSingular"));
            // de-DE has no MapPlural, so the en-US text is returned; fr-FR has no language at all
            // and also gets en-US.
            Assert.Equal("maps", localizer.GetString("de-DE", "MapPlural"));
            Assert.Equal("map", localizer.GetString("fr-FR", "MapSingular"));
            // A key that en-US lacks as well throws rather than returning a value.
            Assert.Throws<ArgumentException>(() => localizer.GetString("de-DE", "NoSuchKey"));
        }
    }
}
