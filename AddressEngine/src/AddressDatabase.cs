/*
 * Wraps a LiteDB file of address reference data (regions, raions, towns, streets and
 * abbreviations) and answers queries over it for dropdown lists, address validation, deprecation
 * checks and lookups by town code or zip code. The constructor opens the database, stores one
 * collection handle per type in public fields and prints record counts; the query methods then
 * read through those fields. Records link to their parent level by ObjectId. Lookups by ObjectId
 * are written to handle more than one match and sort by the deprecation flag so that a
 * non-deprecated record is preferred. Dispose releases the database and sets the collection fields
 * to null.
 */
using System.Linq.Expressions;
using Norrivio.Xsb.Model;
using LiteDB;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System.Xml.Linq;

namespace AddressEngine
{

    /// <summary>
    /// These are per-level flags filled by GetDeprecationStatus. A level stays false when it was
    /// not checked or no matching record was found.
    /// </summary>
    public class DeprecationStatuses
    {
        public bool regionIsDeprecated { get; set; }
        public bool raionIsDeprecated { get; set; }
        public bool townIsDeprecated { get; set; }
        public bool streetIsDeprecated { get; set; }
    }

    /// <summary>
    /// This is the result of checkAddressAgainstDB. It holds the code of each level that matched
    /// and valid, which is set only when every supplied level matched.
    /// </summary>
    public class CheckAddressAgainstDBResult
    {
        public long regionCode { get; set; }
        public long raionCode { get; set; }
        public long townCode { get; set; }
        public long streetCode { get; set; }
        public bool valid { get; set; }

    }

    /// <summary>
    /// Holds the names and codes resolved for a town code or a zip code. A level that cannot be
    /// resolved is left at its defaults.
    /// </summary>
    public class AddressDictRefs
    {
        public string regionName { get; set; }
        public long regionCode { get; set; }

        public string raionName { get; set; }
        public long raionCode { get; set; }

        public string townName { get; set; }
        public long townCode { get; set; }

        public string streetName { get; set; }
        public long streetCode { get; set; }
    }

    public class AddressDatabase : IDisposable
    {
        /// <summary>
        /// These handles are taken once in the constructor and shared by all query methods. Dispose
        /// sets them to null.
        /// </summary>
        public ILiteCollection<Region> regionsColl;
        public ILiteCollection<Raion> raionsColl;
        public ILiteCollection<Town> townsColl;
        public ILiteCollection<Street> streetsColl;
        public ILiteCollection<Socr> socrColl;

        private bool disposedValue;

        public LiteDatabase DB { get; }
        public static string DefaultDatabaseFilename = "AddressDB.db";

        public AddressDatabase(string? databaseFilename = null, bool readOnly = true)
        {
            string filename = (databaseFilename ?? DefaultDatabaseFilename);
            string connectionString;
            // Read-only mode is used only for a file that already exists. Otherwise the bare
            // filename becomes the connection string, so LiteDB opens the file writable and
            // creates it if missing, even when readOnly is true.
            if (readOnly && File.Exists(filename))
            {
                connectionString = $"Filename={filename};Readonly=true";
            } else {
                connectionString = filename;
            }
            DB = new LiteDatabase(connectionString);
            // This changes the global BsonMapper, so it applies to every mapping done through the
            // global mapper in the process, not just this database. Strings keep their leading and
            // trailing spaces.
            BsonMapper.Global.TrimWhitespace = false;
            regionsColl = DB.GetCollection<Region>();
            raionsColl = DB.GetCollection<Raion>();
            townsColl = DB.GetCollection<Town>();
            streetsColl = DB.GetCollection<Street>();
            socrColl = DB.GetCollection<Socr>();
            DbStatusOutput();
            // The cache is handed this instance, so it is created last, after the collection
            // fields are set.
            regionRaionStringCache = new RegionRaionStringCache(this);
        }

