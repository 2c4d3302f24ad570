/*
 * Walks the loaded package with an address visitor, checks each collected address against the
 * address database and the country list, and returns the visitor's tree with entries for passing
 * addresses removed. Each validate call creates a fresh visitor, and CheckAddresses then reads
 * that visitor's address dictionary and writer, so it must run after the package walk.
 */
using AddressEngine;
using Norrivio.Xsb.Internal.Model;
using Norrivio.Xsb.Model;
using Norrivio.Xsb.Model.Visitors;
using System.Collections.Generic;
using System.Linq;
using Norrivio.Xsb.Utils;

namespace dravatro.Common
{
    public class AddressValidation
    {
        private AddressValidationVisitor<object> visitor;
        private AddressEngine.AddressDatabase _addressDB;
        List<string> countries;

        public AddressValidation(AddressDatabase addressDB)
        {
            _addressDB = addressDB;
            // The country list is read only once here, so this instance does not see later changes
            // to the cache.
            countries = Program.classifiersGlobalCache.GetValues("Страны").ToList();
        }

        public Norrivio.Xsb.Internal.Model.TreeElement validate(bool setGARCodes = false)
        {
            visitor = new AddressValidationVisitor<object>();

            Program.package.Accept<PropDesc, object>(visitor, null);

            CheckAddresses(setGARCodes);

            visitor.Writer.DeleteUnusedNodes();
            return visitor.Writer.RootElement;
        }

        private void CheckAddresses(bool setGARCodes = false)
        {
            foreach (KeyValuePair<TreeElement, Адрес> p in visitor.PlainAddressesDict)
            {
                if (p.Value != null)
                {
                    Адрес address = p.Value;
                    // Addresses with empty print text are skipped: their tree element stays and
                    // validКЛАДР keeps its previous value.
                    if (!string.IsNullOrEmpty(address.ДляПечати))
                    {
                        if (EntityModelAddress.CheckAddressAgainstDB(
                            address, 
                            _addressDB, 
                            setGARCodes)
                            && CheckCountry(address.Страна))
                        {
                            visitor.Writer.RemoveElement(p.Key);
                            address.validКЛАДР = true;
                        }
                        else
                        {
                            address.validКЛАДР = false;
                        }
                    }
                }
            }
        }

        public bool CheckCountry(string country)
        {
            // This literal name is accepted even when the cached list lacks it.
            if (country == "Российская Федерация" || countries.Contains(country))
                return true;
            else
                return false;
        }

    }
}
