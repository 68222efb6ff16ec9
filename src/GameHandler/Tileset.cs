/*
 * Decodes one tileset header from the ROM and builds ready-to-draw block images from it. The
 * constructor reads bank-and-pointer triples for tile, block, collision and palette-assignment
 * data, a pointer with a fixed bank for animations, and a padding word. Only when IsValid passes
 * does it unpack the palette assignments, copy the block and collision data, and, for each of five
 * palettes, decompress the tiles and lay each block out as 4 by 4 tiles in a tall pixel array. The
 * getters hand out those results by palette index.
 */
using System;
using System.Drawing;
using RHHelpers;
using RHHelpers.Machine;
using System.Drawing.Imaging;

namespace G2Map.GameHandler
{
    public class Tileset
    {
        public const int BlockSizePixels = 32;

        Game Parent;
        ushort padding; // places tileset data + 1 at a 16 byte boundary for the fillers


        public byte TileDataBank { get; private set; }
        public uint TileDataPointer { get; private set; }
        public uint TileDataOffset { get; private set; }

        public byte BlockDataBank { get; private set; }
        public uint BlockDataPointer { get; private set; }
        public uint BlockDataOffset { get; private set; }

        public byte CollisionDataBank { get; private set; }
        public uint CollisionDataPointer { get; private set; }
        public uint CollisionDataOffset { get; private set; }

        public byte AnimationDataBank { get; private set; }
        public uint AnimationDataPointer { get; private set; }
        public uint AnimationDataOffset { get; private set; }

        public byte PaletteAssignDataBank { get; private set; }
        public uint PaletteAssignDataPointer { get; private set; }
        public uint PaletteAssignDataOffset { get; private set; }

        /// <summary>
        /// Holds 16 tile indexes per block, in four rows of four, which is the order the image loop
        /// reads them.
        /// </summary>
        internal byte[] blockData;
        internal byte[] collisionData;
        internal byte[] paletteAssignData;

        internal GameBoy.TileCollection[] tiles;
        
        /// <summary>
        /// Raw pixels of the block image for each palette, 32 pixels wide and BlockImageHeight * 32
        /// pixels tall.
        /// </summary>
        private uint[][] blockImageData;
        // we will re-use this, this causes trouble (image locking)
        private Bitmap blockImage;