        private void DbStatusOutput()
        {
            Console.WriteLine("Address DB initialized. Schema version " + DB.UserVersion);

            // GetCollection<T>() names each collection after its type, so these literal names must
            // match the model class names.
            if(DB.CollectionExists("Region")) {
                Console.WriteLine("Regions in the database: " + DB.GetCollection<Region>().LongCount());
            }
            if(DB.CollectionExists("Raion")) {
                Console.WriteLine("Raions in the database: " + DB.GetCollection<Raion>().LongCount());
            }

            if(DB.CollectionExists("Town")) {
                Console.WriteLine("Towns/villages in the database: " + DB.GetCollection<Town>().LongCount());
            }
            if(DB.CollectionExists("Street")) {
                Console.WriteLine("Streets in the database: " + DB.GetCollection<Street>().LongCount());
            }
            if(DB.CollectionExists("Socr")) {
                Console.WriteLine("Shorthands in the database: " + DB.GetCollection<Socr>().LongCount());
            }
        }

        public static int SchemaVersion = 4;

        public List<DropdownRegion> GetDropdownListOfRegions(string nameFilterLowercase = "")
        {
            var dropdownRegions = new List<DropdownRegion>();

            List<Region> regions;

            // With a filter, only regions whose Name starts with the given text are loaded,
            // because the % is appended to make a prefix LIKE.
            if(!String.IsNullOrEmpty(nameFilterLowercase)) {
                regions = regionsColl.Query()
                                     .Where("$.Name LIKE @0", nameFilterLowercase + "%")
                                     .ToList();
            }
            else
            {
                regions = regionsColl.Query()
                                     .ToList();
            }

            // Sorting happens in memory, first by RegionSocrSortFunction's rank and then by name.
            // For example, a region with Socr "респ" (rank 20) comes before one with "обл" (rank
            // 50).
            IEnumerable<Region> prioritizedRegions = regions
                                                        .OrderBy(reg => RegionSocrSortFunction(reg.Socr))
                                                        .ThenBy(reg => reg.Name);

            foreach (Region r in prioritizedRegions)
            {
                dropdownRegions.Add(new DropdownRegion(r, this));
            }

            // DistinctBy keeps the first item for each label, so among regions that give the same
            // label, the one ranked earlier above is kept.
            return dropdownRegions.DistinctBy(r => r.label).ToList();
        }

        public List<DropdownRaion> GetDropdownListOfRaions(long regionCode, string nameFilterLowercase = "")
        {
            var dropdownRaions = new List<DropdownRaion>();

            List<Raion> raions;

            if(!String.IsNullOrEmpty(nameFilterLowercase)) {
                // The region code is written into the query text, and the name prefix is passed as
                // parameter @0.
                raions = raionsColl.Query()
                                  .Where("$.Region=" + regionCode + " AND $.Name LIKE @0", nameFilterLowercase + "%")
                                  .OrderBy(rn => rn.Name)
                                  .ToList();
            }
            else
            {
                raions = raionsColl.Query()
                                 .Where("$.Region=" + regionCode)
                                 .OrderBy(rn => rn.Name)
                                 .ToList();
            }

            foreach (Raion r in raions)
            {
                dropdownRaions.Add(new DropdownRaion(r, this));
            }

            // Duplicate labels collapse to the first raion in name order.
            return dropdownRaions.DistinctBy(r => r.label).ToList();
        }

        /// <summary>
        /// Towns with these abbreviations are listed first in town dropdowns and get the b flag.
        /// </summary>
        public static List<string> FirstOrderTownSocr = new List<string> { "г", "г." };

