/*
 * Pairs a Version with the version it is CompatibleTo, set through either constructor or the
 * property setters.
 */
using System;

namespace QRLib.Data {
    public class CompatibleVersion {
        public Version Version { get; set; }
        public Version CompatibleTo { get; set; }

        public CompatibleVersion() {
        }

        public CompatibleVersion(Version version, Version compatibleTo) {
            this.Version = version;
            this.CompatibleTo = compatibleTo;
        }
    }
}
