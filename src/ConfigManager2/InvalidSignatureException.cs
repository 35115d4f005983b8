using System;

namespace LORRIVEX.Utils.ConfigManager2
{
    /// <summary>
    /// an exception when the signature is invalid
    /// </summary>
    public class InvalidSignatureException : Exception
    {
        /// <summary>
        /// Carries only a message; no inner exception is kept.
        /// </summary>
        public InvalidSignatureException(string message) : base (message)
        {
            
        }
    }
}