        public List<DropdownTown> GetDropdownListOfTowns(long regionCode, long raionCode, string nameFilter = "")
        {
            var dropdownTowns = new List<DropdownTown>();

            var regionFilter = "";
            var raionFilter = "";
            var nameFilterStr = "";
            var nameFilterArg = "";
            // The raion clause is added only together with a region clause, so raionCode is
            // ignored when regionCode is 0.
            if (regionCode != 0) {
                regionFilter = $"$.Region={regionCode} ";
                if (raionCode != 0) {
                    raionFilter = $" AND $.Raion={raionCode} ";
                }
            }
            if (!String.IsNullOrEmpty(nameFilter)) {
                // AND is added only when a region clause comes before it. For regionCode 77,
                // raionCode 0 and nameFilter "Мос", the query is "$.Region=77  AND $.Name LIKE @0"
                // with @0 = "%мос%". That makes it a lowercased substring match rather than a
                // prefix match.
                nameFilterStr = $"{(regionCode != 0 ? " AND" : "")} $.Name LIKE @0";
                nameFilterArg = $"%{nameFilter.ToLower()}%";
            }

            // With no filters at all, the expression "true" selects every town. @0 is still passed
            // in that case, as an empty string.
            List<Town> towns = townsColl.Query()
                                        .Where(String.IsNullOrEmpty(regionFilter+raionFilter+nameFilterStr) ? "true" : regionFilter+raionFilter+nameFilterStr, nameFilterArg)
                                        .ToList();

            // OrderByDescending on a bool puts towns whose Socr is in FirstOrderTownSocr ahead of
            // the rest, and then orders by name.
            IEnumerable<Town> prioritizedTowns = towns
                                                    .OrderByDescending(t => FirstOrderTownSocr.Contains(t.Socr))
                                                    .ThenBy(t => t.Name);

            foreach (Town town in prioritizedTowns)
            {
                // These assignments change the loaded Town objects in memory only; nothing is
                // written back to the collection.
                town.PrntStr = regionRaionStringCache.GetString(town.Region, town.Raion);
                if(town.Deprecated) {
                    town.i = true;
                }
                if(FirstOrderTownSocr.Contains(town.Socr)) {
                    town.b=true;
                }
                dropdownTowns.Add(new DropdownTown(town));
             }

             var newDT = new List<DropdownTown>();
             DropdownTown prevDT = null;
             // Sorting by label and then value.i puts an entry with i false before one with i
             // true. Only the first entry in each run of equal labels is kept, so a town flagged i
             // above is dropped when another has the same label and i false. The returned list is
             // in label order, not the priority order built above.
             foreach(DropdownTown dt in dropdownTowns.OrderBy(x => x.label).ThenBy(x => x.value.i))
             {
                if(prevDT != null && prevDT.label == dt.label) continue;
                newDT.Add(dt);
                prevDT = dt;
             }

            return newDT;
        }

        public List<DropdownStreet> GetDropdownListOfStreets(long townCode, string nameFilterLowercase = "")
        {
            var dropdownStreets = new List<DropdownStreet>();

            List<Street> streets;
            if(!String.IsNullOrEmpty(nameFilterLowercase)) {
                // Streets are selected by T equal to townCode. With a filter, N must also start
                // with the given text.
                streets = streetsColl.Query()
                  .Where("T=" + townCode + " AND $.N LIKE @0", nameFilterLowercase + "%")
                  .ToList();
            }
            else
            {
                streets = streetsColl.Query()
                 .Where("T=" + townCode)
                 .ToList();
            }

            foreach (Street street in (from s in streets orderby s.N select s).ToList())
            {
                dropdownStreets.Add(new DropdownStreet(street));
            }

            var newDS = new List<DropdownStreet>();
            DropdownStreet prevDT = null;
            // This uses the same deduplication as for towns. Within equal labels, an entry with D
            // false sorts first and is the one kept, and the result is in label order.
            foreach(DropdownStreet dt in dropdownStreets.OrderBy(x => x.label).ThenBy(x => x.value.D))
            {
                if(prevDT != null && prevDT.label == dt.label) continue;
                newDS.Add(dt);
                prevDT = dt;
            }

            return newDS;
        }

        public List<string> StreetSocrList()
        {
            // Returns the ShortName of every abbreviation whose Street flag is true.
            return socrColl.Query()
                .Where(soc => soc.Street == true)
                .Select(soc => soc.ShortName)
                .ToList();

        }

        private RegionRaionStringCache regionRaionStringCache;

        public string Socr2FullType(string socr2Find)
        {
            // An unknown abbreviation is returned unchanged: with no record whose ShortName is
            // "xyz", Socr2FullType("xyz") returns "xyz".
            Socr? socr = socrColl.FindOne(sc => sc.ShortName == socr2Find);

            if(socr != null) {
                return socr.Name;
            }
            return socr2Find;
        }

