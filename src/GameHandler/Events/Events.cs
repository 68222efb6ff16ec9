/*
 * Decodes two kinds of map event records from the game's ROM bytes and writes them back in place.
 * Each constructor reads one fixed-size record at readOffset, stores that start as Offset, and
 * moves readOffset past the record, so a caller can read a run of records back to back. Save
 * rewrites the same bytes from the properties and undoes any adjustment made when reading. The
 * 16-bit fields are stored little-endian.
 */
using System;
using System.Linq;

namespace G2Map.GameHandler.Events {
    public class Trigger: Event {
        public byte Flags { get; set; }
        public byte Unknown1 { get; set; }
        public ushort ScriptPointer { get; set; }
        public byte Unknown2 { get; set; }
        public byte Unknown3 { get; set; }

        /// <summary>
        /// The record is 8 bytes: flags, Y, X, one unknown byte, a 16-bit script pointer, then two
        /// more unknown bytes.
        /// </summary>
        public Trigger(Game parent, ref uint readOffset, int ident) {
            Parent = parent;
            Offset = readOffset;

            Identifier = ident;

            Flags = Parent.ROM.Data[readOffset];
            // Note: triggers have a +0 offset from the top-left corner.
            Y = Parent.ROM.Data[readOffset + 1];
            X = Parent.ROM.Data[readOffset + 2];
            Unknown1 = Parent.ROM.Data[readOffset + 3];
            // The low byte comes first: 0x34 at +4 and 0x12 at +5 give 0x1234.
            ScriptPointer = (ushort)((Parent.ROM.Data[readOffset + 5] << 8) | Parent.ROM.Data[readOffset + 4]);
            Unknown2 = Parent.ROM.Data[readOffset + 6];
            Unknown3 = Parent.ROM.Data[readOffset + 7];

            readOffset += 8;
        }

        /// <summary>
        /// Declared with new, so it runs only through a Trigger-typed reference; through an Event
        /// reference, the empty base Save runs instead.
        /// </summary>
        public new void Save() {
            Parent.ROM.Data[Offset] = Flags;
            Parent.ROM.Data[Offset + 1] = Y;
            Parent.ROM.Data[Offset + 2] = X;
            Parent.ROM.Data[Offset + 3] = Unknown1;
            Parent.ROM.Data[Offset + 4] = (byte)(ScriptPointer & 0xFF);
            Parent.ROM.Data[Offset + 5] = (byte)(ScriptPointer >> 8);
            Parent.ROM.Data[Offset + 6] = Unknown2;
            Parent.ROM.Data[Offset + 7] = Unknown3;
        }
    }

    public class Person: Event {
        /// <summary>
        /// Stored coordinates are 4 greater than the values exposed in X and Y.
        /// </summary>
        public const int PositionShift = -4;

        public byte SpriteNumber { get; set; }
        public byte FaceType { get; set; }
        public byte Movement { get; set; }
        public byte TimeType { get; set; }
        public byte TimeValue { get; set; }
        public byte SightRange { get; set; }
        public byte PaletteType { get; set; }
        public ushort ScriptPointer { get; set; }
        public ushort Flag { get; set; }

        /// <summary>
        /// The record is 13 bytes; PaletteType comes at +7, before SightRange at +8.
        /// </summary>
        public Person(Game parent, ref uint readOffset, int ident) {
            Parent = parent;
            Offset = readOffset;
            
            Identifier = ident;

            SpriteNumber = Parent.ROM.Data[readOffset];
            // Note: people have a -4 offset from the top-left corner.
            Y = (byte)(Parent.ROM.Data[readOffset + 1] + PositionShift);
            // Byte arithmetic wraps: a stored 10 gives 6, and a stored 2 gives 254.
            X = (byte)(Parent.ROM.Data[readOffset + 2] + PositionShift);
            FaceType = Parent.ROM.Data[readOffset + 3];
            Movement = Parent.ROM.Data[readOffset + 4];
            TimeType = Parent.ROM.Data[readOffset + 5];
            TimeValue = Parent.ROM.Data[readOffset + 6];
            PaletteType = Parent.ROM.Data[readOffset + 7];
            SightRange = Parent.ROM.Data[readOffset + 8];
            ScriptPointer = (ushort)((Parent.ROM.Data[readOffset + 10] << 8) | Parent.ROM.Data[readOffset + 9]);
            Flag = (ushort)((Parent.ROM.Data[readOffset + 12] << 8) | Parent.ROM.Data[readOffset + 11]);

            readOffset += 13;
        }

        public new void Save() {
            Parent.ROM.Data[Offset] = SpriteNumber;
            // Subtracting the negative shift adds 4 back, so 6 becomes 10 and 254 wraps to 2,
            // restoring the original byte.
            Parent.ROM.Data[Offset + 1] = (byte)(Y - PositionShift);
            Parent.ROM.Data[Offset + 2] = (byte)(X - PositionShift);
            Parent.ROM.Data[Offset + 3] = FaceType;
            Parent.ROM.Data[Offset + 4] = Movement;
            Parent.ROM.Data[Offset + 5] = TimeType;
            Parent.ROM.Data[Offset + 6] = TimeValue;
            Parent.ROM.Data[Offset + 7] = PaletteType;
            Parent.ROM.Data[Offset + 8] = SightRange;
            Parent.ROM.Data[Offset + 9] = (byte)(ScriptPointer & 0xFF);
            Parent.ROM.Data[Offset + 10] = (byte)(ScriptPointer >> 8);
            Parent.ROM.Data[Offset + 11] = (byte)(Flag & 0xFF);
            Parent.ROM.Data[Offset + 12] = (byte)(Flag >> 8);
        }
    }

}
