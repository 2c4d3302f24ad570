/*
 * Turns one Spravka4Ean13 record into four 12-digit strings, one per EAN-13 barcode, and rebuilds
 * a record from four scanned strings. The constructor validates its input and builds the four
 * parts once. BarCode0 holds the version digit, passport number and seconds since midnight.
 * BarCode1 holds the LastName hash and birthday, BarCode2 the passport series and a
 * FirstName-plus-SecondName hash, and BarCode3 the department, type code, document date, section
 * and page. Each part's GetData writes fixed-width, zero-padded fields that its Parse reads back
 * from the same positions. BarCode0 is parsed first because its leading digit is the version that
 * picks the other layouts, and names come back only as hashes made by BarCodeBase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Encoder.Extension;

namespace EAN13Lib.Data
{
    /// <summary>
    /// First of the four codes: the version digit, a six-digit complement of the passport number
    /// and five digits of seconds since midnight of CreationDate.
    /// </summary>
    public class BarCode0 : BarCodeBase
    {
        public BarCode0() { }

        /// <summary>
        /// Goes through the property setters, so the PassportData and Version checks below apply
        /// here.
        /// </summary>
        public BarCode0(string passportData, DateTime creationDate, byte version)
        {
            PassportData = passportData;
            CreationDate = creationDate;
            Version = version;
        }

        /// <summary>
        /// Complement base for the passport number: the code stores 999999 minus the six digits, so
        /// 123456 becomes 876543, and parse01/parse02 subtract again to get 123456 back.
        /// </summary>
        public const uint PASSPORT_NUM_D = 999999;
        private byte _version;
        public byte Version
        {
            get { return _version; }
            set
            {
                // Only 1 to 9 pass, since the version travels as the single leading digit that
                // Parse reads with Substring(0, 1).
                if (value == 0 || value > 9)
                    throw new InvalidOperationException("Значение может быть в диапазоне 0-9");
                _version = value;
            }
        }

        protected string _passportData;
        /// <summary>
        /// Серия и номер паспорта без разделителей, 10 символов Пример: 4500123456
        /// </summary>
        public string PassportData
        {
            get { return _passportData; }
            set
            {
                long examplarNumber = 0;
                // Only checks that long.TryParse accepts the text; length isn't checked here, yet
                // getData01 and getData02 read characters 4 to 9 and need at least ten.
                if (!long.TryParse(value, out examplarNumber))
                {
                    throw new InvalidOperationException("Поле \"Номер паспорта\" содержит недопустимые символы");
                }
                _passportData = value; 
            }
        }
        /// <summary>
        /// Только циферный заменитель серии и номера паспорта (шесть цифр)
        /// </summary>
        public string PassportNumber { get; internal set; }

        /// <summary>
        /// Set by the constructor only; Parse doesn't restore it and fills SecondsOffset instead.
        /// </summary>
        public DateTime CreationDate { get; internal set; }

        /// <summary>
        /// Кол-во секунд от начала текущих сутки до момента создания
        /// </summary>
        public int SecondsOffset { get; private set; }

        public DateType DateType { get; private set; }

        /// <summary>
        /// Chooses the layout by the version argument, not by the Version property; only 1 and 2
        /// are known, anything else throws.
        /// </summary>
        public override string GetData(byte version)
        {
            switch (version)
            {
                case 1:
                    return getData01();
                case 2:
                    return getData02();
                default:
                    throw new InvalidOperationException(string.Format("Версия {0} не поддерживается", Version));
            }
        }

        /// <summary>
        /// Builds '1' + six passport digits + five second digits = 12 characters. For passport
        /// 4500123456 created at 10:00:00 the result is "187654336000".
        /// </summary>
        private string getData01()
        {
            var sb = new StringBuilder();

            sb.Append('1');
            
            // Substring(4, 6) skips the four-digit series and takes the six-digit number, here
            // "123456", and complements it to 876543.
            string passNum = (BarCode0.PASSPORT_NUM_D - uint.Parse(PassportData.Substring(4, 6))).ToString();
            // Left-pads to six digits: a number of 999990 complements to 9 and becomes "000009".
            passNum = "0".Replicate(6 - passNum.Length) + passNum;

            sb.Append(passNum);

            // Midnight of the creation day; the time part is dropped so the difference below is
            // the time of day.
            var creationDate = new DateTime(CreationDate.Year, CreationDate.Month, CreationDate.Day);

            var timeSpan = TimeSpan.FromTicks((CreationDate.Ticks - creationDate.Ticks));

            // The cast truncates fractional seconds; a day has at most 86399 whole seconds, so
            // five digits always suffice, e.g. 10:00:00 gives 36000.
            string offset = ((uint)timeSpan.TotalSeconds).ToString();
            offset = "0".Replicate(5 - offset.Length) + offset;

            sb.Append(offset);

            return sb.ToString();
        }

        /// <summary>
        /// Same 12-character layout as getData01, but with leading digit '2' and a final pass that
        /// turns any non-digit into '0'.
        /// </summary>
        private string getData02()
        {
            var sb = new StringBuilder();

            sb.Append('2');

            string passNum = (BarCode0.PASSPORT_NUM_D - uint.Parse(PassportData.Substring(4, 6))).ToString();
            passNum = "0".Replicate(6 - passNum.Length) + passNum;   

            sb.Append(passNum);

            var creationDate = new DateTime(CreationDate.Year, CreationDate.Month, CreationDate.Day);

            var timeSpan = TimeSpan.FromTicks((CreationDate.Ticks - creationDate.Ticks));

            string offset = ((uint)timeSpan.TotalSeconds).ToString();
            offset = "0".Replicate(5 - offset.Length) + offset;

            sb.Append(offset);

            var res = sb.ToString();

            // A non-digit would make getCodeByteArray in EAN13Utils throw, so each one is replaced
            // with '0' first.
            if (EAN13Utils.IsContainsNoDigit(res))
                res = EAN13Utils.FixNoDigitCharsInString(res, '0');

            return res;
        }

        /// <summary>
        /// The first character picks the layout; data needs at least 12 characters, and a
        /// thirteenth check digit, if present, is ignored.
        /// </summary>
        public static BarCode0 Parse(string data)
        {
            var version = byte.Parse(data.Substring(0, 1));
            switch (version)
            {
                case 1:
                    return parse01(data);
                case 2:
                    return parse02(data);
                default:
                    throw new InvalidOperationException(string.Format("Версия {0} не поддерживается", version));
            }
        }

        /// <summary>
        /// Reads fixed positions: 0 version, 1-6 complemented passport number, 7-11 seconds since
        /// midnight.
        /// </summary>
        private static BarCode0 parse01(string data)
        {
            var retVal = new BarCode0();

            retVal.Version = byte.Parse(data.Substring(0, 1));

            // Undoes the complement: "876543" gives 999999 - 876543 = 123456, padded back to six
            // digits so leading zeros of the number survive.
            string passNum = (BarCode0.PASSPORT_NUM_D - uint.Parse(data.Substring(1, 6))).ToString();
            passNum = "0".Replicate(6 - passNum.Length) + passNum;   

            retVal.PassportNumber = passNum;

            // Only the offset is restored; the creation date itself isn't part of the code.
            retVal.SecondsOffset = int.Parse(data.Substring(7, 5));

            return retVal;
        }

        /// <summary>
        /// Reads the same positions as parse01; the two versions differ only in the leading digit
        /// and the non-digit pass in getData02.
        /// </summary>
        private static BarCode0 parse02(string data)
        {
            var retVal = new BarCode0();
            
            retVal.Version = byte.Parse(data.Substring(0, 1));

            string passNum = (BarCode0.PASSPORT_NUM_D - uint.Parse(data.Substring(1, 6))).ToString();
            passNum = "0".Replicate(6 - passNum.Length) + passNum;

            retVal.PassportNumber = passNum;

            retVal.SecondsOffset = int.Parse(data.Substring(7, 5));

            return retVal;
        }
    }

    /// <summary>
    /// Second code: a seven-digit hash of LastName followed by five digits counting days from 1
    /// January 1900 to Birthday.
    /// </summary>
    public class BarCode1 : BarCodeBase
    {
        public BarCode1() { }

        public BarCode1(string lastName, DateTime birthday)
        {
            LastName = lastName;
            Birthday = birthday;
        }

        /// <summary>
        /// Год, начиная с которого исчисляется поле, хранящее дату рождения в ШК
        /// </summary>
        public const int BIRTHDAY_START = 1900;       

        public string LastName { get; set; }

        public DateTime Birthday { get; set; }

        /// <summary>
        /// 7-ми значный номер хэша фамилии
        /// </summary>
        public uint LastNameHash { get; internal set; }

        /// <summary>
        /// Both versions share one layout, so the version argument makes no difference here.
        /// </summary>
        public override string GetData(byte version)
        {
            var sb = new StringBuilder();

            // Always exactly seven digits, zero-padded by BarCodeBase.getHash.
            sb.Append(getLastNameHash(LastName));

            var birthday = new DateTime(BIRTHDAY_START, 1, 1);

            // Whole days since 1900-01-01; a birthday of 1990-01-01 gives 32872. Spravka4Ean13
            // rejects birthdays before 1900, which keeps this non-negative.
            var timeSpan = TimeSpan.FromTicks((Birthday.Ticks - birthday.Ticks));

            string days = ((uint)timeSpan.TotalDays).ToString();

            // Five digits hold up to 99999 days, about 273 years, so birthdays from late 2173 on
            // are rejected.
            if (days.Length > 5)
                throw new ArgumentException(string.Format("Дата рождения {0} превышает расчетный предел", Birthday));

            days = "0".Replicate(5 - days.Length) + days;
            
            sb.Append(days);

            var res = sb.ToString();
          
            if (EAN13Utils.IsContainsNoDigit(res))
                res = EAN13Utils.FixNoDigitCharsInString(res, '0');

            return res;
        }

        /// <summary>
        /// Reads positions 0-6 as the hash and 7-11 as the day count; the name itself can't be
        /// restored.
        /// </summary>
        public static BarCode1 Parse(string data, byte version)
        {
            var retVal = new BarCode1();

            retVal.LastNameHash = uint.Parse(data.Substring(0, 7));
           
            var daysSpent = int.Parse(data.Substring(7, 5));

            // Whole days added back to the epoch: 32872 gives 1990-01-01 again, without any time
            // part.
            retVal.Birthday = new DateTime(BIRTHDAY_START, 1, 1).AddDays(daysSpent);

            return retVal;
        }
    }

    /// <summary>
    /// Third code: a four-digit complement of the passport series followed by an eight-digit hash
    /// of FirstName and SecondName joined together.
    /// </summary>
    public class BarCode2 : BarCodeBase
    {
        public BarCode2() { }

        /// <summary>
        /// Uses the PassportData setter, so text that long.TryParse rejects throws here.
        /// </summary>
        public BarCode2(string passportData, string firstName, string secondName)
        {
            PassportData = passportData;            
            FirstName = firstName;
            SecondName = secondName;           
        }

        /// <summary>
        /// Complement base for the series: 4500 is stored as 9999 - 4500 = 5499, and Parse
        /// subtracts again.
        /// </summary>
        public const uint PASSPORT_SERIES_D = 9999;
        
        protected string _passportData;
        /// <summary>
        /// Серия и номер паспорта без разделителей, 10 символов Пример: 4500123456
        /// </summary>
        public string PassportData
        {
            get { return _passportData; }
            set
            {
                // Same check as in BarCode0: anything long.TryParse accepts passes, and GetData
                // then needs at least four characters.
                long examplarNumber = 0;
                if (!long.TryParse(value, out examplarNumber))
                {
                    throw new InvalidOperationException("Поле \"Номер паспорта\" содержит недопустимые символы");
                }
                _passportData = value;
            }
        }
        /// <summary>
        /// Только циферный заменитель серии паспорта (четыре цифры)
        /// </summary>
        public string PassportSeries { get; set; }

        public string FirstName { get; set; }

        public string SecondName { get; set; }

        /// <summary>
        /// Filled only by Parse from the code; GetData computes the hash afresh from the names.
        /// </summary>
        public uint MiddleNameHash { get; set; }

        /// <summary>
        /// Both versions share this layout: four series digits then eight hash digits, 12 in total.
        /// </summary>
        public override string GetData(byte version)
        {
            var sb = new StringBuilder();
            
            // The first four characters of the ten-character passport string are the series.
            string passNum = (BarCode2.PASSPORT_SERIES_D - uint.Parse(PassportData.Substring(0, 4))).ToString();
            passNum = "0".Replicate(4 - passNum.Length) + passNum;           
            
            sb.Append(passNum);

            // The names are joined with no separator before hashing, and the hash is always eight
            // digits.
            sb.Append(getHashMiddleNameHash(string.Format("{0}{1}", FirstName, SecondName)));

            var res = sb.ToString();

            if (EAN13Utils.IsContainsNoDigit(res))
                res = EAN13Utils.FixNoDigitCharsInString(res, '0');
            
            return res;
        }

        /// <summary>
        /// Positions 0-3 hold the complemented series and 4-11 the hash.
        /// </summary>
        public static BarCode2 Parse(string data, byte version)
        {
            var retVal = new BarCode2();
          
            // "5499" gives 9999 - 5499 = 4500, padded to four digits so a series such as 0012
            // keeps its zeros.
            string passSeries = (BarCode2.PASSPORT_SERIES_D - uint.Parse(data.Substring(0, 4))).ToString();
            passSeries = "0".Replicate(4 - passSeries.Length) + passSeries; 

            retVal.PassportSeries = passSeries;

            retVal.MiddleNameHash = uint.Parse(data.Substring(4, 8));

            return retVal;
        }
    }

    /// <summary>
    /// Fourth code, in two layouts. Version 1 packs department, type code, passport flag, day of
    /// year, year digit, a one-digit section and a two-digit page; version 2 leaves out the
    /// department to widen the section to two digits and the page to three.
    /// </summary>
    public class BarCode3 : BarCodeBase
    {        
        public BarCode3() { }

        public BarCode3(DateTime documentDate, byte department, bool isRecentlyPassport, byte sectionNumber, 
            int pageNumberInSection, bool isLastPageInSection, SpravkaTypeComplex spravkaComplex)
        {
            DocumentDate = documentDate;
            Department = department;
            IsRecentlyPassport = isRecentlyPassport;
            SectionNumber = sectionNumber;
            PageNumberInSection = pageNumberInSection;
            IsLastPageInSection = isLastPageInSection;
            SpravkaComplex = spravkaComplex;            
        }

        private byte _department;
        /// <summary>
        /// Ведомство, которое выдало справку
        /// </summary>
        public byte Department
        {
            get { return _department; }
            set
            {
                // Two decimal digits hold at most 99; getData01 writes both digits, while
                // getData02 doesn't write the department.
                if (value > 99)
                    throw new InvalidOperationException("Поле \"Ведомство\" превышает 2 символа");
                _department = value;
            }
        }

        /// <summary>
        /// Признак того, что паспорт выдан в последние 10 лет (для граждан старше 45 лет)
        /// </summary>
        public bool IsRecentlyPassport { get; set; }

        private byte _sectionNumber;
        /// <summary>
        /// Номер раздела в Alef`e
        /// </summary>
        public byte SectionNumber
        {
            get { return _sectionNumber; }
            set
            {
                // The setter allows up to 99, but getData01 has room for one digit and throws
                // above 9.
                if (value > 99)
                    throw new InvalidOperationException("Поле \"Номер раздела\" превышает 2 символа");
                _sectionNumber = value;
            }
        }


        /// <summary>
        /// Максимальное допустимое кол-во страниц в одном разделе. Если страниц больше указанного кол-ва раздел заполняется до конца и открывается другой раздел
        /// </summary>
        public const int MAX_PAGES_IN_SECTION = 9999;

        /// <summary>
        /// Not range-checked on set; both getData methods cap it at MAX_PAGES_IN_SECTION and write
        /// the cap back to the property.
        /// </summary>
        private int _pageNumberInSection;
        /// <summary>
        /// Порядковый номер справки в разделе
        /// </summary>
        public int PageNumberInSection
        {
            get { return _pageNumberInSection; }
            set 
            {
                _pageNumberInSection = value;
            }
        }

        /// <summary>
        /// Последняя страница(для приложения к Ф9)
        /// </summary>
        public bool IsLastPageInSection { get; set; }

        /// <summary>
        /// Тип справки
        /// </summary>
        public SpravkaTypeComplex SpravkaComplex { get; set; }

        /// <summary>
        /// Дата выдачи справки
        /// </summary>
        public DateTime DocumentDate { get; set; }

        /// <summary>
        /// Кол-во дней от начала года создания документа
        /// </summary>
        public uint DaysCountInCurrentYear { get; set; }

        /// <summary>
        /// Год создания документа
        /// </summary>
        public int YearOfDoc { get; internal set; }

        /// <summary>
        /// Dispatches on the version argument; only 1 and 2 are supported.
        /// </summary>
        public override string GetData(byte version)
        {
            switch (version)
            {
                case 1:
                    return getData01();
                case 2:
                    return getData02();
                default:
                    throw new InvalidOperationException(string.Format("Версия {0} не поддерживается", version));
            }            
        }

        /// <summary>
        /// Layout, 12 digits: 2 department + 2 type code + 1 passport flag + 3 day of year + 1 year
        /// digit + 1 section + 2 page.
        /// </summary>
        private string getData01()
        {
            var sb = new StringBuilder();

            //Ведомство
            sb.Append("0".Replicate(2 - Department.ToString().Length) + Department.ToString());

            // SpravkaComplex must be set, and its code must fit two digits to keep this field two
            // characters wide.
            byte spravkaTypeData = SpravkaComplex.GetData();

            //Двухсимвольный код типа справки
            sb.Append("0".Replicate(2 - spravkaTypeData.ToString().Length) + spravkaTypeData.ToString());

            //Признак действительный / просроченный паспорт            
            string recentlyPassportData = IsRecentlyPassport ? "1" : "0";
            sb.Append(recentlyPassportData);

            //Кол-во дней, из расчета первого января текущего года (три цифры)
            var firstOfJanuary = new DateTime(DocumentDate.Year, 1, 1);

            // Days since 1 January of the same year, truncated: 1 January gives 0 and 31 December
            // gives 364, or 365 in a leap year, so three digits suffice.
            var timeSpan = TimeSpan.FromTicks((DocumentDate.Ticks - firstOfJanuary.Ticks));

            string days = ((uint)timeSpan.TotalDays).ToString();

            days = "0".Replicate(3 - days.Length) + days;

            sb.Append(days);

            //Год (смещение от 2014, одна цифра)
            var yearString = Math.Max(0, (DocumentDate.Year - 2014) % 10).ToString();
            // One digit for the year: (Year - 2014) mod 10, so 2023 gives 9 and 2024 wraps to 0;
            // years before 2014 give a negative remainder that Math.Max turns into 0. Parse always
            // adds this digit to 2014.
            sb.Append(yearString);

            //Номер раздела
            string secNum = SectionNumber.ToString();
           
            // Only one digit is reserved here, so sections 10 to 99, which the setter allows, are
            // rejected for version 1.
            if (secNum.Length > 1)
                throw new InvalidOperationException(string.Format("Поле \"Номер раздела\" превышает {0}", 9));

            sb.Append(secNum);

            //Номер страницы в разделе
            if (PageNumberInSection > BarCode3.MAX_PAGES_IN_SECTION)
                PageNumberInSection = BarCode3.MAX_PAGES_IN_SECTION;
            
            // Page and last-page flag share one number: (page - 1) * 2, plus 1 when
            // IsLastPageInSection. Page 5 gives 8, or 9 when marked last, and parse01 reverses
            // this.
            int pageNumberData = ((PageNumberInSection - 1) * 2);

            if (IsLastPageInSection)
                pageNumberData += 1;
            
            // Two digits reach 99, which is page 50 marked last; page 51 gives 100 and throws.
            if (pageNumberData > 99)
                throw new InvalidOperationException(string.Format("Поле \"Номер страницы в разделе\" превышает {0}", 99));

                string temp = pageNumberData.ToString();

            temp = "0".Replicate(2 - temp.Length) + temp;

            sb.Append(temp);

            var res = sb.ToString();

            return res;
        }

        /// <summary>
        /// Layout, 12 digits: 2 type code + 1 passport flag + 3 day of year + 1 year digit + 2
        /// section + 3 page; there is no department.
        /// </summary>
        private string getData02()
        {
            var sb = new StringBuilder();

            //Двухсимвольный код типа справки            
            var spravkaTypeData = SpravkaComplex.GetData();
            sb.Append("0".Replicate(2 - spravkaTypeData.ToString().Length) + spravkaTypeData.ToString());

            string recentlyPassportData = IsRecentlyPassport ? "1" : "0";
            sb.Append(recentlyPassportData);

            //Кол-во дней, из расчета первого января текущего года (три цифры)
            var firstOfJanuary = new DateTime(DocumentDate.Year, 1, 1);

            var timeSpan = TimeSpan.FromTicks((DocumentDate.Ticks - firstOfJanuary.Ticks));

            string days = ((uint)timeSpan.TotalDays).ToString();

            days = "0".Replicate(3 - days.Length) + days;

            sb.Append(days);

            //Год (смещение от 2014, одна цифра)
            var yearString = Math.Max(0, (DocumentDate.Year - 2014) % 10).ToString();

            sb.Append(yearString);

            //Номер раздела
            string secNum = SectionNumber.ToString();
            // The section takes two digits here, so values up to 99 fit.
            sb.Append("0".Replicate(2 - secNum.Length) + secNum);

            //Номер страницы в разделе
            if (PageNumberInSection > BarCode3.MAX_PAGES_IN_SECTION)
                PageNumberInSection = BarCode3.MAX_PAGES_IN_SECTION;
            
            // Same page encoding as getData01: (page - 1) * 2, plus 1 for the last page.
            int pageNumberData = ((PageNumberInSection - 1) * 2);
    
            if (IsLastPageInSection)
                pageNumberData += 1;
            
            // Values above 500 keep only their last two digits: page 300, not last, gives 598 and
            // is written as 98, which parse02 reads as page 50.
            if(pageNumberData > 500)
                pageNumberData = pageNumberData % 100;

                if (pageNumberData > 999)
                    throw new InvalidOperationException(string.Format("Поле \"Номер страницы в разделе\" превышает {0}", 999));

            string temp = pageNumberData.ToString();

            // Pads to three digits, e.g. 8 becomes "008".
            temp = "0".Replicate(3 - temp.Length) + temp;

            sb.Append(temp);
            
            var res = sb.ToString();

            // Any non-digit becomes '0' before the digits reach the barcode writer.
            if (EAN13Utils.IsContainsNoDigit(res))
                res = EAN13Utils.FixNoDigitCharsInString(res, '0');

            return res;
        }

        /// <summary>
        /// The version comes from the leading digit of BarCode0, passed in by Spravka4Ean13.Parse.
        /// </summary>
        public static BarCode3 Parse(string data, byte version)
        {
            switch (version)
            {
                case 1:
                    return parse01(data);
                case 2:
                    return parse02(data);
                default:
                    throw new InvalidOperationException(string.Format("Версия {0} не поддерживается", version));
            }            
        }

        /// <summary>
        /// Reads version 1 positions: 0-1 department, 2-3 type code, 4 flag, 5-7 day of year, 8
        /// year digit, 9 section, 10-11 page.
        /// </summary>
        private static BarCode3 parse01(string data)
        {
            var retVal = new BarCode3();

            retVal.Department = byte.Parse(data.Substring(0, 2));

            retVal.SpravkaComplex = SpravkaTypeComplex.Parse(byte.Parse(data.Substring(2, 2)));

            retVal.IsRecentlyPassport = byte.Parse(data.Substring(4, 1)) == 1;

            retVal.DaysCountInCurrentYear = uint.Parse(data.Substring(5, 3));

            var yearData = int.Parse(data.Substring(8, 1));

            // Rebuilds the date from the year digit and the day count: digit 9 and 40 days give 10
            // February 2023.
            retVal.DocumentDate = new DateTime(2014 + yearData, 1, 1).AddDays(retVal.DaysCountInCurrentYear);

            retVal.SectionNumber = byte.Parse(data.Substring(9, 1));

            byte pageNumData = byte.Parse(data.Substring(10, 2));
            retVal.IsLastPageInSection = false;

            // Odd values carry the last-page flag: 9 gives page 5 marked last, 8 gives page 5
            // unmarked, and 1 gives page 1 marked last.
            if (pageNumData % 2 > 0 || pageNumData == 1)
            {
                // (9 - 1) / 2 + 1 = 5; a byte is enough because two digits give at most page 50.
                retVal.PageNumberInSection = (byte)(((pageNumData - 1) / 2) + 1);
                retVal.IsLastPageInSection = true;
            }
            else
                retVal.PageNumberInSection = (byte)((pageNumData / 2) + 1);

            return retVal;
        }

        /// <summary>
        /// Version 2 positions: 0-1 type code, 2 flag, 3-5 day of year, 6 year digit, 7-8 section,
        /// 9-11 page. Department stays 0.
        /// </summary>
        private static BarCode3 parse02(string data)
        {
            var retVal = new BarCode3();
            
            retVal.SpravkaComplex = SpravkaTypeComplex.Parse(byte.Parse(data.Substring(0, 2)));

            retVal.IsRecentlyPassport = byte.Parse(data.Substring(2, 1)) == 1;

            retVal.DaysCountInCurrentYear = uint.Parse(data.Substring(3, 3));
           
            var yearData = int.Parse(data.Substring(6, 1));

            retVal.DocumentDate = new DateTime(2014 + yearData, 1, 1).AddDays(retVal.DaysCountInCurrentYear);

            retVal.SectionNumber = byte.Parse(data.Substring(7, 2));

            int pageNumData = int.Parse(data.Substring(9, 3));
            retVal.IsLastPageInSection = false;

            // Same parity rule as parse01, on a three-digit value: 599 gives page 300 marked last.
            if (pageNumData % 2 > 0 || pageNumData == 1)
            {
                retVal.PageNumberInSection = ((pageNumData - 1) / 2) + 1;
                retVal.IsLastPageInSection = true;
            }
            else
                retVal.PageNumberInSection = (pageNumData / 2) + 1;

            return retVal;
        }
    }

    /// <summary>
    /// Common base of the four codes: each returns its digit string from GetData, and the LastName
    /// and FirstName-plus-SecondName hashes are produced here with a fixed width.
    /// </summary>
    public abstract class BarCodeBase
    {
        /// <summary>
        /// Shared by every getHash call, so only one hash runs at a time across all instances.
        /// </summary>
        static object __locker = new object();

        /// <summary>
        /// Each part returns a 12-digit string for the given version; EAN13Utils.Get4Codes then
        /// adds the check digit.
        /// </summary>
        public abstract string GetData(byte version);

        protected string getLastNameHash(string str)
        {
            return BarCodeBase.GetLastNameHash(str);
        }
        
        protected string getHashMiddleNameHash(string str)
        {
            return BarCodeBase.GetHashMiddleNameHash(str);
        }

        /// <summary>
        /// Seven-digit width, used by BarCode1.
        /// </summary>
        public static string GetLastNameHash(string str)
        {
            return getHash(str, 7); 
        }

        /// <summary>
        /// Eight-digit width, used by BarCode2.
        /// </summary>
        public static string GetHashMiddleNameHash(string str)
        {
            return getHash(str, 8);
        }

        /// <summary>
        /// Takes the BkdrHash of the string and its length modulo 10^len and left-pads with zeros,
        /// so the result always has exactly len digits: with len 7, a remainder of 42 becomes
        /// "0000042". str must not be null, since its Length is read.
        /// </summary>
        private static string getHash(string str, byte len)
        {
            lock (__locker)
            {
                // 10^7 and 10^8 are exact in a double, so the cast to uint gives the divisor
                // exactly.
                uint div = (uint)Math.Pow(10, len);

                string res = (Common.HashMethods.BkdrHash(str, (uint)str.Length) % div).ToString();

                return "0".Replicate(len - res.Length) + res;
            }
        }
    }

    /// <summary>
    /// Pairs a rendered barcode image with the digit string it encodes, as returned by
    /// EAN13Utils.Get4Codes.
    /// </summary>
    public class BarCodeData
    {
        public BarCodeData(byte[] barCode, string digits)
        {
            BarCode = barCode;
            Digits = digits;
        }

        public byte[] BarCode { get; set; }

        public string Digits { get; set; }
    }

    /// <summary>
    /// Одна справка. Напрочь противоречит паспортным данным. Можно выдать справку на одного человека на имя другого.
    /// </summary>
    public class Spravka4Ean13
    {
        /// <summary>
        /// Год, с которого началось исчисление дат справок
        /// </summary>
        public const int SPRAVKA_START_DATE = 2014;

        /// <summary>
        /// Used only by Parse, which fills the properties itself and leaves the four part fields
        /// null.
        /// </summary>
        Spravka4Ean13() { }

        /// <summary>
        /// Checks run in order: the three names must be non-empty and the version 1 to 9, then each
        /// setter below applies its own check, and the birthday must be on or after 1900-01-01. The
        /// four parts are built only after all of these pass.
        /// </summary>
        public Spravka4Ean13(string lastName, string firstName, string secondName, DateTime birthday,
            byte department, SpravkaTypeComplex spravkaComplex, bool isRecentlyPassport, DateTime documentDate,
            string passportData, byte sectionNumber, int pageNumberInSection, DateTime creationDate, bool isLastPageInSection,
            byte version)
        {
            if (String.IsNullOrEmpty(lastName))
                throw new ArgumentException("Параметр \"Фамилия\" должен быть заполнен");

            if (String.IsNullOrEmpty(firstName))
                throw new ArgumentException("Параметр \"Имя\" должен быть заполнен");

            if (String.IsNullOrEmpty(secondName))
                throw new ArgumentException("Параметр \"Отчество\" должен быть заполнен");          

            if (version == 0 || version > 9)
                throw new InvalidOperationException("Значение может быть в диапазоне 0-9");

            // Assigned through the properties so the Department, PassportData, SectionNumber and
            // Version setters validate; PassportData must be exactly ten digits.
            LastName = lastName;
            FirstName = firstName;
            SecondName = secondName;
            Birthday = birthday;
            Department = department;
            SpravkaComplex = spravkaComplex;
            IsRecentlyPassport = isRecentlyPassport;
            DocumentDate = documentDate;
            PassportData = passportData;
            SectionNumber = sectionNumber;
            PageNumberInSection = pageNumberInSection;
            CreationDate = creationDate;
            IsLastPageInSection = isLastPageInSection;
            Version = version;

            

            // Same epoch as BarCode1.BIRTHDAY_START, so BarCode1's day count can't go negative.
            var fictiveSpravkaDate = new DateTime(1900, 1, 1);

            if (Birthday < fictiveSpravkaDate)
                throw new ArgumentException(string.Format("Дата рождения не может быть меньше чем {0}", fictiveSpravkaDate));

            // The parts are built once from the values at this point; setting properties later
            // doesn't change what GetData returns.
            _barCode0 = new BarCode0(PassportData, CreationDate, Version);

            _barCode1 = new BarCode1(LastName, Birthday);

            _barCode2 = new BarCode2(PassportData, FirstName, SecondName);

            _barCode3 = new BarCode3(DocumentDate, Department, IsRecentlyPassport, SectionNumber,
                PageNumberInSection, IsLastPageInSection, SpravkaComplex);
        }

        /// <summary>
        /// Same as the constructor above, with version 2.
        /// </summary>
        public Spravka4Ean13(string lastName, string firstName, string secondName, DateTime birthday,
            byte department, SpravkaTypeComplex spravkaComplex, bool isRecentlyPassport, DateTime documentDate,
            string passportData, byte sectionNumber, int pageNumberInSection, DateTime creationDate, bool isLastPageInSection)
            : this(lastName, firstName, secondName, birthday, department, spravkaComplex, isRecentlyPassport, documentDate,
                passportData, sectionNumber, pageNumberInSection, creationDate, isLastPageInSection, 2)
        {

        }

        private byte _department;
        private string _passportData;

        private byte _sectionNumber;
        private int _pageNumberInSection;

        private byte _version;

        /// <summary>
        /// Only the public constructors fill these; an instance from Parse leaves them null, so
        /// GetData works only on constructed instances.
        /// </summary>
        BarCode0 _barCode0;
        BarCode1 _barCode1;
        BarCode2 _barCode2;
        BarCode3 _barCode3;

        public string LastName { get; set; }

        /// <summary>
        /// Set only by Parse from BarCode1; constructed instances leave it 0.
        /// </summary>
        public uint LastNameHash { get; internal set; }

        public string FirstName { get; set; }

        public string SecondName { get; set; }

        /// <summary>
        /// Set only by Parse from BarCode2; constructed instances leave it 0.
        /// </summary>
        public uint MiddleNameHash { get; internal set; }

        public DateTime Birthday { get; set; }

        /// <summary>
        /// Ведомство, которое выдало справку
        /// </summary>
        public byte Department 
        {
            get { return _department; }
            set
            {
                if (value > 99)
                    throw new InvalidOperationException("Поле \"Ведомство\" превышает 2 символа");
                _department = value;
            }
        }      

        /// <summary>
        /// Тип справки
        /// </summary>
        public SpravkaTypeComplex SpravkaComplex { get; set; }

        /// <summary>
        /// Признак того, что паспорт выдан в последние 10 лет (для граждан старше 45 лет)
        /// </summary>
        public bool IsRecentlyPassport { get; set; }

        /// <summary>
        /// Дата выдачи справки
        /// </summary>
        public DateTime DocumentDate { get; set; }

        /// <summary>
        /// Серия и номер паспорта без разделителей, 10 символов Пример: 4500123456
        /// </summary>
        public string PassportData
        {
            get { return _passportData; }
            set 
            {
                // Null or empty text, any length but ten, or any non-digit throws, so the stored
                // value is always ten digits: four of series and six of number.
                if (String.IsNullOrEmpty(value))
                    throw new InvalidOperationException("В серии и номере паспорта должно быть 10 цифр");
                if (value.Length != 10)
                    throw new InvalidOperationException("Длина поля \"Номер паспорта\" должно быть 10 символов");

                if (value.ToCharArray().Where(a => !char.IsDigit(a)).Any())
                    throw new InvalidOperationException("Поле \"Номер паспорта\" содержит недопустимые символы");

                _passportData = value;
            }
        }

        /// <summary>
        /// Номер раздела в Alef`e
        /// </summary>
        public byte SectionNumber 
        {
            get { return _sectionNumber; }
            set
            {
                // Up to 99; BarCode3 version 1 further limits it to 9.
                if (value > 99)
                    throw new InvalidOperationException("Поле \"Номер раздела\" превышает 2 символа");
                _sectionNumber = value;
            }
        }

        /// <summary>
        /// Максимальное допустимое кол-во страниц в одном разделе. Если страниц больше указанного кол-ва модуль заполняет раздел до конца и открывает другой раздел
        /// </summary>
        public const int MAX_PAGES_IN_SECTION = 9999;

        /// <summary>
        /// Порядковый номер справки в разделе
        /// </summary>
        public int PageNumberInSection { get { return _pageNumberInSection; } set { _pageNumberInSection = value; } }

        /// <summary>
        /// Последняя страница(для приложения к Ф9)
        /// </summary>
        public bool IsLastPageInSection { get; set; }

        /// <summary>
        /// Для понимания даты создания справки требуется знать то, когда была создана данная справка
        /// </summary>
        public DateTime CreationDate { get; private set; }

        public byte Version 
        {
            get { return _version; }
            set
            {
                if (value == 0 || value > 9)
                    throw new InvalidOperationException("Значение может быть в диапазоне 0-9");
                _version = value;
            }
        }

        /// <summary>
        /// Returns the four 12-digit strings in the order 0, 1, 2, 3; Parse expects this order,
        /// with the version digit first.
        /// </summary>
        internal IEnumerable<string> GetData()
        {
            return new List<string> { _barCode0.GetData(Version), _barCode1.GetData(Version), _barCode2.GetData(Version), _barCode3.GetData(Version) };
        }

        /// <summary>
        /// Serialises Parse calls across all threads.
        /// </summary>
        static object __parseLocker = new object();

        /// <summary>
        /// Expects at least four strings in GetData order, each at least 12 characters; a
        /// thirteenth check digit is ignored. Names and CreationDate aren't restored, only the
        /// hashes and the other fields.
        /// </summary>
        internal static Spravka4Ean13 Parse(string[] datas)
        {
            lock (__parseLocker)
            {
                var retVal = new Spravka4Ean13();

                // Decoded first because its leading digit is the version the other three parsers
                // need.
                var barCode0 = BarCode0.Parse(datas[0]);

                var barCode1 = BarCode1.Parse(datas[1], barCode0.Version);

                var barCode2 = BarCode2.Parse(datas[2], barCode0.Version);

                var barCode3 = BarCode3.Parse(datas[3], barCode0.Version);

                retVal.LastNameHash = barCode1.LastNameHash;

                retVal.MiddleNameHash = barCode2.MiddleNameHash;

                // Version 2 codes carry no department, so this stays 0 for them.
                retVal.Department = barCode3.Department;

                retVal.Birthday = barCode1.Birthday;

                // The series from BarCode2 and the number from BarCode0 give ten digits, e.g.
                // "4500" + "123456", which passes the PassportData setter.
                retVal.PassportData = string.Format("{0}{1}", barCode2.PassportSeries, barCode0.PassportNumber);

                retVal.DocumentDate = barCode3.DocumentDate;

                retVal.SpravkaComplex = barCode3.SpravkaComplex;

                retVal.IsRecentlyPassport = barCode3.IsRecentlyPassport;

                retVal.DocumentDate = barCode3.DocumentDate;

                retVal.SectionNumber = barCode3.SectionNumber;

                retVal.PageNumberInSection = barCode3.PageNumberInSection;

                retVal.IsLastPageInSection = barCode3.IsLastPageInSection;

                retVal.Version = barCode0.Version;

                return retVal;
            }
        }

        /// <summary>
        /// Compares the fields listed, with both the names and their hashes included; Version isn't
        /// compared. SpravkaComplex on this instance must not be null.
        /// </summary>
        public override bool Equals(object obj)
        {
            var right = obj as Spravka4Ean13;

            if (right == null)
                return false;

            return this.Birthday == right.Birthday
                && this.CreationDate == right.CreationDate                
                && this.Department == right.Department
                && this.DocumentDate == right.DocumentDate
                && this.FirstName == right.FirstName
                && this.IsLastPageInSection == right.IsLastPageInSection
                && this.IsRecentlyPassport == right.IsRecentlyPassport
                && this.LastName == right.LastName
                && this.LastNameHash == right.LastNameHash
                && this.MiddleNameHash == right.MiddleNameHash
                && this.PageNumberInSection == right.PageNumberInSection
                && this.PassportData == right.PassportData
                && this.SecondName == right.SecondName
                && this.SectionNumber == right.SectionNumber
                && this.SpravkaComplex.Equals(right.SpravkaComplex);                
        }  

    }

    /// <summary>
    /// Document type code: destination, type and scope flags packed into one byte written as two
    /// decimal digits.
    /// </summary>
    public class SpravkaTypeComplex
    {
        public SpravkaTypeComplex() { }

        public SpravkaTypeComplex(DocDestination docDestination, DocType docType, DocScope docScope)
        {
            this.DocDestination = docDestination;
            this.DocType = docType;
            this.DocScope = docScope;
        }

        public DocDestination DocDestination { get; set; }

        public DocType DocType { get; set; }

        public DocScope DocScope { get; set; }

        /// <summary>
        /// Equal when all three parts match.
        /// </summary>
        public override bool Equals(object obj)
        {
            var right = obj as SpravkaTypeComplex;

            if (right == null)
                return false;

            return right.DocDestination == this.DocDestination
                && right.DocScope == this.DocScope
                && right.DocType == this.DocType;
        }

        /// <summary>
        /// The first digit packs destination in bits 0-1 and type in bit 2; the second digit is the
        /// scope value. With destination 1, type 1 and scope 3: 1 | (1 &lt;&lt; 2) = 5, and "5" +
        /// "3" parses to 53.
        /// </summary>
        internal byte GetData()
        {
            int destination = (int)this.DocDestination;
            int type = (byte)this.DocType;
            type <<= 2;
            destination |= type;
            var scope = (int)this.DocScope;

            // The two parts are joined as decimal text, so Parse can split them back only while
            // each is a single digit.
            return byte.Parse(string.Format("{0}{1}", destination.ToString(), scope.ToString()));
        }

        /// <summary>
        /// Splits the two-digit form back: the tens digit gives destination (bits 0-1) and type
        /// (bit 2), and the units digit gives the scope flags.
        /// </summary>
        internal static SpravkaTypeComplex Parse(byte data)
        {
            SpravkaTypeComplex retVal = new SpravkaTypeComplex();

            // Pads to two characters so a code below 10, such as 3, reads as destination 0 and
            // scope 3.
            string strContainer = "0".Replicate(2 - data.ToString().Length) + data.ToString();

            byte destination = byte.Parse(strContainer.Substring(0, 1));

            retVal.DocDestination = (DocDestination)(destination & 3);

            retVal.DocType = (EAN13Lib.DocType)((destination & 4) >> 2);

            byte scope = byte.Parse(strContainer.Substring(1, 1));

            // Scope is rebuilt flag by flag from bits 1, 2 and 4 of the units digit, and other
            // bits are dropped, so 53 gives InCompany and Candidate.
            retVal.DocScope = EAN13Lib.DocScope.None;

            if ((scope & 1) > 0)
                retVal.DocScope |= EAN13Lib.DocScope.InCompany;

            if ((scope & 2) > 0)
                retVal.DocScope |= EAN13Lib.DocScope.Candidate;

            if ((scope & 4) > 0)
                retVal.DocScope |= EAN13Lib.DocScope.Other;

            return retVal;
        }
    }
}