        /// <summary>
        /// True only when all five data offsets lie inside the ROM and the padding word is zero;
        /// otherwise the constructor loads nothing more and leaves the arrays null.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return TileDataOffset < Parent.ROM.Data.Length &&
                    BlockDataOffset < Parent.ROM.Data.Length &&
                    CollisionDataOffset < Parent.ROM.Data.Length &&
                    AnimationDataOffset < Parent.ROM.Data.Length &&
                    padding == 0 &&
                    PaletteAssignDataOffset < Parent.ROM.Data.Length;
            }
        }

        public Bitmap GetTilesetImage(int PalIndex)
        {
            return tiles[PalIndex].TilesetBitmap;
        }

        /// <summary>
        /// Disposes the previously returned bitmap before building a new one, so a caller must stop
        /// using an earlier result once this is called again.
        /// </summary>
        public Bitmap GetBlockImage(int PalIndex)
        {
            if (blockImage != null)
            {
                blockImage.Dispose();
            }

            // The height is BlockImageHeight blocks of 4 tiles of 8 pixels each, so 128 blocks
            // give 4096 pixels.
            Drawing.GetBitmap(ref blockImage, blockImageData[PalIndex], BlockSizePixels, BlockImageHeight * 4 * 8);

            return blockImage;
        }

        public uint[] GetBlockImageData(int PalIndex)
        {
            return blockImageData[PalIndex];
        }

        public int BlockImageHeight { get; private set; }

        public Tileset(Game parent, uint offset)
        {
            Parent = parent;

            BlockImageHeight = parent.HasTauTSExtension ? 256 : 128; 

            TileDataBank = Parent.ROM.Data[offset];
            TileDataPointer = Binary.Read16(Parent.ROM.Data, offset + 1);
            // The bank goes in bits 16 and up with the 16-bit pointer below it, and Pointer2Offset
            // turns the pair into a file offset.
            TileDataOffset = GameBoy.Pointer2Offset((uint)TileDataBank << 16 | TileDataPointer);

            BlockDataBank = Parent.ROM.Data[offset + 3];
            BlockDataPointer = Binary.Read16(Parent.ROM.Data, offset + 4);
            BlockDataOffset = GameBoy.Pointer2Offset((uint)BlockDataBank << 16 | BlockDataPointer);

            CollisionDataBank = Parent.ROM.Data[offset + 6];
            CollisionDataPointer = Binary.Read16(Parent.ROM.Data, offset + 7);
            CollisionDataOffset = GameBoy.Pointer2Offset((uint)CollisionDataBank << 16 | CollisionDataPointer);

            // The header has no bank byte for the animation pointer, so a fixed bank is used.
            AnimationDataBank = 0x3F;
            AnimationDataPointer = Binary.Read16(Parent.ROM.Data, offset + 9);
            AnimationDataOffset = GameBoy.Pointer2Offset((uint)AnimationDataBank << 16 | AnimationDataPointer);

            padding = Binary.Read16(Parent.ROM.Data, offset + 11);

            PaletteAssignDataBank = 0xFF;

            // The palette-assignment bank is found by scanning the first bank for a four-byte
            // pattern and taking the byte just before it; the scan runs again for every tileset
            // built, and without a match the 0xFF marker selects a per-game default.
            for (int iC = 0; iC < GameBoy.BankSize; iC++)
            {
                if (BitConverter.ToUInt32(Parent.ROM.Data, iC) == 0x4000CDD7)
                {
                    PaletteAssignDataBank = Parent.ROM.Data[iC - 1];
                    break;
                }
            }

            if (PaletteAssignDataBank == 0xFF)
            {
                PaletteAssignDataBank = (byte)(Parent.GameIdent.IsCrystal ? 19 : 2);
            }

            PaletteAssignDataPointer = Binary.Read16(Parent.ROM.Data, offset + 13);
            PaletteAssignDataOffset = GameBoy.Pointer2Offset((uint)PaletteAssignDataBank << 16 | PaletteAssignDataPointer);

            if (IsValid)
            {
                this.paletteAssignData = new byte[(Parent.GameIdent.IsCrystal || parent.HasTauTSExtension) ? 112 * 2 : 48 * 2];
                // Each ROM byte packs two palette numbers, bits 0-2 first and bits 4-6 second, so
                // 0x35 becomes 5 then 3; 48 or 112 bytes give 96 or 224 entries.
                for (int iC = 0, iC2 = 0; iC < this.paletteAssignData.Length; iC += 2, iC2++)
                {
                    byte data = Parent.ROM.Data[PaletteAssignDataOffset + iC2];
                    this.paletteAssignData[iC] = (byte)(data & 0x07);
                    this.paletteAssignData[iC + 1] = (byte)((data >> 4) & 0x07);
                }
                this.blockData = new byte[parent.HasTauTSExtension ? (32 * 32 * 8) : (32 * 32 * 4)];
                Buffer.BlockCopy(Parent.ROM.Data, (int)BlockDataOffset, blockData, 0, this.blockData.Length);

                this.collisionData = new byte[32 * 32];
                Buffer.BlockCopy(Parent.ROM.Data, (int)CollisionDataOffset, collisionData, 0, this.collisionData.Length);

                this.tiles = new GameBoy.TileCollection[5];
                this.blockImageData = new uint[5][];

                for (int iS = 0; iS < 5; iS++)
                {
                    this.tiles[iS] = new GameBoy.TileCollection(null);
                    // 0xE4 is the Game Boy background palette mapping in which each color number
                    // keeps its own shade.
                    this.tiles[iS].BGPaletteRegister = 0xE4;

                   
                    // The palettes for the five slots lie 64 bytes apart after the game's base
                    // offset.
                    this.tiles[iS].LoadPalette(Parent.ROM.Data, (uint)(Parent.GameIdent.PaletteBaseOffset + (iS * 64)));
                    // The tile data is decompressed again for each of the five slots.
                    this.tiles[iS].DecompressGSC(Parent.ROM.Data, TileDataOffset, (Parent.GameIdent.IsCrystal || parent.HasTauTSExtension) ? 3072u : 1536u);
                   
                    this.tiles[iS].LoadTiles(0, 0, 96, this.paletteAssignData);

                    if (Parent.GameIdent.IsCrystal || parent.HasTauTSExtension)
                    {
                        // A second batch of 96 tiles is loaded only when more than 96 tiles were
                        // decompressed.
                        if (this.tiles[iS].TotalTilesLoaded > 96)
                        {
                            this.tiles[iS].LoadTiles(1536, 2048, 96, paletteAssignData);
                        }
                    }

                    this.blockImageData[iS] = new uint[BlockImageHeight * 4 * 8 * BlockSizePixels];

                    int currpos = 0;

                    for (int y = 0; y < BlockImageHeight; y++)
                    {
                        for (int h = 0; h < 4; h++)
                        {
                            for (int x = 0; x < 4; x++)
                            {
                                // The target is tile column x and tile row y * 4 + h in an image
                                // four tiles wide, so block y covers tile rows 4y to 4y+3; for
                                // example, block 2, row 1 goes to tile row 9.
                                tiles[iS].CopyTile(blockData[currpos++], x, y * 4 + h, ref blockImageData[iS], 4);
                            }
                        }
                    }
                }
            }
        }
    }
}
