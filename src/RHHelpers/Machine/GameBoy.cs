using System.IO;
using System.Text;

namespace RHHelpers.Machine
{
    /// <summary>
    /// Game Boy cartridge images: banked pointers, the header identity and tile graphics.
    /// </summary>
    public static partial class GameBoy
    {
        public const uint BankSize = 0x4000;

        public static byte BankFromOffset(uint offset)
        {
            return (byte)(offset / BankSize);
        }

        /// <summary>
        /// Turns bank &lt;&lt; 16 | pointer into a file offset; a pointer alone gives the offset
        /// inside its bank.
        /// </summary>
        public static uint Pointer2Offset(uint bankAndPointer)
        {
            return (bankAndPointer >> 16) * BankSize + (bankAndPointer & 0x3FFF);
        }

        public class ROM
        {
            const int HeaderEnd = 0x150;

            public string Filename { get; private set; }

            public byte[] Data { get; set; }

            public Identity ActiveIdentity { get; private set; }

            public ROM(string filename)
            {
                Filename = filename;
                Data = File.ReadAllBytes(filename);
            }

            public void Save()
            {
                File.WriteAllBytes(Filename, Data);
            }

            /// <summary>
            /// ROMInvalid when the image is shorter than its header or than the size the header
            /// gives, or its header checksum is wrong; else Success when every check of the
            /// identity holds.
            /// </summary>
            public Identity.IdentityResult Identify(ref Identity identity)
            {
                if (Data.Length < HeaderEnd || Data.Length < (0x8000L << Data[0x148]))
                    return Identity.IdentityResult.ROMInvalid;

                int checksum = 0;
                for (int i = 0x134; i <= 0x14C; i++)
                    checksum = checksum - Data[i] - 1;
                if ((byte)checksum != Data[0x14D])
                    return Identity.IdentityResult.ROMInvalid;

                for (int i = 0; i < identity.VectorValues.Length; i++)
                {
                    for (int b = 0; b < 8; b++)
                    {
                        byte wanted = (byte)(identity.VectorValues[i] >> (56 - b * 8));
                        if (wanted != 0xAA && Data[i * 8 + b] != wanted)
                            return Identity.IdentityResult.UnknownGame;
                    }
                }

                if (identity.Title != null && Encoding.ASCII.GetString(Data, 0x134, identity.Title.Length) != identity.Title)
                    return Identity.IdentityResult.UnknownGame;

                for (int i = 0; i < identity.HeaderBytes.Length; i++)
                {
                    if (identity.HeaderBytes[i] <= 0xFF && Data[0x147 + i] != identity.HeaderBytes[i])
                        return Identity.IdentityResult.UnknownGame;
                }

                ActiveIdentity = identity;
                return Identity.IdentityResult.Success;
            }

            /// <summary>
            /// What an image of one edition holds; a header value above 0xFF and a null title are
            /// not compared.
            /// </summary>
            public class Identity
            {
                public enum IdentityResult { Success, UnknownGame, ROMInvalid }

                public enum Regions { Japanese, International }

                public string Description { get; private set; }

                public string Title { get; private set; }

                internal ulong[] VectorValues { get; private set; }

                /// <summary>
                /// Header bytes 0x147 to 0x14C: cartridge type, ROM size, RAM size, destination,
                /// licensee and version.
                /// </summary>
                internal ushort[] HeaderBytes { get; private set; }

                public Regions Region
                {
                    get { return HeaderBytes[3] == 0 ? Regions.Japanese : Regions.International; }
                }

                public Identity(string description, Vectors vectors, string title, ushort cartridgeType, ushort romSize,
                    ushort ramSize, ushort destination, ushort licensee, ushort version)
                {
                    Description = description;
                    VectorValues = vectors.Values;
                    Title = title;
                    HeaderBytes = new ushort[] { cartridgeType, romSize, ramSize, destination, licensee, version };
                }

                /// <summary>
                /// The 8-byte restart and interrupt vectors at 0x00-0x67, first byte in the top
                /// bits; a byte 0xAA matches any byte.
                /// </summary>
                public class Vectors
                {
                    internal ulong[] Values { get; private set; }

                    public Vectors(params ulong[] values)
                    {
                        Values = values;
                    }
                }
            }
        }
    }
}
