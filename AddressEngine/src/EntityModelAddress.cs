/*
 * Normalizes the region, raion, town and street of an Адрес into database-style names and type
 * abbreviations. It checks them against an AddressDatabase and lists every distinct address in an
 * entity model with its result. GetAddressParts does the text work. CheckAddressAgainstDB sends
 * its output, plus the raw town and street, to the database and can copy the returned codes into
 * the address. GetAllAddreses calls CheckAddressAgainstDB for each address it collects.
 */
#nullable enable

namespace AddressEngine {
    using AddressEngine.Extentions;
    using Norrivio.Xsb.Model;
    using Norrivio.Xsb.Model.Visitors;
    using Norrivio.Xsb.Utils;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class EntityModelAddress {
        
        // возвращает true, если адрес правильный; при setGARCodes выставляет в объекте address коды КЛАДР
        public static bool CheckAddressAgainstDB(Адрес address, AddressDatabase addressDB, bool setGARCodes = false) {
            // Only the four name outputs go to the database; the town and street abbreviations are
            // not used here.
            GetAddressParts(address, out string regionName, out string raionName, out string townName, out string townSocr, out string streetName, out string streetSocr, addressDB);

            var valuesFromDb = addressDB.checkAddressAgainstDB(regionName, raionName, townName, streetName, address.Город, address.Улица);

            // Codes are written before the country test, so an address outside Russia still gets a
            // КЛАДР object.
            if (setGARCodes) {
                address.Кладр = new КЛАДР();
                address.Кладр.Код4 = AddressCodeInt2String(valuesFromDb.regionCode);
                address.Кладр.Код8 = AddressCodeInt2String(valuesFromDb.raionCode);
                address.Кладр.Код16 = AddressCodeInt2String(valuesFromDb.townCode);
                address.Кладр.Код32 = AddressCodeInt2String(valuesFromDb.streetCode);
            }

            // check only Russian Federation addresses
            if (address.Страна != "Российская Федерация") {
                // An address from any other country counts as valid, whatever the database
                // returned.
                return true;
            }

            return valuesFromDb.valid;
        }

        public static string AddressCodeInt2String(long addressDicReference) {
            // Zero maps to an empty string and any other value to its decimal text, e.g. 0 gives
            // "" and 5000 gives "5000".
            if (addressDicReference == 0) return "";

            return string.Format("{0}", addressDicReference);
        }

        public static void GetAddressParts(Адрес адрес, out string regionName, out string raionName, out string townName, out string townSocr, out string streetName, out string streetSocr, AddressDatabase addressDB) {
            regionName = "";
            if (!string.IsNullOrEmpty(адрес.Регион)) {
                // Three region spellings map to fixed names. Any other is lowercased, split on
                // spaces, stripped of tokens that Адрес.IsNotRegionSocr rejects, rejoined and
                // passed through ToMagor.
                string r = AddressSubstitutions.Instance().ConvertBackToDBVariant(адрес.Регион);
                if (r.Contains("Чувашия.")) {
                    regionName = "Чувашская Республика -";
                } else if (r.StartsWith("Кемеровская область - Кузбасс")) {
                    regionName = "Кемеровская область - Кузбасс";
                } else if (r.ToLower().StartsWith("ханты-мансийский")) {
                    regionName = "Ханты-Мансийский Автономный округ - Югра";
                } else {
                    string[] sourceList = r.ToLower().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Where(Адрес.IsNotRegionSocr).ToArray();
                    regionName = string.Join(" ", sourceList).ToMagor();
                }
            }

            // Type words are removed anywhere in the text, and "г.о." goes before "г." so it is
            // not left as "о."; e.g. "Кировский район" becomes "кировский" after Trim.
            raionName = string.IsNullOrEmpty(адрес.Район) ? "" : адрес.Район.ToLower()
                .Replace("район", "")
                .Replace("р-н", "")
                .Replace("р-он", "")
                .Replace("улус", "")
                .Replace("у ", "")
                .Replace("г.о.", "")
                .Replace("г.", "")
                .Replace("п.", "")
                .Replace("пос.", "")
                .Trim().ToMagor();
            
            townName = "";
            townSocr = "";
            // Text in braces is cut off; the braced part returned in str is not used.
            string val = Адрес.CutBracedPart(адрес.Город, out string str);
            if (!string.IsNullOrEmpty(val)) {
                townName = val.ToMagor();
                // A dot after the first character splits off the type, e.g. "г. Тверь" gives
                // townSocr "г" and townName from "тверь"; if the dot is among the last two
                // characters, the name stays the whole text.
                int num = val.IndexOf(".");
                if (num > 0) {
                    townSocr = val.Substring(0, num).ToLower();
                    if (num < val.Length - 2) {
                        townName = val.Substring(num + 1).TrimStart().ToLower().ToMagor();
                    }
                }
            }

            streetSocr = string.IsNullOrEmpty(адрес.Улица) ? string.Empty : адрес.Улица.ToLower();
            streetName = streetSocr;
            if (string.IsNullOrEmpty(streetName)) {
                // An empty street leaves both street outputs empty; every other out parameter is
                // already set.
                return;
            }

            List<string> socrVariants = new List<string>();
            Func<string, string, string> method = (string src, string s) => {
                socrVariants.Add(s);
                return src.Replace(s, "");
            };
            // "улица" is appended to the database list, so it is tried last.
            List<string> list = addressDB.StreetSocrList();
            list.Add("улица");
            // Each abbreviation is tried as a leading "x." or "x " and as a trailing " x." or "
            // x". A match removes every occurrence of that form and records it, and the loop stops
            // once the remaining text has no dot.
            foreach (string item in list) {
                string str2 = string.Format("{0}.", item);
                if (streetSocr.StartsWith(str2)) {
                    streetSocr = method(streetSocr, str2);
                    if (!streetSocr.Contains(".")) {
                        break;
                    }
                }

                str2 = string.Format("{0} ", item);
                if (streetSocr.StartsWith(str2)) {
                    streetSocr = method(streetSocr, str2);
                    if (!streetSocr.Contains(".")) {
                        break;
                    }
                }

                str2 = string.Format(" {0}.", item);
                if (streetSocr.EndsWith(str2)) {
                    streetSocr = method(streetSocr, str2);
                    if (!streetSocr.Contains(".")) {
                        break;
                    }
                }

                str2 = string.Format(" {0}", item);
                if (streetSocr.EndsWith(str2)) {
                    streetSocr = method(streetSocr, str2);
                    if (!streetSocr.Contains(".")) {
                        break;
                    }
                }
            }

            // "ул." wins if it was removed, otherwise the longest removed form by trimmed length.
            // E.g. "ул. ленина" with "ул" in the list gives streetSocr "ул" and streetName from
            // "ленина".
            string text = socrVariants.Contains("ул.") ? "ул." : (socrVariants.OrderByDescending((string s) => s.Trim().Length).FirstOrDefault() ?? string.Empty);
            streetSocr = text.Replace(".", "").Trim();
            // The type is cut from the full lowercased street text, not from the shortened working
            // copy.
            streetName = !string.IsNullOrEmpty(text) ? streetName.Replace(text, "").Trim().ToMagor() : streetName.ToMagor();
        }

        /// <summary>
        /// Выдать список всех адресов из entity
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public static List<AddressListView> GetAllAddreses(EntityModel entity, AddressDatabase addressDB) {
            List<AddressListView> list = new List<AddressListView>();
            List<Адрес> Addresses = new List<Адрес>();

            ForEachVisitor<object, object> visitor = new ForEachVisitor<object, object>((EntityModel x, object arg) => {
                if ((object)x is Адрес) {
                    Addresses.Add((Адрес)(object)x);
                }
            });
            entity.Accept(visitor, null);

            int num = 1;
            // Distinct uses Адрес equality. Addresses with an empty country are skipped and use no
            // number, so the listed ones run 1, 2, 3.
            foreach (Адрес item in Addresses.Distinct().ToList()) {
                if (!string.IsNullOrEmpty(item.Страна)) {
                    list.Add(new AddressListView(item.ПолныйАдрес, item, num, CheckAddressAgainstDB(item, addressDB, false)));
                    num++;
                }
            }

            return list;
        }
    }
}
