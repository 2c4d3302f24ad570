/*
 * Maps a library version to a package label by checking five fixed version thresholds. A version
 * above every threshold gets an empty string.
 */
namespace Fenvovia
{
    using System;

    public class VersionQrPackHelper
    {
        static readonly Version ver14 = new Version("0.0.2.69");
        static readonly Version ver13 = new Version("0.0.2.58");
        static readonly Version ver12 = new Version("0.0.2.57");
        static readonly Version ver11 = new Version("0.0.2.51");
        static readonly Version ver10 = new Version("0.0.2.45");

        public static string GetPackageVersion(Version versionQrLib)
        {
            string retValue = string.Empty;


            if (versionQrLib <= ver14)
            {
                retValue = "1.4";
            }

            if (versionQrLib <= ver13)
            {
                retValue = "1.3";
            }

            if (versionQrLib <= ver12)
            {
                retValue = "1.2";
            }

            if (versionQrLib <= ver11)
            {
                retValue = "1.1";
            }

            if (versionQrLib <= ver10)
            {
                retValue = "1.0";
            }

            return retValue;
        }
    }
}
