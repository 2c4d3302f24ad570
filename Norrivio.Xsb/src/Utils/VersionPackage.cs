/*
 * Explicit values keep Version at 0 and Program at 1 even if the members are reordered.
 */
using System;

namespace Norrivio.Xsb.Utils
{
    public enum VersionPackage
    {
        Version = 0,
        Program = 1,
    }
}
