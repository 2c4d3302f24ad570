/*
 * Loads parsed address reference lists into the LiteDB database held by an AddressDatabase, with
 * one method each for abbreviations, regions, raions, towns and streets. Each method gets its
 * collection from the shared DB, inserts the records, builds indexes after inserting, checkpoints
 * and prints a summary to the console. Abbreviations, regions and raions skip records that are
 * already stored. Towns and streets are inserted without checking for existing records.
 * importTowns prints per-region town counts by reading the Region collection, so it prints no
 * per-region lines when no regions have been imported.
 */
using Norrivio.Xsb.Model;
using LiteDB;
using System.Linq.Expressions;
using System.Xml.Linq;

namespace AddressEngine
{
    public class AddressDataImport {
        protected AddressDatabase _addressDb;

        public AddressDataImport(AddressDatabase addressDb)
        {
            this._addressDb = addressDb;
        }

        public void importSocr(List<Socr> listOfSocr)
        {
            ILiteCollection<Socr> socrColl = _addressDb.DB.GetCollection<Socr>();

            foreach(Socr socr in listOfSocr)
            {
                // Duplicates are detected by ShortName alone, so an incoming abbreviation whose
                // ShortName is already stored is dropped even if its other fields differ.
                var existingSocr = socrColl.FindOne(sc => sc.ShortName == socr.ShortName);
                if (existingSocr == null)
                    socrColl.Insert(socr);
            }

            // Checkpoint flushes LiteDB's log into the data file before the count is read and
            // reported.
            _addressDb.DB.Checkpoint();
            Console.WriteLine($"Abbreviations (socr) in the database: {socrColl.Query().Count()}");

            Console.WriteLine("Abbreviations (socr) OK");
        }

        public void importRegions(List<Region> listOfRegions)
        {
            ILiteCollection<Region> regionsColl = _addressDb.DB.GetCollection<Region>();

            foreach(Region r in listOfRegions)
            {
                // Existing regions are kept as they are, not updated; only ids not yet present are
                // inserted.
                var existingRegion = regionsColl.FindById(r.Id);
                if (existingRegion == null)
                    regionsColl.Insert(r);
            }

            // EnsureIndex does nothing when the index already exists, so a repeated import does
            // not rebuild these indexes.
            regionsColl.EnsureIndex(x => x.Id);
            regionsColl.EnsureIndex(x => x.ObjectId);

            var regions = regionsColl.Query().ToList();

            Console.WriteLine("Regions in the database:");
            foreach (var region in regions)
            {
                Console.WriteLine(region.Id.ToString() + " " + region.Name);
            }

            _addressDb.DB.Checkpoint();
            Console.WriteLine("Regions OK");
        }

        public void importRaions(List<Raion> listOfRaions)
        {
            var raionsColl = _addressDb.DB.GetCollection<Raion>();

            foreach(Raion r in listOfRaions)
            {
                var existingRaion = raionsColl.FindById(r.Id);
                if (existingRaion == null)
                    raionsColl.Insert(r);
            }

            // Raions are indexed by Region, which the raion queries in AddressDatabase filter on,
            // and by ObjectId, which the lookups there match on.
            raionsColl.EnsureIndex(x => x.Region);
            raionsColl.EnsureIndex(x => x.ObjectId);

            _addressDb.DB.Checkpoint();
            Console.WriteLine("Raions OK");
        }

        public void importTowns(List<Town> listOfTowns)
        {
            var townsColl = _addressDb.DB.GetCollection<Town>();

            int i = 0;
            foreach(Town t in listOfTowns)
            {
                townsColl.Insert(t);
                i++;
                // Integer division makes this true only on multiples of 5000. For i = 10000,
                // 10000/5000*5000 is 10000. For i = 10001 it is also 10000, so the test fails. The
                // log is therefore flushed every 5000 records.
                if (i/5000 * 5000 == i) {
                    _addressDb.DB.Checkpoint();
                    Console.WriteLine($"Вставлено {i} записей по населенным пунктам");
                }
            }

            townsColl.EnsureIndex(x => x.Region);
            townsColl.EnsureIndex(x => x.Raion);
            townsColl.EnsureIndex(x => x.Id);
            townsColl.EnsureIndex(x => x.ObjectId);

            _addressDb.DB.Checkpoint();

            Console.WriteLine("Towns in the database:");
            // This runs one count query per region, and it matches towns by comparing their Region
            // with the region's ObjectId.
            foreach (var region in _addressDb.DB.GetCollection<Region>().Query().ToList())
            {
                Console.WriteLine($"{region.Name} - {townsColl.Query().Where(t => t.Region == region.ObjectId).Count()} населенных пунктов");
            }

            Console.WriteLine("Towns OK");
        }

        public void importStreets(List<Street> listOfStreets, Microsoft.Extensions.Logging.ILogger? logger = null)
        {
            var streetsColl = _addressDb.DB.GetCollection<Street>();

            int i = 0;
            foreach(Street s in listOfStreets)
            {
                // Streets whose T is 0 are skipped and are not counted in i. Elsewhere, lookups
                // match T against a town's ObjectId.
                if (s.T == 0) {
                  continue;
                }
                else
                {
                    streetsColl.Insert(s);
                    i++;
                    if (i/5000 * 5000 == i) {
                        _addressDb.DB.Checkpoint();
                        Console.WriteLine($"Вставлено {i} записей по улицам");
                    }
                }
            }

            // These indexes back the street queries on T and Z in AddressDatabase.
            streetsColl.EnsureIndex(street => street.T);
            streetsColl.EnsureIndex(street => street.Z);

            _addressDb.DB.Checkpoint();

            Console.WriteLine($"Streets in the database: {streetsColl.Query().Count()}");

            Console.WriteLine("Streets OK");
        }

    }
}
