/*
 * Reads a bank of 9-byte map headers from the ROM into Map objects, stopping at the computed size,
 * at the end of the data or at the first header that Map rejects. It also reads a per-bank byte
 * from a table indexed by bank number and builds a localized name and description, and Save asks
 * each map to write itself back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RHHelpers;

namespace G2Map.GameHandler
{
    public class MapBank
    {
        Game Parent;
        public int  Identifier { get; private set; }

        public string Name { get; set; }
        public string Description { get; set; }

        public List<Map> Maps { get; set; }

        public uint BankOffset { get; private set; }

        public byte RoofTileType { get; private set; }

        public MapBank(Game parent, uint offset, uint nextOffset, int ident)
        {
            Parent = parent;
            Identifier = ident;
            BankOffset = offset;
            Maps = new List<Map>();

            // The count is the byte gap to the next bank divided by 9, so offsets 0x100 and 0x124
            // give 36 / 9 = 4 maps; a next offset of 0 allows up to 255 tries.
            uint bankSize = nextOffset == 0 ? 255 : (nextOffset - BankOffset) / 9;

            for (int iC = 0; iC < bankSize; iC++)
            {
                if (offset >= Parent.ROM.Data.Length)
                {
                    break;
                }
                Map curr = new Map(Parent, offset, iC, Identifier);

               
                
                if (!curr.IsValid)
                {
                    break;
                }

                Maps.Add(curr);

                offset += 9;
            }

            RoofTileType = Parent.ROM.Data[0x1C022 + Identifier];
            ResetDescription();
        }

        public void ResetDescription()
        {
            Name = string.Format("{0} {1}", Program.Localize.GetString(Configuration.Culture, "BankSingular"), Identifier);
            // Call this again after Maps changes, since the map count and its singular or plural
            // word are baked into the description.
            Description =
                string.Format(Program.Localize.GetString(Configuration.Culture, "MapBankDescription"),
                     BankOffset, Maps.Count, Program.Localize.GetString(Configuration.Culture, Maps.Count == 1 ? "MapSingular" : "MapPlural"));
        }

        public void Save()
        {
            foreach (Map mp in Maps)
            {
                mp.Save();
            }
        }
    }
}