        /// <summary>
        /// Checks top-down that each supplied level exists under its parent. The region must match
        /// by exact Name; raion, town and street are checked only when their name is non-empty.
        /// Town and street are matched by comparing FullName() case-insensitively with townFullName
        /// and streetFullName. townName and streetName only decide whether that level is checked.
        /// Codes of levels matched before a failure stay in the result even though valid is false.
        /// </summary>
        public CheckAddressAgainstDBResult checkAddressAgainstDB(
            string regionName,
            string raionName,
            string townName,
            string streetName,
            string townFullName,   // Nasel_Punkt.Naselen_Punkt, in case we don't have nas punkt itself
            string streetFullName
        )
        {
            var returnValue = new CheckAddressAgainstDBResult();
            returnValue.valid = false;

            var region = regionsColl.Query().Where(reg => reg.Name == regionName).FirstOrDefault();
            if(region == null) {
                return returnValue;
            }
            returnValue.regionCode = region.ObjectId;

            Raion? raion = null;
            if(!String.IsNullOrEmpty(raionName)) {
                raion = raionsColl.Query().Where(rai => rai.Name == raionName && rai.Region == region.ObjectId).FirstOrDefault();
                if(raion == null)
                {
                    return returnValue;
                }
                returnValue.raionCode = raion.ObjectId;
            }

            Town? town = null;
            if(!String.IsNullOrEmpty(townName)) {
                long raionFilter;
                // Without a raion, only towns whose Raion is 0 in that region are candidates. A
                // town that belongs to a raion is not found unless raionName is given.
                if(raion == null) {
                    raionFilter = 0;
                }
                else
                {
                    raionFilter = raion.ObjectId;
                }
                var allTowns = townsColl.Query().Where(tn => tn.Raion == raionFilter && tn.Region == region.ObjectId).ToList();
                // FullName() is evaluated in memory on the list loaded above, and the first match
                // wins.
                town = allTowns.Where(tn => tn.FullName().ToLower() == townFullName.ToLower()).ToList().FirstOrDefault();
                if(town == null) {
                    return returnValue;
                }
                returnValue.townCode = town.ObjectId;
            }
            if(!String.IsNullOrEmpty(streetName)) {
                // A street is checked only against a matched town, so a street name given with an
                // empty town name makes the result invalid.
                if(town == null) {
                    return returnValue;
                }
                Street? street = null;

                var allStreets = streetsColl.Query().Where(st => st.T == town.ObjectId).ToList();
                street = allStreets.Where(st => st.FullName().ToLower() == streetFullName.ToLower()).ToList().FirstOrDefault();

                if(street == null) {
                    return returnValue;
                }
                // The street code reported is its O value, while the other levels report ObjectId.
                returnValue.streetCode = street.O;
            }
            returnValue.valid = true;
            return returnValue;
        }


        /// <summary>
        /// Matches each level by code and by exact full name, preferring a non-deprecated record
        /// among those that share a code. It returns null when regionName is empty, and
        /// regionIsDeprecated is always false. Each level is checked only if the one before it was
        /// found. The first level not found ends the search, leaving its flag and those below it
        /// false. The town query filters by region and code, not by raion.
        /// </summary>
        public DeprecationStatuses GetDeprecationStatus(
            string regionName,
            long regionCode,
            string raionName,
            long raionCode,
            string townName,
            long townCode,
            string streetName,
            long streetCode
        )
        {
            var dprec = new DeprecationStatuses();
            if(String.IsNullOrEmpty(regionName)) { return null; }

            dprec.regionIsDeprecated = false;

            if(!String.IsNullOrEmpty(raionName)) {
                Raion raion = null;
                // Ordering by Deprecated puts false before true, so a non-deprecated raion is
                // compared first when several records share the code.
                var allRaions = raionsColl.Query().Where(rn => rn.Region == regionCode && rn.ObjectId == raionCode).OrderBy(rn => rn.Deprecated).ToList();
                foreach (Raion rn in allRaions)
                {
                    if (rn.FullName(this) == raionName)
                    {
                        raion = rn;
                        break;
                    }
                }
                if (raion == null)
                {
                    return dprec;
                }
                dprec.raionIsDeprecated = raion.Deprecated;
            }

            if(String.IsNullOrEmpty(townName)) {
                return dprec;
            }

            Town town = null;
            var allTowns = townsColl.Query().Where(tn => tn.Region == regionCode && tn.ObjectId == townCode).OrderBy(tn => tn.Deprecated).ToList();
            foreach (Town tn in allTowns)
            {
                if (tn.FullName() == townName)
                {
                    town = tn;
                    break;
                }
            }
            if (town == null)
            {
                return dprec;
            }
            dprec.townIsDeprecated = town.Deprecated;

            if(String.IsNullOrEmpty(streetName)) {
                return dprec;
            }
            Street? street = null;
            // Streets are matched by T, O and full name, ordered by D so that a record with D
            // false is compared first.
            var allStreets = streetsColl.Query().Where(st => st.T == town.ObjectId && st.O == streetCode).OrderBy(st => st.D).ToList();
            foreach (Street st in allStreets)
            {
                if (st.FullName() == streetName)
                {
                    street = st;
                    break;
                }
            }

            if (street == null)
            {
                return dprec;
            }
            dprec.streetIsDeprecated = street.D;
            return dprec;
        }

