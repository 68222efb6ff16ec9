/*
 * Maps a five-byte warp record in the ROM data to editable properties. The constructor decodes it
 * at a caller-supplied offset, and Save writes the same five bytes back in the same order at the
 * remembered Offset.
 */
using RHHelpers;

namespace G2Map.GameHandler.Events
{
    public class Warp : Event
    {
        public byte TargetPoint { get; set; }

        public byte TargetBank { get; set; }

        public byte TargetMap { get; set; }

        public Warp(Game parent, ref uint readOffset, int ident)
        {
            Parent = parent;
            Offset = readOffset;
            Identifier = ident;
            Y = Parent.ROM.Data[readOffset];
            X = Parent.ROM.Data[readOffset + 1];
            TargetPoint = Parent.ROM.Data[readOffset + 2];
            TargetBank = Parent.ROM.Data[readOffset + 3];
            TargetMap = Parent.ROM.Data[readOffset + 4];
            // Advancing the shared cursor lets the caller read warp records back to back.
            readOffset += 5;
        }

        /// <summary>
        /// Declared with new, so this hides the base Save and a call through an Event reference
        /// does not reach it.
        /// </summary>
        public new void Save()
        {
            Parent.ROM.Data[Offset] = Y;
            Parent.ROM.Data[Offset + 1] = X;
            Parent.ROM.Data[Offset + 2] = TargetPoint;
            Parent.ROM.Data[Offset + 3] = TargetBank;
            Parent.ROM.Data[Offset + 4] = TargetMap;
        }
    }
}
