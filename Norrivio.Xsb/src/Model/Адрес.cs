/*
 * Stores one postal address as observable text parts (country, index, region, district, city,
 * street, house, block, building, flat, extra text), plus a КЛАДР reference and the nullable flag
 * validКЛАДР, and turns the parts into one printable line. MakeAddressText(Адрес) first rewrites
 * the region through RegionMappings, then the string overload assembles the parts in a fixed
 * order. While doing so it skips the home country, placeholder indices and cities already implied
 * by the region or district. Equality compares the eleven text parts only, and hashing uses the
 * index alone so that equal addresses always hash alike. CutBracedPart and IsNotRegionSocr are
 * standalone string helpers, the latter over RegionSocr.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Norrivio.Xsb.UtilsImport;
using Norrivio.Xsb.UtilsImport.Sys;

namespace Norrivio.Xsb.Model
{
	public class Адрес: EntityModel
	{
		/// <summary>
		/// MakeAddressText leaves out a country equal to this text and prints any other non-blank
		/// country first; the comparison is exact, so another spelling or casing is printed.
		/// </summary>
		public const string RF = "Российская Федерация";

		/// <remarks/>
		private string городField;

		/// <remarks/>
		private string домField;

		/// <remarks/>
		private string дополнительнаяИнформацияField;

		/// <remarks/>
		private string индексField;

		/// <remarks/>
		private string квартираField;

		/// <remarks/>
		private КЛАДР кладрField;

		/// <remarks/>
		private string корпусField;

		/// <remarks/>
		private string районField;

		/// <remarks/>
		private string регионField;

		/// <remarks/>
		private string странаField;

		/// <remarks/>
		private string строениеField;

		/// <remarks/>
		private string улицаField;

		/// <remarks/>
		private bool? validКЛАДРField;

		/// <remarks/>
		public string Город
		{
			get => городField;
			set
			{
				городField = value;
				RaisePropertyChanged("Город");
			}
		}

		/// <remarks/>
		public string Дом
		{
			get => домField;
			set
			{
				домField = value;
				RaisePropertyChanged("Дом");
			}
		}

		/// <remarks/>
		public string ДополнительнаяИнформация
		{
			get => дополнительнаяИнформацияField;
			set
			{
				дополнительнаяИнформацияField = value;
				RaisePropertyChanged("ДополнительнаяИнформация");
			}
		}

		/// <remarks/>
		public string Индекс
		{
			get => индексField;
			set
			{
				индексField = value;
				RaisePropertyChanged("Индекс");
			}
		}

		/// <remarks/>
		public string Квартира
		{
			get => квартираField;
			set
			{
				квартираField = value;
				RaisePropertyChanged("Квартира");
			}
		}

		/// <remarks/>
		public КЛАДР Кладр
		{
			get => кладрField;
			set
			{
				кладрField = value;
				RaisePropertyChanged("Кладр");
			}
		}

		/// <remarks/>
		public string Корпус
		{
			get => корпусField;
			set
			{
				корпусField = value;
				RaisePropertyChanged("Корпус");
			}
		}

		/// <remarks/>
		public string Район
		{
			get => районField;
			set
			{
				районField = value;
				RaisePropertyChanged("Район");
			}
		}

		/// <remarks/>
		public string Регион
		{
			get => регионField;
			set
			{
				регионField = value;
				RaisePropertyChanged("Регион");
			}
		}

		/// <remarks/>
		public string Страна
		{
			get => странаField;
			set
			{
				странаField = value;
				RaisePropertyChanged("Страна");
			}
		}

		/// <remarks/>
		public string Строение
		{
			get => строениеField;
			set
			{
				строениеField = value;
				RaisePropertyChanged("Строение");
			}
		}

		/// <remarks/>
		public string Улица
		{
			get => улицаField;
			set
			{
				улицаField = value;
				RaisePropertyChanged("Улица");
			}
		}

		/// <remarks/>
		[XmlElement(IsNullable = true)]
		public bool? validКЛАДР
		{
			// IsNullable on the XmlElement makes a null value serialize as an element marked
			// xsi:nil instead of being left out.
			get => validКЛАДРField;
			set
			{
				validКЛАДРField = value;
				RaisePropertyChanged("validКЛАДР");
			}
		}

		/// <summary>
		/// Double dispatch: the visitor's Адрес overload is chosen at compile time from this type.
		/// </summary>
		public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) => visitor.Visit(this, arg);

		/// <summary>
		/// Rebuilt from the current parts on every read; nothing is cached, so it reflects the
		/// latest setters.
		/// </summary>
		public string ДляПечати => MakeAddressText(this);

		/// <summary>
		/// Same text as ДляПечати, so the region here has also passed through FixRegion.
		/// </summary>
		public string ПолныйАдрес => ДляПечати;

		/// <summary>
		/// Region spellings used by FixRegion: a key found anywhere inside the region text is
		/// replaced by its value, e.g. "Республика Татарстан" becomes "Республика Татарстан
		/// (Татарстан)". Only the first key that matches in enumeration order is applied.
		/// </summary>
		private static readonly IDictionary<string, string> RegionMappings = new Dictionary<string, string>
		{
			{ "Республика Адыгея", "Республика Адыгея (Адыгея)" },
			{ "Республика Саха /Якутия/", "Республика Саха (Якутия)" },
			{ "Республика Татарстан", "Республика Татарстан (Татарстан)" },
			{ "Республика Чеченская", "Чеченская Республика" },
			{ "Республика Удмуртская", "Удмуртская Республика" },
			{ "Республика Карачаево-Черкесская", "Карачаево-Черкесская Республика" },
			{ "Республика Кабардино-Балкарская", "Кабардино-Балкарская Республика" },
			{ "Чувашия. Чувашская Республика", "Чувашская Республика - Чувашия" },
			{ "Республика Донецкая Народная", "Донецкая Народная Республика" },
			{ "Республика Луганская Народная", "Луганская Народная Республика" },
			{ "Кемеровская область - Кузбасс область", "Кемеровская область - Кузбасс" }
		};

		/// <summary>
		/// Entries checked by IsNotRegionSocr; the match is exact and case-sensitive against whole
		/// entries, so "Область" or "обл" match nothing.
		/// </summary>
		public static readonly string[] RegionSocr =
		{
			"республика",
			"автономный округ", "автономный", "округ", "автономная",
			"область", "обл.",
			"край",
			"город", "г.",
			"ао."
		};

		/// <summary>
		/// Requires the exact same runtime type, so an Адрес never equals an instance of a
		/// subclass, then defers to the typed Equals.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			if (ReferenceEquals(this, obj))
			{
				return true;
			}
			
			if (obj.GetType() != GetType())
			{
				return false;
			}

			return Equals((Адрес) obj);
		}

		/// <summary>
		/// Addresses equal under Equals share the index and so the hash; different addresses with
		/// the same index merely collide. A null index hashes to 0.
		/// </summary>
		public override int GetHashCode()
		{
			return Индекс == null ? 0 : Индекс.GetHashCode();
		}

		/// <summary>
		/// Case-insensitive substring test, so "г. Москва" counts as federal. Throws on null, which
		/// is why the caller checks for an empty city first.
		/// </summary>
		private static bool IsFederal(string город)
		{
			var cityText = город.ToLower();
			return cityText.Contains("севастополь") || cityText.Contains("москва") || cityText.Contains("санкт-петербург") || cityText.Contains("байконур");
		}

		/// <summary>
		/// A null address gives null text. Only the region is rewritten by FixRegion; the other
		/// parts are handed on unchanged.
		/// </summary>
		public static string MakeAddressText(Адрес адрес)
		{
			if (адрес == null)
			{
				return null;
			}

			return MakeAddressText(адрес.Страна, адрес.Индекс, FixRegion(адрес.Регион), адрес.Район, адрес.Город, адрес.Улица, адрес.Дом, адрес.Корпус, адрес.Строение, адрес.Квартира, адрес.ДополнительнаяИнформация);
		}

		public static string MakeAddressText(string страна, string индекс, string регион, string район, string город, string улица, string дом, string корпус, string строение, string квартира, string допИнфо)
		{
			var addressText = new StringBuilder();

			if (!страна.IsNullOrWhiteSpace() && страна != RF)
			{
				addressText.Append($"{страна}, ");
			}

			// An index made only of underscores and spaces, such as "______", trims to empty and
			// is skipped; otherwise the untrimmed index is printed.
			if (индекс != null && !индекс.Trim(new[] { '_', ' ' }).IsNullOrWhiteSpace())
			{
				addressText.AppendFormatIfNotEmpty("{0}, ", индекс);
			}

			addressText.AppendFormatIfNotEmpty("{0}, ", AddressSubstitutions.Instance().Substitute(регион));
			addressText.AppendFormatIfNotEmpty("{0}, ", район);
			// A federal city is dropped when the region text already contains it: region "г.
			// Москва" with city "Москва" prints only the region. Any other city is dropped when it
			// equals the district exactly. The Contains test uses the region as passed in, not the
			// substituted text printed above.
			var normalizedCity = string.IsNullOrEmpty(город) ? "" : (IsFederal(город) ? (регион != null && регион.Contains(город) ? "" : город) : (город == район ? "" : город));
			addressText.AppendFormatIfNotEmpty("{0}, ", normalizedCity);
			// Spaces and commas around the street are stripped so they do not double the ", "
			// separator.
			addressText.AppendFormatIfNotEmpty("{0}, ", улица?.Trim(' ', ','));
			addressText.AppendFormatIfNotEmpty("д.{0}, ", дом);
			addressText.AppendFormatIfNotEmpty("корп.{0}, ", корпус);
			addressText.AppendFormatIfNotEmpty("стр.{0}, ", строение);
			addressText.AppendFormatIfNotEmpty("кв.{0}, ", квартира);
			// The extra information goes last and carries no separator.
			addressText.AppendFormatIfNotEmpty("{0}", допИнфо);

			// Trimming spaces and commas removes the separator left behind by the last part that
			// was appended.
			return StringExtensions.NormalizeComa(StringExtensions.RemoveTrash(addressText.ToString().Trim(' ', ',')));
		}
	
		/// <summary>
		/// Null input comes back as null, because the null-conditional IndexOf yields null and the
		/// comparison is false for every mapping.
		/// </summary>
		private static string FixRegion(string регион)
		{
			foreach (var mapping in RegionMappings)
			{
				if (регион?.IndexOf(mapping.Key) >= 0)
				{
					return регион.Replace(mapping.Key, mapping.Value);
				}
			}
			return регион;
		}

		/// <summary>
		/// Compares the eleven text parts with ordinal, case-sensitive string.Equals, where two
		/// nulls count as equal. Кладр and validКЛАДР are ignored, so addresses differing only
		/// there are equal.
		/// </summary>
		public bool Equals(Адрес other)
		{
			if (other == null)
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			return string.Equals(Страна, other.Страна) && string.Equals(Индекс, other.Индекс) && string.Equals(Регион, other.Регион)
			       && string.Equals(Район, other.Район) && string.Equals(Город, other.Город) && string.Equals(Улица, other.Улица)
			       && string.Equals(Дом, other.Дом) && string.Equals(Корпус, other.Корпус) && string.Equals(Строение, other.Строение)
			       && string.Equals(Квартира, other.Квартира) && string.Equals(ДополнительнаяИнформация, other.ДополнительнаяИнформация);
		}

		/// <summary>
		/// Moves the span from the first "(" to the last ")" inclusive into part and returns src
		/// with every occurrence of that span replaced by "#". For example, "Республика Саха
		/// (Якутия)" returns "Республика Саха #" with part "(Якутия)". Null or empty input comes
		/// back unchanged with part empty. So does input with no "(", no ")", or ")" before "(".
		/// </summary>
		public static string CutBracedPart(string src, out string part)
		{
			part = string.Empty;
			if (string.IsNullOrEmpty(src))
			{
				return src;
			}

			var start = src.IndexOf("(", StringComparison.Ordinal);
			var end = src.LastIndexOf(")", StringComparison.Ordinal);
			if (start < 0 || end < 0 || end <= start)
			{
				return src;
			}

			part = src.Substring(start, end - start + 1);
			return src.Replace(part, "#");
		}

		/// <summary>
		/// True when part matches none of the RegionSocr entries exactly.
		/// </summary>
		public static bool IsNotRegionSocr(string part)
		{
			return !RegionSocr.Contains(part);
		}
	}
}
