/*
 * Builds "region, raion" text for a pair of ids. It first looks in per-id dictionaries, otherwise
 * composes the text from database records.
 */
namespace AddressEngine {
    using System.Collections.Generic;
    using System.Text;
    using Norrivio.Xsb.Model;

    public class RegionRaionStringCache {
        private Dictionary<long, string> raionCache = new Dictionary<long, string>();
        private Dictionary<long, string> regionCache = new Dictionary<long, string>();
        private AddressDatabase addressDb;

        public RegionRaionStringCache(AddressDatabase addressDb) { 
            this.addressDb = addressDb;
        }

        public string GetString(long regionId, long raionId) {
            // A raion id of 0 means region only and looks in regionCache by regionId; any other
            // value looks in raionCache by raionId alone.
            if (raionId != 0) { 
                if (raionCache.TryGetValue(raionId, out string v)) {
                    return v;
                }
                return this.MakeString(regionId, raionId);
            }
            if (regionCache.TryGetValue(regionId, out string v1)) {
                    return v1;
                }


            return this.MakeString(regionId, raionId);
        }

        private string MakeString(long regionId, long raionId) {
            // A part is left out when the database returns null, so two misses give "". A found
            // raion is always preceded by ", ".
            var sb = new StringBuilder(80);
            var regionModel = addressDb.GetPreferablyNotDeprecatedRegion(regionId);
            if (regionModel != null) { 
                sb.Append(AddressSubstitutions.Instance().Substitute(regionModel.FullName(addressDb)));
            }

            if (raionId != 0) {
                var raionModel = addressDb.GetPreferablyNotDeprecatedRaion(raionId);
                if (raionModel != null) {
                    sb.Append(", ");
                    sb.Append(raionModel?.FullName(addressDb));
                }

            }
            return sb.ToString();
        }

    }
}
