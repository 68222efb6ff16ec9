/*
 * Base for map events: owning game, identifier, tile position and ROM offset, with an empty Save.
 */
namespace G2Map.GameHandler {
    public class Event {
        public Game Parent { get; set; }
        public int Identifier { get; set; }
        
        public byte X { get; set; }
        public byte Y { get; set; }

        public uint Offset { get; set; }

        public const int SizePixels = 16;

        public void Save() {
        }
    }
}