        // Резолвинг в имена регионов и районов по коду города
        public AddressDictRefs GetRegionAndRaionByTown(long townCode, ILogger logger = null)
        {
            // Uses the first town record with the given code; a raion is resolved only when the
            // town's Raion is non-zero. If the raion or region cannot be resolved, an empty
            // AddressDictRefs is returned instead of a partial one. An unknown town code also
            // yields an empty result.
            var returnValue = new AddressDictRefs();

            IEnumerable<Town> resolvedTowns = townsColl.Find(twn => twn.ObjectId == townCode, 0, int.MaxValue);
            if (resolvedTowns.Any())
            {
                var resolvedTown = resolvedTowns.First();
                if (resolvedTown.Raion != 0)
                {
                    returnValue.raionCode = resolvedTown.Raion;
                    var raion = GetPreferablyNotDeprecatedRaion(resolvedTown.Raion);
                    if (raion != null)
                    {
                        returnValue.raionName = raion.FullName(this);
                    }
                    else
                    {
                        return new AddressDictRefs();
                    }
                }
                returnValue.regionCode = resolvedTown.Region;
                var region = GetPreferablyNotDeprecatedRegion(resolvedTown.Region);
                if (region != null)
                {
                    returnValue.regionName = AddressSubstitutions.Instance().Substitute(region.FullName(this)); // Город  Санкт-Петербург -> Санкт-Петербург
                }
                else
                {
                    return new AddressDictRefs();
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Returns a raion with the given ObjectId, taking one with Deprecated false first because
        /// false sorts before true; returns null when none exists.
        /// </summary>
        public Raion GetPreferablyNotDeprecatedRaion(long raionId)
        {
            IEnumerable<Raion> resolvedRaions = raionsColl.Find(rn => rn.ObjectId == raionId, 0, int.MaxValue);
            if (resolvedRaions.Any())
            {
                return resolvedRaions.OrderBy(rn => rn.Deprecated).First();
            }
            return null;
        }

        /// <summary>
        /// Same selection as GetPreferablyNotDeprecatedRaion, applied to regions.
        /// </summary>
        public Region GetPreferablyNotDeprecatedRegion(long regionId)
        {
            IEnumerable<Region> resolvedRegions = regionsColl.Find(rg => rg.ObjectId == regionId, 0, int.MaxValue);
            if (resolvedRegions.Any())
            {
                return resolvedRegions.OrderBy(rg => rg.Deprecated).First();
            }
            return null;
        }

        /// <summary>
        /// Fills in only the levels the zip code determines uniquely. Non-deprecated streets whose
        /// Z equals the code give a set of distinct T values. The town is set only when exactly one
        /// T remains, and raion and region are set only when the non-deprecated towns share a
        /// single value. For example, if the streets lie in two towns of one region but different
        /// raions, only regionCode and regionName are set.
        /// </summary>
        public AddressDictRefs ResolveAddressByZipCode(string zipCode, ILogger logger)
        {
            Microsoft.Extensions.Logging.ILogger _logger = (Microsoft.Extensions.Logging.ILogger)logger;
            var returnValue = new AddressDictRefs();

            var towns = new List<long>();
            var raions = new List<long>();
            var regions = new List<long>();

            var streets = streetsColl.Find(strt => strt.Z == zipCode && strt.D == false).ToList();
            if(_logger!=null) _logger.LogInformation("Streets found by zip code: {0}", streets.Count);
            foreach(Street st in streets) {
                if(!towns.Contains(st.T)) {
                    towns.Add(st.T);
                }
            }
            if(_logger != null) _logger.LogInformation("Towns found: {0}", towns.Count);
            if(towns.Count == 1) {
                try {
                    var townID = towns.First();
                    // If no non-deprecated town has this code, FindOne returns null and the member
                    // access throws. The catch then resets the town to code 0 and an empty name.
                    var town = townsColl.FindOne(twn => twn.ObjectId == townID && twn.Deprecated == false);
                    returnValue.townCode = town.ObjectId;
                    returnValue.townName = town.FullName();
                }
                catch (Exception e) {
                    returnValue.townCode = 0;
                    returnValue.townName = "";
                }
                if(_logger != null) _logger.LogInformation("Town resolved - {0}, {1}", returnValue.townCode, returnValue.townName);
            }
            foreach(long townIntID in towns) {
                var town = townsColl.FindOne(twn => twn.ObjectId == townIntID && twn.Deprecated == false);
                // A town with no non-deprecated record is skipped and adds no raion or region.
                if(town == null) continue;
                if(!raions.Contains(town.Raion)) {
                    raions.Add(town.Raion);
                }
                if(!regions.Contains(town.Region)) {
                    regions.Add(town.Region);
                }
            }

            if(_logger != null) _logger.LogInformation("Raions found: {0}", raions.Count);
            if(_logger != null) _logger.LogInformation("Regions found: {0}", regions.Count);

            if(raions.Count == 1) {
                var raionCode = raions.First();
                try {
                    var raion = raionsColl.FindOne(rn => rn.ObjectId == raionCode && rn.Deprecated == false);
                    // raionCode is assigned before the name is read. If no non-deprecated raion
                    // matches, the code stays set and the name becomes empty.
                    returnValue.raionCode = raionCode;
                    returnValue.raionName = raion.FullName(this);
                }
                catch(Exception e) {
                    returnValue.raionName = "";
                }
            }

            if(regions.Count == 1) {
                var regionCode = regions.First();
                var region = regionsColl.FindOne(rgn => rgn.ObjectId == regionCode && rgn.Deprecated == false);
                // The region code is kept even when no non-deprecated region record is found, and
                // the name is then empty.
                returnValue.regionCode = regionCode;
                returnValue.regionName = region != null ? region.FullName(this) : "";
            }

            return returnValue;
        }

        /// <summary>
        /// Ranks region abbreviations for dropdown order after lowercasing them, and lower ranks
        /// sort first. Unlisted abbreviations get 10, so they come before "респ" (20), "ао" (30),
        /// "край" (40), "обл" (50), "аобл" (60) and "г" (70). For example, "Обл" lowercases to
        /// "обл" and ranks 50.
        /// </summary>
        private int RegionSocrSortFunction(string socr)
        {
            var socrlc = socr.ToLower();
            switch(socrlc) {
                case "респ": return 20;
                case "респ.": return 20;
                case "чувашия": return 20;
                case "ао": return 30;
                case "а.окр.": return 30;
                case "округ": return 30;
                case "край": return 40;
                case "обл": return 50;
                case "обл.": return 50;
                case "аобл": return 60;
                case "а.обл.": return 60;
                case "г": return 70;
                case "г.": return 70;
                case "г.ф.з.": return 70;
                default: return 10;
            }
        }

        #region IDisposable Support
        /// <summary>
        /// The database is disposed only when called with disposing true, the collection fields are
        /// cleared in both cases, and disposedValue makes any later call do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    DB.Dispose();
                }

                regionsColl = null;
                raionsColl = null;
                townsColl = null;
                streetsColl = null;
                socrColl = null;

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
