/*
 * Holds Game Boy tile graphics as raw 2bpp bytes, decodes them into 256 tile slots of 2-bit
 * pixels, and renders those slots in ARGB colours. Raw bytes come from the constructor, from
 * LoadData as a plain slice, or from DecompressGSC. LoadTiles must run afterwards to turn them
 * into slot pixels and record each slot's palette. LoadPalette or LoadColor fill the eight
 * four-colour palettes. CopyTile and TilesetBitmap combine slot pixels, BGPaletteRegister and
 * palettes, so all three must be set before drawing.
 */
using System.Collections.Generic;
using System.Drawing;

namespace RHHelpers.Machine
{
    public static partial class GameBoy
    {
        /// <summary>
        /// Raw 2bpp tile bytes, 256 decoded 8x8 tile slots with a palette each, and 8 background
        /// palettes of 4 colours.
        /// </summary>
        public class TileCollection
        {
            /// <summary>
            /// Each 8x8 tile takes 16 bytes, two per row, one for each bit plane.
            /// </summary>
            const int TileBytes = 16;
            const int Slots = 256;

            byte[] raw;
            /// <summary>
            /// Each slot holds 64 pixel values from 0 to 3 in row-major order; slots never loaded
            /// stay all zero.
            /// </summary>
            byte[][] slotPixels = new byte[Slots][];
            byte[] slotPalette = new byte[Slots];
            /// <summary>
            /// Indexed by palette then colour; each loaded entry is 0xAARRGGBB with alpha 0xFF.
            /// </summary>
            uint[,] palettes = new uint[8, 4];

            /// <summary>
            /// Two bits per shade: pixel value v maps to shade (register &gt;&gt; 2v) &amp; 3. At
            /// 0xE4 every value maps to itself, and at the default 0 every pixel shows colour 0 of
            /// its palette.
            /// </summary>
            public byte BGPaletteRegister { get; set; }

            public int TotalTilesLoaded
            {
                // A trailing partial tile is not counted, so 40 bytes give 2.
                get { return raw.Length / TileBytes; }
            }

            public TileCollection(byte[] data)
            {
                // A null array becomes empty, so TotalTilesLoaded gives 0 and LoadTiles leaves
                // every tile blank.
                raw = data ?? new byte[0];
                for (int i = 0; i < Slots; i++)
                    slotPixels[i] = new byte[64];
            }

            public void LoadData(byte[] data, uint offset, int length)
            {
                raw = new byte[length];
                System.Array.Copy(data, offset, raw, 0, length);
            }

            /// <summary>
            /// Unpacks the games' LZ format: a command byte (0xFF ends) holds the command in its top
            /// 3 bits and the length - 1 in the low 5; command 7 is the long form with a 10-bit
            /// length. The output is cut at maxLength.
            /// </summary>
            public void DecompressGSC(byte[] data, uint offset, uint maxLength)
            {
                var output = new List<byte>();
                // The end marker is checked only between commands, and a command can overshoot
                // maxLength; the excess is cut after the loop.
                while (output.Count < maxLength && data[offset] != 0xFF)
                {
                    byte head = data[offset++];
                    int command = head >> 5;
                    // Example: 0x23 is command 1 with length 4, so the next byte is written four
                    // times.
                    int length = (head & 0x1F) + 1;
                    if (command == 7)
                    {
                        // Long form: 0xE5 gives command (0xE5 >> 2) & 7 = 1 and length ((1 << 8) |
                        // next byte) + 1, at most 1024.
                        command = (head >> 2) & 7;
                        length = (((head & 3) << 8) | data[offset++]) + 1;
                    }

                    switch (command)
                    {
                        case 0:
                            for (int i = 0; i < length; i++)
                                output.Add(data[offset++]);
                            break;
                        case 1:
                            for (int i = 0; i < length; i++)
                                output.Add(data[offset]);
                            offset++;
                            break;
                        case 2:
                            for (int i = 0; i < length; i++)
                                output.Add(data[offset + (i & 1)]);
                            offset += 2;
                            break;
                        case 3:
                            for (int i = 0; i < length; i++)
                                output.Add(0);
                            break;
                        default:
                            int start;
                            // With the high bit set, one byte gives a distance back from the
                            // current end, so 0x81 starts two bytes back; otherwise two bytes give
                            // a big-endian absolute position in the output.
                            if ((data[offset] & 0x80) != 0)
                                start = output.Count - ((data[offset++] & 0x7F) + 1);
                            else
                            {
                                start = (data[offset] << 8) | data[offset + 1];
                                offset += 2;
                            }
                            // Command 4 copies forward and 5 copies forward with bits reversed.
                            // Any other command, 6 or a long-form 7, walks backward from start.
                            // Output grows inside the loop, so bytes written earlier in this run
                            // can be copied again.
                            for (int i = 0; i < length; i++)
                            {
                                if (command == 4)
                                    output.Add(output[start + i]);
                                else if (command == 5)
                                    output.Add(ReverseBits(output[start + i]));
                                else
                                    output.Add(output[start - i]);
                            }
                            break;
                    }
                }

                if (output.Count > maxLength)
                    output.RemoveRange((int)maxLength, output.Count - (int)maxLength);
                raw = output.ToArray();
            }

