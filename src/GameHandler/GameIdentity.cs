/*
 * Holds the fixed facts of one edition: the header identity that tells it apart, the image offsets
 * of its map pointer, tileset, palette, map name, wild data and name tables, whether it is
 * Crystal, and the name of the text table it uses. Each value is set once, by the constructor. The
 * setters are private, so the object does not change after it is built.
 */
using RHHelpers.Machine;

namespace G2Map.GameHandler
{
    /// <summary>
    /// One edition: its header identity and where its tables stand in the image.
    /// </summary>
    public class GameIdentity
    {
        public GameBoy.ROM.Identity ROMIdent { get; private set; }
        public uint MapPointerTableOffset { get; private set; }
        public uint TilesetTableOffset { get; private set; }
        public uint PaletteBaseOffset { get; private set; }
        public uint MapNamePointerTableOffset { get; private set; }
        public uint WildPokemonOffset1 { get; private set; }
        public uint WildPokemonOffset2 { get; private set; }
        public uint PokemonNameTableOffset { get; private set; }
        public bool IsCrystal { get; private set; }
        public string UsedTextTable { get; private set; }

        /// <summary>
        /// The arguments come in the same order as the properties. The offsets are all uint, so
        /// passing two of them in the wrong order still compiles without any warning.
        /// </summary>
        public GameIdentity(GameBoy.ROM.Identity romIdent, uint mapPointerTableOffset, uint tilesetTableOffset,
            uint paletteBaseOffset, uint mapNamePointerTableOffset, uint wildPokemonOffset1, uint wildPokemonOffset2,
            uint pokemonNameTableOffset, bool isCrystal, string usedTextTable)
        {
            ROMIdent = romIdent;
            MapPointerTableOffset = mapPointerTableOffset;
            TilesetTableOffset = tilesetTableOffset;
            PaletteBaseOffset = paletteBaseOffset;
            MapNamePointerTableOffset = mapNamePointerTableOffset;
            WildPokemonOffset1 = wildPokemonOffset1;
            WildPokemonOffset2 = wildPokemonOffset2;
            PokemonNameTableOffset = pokemonNameTableOffset;
            IsCrystal = isCrystal;
            UsedTextTable = usedTextTable;
        }
    }
}
