/*
 * Separate on and off bits mean None sets neither, while PrintOn | PrintOff is 3.
 */
using System;

namespace Norrivio.Xsb.Internal
{
    [Flags]
    internal enum XsbOptions
    {
        None = 0,
        PrintOn = 1,
        PrintOff = 2,
        StoreOn = 4,
        StoreOff = 8,
    }
}
