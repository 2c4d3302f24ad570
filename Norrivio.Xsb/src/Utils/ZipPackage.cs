/*
 * Mutable struct: assignment copies it, so changing a copy leaves the original untouched.
 */
namespace Norrivio.Xsb.Utils
{
    public struct ZipPackage
    {
        public string package;
        public string review;
        public bool extractedFromVersionBeforeZippedFileFormatImplementation;
        public bool newFormat;
    }
}
