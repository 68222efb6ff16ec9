/*
 * Loads a Game Boy ROM image and matches it against a fixed list of known editions. Using the
 * matched edition's offsets, it then fills arrays with area names, tilesets, map banks, roof tile
 * graphics and PokemonNames. Load must succeed before ROM, GameIdent or any of these arrays are
 * read; if the image is unrecognized or invalid, it clears ROM and throws ROMLoaderException.
 * PerformLoaderStep reports progress as Load runs, and the per-item messages appear only in
 * verbose mode. Save pushes every loaded map bank's edits into the ROM bytes, then writes the
 * file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using RHHelpers;
using RHHelpers.Machine;

namespace G2Map.GameHandler
{
    public class Game
    {
        /// <summary>
        /// Carries one already-localized progress message from Load to its subscribers.
        /// </summary>
        public class LoaderStepEventArgs : EventArgs
        {
            public string Message { get; private set; }

            public LoaderStepEventArgs(string message)
            {
                Message = message;
            }
        }

        /// <summary>
        /// Raised synchronously inside Load. The first message goes out whenever there is a
        /// subscriber; the area-name, tileset and map-bank messages go out only when
        /// Configuration.Verbose is also set.
        /// </summary>
        public event EventHandler<LoaderStepEventArgs> PerformLoaderStep;

        /// <summary>
        /// Load tries these in list order and keeps the first entry whose identity comparison
        /// reports success. Each entry pairs a ROM identity with edition-specific values and a
        /// trailing flag that Load reads as IsCrystal. The first two entries differ only in the
        /// last identity field.
        /// </summary>
        private static List<GameIdentity> validGames = new List<GameIdentity>
        {
            new GameIdentity(
                new RHHelpers.Machine.GameBoy.ROM.Identity(
                    "Pocket Monsters Gold/Silver (Japanese v1.0)",
                    new RHHelpers.Machine.GameBoy.ROM.Identity.Vectors(
                        0xAAAAAAAAAAAAAAAAul, 0xC3E32D0000000000ul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xC350010000000000ul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xAAAAAAAAAAAAAAAAul
                    ),
                    null, 0xdead, 0xbeef, 0xdeaf,
                    0x0000, 0xf00d, 0x0000
                ),
                606445u, 0x1562B, 0xB6E4, 0x924BC,
                0x2AC1B, 0x2B9C0, 0x53A09, false,
                "Japanese"
            ),
            new GameIdentity(
                new RHHelpers.Machine.GameBoy.ROM.Identity(
                    "Pocket Monsters Gold/Silver (Japanese v1.1)",
                    new RHHelpers.Machine.GameBoy.ROM.Identity.Vectors(
                        0xAAAAAAAAAAAAAAAAul, 0xC3E32D0000000000ul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xC350010000000000ul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xAAAAAAAAAAAAAAAAul
                    ),
                    null, 0xdead, 0xbeef, 0xdeaf,
                    0x0000, 0xf00d, 0x0001
                ),
                606445u, 0x1562B, 0xB6E4, 0x924BC,
                0x2AC1B, 0x2B9C0, 0x53A09, false,
                "Japanese"
            ),
            new GameIdentity(
                new RHHelpers.Machine.GameBoy.ROM.Identity(
                    "Pokémon Gold/Silver (English)",
                    new RHHelpers.Machine.GameBoy.ROM.Identity.Vectors(
                        0xAAAAAAAAAAAAAAAAul, 0xC3272E0000000000ul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xC350010000000000ul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xAAAAAAAAAAAAAAAAul
                    ),
                    null, 0xdead, 0xbeef, 0xdeaf,
                    0x0001, 0xf00d, 0x0000
                ),
                606445u, 0x156BE, 0xB75E, 0x92388,
                0x2AB35, 0x2B8DA, 0x1B0B74, false,
                "English"
            ),
            new GameIdentity(
                new RHHelpers.Machine.GameBoy.ROM.Identity(
                    "Pokémon Gold/Silver (German)",
                    new RHHelpers.Machine.GameBoy.ROM.Identity.Vectors(
                        0xAAAAAAAAAAAAAAAAul, 0xC3542E0000000000ul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xC350010000000000ul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xAAAAAAAAAAAAAAAAul
                    ),
                    null, 0xdead, 0xbeef, 0xdeaf,
                    0x0001, 0xf00d, 0x0000
                ),
                606445u, 0x156D3, 0xB75E, 0x9C033,
                0x2ABB5, 0x2B95A, 0x1B0B6B, false,
                "European1"
            ),
            new GameIdentity(
                new RHHelpers.Machine.GameBoy.ROM.Identity(
                    "Pokémon Gold/Silver (French)",
                    new RHHelpers.Machine.GameBoy.ROM.Identity.Vectors(
                        0xAAAAAAAAAAAAAAAAul, 0xC3392E0000000000ul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xC350010000000000ul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xAAAAAAAAAAAAAAAAul
                    ),
                    null, 0xdead, 0xbeef, 0xdeaf,
                    0x0001, 0xf00d, 0x0000
                ),
                606445u, 0x156D3, 0xB75E, 0x9C033,
                0x2ABB2, 0x2B957, 0x1B0BC5, false,
                "European1"
            ),
            new GameIdentity(
                new RHHelpers.Machine.GameBoy.ROM.Identity(
                    "Pokémon Gold/Silver (Italian)",
                    new RHHelpers.Machine.GameBoy.ROM.Identity.Vectors(
                        0xAAAAAAAAAAAAAAAAul, 0xC34C2E0000000000ul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xC350010000000000ul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xAAAAAAAAAAAAAAAAul
                    ),
                    null, 0xdead, 0xbeef, 0xdeaf,
                    0x0001, 0xf00d, 0x0000
                ),
                606445u, 0x156D3, 0xB75E, 0x9C033,
                0x2AB99, 0x2B93E, 0x1B0BD2, false,
                "European2"
            ),
            new GameIdentity(
                new RHHelpers.Machine.GameBoy.ROM.Identity(
                    "Pokémon Gold/Silver (Spanish)",
                    new RHHelpers.Machine.GameBoy.ROM.Identity.Vectors(
                        0xAAAAAAAAAAAAAAAAul, 0xC34B2E0000000000ul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xC350010000000000ul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xAAAAAAAAAAAAAAAAul
                    ),
                    null, 0xdead, 0xbeef, 0xdeaf,
                    0x0001, 0xf00d, 0x0000
                ),
                606445u, 0x156D3, 0xB75E, 0x9C033,
                0x2ABA0, 0x2B945, 0x1B0BB8, false,
                "European2"
            ),
            new GameIdentity(
                new RHHelpers.Machine.GameBoy.ROM.Identity(
                    "Pocket Monsters Gold/Silver (Korean)",
                    new RHHelpers.Machine.GameBoy.ROM.Identity.Vectors(
                        0xAAAAAAAAAAAAAAAAul, 0xC3AE2E0000000000ul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xC350010000000000ul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xAAAAAAAAAAAAAAAAul
                    ),
                    null, 0xdead, 0xbeef, 0xdeaf,
                    0x0001, 0xf00d, 0x0000
                ),
                606445u, 0x156BE, 0xB72E, 0x92278,
                0x2AC1A, 0x2B9BF, 0x1B0C4A, false,
                "Korean"
            ),
            new GameIdentity(
                new RHHelpers.Machine.GameBoy.ROM.Identity(
                    "Pocket Monsters Crystal (Japanese)",
                    new RHHelpers.Machine.GameBoy.ROM.Identity.Vectors(
                        0xAAAAAAAAAAAAAAAAul, 0xC3352D0000000000ul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xC383020000000000ul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xAAAAAAAAAAAAAAAAul
                    ),
                    null, 0xdead, 0xbeef, 0xdeaf,
                    0x0000, 0xf00d, 0x0000
                ),
                606208u, 0x4D405, 0xB2D6, 0x9255D,
                0x2A60C, 0x2B3B1, 0x5341A, true,
                "Japanese"
            ),
            new GameIdentity(
                new RHHelpers.Machine.GameBoy.ROM.Identity(
                    "Pokémon Crystal (English v1.0)",
                    new RHHelpers.Machine.GameBoy.ROM.Identity.Vectors(
                        0xAAAAAAAAAAAAAAAAul, 0xC3632D0000000000ul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xC383020000000000ul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xAAAAAAAAAAAAAAAAul
                    ),
                    null, 0xdead, 0xbeef, 0xdeaf,
                    0x0001, 0xf00d, 0x0000
                ),
                606208u, 0x4D596, 0xB319, 0x1CA8C9,
                0x2A5E9, 0x2B38E, 0x53384, true,
                "English"
            ),
            new GameIdentity(
                new RHHelpers.Machine.GameBoy.ROM.Identity(
                    "Pokémon Crystal (English v1.1)",
                    new RHHelpers.Machine.GameBoy.ROM.Identity.Vectors(
                        0xAAAAAAAAAAAAAAAAul, 0xC3632D0000000000ul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xC383020000000000ul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xAAAAAAAAAAAAAAAAul
                    ),
                    null, 0xdead, 0xbeef, 0xdeaf,
                    0x0001, 0xf00d, 0x0001
                ),
                606208u, 0x4D596, 0xB319, 0x1CA8C9,
                0x2A5E9, 0x2B38E, 0x53384, true,
                "English"
            ),
            new GameIdentity(
                new RHHelpers.Machine.GameBoy.ROM.Identity(
                    "Pokémon Crystal (German)",
                    new RHHelpers.Machine.GameBoy.ROM.Identity.Vectors(
                        0xAAAAAAAAAAAAAAAAul, 0xC34D2D0000000000ul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xC383020000000000ul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xAAAAAAAAAAAAAAAAul
                    ),
                    null, 0xdead, 0xbeef, 0xdeaf,
                    0x0001, 0xf00d, 0x0000
                ),
                606208u, 0x4D5A5, 0xB319, 0x1CA8EB,
                0x2A5FE, 0x2B3A3, 0x5336E, true,
                "European1"
            ),
            new GameIdentity(
                new RHHelpers.Machine.GameBoy.ROM.Identity(
                    "Pokémon Crystal (French)",
                    new RHHelpers.Machine.GameBoy.ROM.Identity.Vectors(
                        0xAAAAAAAAAAAAAAAAul, 0xC3442D0000000000ul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xC383020000000000ul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xAAAAAAAAAAAAAAAAul
                    ),
                    null, 0xdead, 0xbeef, 0xdeaf,
                    0x0001, 0xf00d, 0x0000
                ),
                606208u, 0x4D5A5, 0xB319, 0x1CA985,
                0x2A5F2, 0x2B397, 0x53377, true,
                "European1"
            ),
            new GameIdentity(
                new RHHelpers.Machine.GameBoy.ROM.Identity(
                    "Pokémon Crystal (Italian)",
                    new RHHelpers.Machine.GameBoy.ROM.Identity.Vectors(
                        0xAAAAAAAAAAAAAAAAul, 0xC3452D0000000000ul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xC383020000000000ul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xAAAAAAAAAAAAAAAAul
                    ),
                    null, 0xdead, 0xbeef, 0xdeaf, 
                    0x0001, 0xf00d, 0x0000
                ),
                606208u, 0x4D5A1, 0xB319, 0x1CA8BA,
                0x2A5E0, 0x2B385, 0x53393, true,
                "European2"
            ),
            new GameIdentity(
                new RHHelpers.Machine.GameBoy.ROM.Identity(
                    "Pokémon Crystal (Spanish)",
                    new RHHelpers.Machine.GameBoy.ROM.Identity.Vectors(
                        0xAAAAAAAAAAAAAAAAul, 0xC3412D0000000000ul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xC383020000000000ul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul, 0xAAAAAAAAAAAAAAAAul,
                        0xAAAAAAAAAAAAAAAAul
                    ),
                    null, 0xdead, 0xbeef, 0xdeaf,
                    0x0001, 0xf00d, 0x0000
                ),
                606208u, 0x4D5A1, 0xB319, 0x1CAABA,
                0x2A5F0, 0x2B395, 0x5338D, true,
                "European2"
            )
        };

        /// <summary>
        /// Stays null until Load has read a file, and is set back to null when identification
        /// fails.
        /// </summary>
        public RHHelpers.Machine.GameBoy.ROM ROM { get; private set; }

        /// <summary>
        /// Read from the file system after Load and after each Save, so it matches the file as this
        /// instance last read or wrote it.
        /// </summary>
        public DateTime LastWriteTime { get; private set; }

        public GameIdentity GameIdent { get; private set; }

        /// <summary>
        /// Returns an empty string until a game has been identified, so it can be shown before any
        /// load.
        /// </summary>
        public string Title
        {
            get
            {
                if(GameIdent == null)
                    return string.Empty;
                return GameIdent.ROMIdent.Description;
            }
        }

        public string Filename { get; private set; }

        /// <summary>
        /// The constructor sizes this to 32. Load stops at the last bank it finds, so later slots
        /// stay null, and both Load and Save skip null entries.
        /// </summary>
        public MapBank[] MapBanks { get; set; }

        /// <summary>
        /// Holds up to 48 entries. Load fills slots in order until a record fails validation or
        /// runs past the data, and the remaining slots stay null.
        /// </summary>
        public Tileset[] Tilesets { get; set; }

        /// <summary>
        /// Indexed as [group][variant]: Load builds five groups of two collections each.
        /// </summary>
        public GameBoy.TileCollection[][] RoofTileData { get; set; }

        /// <summary>
        /// Up to 128 names. Filling stops at the first unreadable or blank name, so later slots
        /// stay null.
        /// </summary>
        public string[] AreaNames { get; set; }

        public string[] PokemonNames { get; set; }

        public TextManager TextTables { get; private set; }

        /// <summary>
        /// True only for editions with a known check location whose four bytes there match the
        /// expected marker word.
        /// </summary>
        public bool HasTauTSExtension { get; private set; }

        /// <summary>
        /// The total number of maps across all non-null banks, counted at the end of Load so
        /// callers need not walk the banks themselves.
        /// </summary>
        public int TotalMapCount { get; private set; }

        /// <summary>
        /// Only fixes the array capacities and loads the text tables. The tables come from
        /// XML\TextTables.xml beside the executing assembly, so construction fails if that file is
        /// not deployed there.
        /// </summary>
        public Game()
        {
            ROM = null;
            GameIdent = null;

            MapBanks = new MapBank[32];
            Tilesets = new Tileset[48];
            RoofTileData = new GameBoy.TileCollection[5][];
            AreaNames = new string[128];
            PokemonNames = new string[255];

            TextTables = new TextManager(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"XML\TextTables.xml"));

            HasTauTSExtension = false;
        }

        /// <summary>
        /// Steps run in a fixed order: read and identify the ROM, check the extension marker, then
        /// read area names, tilesets, map banks, roof tiles, PokemonNames and finally the map
        /// count. Everything after identification depends on GameIdent being set.
        /// </summary>
        public void Load(string filename)
        {
            if(PerformLoaderStep != null)
                PerformLoaderStep(this, new LoaderStepEventArgs(Program.Localize.GetString(Configuration.Culture, "LoadingROM")));

            Filename = filename;
            ROM = new RHHelpers.Machine.GameBoy.ROM(Filename);
            // Taken right after reading, so the timestamp matches the bytes now held in ROM.
            LastWriteTime = new FileInfo(Filename).LastWriteTime;

            // Starts as UnknownGame, so an empty list reports an unknown game. After the loop it
            // holds the outcome of the last comparison tried, which is the successful one when a
            // match breaks out early.
            var result = RHHelpers.Machine.GameBoy.ROM.Identity.IdentityResult.UnknownGame;
            RHHelpers.Machine.GameBoy.ROM.Identity comparer;
            foreach(var game in validGames)
            {
                comparer = game.ROMIdent;
                result = ROM.Identify(ref comparer);
                if(result == RHHelpers.Machine.GameBoy.ROM.Identity.IdentityResult.Success)
                {
                    GameIdent = game;
                    break;
                }
            }
            // Both failure paths clear ROM before throwing, so an instance whose identification
            // failed does not keep the unidentified image in ROM.
            if(result == RHHelpers.Machine.GameBoy.ROM.Identity.IdentityResult.UnknownGame)
            {
                ROM = null;
                throw new ROMLoaderException(Program.Localize.GetString(Configuration.Culture, "ROMNotIdentified"));
            }
            else if(result == RHHelpers.Machine.GameBoy.ROM.Identity.IdentityResult.ROMInvalid)
            {
                ROM = null;
                throw new ROMLoaderException(Program.Localize.GetString(Configuration.Culture, "ROMInvalid"));
            }

            // The check location is chosen by the edition's TilesetTableOffset, so editions that
            // share that value share a location. Any other value leaves the offset at -1 and
            // HasTauTSExtension false.
            var tauMagicOffset = -1;
            if(GameIdent.TilesetTableOffset == 0x1562B)
                tauMagicOffset = 0x1FAF;
            else if(GameIdent.TilesetTableOffset == 0x156BE)
                tauMagicOffset = 0x2002;
            else if(GameIdent.TilesetTableOffset == 0x156D3)
                tauMagicOffset = 0x202A;
            // BitConverter reads four bytes at that offset in the machine's byte order and
            // compares them with the fixed marker.
            if(tauMagicOffset != -1)
                HasTauTSExtension = BitConverter.ToUInt32(ROM.Data, tauMagicOffset) == 0x2900266F;

            uint readOffset;
            
            if(PerformLoaderStep != null && Configuration.Verbose)
                PerformLoaderStep(this, new LoaderStepEventArgs(Program.Localize.GetString(Configuration.Culture, "ReadingAreaNames")));

            // The bank holding the name pointer table. Each name's ROM offset is built by adding
            // the converted 16-bit pointer to bank << 14, which is the bank number times 0x4000;
            // for example, bank 5 gives a base of 0x14000.
            byte areaNameBank = GameBoy.BankFromOffset(GameIdent.MapNamePointerTableOffset);

            int i;
            for(i = 0; i < AreaNames.Length; i++)
            {
                // Pointer entries in this table are read four bytes apart.
                readOffset = (uint)((areaNameBank << 14) + GameBoy.Pointer2Offset(Binary.Read16(ROM.Data, (uint)(GameIdent.MapNamePointerTableOffset + ((i - 1) * 4)))));
                // Stops at the first offset past the end of the image, so remaining slots stay
                // null instead of indexing outside the data.
                if(readOffset >= ROM.Data.Length)
                    break;
                string name = TextTables.ReadString(GameIdent.UsedTextTable.ToString(), ROM.Data, readOffset, true, -1);
                // Stops at an empty name or one starting with a space, which ends the list; every
                // later slot is left null.
                if(name == string.Empty || name.StartsWith(" "))
                    break;
                AreaNames[i] = name;
            }
            
            for(i = 0; i < Tilesets.Length; i++)
            {
                if(PerformLoaderStep != null && Configuration.Verbose)
                    PerformLoaderStep(this, new LoaderStepEventArgs(string.Format(Program.Localize.GetString(Configuration.Culture, "ReadingTileset"), i)));

                // Tileset records are 15 bytes apart; for example, tileset 3 starts at the table
                // offset plus 45.
                readOffset = (uint)(GameIdent.TilesetTableOffset + (i * 15));
                if(readOffset >= ROM.Data.Length)
                    break;
                var newTileset = new Tileset(this, readOffset);
                // Stops at the first record that Tileset reports as not valid, so the array holds
                // a contiguous run from index 0.
                if(newTileset.IsValid == false)
                    break;
                Tilesets[i] = newTileset;
            }
            
            // The map pointer table holds 2-byte pointers into the table's own bank. The bank is
            // placed above bit 16 before Pointer2Offset converts each one to a ROM offset.
            byte banksBank = GameBoy.BankFromOffset(GameIdent.MapPointerTableOffset);
            // The offset of the first bank's data. Load treats this as the end of the pointer
            // table.
            uint firstBankPointer = GameBoy.Pointer2Offset(((uint)banksBank << 16) | Binary.Read16(ROM.Data, GameIdent.MapPointerTableOffset));
            
            uint currentBank = 0;

            for(i = 0; i < MapBanks.Length; i++)
            {
                if(PerformLoaderStep != null && Configuration.Verbose)
                    PerformLoaderStep(this, new LoaderStepEventArgs(string.Format(Program.Localize.GetString(Configuration.Culture, "ReadingMapBank"), i)));

                // Each bank runs from its own pointer up to the next entry's pointer, and that
                // next pointer is given to MapBank as the end bound.
                currentBank = GameBoy.Pointer2Offset(((uint)banksBank << 16) | Binary.Read16(ROM.Data, (uint)(GameIdent.MapPointerTableOffset + (i * 2))));
                uint currentBankEnd = GameBoy.Pointer2Offset(((uint)banksBank << 16) | Binary.Read16(ROM.Data, (uint)(GameIdent.MapPointerTableOffset + (i * 2) + 2)));

                // When the next slot's position equals the first bank's data offset, the current
                // entry is the last one. It is built with an end of 0 instead of a bound. For
                // example, with the table at X and the first bank's data at X+6, entries 0 and 1
                // get bounds and entry 2 is the last.
                if(GameIdent.MapPointerTableOffset + (i * 2) + 2 == firstBankPointer)
                {
                    // Last map bank
                    MapBanks[i] = new MapBank(this, currentBank, 0, i);
                    break;
                }
                else
                    MapBanks[i] = new MapBank(this, currentBank, currentBankEnd, i);
            }

            int t, s;
            // All five groups and both variants load the same 0x90 tile bytes at 0x1C03C + t ×
            // 0x90; for example, group 2 starts at 0x1C15C. The variants differ only in the colors
            // loaded next.
            for(t = 0; t < RoofTileData.Length; t++)
            {
                RoofTileData[t] = new GameBoy.TileCollection[2];
                for(s = 0; s < RoofTileData[t].Length; s++)
                {
                    RoofTileData[t][s] = new GameBoy.TileCollection(null);
                    RoofTileData[t][s].LoadData(ROM.Data, (uint)(0x1C03C + (t * 0x90)), 0x90);
                    RoofTileData[t][s].BGPaletteRegister = 0xE4;
                    // The color table base depends on IsCrystal. Entries are 8 bytes per group and
                    // 4 per variant, with two 2-byte values read per collection. For example,
                    // group 1, variant 1 on a non-Crystal edition reads at 0xB9B6 + 8 + 4 = 0xB9C2
                    // and then 0xB9C4.
                    RoofTileData[t][s].LoadColor(ROM.Data, (uint)((GameIdent.IsCrystal ? 0xB571 : 0xB9B6) + (t * 8) + (s * 4)), 6, 1);
                    RoofTileData[t][s].LoadColor(ROM.Data, (uint)((GameIdent.IsCrystal ? 0xB571 : 0xB9B6) + (t * 8) + (s * 4) + 2), 6, 2);
                }
            }

            // Names are fixed-width: 5 bytes when the ROM's active identity reports the Japanese
            // region and 10 otherwise. Entry i sits at the table offset plus i times that width,
            // so entry 4 in a 10-byte edition is at +40.
            int pokemonNameLength = ROM.ActiveIdentity.Region == RHHelpers.Machine.GameBoy.ROM.Identity.Regions.Japanese ? 5 : 10;
            // Unlike the area names, all 255 slots are read with no early stop.
            for(i = 0; i < PokemonNames.Length; i++)
            {
                PokemonNames[i] = TextTables.ReadString(GameIdent.UsedTextTable.ToString(), ROM.Data, (uint)(GameIdent.PokemonNameTableOffset + (i * pokemonNameLength)), true, pokemonNameLength);
            }
            
            // Count the maps beforehand
            TotalMapCount = 0;
            // Null slots past the last bank are skipped; each bank's maps are counted by
            // enumerating its Maps collection.
            foreach(var bank in MapBanks.Where((x) => { return x != null; }))
            {
                foreach(var map in bank.Maps)
                    TotalMapCount++;
            }
        }

        /// <summary>
        /// Order matters: each bank first writes its edits into ROM.Data, and only then does
        /// ROM.Save write the image, so no bank changes are left out of the file.
        /// </summary>
        public void Save()
        {
            foreach(var bank in MapBanks.Where((x) => { return x != null; }))
            {
                bank.Save();
            }
            ROM.Save();
            // Refreshed after writing so the stored timestamp matches the file this instance just
            // produced.
            LastWriteTime = new FileInfo(Filename).LastWriteTime;
        }
    }
}
