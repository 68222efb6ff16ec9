/*
 * Runs Game.Load and Game.Save against the small image TestImage builds and writes to disk. Each
 * test loads into a fresh Game, so tests share only what TestImage.Setup prepares. The checks
 * cover what a load reads, how one altered byte makes Load throw a localized error and leave ROM
 * null, that edited event fields come back after Save, that a bank ends at a map pointing past the
 * image, and the colour a tileset gives a pixel.
 */
using System.IO;
using System.Linq;
using G2Map.GameHandler;
using Xunit;

namespace G2Map.Tests
{
    public class GameTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so Setup runs before each one.
        /// </summary>
        public GameTests()
        {
            TestImage.Setup();
        }

        static Game Load(string path)
        {
            var game = new Game();
            game.Load(path);
            return game;
        }

        [Fact]
        public void LoadReadsEditionMapsEventsAndNames()
        {
            var game = Load(TestImage.Write());

            Assert.Equal("Pokémon Crystal (English v1.0)", game.Title);
            // MapBanks can hold null entries, so only present banks are counted; the counts 2 and
            // 1 add up to the TotalMapCount of 3.
            Assert.Equal(new[] { 2, 1 }, game.MapBanks.Where((x) => x != null).Select((x) => x.Maps.Count));
            Assert.Equal(3, game.TotalMapCount);
            Assert.Equal(new[] { "NEW BARK TOWN", "ROUTE", null }, game.AreaNames.Take(3));
            Assert.Equal("CHIKORITA", game.PokemonNames[0]);

            Map map = game.MapBanks[0].Maps[0];
            Assert.Equal(new byte[] { 0, 1, 1, 0 }, map.Blocks);
            Assert.Equal(2, map.Warps[0].X);
            Assert.Equal(2, map.Warps[0].TargetMap);
            Assert.Equal(0x4321, map.Triggers[0].ScriptPointer);
            Assert.Equal(3, map.People[0].X);
            Assert.Equal(2, map.People[0].Y);
            Assert.Equal(0x4567, map.People[0].ScriptPointer);
            Assert.Equal(1, game.MapBanks[1].Maps[0].Location);
        }

        /// <summary>
        /// Each case adds one to a single byte; 0x14D is the Game Boy header checksum byte, so that
        /// change fails validation rather than identification.
        /// </summary>
        [Theory]
        [InlineData(0x09, "ROMNotIdentified")]
        [InlineData(0x14D, "ROMInvalid")]
        public void UnknownOrInvalidImageThrows(int offset, string message)
        {
            var data = TestImage.Build();
            data[offset]++;
            var game = new Game();

            var error = Assert.Throws<ROMLoaderException>(() => game.Load(TestImage.Write(data)));
            Assert.Equal(Program.Localize.GetString("en-US", message), error.Message);
            // A failed load leaves no ROM on the Game.
            Assert.Null(game.ROM);
        }

        [Fact]
        public void EditedEventsSurviveSaveAndLoad()
        {
            string path = TestImage.Write();
            var game = Load(path);
            Map map = game.MapBanks[0].Maps[0];
            map.Warps[0].TargetMap = 9;
            map.Triggers[0].ScriptPointer = 0x5678;
            map.People[0].Y = 10;
            // Save writes back to the file it was loaded from, which is why reloading the same
            // path sees the edits.
            game.Save();

            map = Load(path).MapBanks[0].Maps[0];
            Assert.Equal(9, map.Warps[0].TargetMap);
            Assert.Equal(0x5678, map.Triggers[0].ScriptPointer);
            Assert.Equal(10, map.People[0].Y);
            // A Y of 10 is stored in the person record as 14, so the record's Y byte is four more
            // than the loaded value.
            Assert.Equal(14, File.ReadAllBytes(path)[TestImage.PersonRecord + 1]);
        }

        [Fact]
        public void MapRunningPastTheImageEndsItsBank()
        {
            var data = TestImage.Build();
            // Map 1.0's blocks pointer now leads past the end of the image.
            data[TestImage.Attributes + 24 + 3] = 0xFF;

            // Load does not throw here; bank 1 simply ends before its only map.
            var game = Load(TestImage.Write(data));
            Assert.Empty(game.MapBanks[1].Maps);
        }

        [Fact]
        public void TilesetPixelHasItsPaletteColour()
        {
            Tileset tileset = Load(TestImage.Write()).Tilesets[0];
            // The image is one column 32 pixels wide, indexed as row * 32 + column, with each
            // block 32 rows tall; the same pixel in block 1 is therefore 32 rows further down.
            uint[] day = tileset.GetBlockImageData(1);

            // Block 0 is tile 0 (shade 1, palette 2: red); block 1 is tile 1 (shade 2, palette 3: green).
            Assert.Equal(0xFFFF0000u, day[5 * 32 + 7]);
            Assert.Equal(0xFF00FF00u, day[(32 + 5) * 32 + 7]);
            // 128 blocks of 32 rows each give the image's height.
            Assert.Equal(128 * 32, tileset.GetBlockImage(1).Height);
        }
    }
}
