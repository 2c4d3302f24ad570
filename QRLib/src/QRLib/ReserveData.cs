/*
 * Keeps a document's fields as short-keyed text in ItemsCollection and exposes them as typed
 * properties that raise change notifications. Each field has a fixed priority from 0 to 20.
 * GetXElement emits every field up to a given priority as XML. GetQrString adds fields in priority
 * order while the packed string still fits the chosen matrix size, and tries each error-correction
 * range in turn. Parse and the XElement constructor work the other way, loading the child elements
 * back into ItemsCollection.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Xml.Linq;
using Contracts;
using Shared.Base;

namespace QRLib
{
   public enum DocSpecificEnumType
   {
       Specific, Main
   }

   public enum CostEnumType
   {
       Self, Married, Child
   }
}

namespace QRLib.Data
{
   public class ReserveData : BaseQrPage
   {
       public const string ROOT_ELEMENT_NAME = "r";
       public const string ResultNodeName = ROOT_ELEMENT_NAME;
       /// <summary>
       /// Date properties other than DocSubscriptionDate are stored as text in this format, and
       /// their getters read them back with DateTime.Parse.
       /// </summary>
       public const string DATETIME_FORMAT = "yyyy-MM-dd HH:mm:ss";
       /// <summary>
       /// Equals the highest value in _priority, so passing it to GetXElement includes every field.
       /// </summary>
       public const int MAX_PRIORITY = 20;

       /// <summary>
       /// Each of these constants is both an ItemsCollection key and an XML element name, so
       /// renaming one stops values stored under the old name from being read.
       /// </summary>
       public const string SPECIFIC_TYPE = "st";
       public const string FIO = "fio";
       public const string BIRDTHAY = "b";
       public const string PASSPORT_DATA = "pd";
       public const string PASSPORT_ISSUE_DATE = "pid";
       public const string ACCOUNTING_PERIOD_START = "aps";
       public const string ACCOUNTING_DATE = "ad";
       public const string COST_TYPE = "ct";
       public const string FAMILY_MEMBER_FIO = "fmf";
       public const string FAMILY_MEMBER_BIRTHDAY = "fmb";
       public const string ADDRESS = "a";
       public const string ORGANIZATION_NAME = "on";
       public const string ORGANIZATION_POST = "op";
       public const string DOC_SUBSCRIPTION_DATE = "ds";
       public const string DOC_PAGE_COUNT = "cnt";
       public const string DOC_DESTINATION = "to";
       public const string REASON_SEND_SPRAVKA = "rs";
       public const string SEX = "dx";
       public const string FAMILY_MEMBER_SEX = "fx";
       public const string SNILS = "dl";
       public const string FAMILY_MEMBER_SNILS = "fl";

       /// <summary>
       /// This collection is the single store behind every property; the XML builders read from it
       /// and the constructors and AddExternalProperties write to it.
       /// </summary>
       public NameValueCollection ItemsCollection = new NameValueCollection();

       /// <summary>
       /// An absent key gives null, and Enum.Parse throws on text that is not a member name.
       /// </summary>
       public DocSpecificEnumType? SpecificType
       {
           get
           {
               var value = getValue(SPECIFIC_TYPE);
               return value == null ? (DocSpecificEnumType?)null : (DocSpecificEnumType)Enum.Parse(typeof(DocSpecificEnumType), value);
           }
           set 
           {
               // Assigning null leaves any stored value in place, yet the change notification is
               // still raised.
               if (value != null)
                   ItemsCollection[SPECIFIC_TYPE] = value.ToString();
               RaisePropertyChanged(nameof(SpecificType));
           }
       }

       public string Fio
       {
           get
           {
               return getValue(FIO);
           }
           set
           {
               ItemsCollection[FIO] = value;
               RaisePropertyChanged(nameof(Fio));
           }
       }

       public DateTime? Birthday
       {
           get
           {
               return getDateValue(BIRDTHAY);
           }
           set
           {
               setDateValue(value, BIRDTHAY);
               RaisePropertyChanged(nameof(Birthday));
           }
       }

       public string PassportData
       {
           get
           {
               return getValue(PASSPORT_DATA);
           }
           set
           {
               ItemsCollection[PASSPORT_DATA] = value;
               RaisePropertyChanged(nameof(PassportData));
           }
       }

       public DateTime? PassportIssueDate
       {
           get
           {
               return getDateValue(PASSPORT_ISSUE_DATE);
           }
           set
           {
               setDateValue(value, PASSPORT_ISSUE_DATE);
               RaisePropertyChanged(nameof(PassportIssueDate));
           }
       }

       public DateTime? AccountingPeriodStart
       {
           get
           {
               return getDateValue(ACCOUNTING_PERIOD_START);
           }
           set
           {
               setDateValue(value, ACCOUNTING_PERIOD_START);
               RaisePropertyChanged(nameof(AccountingPeriodStart));
           }
       }

       public DateTime? AccountingDate
       {
           get
           {
               return getDateValue(ACCOUNTING_DATE);
           }
           set
           {
               setDateValue(value, ACCOUNTING_DATE);
               RaisePropertyChanged(nameof(AccountingDate));
           }
       }

       public CostEnumType? CostType
       {
           get
           {
               var value = getValue(COST_TYPE);
               return value == null ? (CostEnumType?)null : (CostEnumType)Enum.Parse(typeof(CostEnumType), value);
           }
           set
           {
               if (value != null)
                   ItemsCollection[COST_TYPE] = value.ToString();
               RaisePropertyChanged(nameof(CostType));
           }
       }

       public string FamilyMemberFio
       {
           get
           {
               return getValue(FAMILY_MEMBER_FIO);
           }
           set
           {
               ItemsCollection[FAMILY_MEMBER_FIO] = value;
               RaisePropertyChanged(nameof(FamilyMemberFio));
           }
       }

       public DateTime? FamilyMemberBirthday
       {
           get
           {
               return getDateValue(FAMILY_MEMBER_BIRTHDAY);
           }
           set
           {
               setDateValue(value, FAMILY_MEMBER_BIRTHDAY);
               RaisePropertyChanged(nameof(FamilyMemberBirthday));
           }
       }

       public string Address
       {
           get
           {
               return getValue(ADDRESS);
           }
           set
           {
               ItemsCollection[ADDRESS] = value;
               RaisePropertyChanged(nameof(Address));
           }
       }

       public string OrganizationName
       {
           get
           {
               return getValue(ORGANIZATION_NAME);
           }
           set
           {
               ItemsCollection[ORGANIZATION_NAME] = value;
               RaisePropertyChanged(nameof(OrganizationName));
           }
       }

       public string OrganizationPost
       {
           get
           {
               return getValue(ORGANIZATION_POST);
           }
           set
           {
               ItemsCollection[ORGANIZATION_POST] = value;
               RaisePropertyChanged(nameof(OrganizationPost));
           }
       }

       public DateTime DocSubscriptionDate
       {
           get
           {
               var value = getValue(DOC_SUBSCRIPTION_DATE);
               // An absent or empty value gives DateTime.MinValue instead of null.
               return string.IsNullOrEmpty(value) ? DateTime.MinValue : DateTime.Parse(value);
           }
           set
           {
               // Only the date part is kept, as four-digit year, month and day joined by dashes,
               // so any time of day is dropped.
               ItemsCollection[DOC_SUBSCRIPTION_DATE] = string.Format("{0:D4}-{1:D2}-{2:D2}", value.Year, value.Month, value.Day);
               RaisePropertyChanged(nameof(DocSubscriptionDate));
           }
       }

       public int DocPageCount
       {
           get
           {
               // An absent or empty value counts as 0; non-numeric text makes Int32.Parse throw.
               return string.IsNullOrEmpty(getValue(DOC_PAGE_COUNT)) ? 0 : Int32.Parse(getValue(DOC_PAGE_COUNT));
           }
           set
           {
               ItemsCollection[DOC_PAGE_COUNT] = value.ToString();
               RaisePropertyChanged(nameof(DocPageCount));
           }
       }

       public string DocDestination
       {
           get
           {
               return getValue(DOC_DESTINATION);
           }
           set
           {
               ItemsCollection[DOC_DESTINATION] = value;
               RaisePropertyChanged(nameof(DocDestination));
           }
       }

       public string ReasonSendSparavka
       {
           get
           {
               return getValue(REASON_SEND_SPRAVKA);
           }
           set
           {
               ItemsCollection[REASON_SEND_SPRAVKA] = value;
               RaisePropertyChanged(nameof(ReasonSendSparavka));
           }
       }


       public string Sex
       {
           get
           {
               return getValue(SEX);
           }
           set
           {
               ItemsCollection[SEX] = value;
               RaisePropertyChanged(nameof(Sex));
           }
       }


       public string FamilyMemberSex
       {
           get
           {
               return getValue(FAMILY_MEMBER_SEX);
           }
           set
           {
               ItemsCollection[FAMILY_MEMBER_SEX] = value;
               RaisePropertyChanged(nameof(FamilyMemberSex));
           }
       }

       public string Snils
       {
           get
           {
               return getValue(SNILS);
           }
           set
           {
               ItemsCollection[SNILS] = value;
               RaisePropertyChanged(nameof(Snils));
           }
       }

       public string FamilyMemberSnils
       {
           get
           {
               return getValue(FAMILY_MEMBER_SNILS);
           }
           set
           {
               ItemsCollection[FAMILY_MEMBER_SNILS] = value;
               RaisePropertyChanged(nameof(FamilyMemberSnils));
           }
       }

       /// <summary>
       /// Gives null both for an absent key and for a key stored with a null value.
       /// </summary>
       private string getValue(string name)
       {
           return ItemsCollection.AllKeys.Contains(name) ? ItemsCollection[name] : null;
       }

       private DateTime? getDateValue(string name)
       {
           var value = getValue(name);
           return value == null ? (DateTime?)null : DateTime.Parse(value);
       }

       /// <summary>
       /// A null date is ignored, so it never clears a value that is already stored.
       /// </summary>
       private void setDateValue(DateTime? v, string name)
       {
           if (v.HasValue)
               ItemsCollection[name] = v.Value.ToString(DATETIME_FORMAT);
       }
       
       /// <summary>
       /// Index of last stored property in ReserveData 
       /// </summary>
       public static int LastStoredPropertyIndex { get; set; } = -1;

       /// <summary>
       /// Priority sets the order in which fields go into the XML and which fields are dropped
       /// first when space runs out: higher numbers are added last.
       /// </summary>
       private Dictionary<string, int> _priority = new Dictionary<string, int>
       {
           {SPECIFIC_TYPE, 0},
           {FIO, 1},
           {BIRDTHAY, 2},
           {PASSPORT_DATA, 3},
           {PASSPORT_ISSUE_DATE, 4},
           {ACCOUNTING_PERIOD_START, 5},
           {ACCOUNTING_DATE, 6},
           {COST_TYPE, 7},
           {FAMILY_MEMBER_FIO, 8},
           {FAMILY_MEMBER_BIRTHDAY, 9},
           {ADDRESS, 10},
           {ORGANIZATION_NAME, 11},
           {ORGANIZATION_POST, 12},
           {DOC_SUBSCRIPTION_DATE, 13},
           {DOC_PAGE_COUNT, 14},
           {DOC_DESTINATION, 15},
           {REASON_SEND_SPRAVKA, 16},
           {SEX, 17},
           {FAMILY_MEMBER_SEX, 18},
           {SNILS, 19},
           {FAMILY_MEMBER_SNILS, 20}
       };

       public ReserveData() { }

       /// <summary>
       /// When an element name appears more than once, the last occurrence wins, because the
       /// indexer assignment replaces the earlier value.
       /// </summary>
       internal ReserveData(XElement element)
       {
           foreach (var e in element.Elements())
           {
               this.ItemsCollection[e.Name.ToString()] = e.Value;
           }

           // All 21 properties are announced because any of them may have changed after the bulk
           // load.
           raisePropertyChangedAll();
       }

       private void raisePropertyChangedAll()
       {
           RaisePropertyChanged(nameof(SpecificType));
           RaisePropertyChanged(nameof(Fio));
           RaisePropertyChanged(nameof(Birthday));
           RaisePropertyChanged(nameof(PassportData));
           RaisePropertyChanged(nameof(PassportIssueDate));
           RaisePropertyChanged(nameof(AccountingPeriodStart));
           RaisePropertyChanged(nameof(AccountingDate));
           RaisePropertyChanged(nameof(CostType));
           RaisePropertyChanged(nameof(FamilyMemberFio));
           RaisePropertyChanged(nameof(FamilyMemberBirthday));
           RaisePropertyChanged(nameof(Address));
           RaisePropertyChanged(nameof(OrganizationName));
           RaisePropertyChanged(nameof(OrganizationPost));
           RaisePropertyChanged(nameof(DocSubscriptionDate));
           RaisePropertyChanged(nameof(DocPageCount));
           RaisePropertyChanged(nameof(DocDestination));
           RaisePropertyChanged(nameof(ReasonSendSparavka));
           RaisePropertyChanged(nameof(Sex));
           RaisePropertyChanged(nameof(FamilyMemberSex));
           RaisePropertyChanged(nameof(Snils));
           RaisePropertyChanged(nameof(FamilyMemberSnils));
       }

       /// <summary>
       /// The defaults remain when nothing fits at any level: result stays null, arc is Full and
       /// ranges is the first entry of _eclRanges. Otherwise the last level that fit is reported,
       /// with its data and archive type.
       /// </summary>
       public QrCodeInfo GetQrString(QrCodeInfo mainQrCodeInfo, byte matrixSize, out ZipType arc, out EclRanges ranges)
       {
           arc = ZipType.Full;
           ranges = _eclRanges.First();

           QrCodeInfo result = null;

           // Every range except level L is tried, in the order of _eclRanges.
           foreach (var currentRange in _eclRanges.Where(a => a.ErrCorrLevel != ErrorCorrectionLevelExternal.L).ToList())
           {
               QrCodeInfo info = getQrString(mainQrCodeInfo, currentRange, matrixSize, out ZipType infoArc);
               if (info == null)
               {
                   // Once a level cannot fit even its first field, the levels after it are not
                   // tried.
                   break;
               }

               ranges = currentRange;
               result = info;
               arc = infoArc;
           }

           return result;
       }

       /// <summary>
       /// Fields are added one priority at a time and the last set that fits is kept. For example,
       /// if fields 0–5 fit and adding field 6 reaches BytesTo, the result holds fields 0–5. If
       /// field 0 alone does not fit, the result is null and arc stays Max.
       /// </summary>
       private QrCodeInfo getQrString(QrCodeInfo mainQrCodeInfo, EclRanges eclRange, byte matrixSize, out ZipType arc)
       {
           // Single throws unless exactly one entry in the range list matches matrixSize.
           var eclRangesCur = eclRange.RangeList.Single(a => a.MatrixSize == matrixSize);

           QrCodeInfo result = null;
           arc = ZipType.Max;
           ZipType tmpArc;
           QrCodeInfo mainQrCodeInfoTmp = mainQrCodeInfo.Clone();

           // Each pass rebuilds the XML from priority 0 up to the current index. A priority whose
           // value is absent adds nothing, so that pass gives the same string as the one before.
           foreach (var priorityIndex in _priority.Values)
           {
               var tmpStr = GetXElement(priorityIndex).ToString();
               string doc;
               // getBestArc returns the archive type to record in the prefix and puts the document
               // text in doc, which then becomes the candidate Data.
               tmpArc = getBestArc(tmpStr, out doc);
               mainQrCodeInfoTmp.Data = doc;
               var qrCodePrefix = new QrCodePrefix(mainQrCodeInfoTmp, tmpArc, 1, 1);

               // The packed string must stay strictly shorter than BytesTo; reaching it exactly
               // counts as not fitting.
               if (eclRangesCur.BytesTo <= qrCodePrefix.QrCodeString.Length)
               {
                   break;
               }

               // The candidate is cloned because mainQrCodeInfoTmp is overwritten on the next
               // pass.
               result = mainQrCodeInfoTmp.Clone();
               arc = tmpArc;
           }

           return result;
       }

       /// <summary>
       /// For example, priority 2 gives st, fio and b, in that order, leaving out any whose value
       /// is absent. A negative priority gives an empty root element.
       /// </summary>
       public XElement GetXElement(int priority)
       {
           var element = new XElement(ROOT_ELEMENT_NAME);
           foreach (var p in _priority.Where(p => p.Value <= priority).OrderBy(p => p.Value))
           {
               var val = getValue(p.Key);
               if (val != null)
                   element.Add(new XElement(p.Key, val));
           }
           return element;
       }

       /// <summary>
       /// Unknown indices are ignored. A repeated index repeats its element. Output is sorted by
       /// index, not by argument order, so (5, 1) gives fio before aps.
       /// </summary>
       public XElement GetXElementWithFixedNodes(params int[] pItemsSelected)
       {
           var element = new XElement(ROOT_ELEMENT_NAME);
           foreach (var p in _priority
                               .Join(pItemsSelected, p => p.Value, ps => ps, (p, ps) => new { p, ps })
                               .OrderBy(a => a.ps)
                               .Select(a => a.p))
           {
               var val = getValue(p.Key);
               if (val != null)
                   element.Add(new XElement(p.Key, val));
           }
           return element;
       }

       /// <summary>
       /// Values in e overwrite matching keys here, but null values in e are skipped, so they never
       /// erase existing data; keys missing from e stay unchanged.
       /// </summary>
       public void AddExternalProperties(ReserveData e)
       {
           foreach (var key in e.ItemsCollection.AllKeys)
           {
               if (e.ItemsCollection[key] != null)
                   ItemsCollection[key] = e.ItemsCollection[key];
           }
           raisePropertyChangedAll();
       }

       /// <summary>
       /// A static lock, so all Parse calls across every instance run one at a time.
       /// </summary>
       private static object __parseLocker = new object();

       public static ReserveData Parse(QrCodePrefix prefix)
       {
           lock (__parseLocker)
           {
               // The prefix is unpacked, its Data is parsed as XML, and each child element becomes
               // one entry in ItemsCollection.
               return new ReserveData(XElement.Parse(QrCodePrefix.UnzipMany(prefix).Data));
           }
       }
   }
}