            /// <summary>
            /// Mirrors the bit order: 0x01 becomes 0x80 and 0x03 becomes 0xC0.
            /// </summary>
            static byte ReverseBits(byte value)
            {
                byte result = 0;
                for (int i = 0; i < 8; i++)
                    result |= (byte)(((value >> i) & 1) << (7 - i));
                return result;
            }

            /// <summary>
            /// Decodes count tiles from the raw bytes at sourceByte into the slots from
            /// destinationByte / 16 on, each slot taking paletteAssign[slot]; tiles the raw bytes
            /// lack stay blank.
            /// </summary>
            public void LoadTiles(int sourceByte, int destinationByte, int count, byte[] paletteAssign)
            {
                for (int t = 0; t < count; t++)
                {
                    // destinationByte is a byte address, so 0x100 targets slot 16. The slot must
                    // stay below 256, and paletteAssign needs an entry for every slot used.
                    int slot = destinationByte / TileBytes + t;
                    int source = sourceByte + t * TileBytes;
                    slotPalette[slot] = paletteAssign[slot];
                    for (int row = 0; row < 8; row++)
                    {
                        for (int col = 0; col < 8; col++)
                        {
                            int value = 0;
                            // A tile not wholly inside raw is written as zeros rather than partly
                            // decoded.
                            if (source + TileBytes <= raw.Length)
                            {
                                int bit = 7 - col;
                                // The row's first byte gives bit 0 and its second bit 1, with bit
                                // 7 the leftmost pixel. Bytes 0x80 and 0x80 make that row's first
                                // pixel value 3.
                                value = ((raw[source + row * 2] >> bit) & 1) | (((raw[source + row * 2 + 1] >> bit) & 1) << 1);
                            }
                            slotPixels[slot][row * 8 + col] = (byte)value;
                        }
                    }
                }
            }

            public void LoadPalette(byte[] data, uint offset)
            {
                // Reads 64 bytes: palette p colour c sits at offset + (p * 4 + c) * 2.
                for (int p = 0; p < 8; p++)
                {
                    for (int c = 0; c < 4; c++)
                        LoadColor(data, (uint)(offset + (p * 4 + c) * 2), p, c);
                }
            }

            /// <summary>
            /// One little-endian RGB555 colour, red in the low bits, stored as ARGB.
            /// </summary>
            public void LoadColor(byte[] data, uint offset, int palette, int colour)
            {
                int value = Binary.Read16(data, offset);
                uint argb = 0xFF000000;
                for (int shift = 0; shift < 15; shift += 5)
                {
                    int channel = (value >> shift) & 0x1F;
                    // Red (shift 0) lands in bits 16-23, green in 8-15 and blue in 0-7. Five bits
                    // widen to eight by repeating the top bits, so 31 gives 255 and 16 gives 132.
                    argb |= (uint)((channel << 3) | (channel >> 2)) << (16 - shift / 5 * 8);
                }
                palettes[palette, colour] = argb;
            }

            /// <summary>
            /// Writes the slot's 8x8 pixels as ARGB into the buffer at tile (x, y), the buffer being
            /// widthInTiles tiles wide.
            /// </summary>
            public void CopyTile(ushort slot, int x, int y, ref uint[] pixels, int widthInTiles)
            {
                for (int row = 0; row < 8; row++)
                {
                    for (int col = 0; col < 8; col++)
                    {
                        int shade = (BGPaletteRegister >> (slotPixels[slot][row * 8 + col] * 2)) & 3;
                        // The buffer's row stride is widthInTiles * 8 pixels, so tile (1, 1) in a
                        // 16-tile-wide buffer starts at 8 * 128 + 8 = 1032.
                        pixels[(y * 8 + row) * widthInTiles * 8 + x * 8 + col] = palettes[slotPalette[slot], shade];
                    }
                }
            }

            public Bitmap TilesetBitmap
            {
                get
                {
                    uint[] pixels = new uint[Slots * 64];
                    // Lays the 256 slots out 16 per row, making a 128x128 image with slot 0 at the
                    // top left.
                    for (int slot = 0; slot < Slots; slot++)
                        CopyTile((ushort)slot, slot % 16, slot / 16, ref pixels, 16);
                    Bitmap bitmap = null;
                    Drawing.GetBitmap(ref bitmap, pixels, 128, 128);
                    return bitmap;
                }
            }
        }
    }
}
