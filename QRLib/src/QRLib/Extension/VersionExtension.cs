/*
 * Adds a ToUShort extension on Version that delegates to CommonUtils.ConvertVersionToUShort.
 */
using Common;
using System;
namespace QRLib.Extension {
    public static class VersionExtension {
        public static ushort ToUShort(this Version v) => CommonUtils.ConvertVersionToUShort(v);
    }
}
