using System.Collections.Generic;
using G2Map.GameHandler.Events;
using RHHelpers;
using RHHelpers.Machine;

namespace G2Map.GameHandler
{
    /// <summary>
    /// A map read from its 9-byte header: attributes bank, tileset, environment, attributes
    /// pointer, location, music, phone/palette and fishing group; then the attributes, the block
    /// numbers and the events it leads to.
    /// </summary>
    public class Map
    {
        Game Parent;

        public int Identifier { get; private set; }
        public int BankIdentifier { get; private set; }
        public uint Offset { get; private set; }

        public Tileset Tileset { get; private set; }
        public byte Location { get; private set; }

        public byte Height { get; private set; }
        public byte Width { get; private set; }
        public byte[] Blocks { get; private set; }
        public byte ScriptsBank { get; private set; }

        public List<Warp> Warps { get; private set; }
        public List<Trigger> Triggers { get; private set; }
        public List<Person> People { get; private set; }

        /// <summary>
        /// False where the tileset slot is empty or an offset or record runs past the image;
        /// the bank ends there.
        /// </summary>
        public bool IsValid { get; private set; }

        public Map(Game parent, uint offset, int ident, int bankIdent)
        {
            Parent = parent;
            Offset = offset;
            Identifier = ident;
            BankIdentifier = bankIdent;
            Warps = new List<Warp>();
            Triggers = new List<Trigger>();
            People = new List<Person>();

            byte[] data = Parent.ROM.Data;
            if (offset + 9 > data.Length || data[offset + 1] >= Parent.Tilesets.Length || Parent.Tilesets[data[offset + 1]] == null)
                return;
            Tileset = Parent.Tilesets[data[offset + 1]];
            Location = data[offset + 5];

            uint attributes = GameBoy.Pointer2Offset((uint)data[offset] << 16 | Binary.Read16(data, offset + 3));
            if (attributes + 12 > data.Length)
                return;
            Height = data[attributes + 1];
            Width = data[attributes + 2];
            uint blocks = GameBoy.Pointer2Offset((uint)data[attributes + 3] << 16 | Binary.Read16(data, attributes + 4));
            ScriptsBank = data[attributes + 6];
            uint events = GameBoy.Pointer2Offset((uint)ScriptsBank << 16 | Binary.Read16(data, attributes + 9));
            if (blocks + Width * Height > data.Length)
                return;
            Blocks = new byte[Width * Height];
            System.Array.Copy(data, blocks, Blocks, 0, Blocks.Length);

            // Two filler bytes, then a count and records each of warps, triggers, signs and people.
            uint readOffset = events + 2;
            if (!ReadEvents(ref readOffset, 5, (i) => Warps.Add(new Warp(Parent, ref readOffset, i))) ||
                !ReadEvents(ref readOffset, 8, (i) => Triggers.Add(new Trigger(Parent, ref readOffset, i))) ||
                !ReadEvents(ref readOffset, 5, (i) => readOffset += 5) ||
                !ReadEvents(ref readOffset, 13, (i) => People.Add(new Person(Parent, ref readOffset, i))))
                return;

            IsValid = true;
        }

        bool ReadEvents(ref uint readOffset, int recordSize, System.Action<int> read)
        {
            if (readOffset >= Parent.ROM.Data.Length)
                return false;
            int count = Parent.ROM.Data[readOffset++];
            if (readOffset + count * recordSize > Parent.ROM.Data.Length)
                return false;
            for (int i = 0; i < count; i++)
                read(i);
            return true;
        }

        /// <summary>
        /// Each event's own Save writes it back; Event.Save is the empty base.
        /// </summary>
        public void Save()
        {
            foreach (Warp warp in Warps)
                warp.Save();
            foreach (Trigger trigger in Triggers)
                trigger.Save();
            foreach (Person person in People)
                person.Save();
        }
    }
}
