using System;

namespace G2Map.GameHandler
{
    /// <summary>
    /// An image that could not be loaded; the message says why, for the user.
    /// </summary>
    public class ROMLoaderException : Exception
    {
        public ROMLoaderException(string message)
            : base(message)
        {
        }
    }
}
