/*
 * Holds a bit-flag enum of location picture point types inside an otherwise empty class.
 */
using System;

namespace JaldaTra.Shared
{
    public class clsBTypeWS
    {
        public clsBTypeWS()
        {
        }

        /// <summary>
        /// Each member is a single distinct bit, so members combine with bitwise OR. For example,
        /// Lock | S10 is 5, and None (0) means that no flag is set.
        /// </summary>
        [Flags]
        public enum enuLocationPicturePointTypeMask : Int32
        {
            None = 0, // 00000000000000000000000000000000

            Lock = 1, // 00000000000000000000000000000001

            OnlineBoard = 2, // 00000000000000000000000000000010

            S10 = 4, // 00000000000000000000000000000100

            S40 = 8, // 00000000000000000000000000001000

            FreeText = 16, // 00000000000000000000000000010000

            NormalLock = 32, // 00000000000000000000000000100000
            OnlineLock = 64, // 00000000000000000000000001000000
            S20 = 128 // 00000000000000000000000010000000
        }
    }
}
