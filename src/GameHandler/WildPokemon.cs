/*
 * Reads and writes wild-encounter records in the ROM. Each record is 47 bytes: map bank and
 * number, three encounter rates for morning, day and night, then seven level-and-species pairs for
 * each time of day (5 + 3 × 7 × 2 = 47). GetWildPokemon scans two tables of up to 64 records each
 * for a map and wraps the first hit in WildPokemonData, and StoreWildPokemon writes such an object
 * back over the same bytes.
 */
using System.Text;
using RHHelpers;

namespace G2Map.GameHandler
{
    public static class WildPokemon
    {
        /// <summary>
        /// One encounter slot; Description is built from the species names passed in and is
        /// refreshed only by Update, not by the property setters.
        /// </summary>
        public class PokemonEntry
        {
            public byte Level { get; set; }
            public byte ID { get; set; }

            public string Description
            {
                get;
                private set;
            }

            public PokemonEntry(byte[] data, ref uint offset, string[] names)
            {
                this.Level = data[offset++];
                this.ID = data[offset++];

                Update(this.Level, this.ID, names);
            }

            public void Update(byte newLevel, byte newID, string[] names)
            {
                this.Level = newLevel;
                this.ID = newID;

                // ID is 1-based into names, so ID 1 reads names[0].
                Description = string.Format("{0}, {1} {2}", names[ID - 1], Program.Localize.GetString(Configuration.Culture, "PokemonLevel"), Level);
            }
        }

        public class WildPokemonData
        {
            public uint DataOffset { get; private set; }

            /// <summary>
            /// These are the raw bytes from the record, which are one more than the bank and number
            /// that GetWildPokemon is asked for.
            /// </summary>
            public byte MapBank { get; set; }
            public byte MapNumber { get; set; }

            public byte RateMorning { get; set; }
            public byte RateDay { get; set; }
            public byte RateNight { get; set; }

            public PokemonEntry[] PokemonMorning { get; set; }
            public PokemonEntry[] PokemonDay { get; set; }
            public PokemonEntry[] PokemonNight { get; set; }

            public WildPokemonData(byte[] data, uint offset, string[] names)
            {
                this.DataOffset = offset;

                this.PokemonMorning = new PokemonEntry[7];
                this.PokemonDay = new PokemonEntry[7];
                this.PokemonNight = new PokemonEntry[7];

                // offset is a local copy, and each PokemonEntry advances it by 2 through ref.
                this.MapBank = data[offset++];
                this.MapNumber = data[offset++];

                this.RateMorning = data[offset++];
                this.RateDay = data[offset++];
                this.RateNight = data[offset++];

                for (int iC = 0; iC < this.PokemonMorning.Length; iC++)
                {
                    this.PokemonMorning[iC] = new PokemonEntry(data, ref offset, names);
                }

                for (int iC = 0; iC < this.PokemonDay.Length; iC++)
                {
                    this.PokemonDay[iC] = new PokemonEntry(data, ref offset, names);
                }

                for (int iC = 0; iC < this.PokemonNight.Length; iC++)
                {
                    this.PokemonNight[iC] = new PokemonEntry(data, ref offset, names);
                }
            }
        }
        
        public static WildPokemonData GetWildPokemon(Game game, byte mapBank, byte mapNumber)
        {
            uint offset = 0;

            for (int iC = 0; iC < 64; iC++)
            {
                offset = (uint)(game.GameIdent.WildPokemonOffset1 + (iC * 47));

                // Stored map values are 1-based, so map 0 in bank 3 matches the bytes 4 and 1.
                if (game.ROM.Data[offset] == mapBank + 1 &&
                    game.ROM.Data[offset + 1] == mapNumber + 1)
                {
                    return new WildPokemonData(game.ROM.Data, offset, game.PokemonNames);
                }
            }

            // The second table is searched only when the first one has no match.
            for (int iC = 0; iC < 64; iC++)
            {
                offset = (uint)(game.GameIdent.WildPokemonOffset2 + (iC * 47));

                if (game.ROM.Data[offset] == mapBank + 1 &&
                    game.ROM.Data[offset + 1] == mapNumber + 1)
                {
                    return new WildPokemonData(game.ROM.Data, offset, game.PokemonNames);
                }
            }

            // Neither table holds a record for this map.
            return null;
        }

        public static void StoreWildPokemon(Game game, WildPokemonData data)
        {
            // Writes in read order at the original offset; each array must still hold 7 entries,
            // or the write falls short of or runs past the 47-byte record.
            uint offset = data.DataOffset;

            // MapBank and MapNumber go back as they were read, still 1-based.
            game.ROM.Data[offset++] = data.MapBank;
            game.ROM.Data[offset++] = data.MapNumber;

            game.ROM.Data[offset++] = data.RateMorning;
            game.ROM.Data[offset++] = data.RateDay;
            game.ROM.Data[offset++] = data.RateNight;

            for (int iC = 0; iC < data.PokemonMorning.Length; iC++)
            {
                game.ROM.Data[offset++] = data.PokemonMorning[iC].Level;
                game.ROM.Data[offset++] = data.PokemonMorning[iC].ID;
            }

            for (int iC = 0; iC < data.PokemonDay.Length; iC++)
            {
                game.ROM.Data[offset++] = data.PokemonDay[iC].Level;
                game.ROM.Data[offset++] = data.PokemonDay[iC].ID;
            }

            for (int iC = 0; iC < data.PokemonNight.Length; iC++)
            {
                game.ROM.Data[offset++] = data.PokemonNight[iC].Level;
                game.ROM.Data[offset++] = data.PokemonNight[iC].ID;
            }
        }

        
    }
}
