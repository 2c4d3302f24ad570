/*
 * Models a gift as an acquirer record plus one wrapped asset. The base Подарок holds the acquirer
 * and alienation data and exposes a virtual category label and display name. Each subclass wraps
 * one asset object, returns its own fixed category text and derives Наименование from the wrapped
 * asset, with different null handling per subclass. Two СубъектПрава subclasses describe the
 * receiving individual or legal entity, and each builds a one-line comma-separated summary with
 * bracketed placeholders for blank fields. Every setter stores its value first and then raises
 * PropertyChanged with the property's name, and every Accept override routes a visitor to the
 * overload for its own type.
 */
#pragma warning disable

using System;
using System.Xml;
using System.Xml.Serialization;
using Norrivio.Xsb.Utils;
using Norrivio.Xsb.UtilsImport.Sys;

namespace Norrivio.Xsb.Model
{
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ПодарокЗемельныйУчасток))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ПодарокИноеНедвижимоеИмущество))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ПодарокТранспортноеСредство))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ПодарокЦенныеБумаги))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ПодарокЦифроваяВалюта))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ПодарокЦифровыеИныеПрава))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ПодарокЦифровыеУтилитарныеПрава))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ПодарокЦифровыеФинансовыеАктивы))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ПодарокЦифровыеФинансовыеАктивы))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ПодарокЦифровыеУтилитарныеПрава))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ПодарокЦифровыеИныеПрава))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ПодарокЦифроваяВалюта))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ПодарокЦенныеБумаги))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ПодарокТранспортноеСредство))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ПодарокИноеНедвижимоеИмущество))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ПодарокЗемельныйУчасток))]
    public partial class Подарок : EntityModel
    {

        /// <summary>
        /// The XmlInclude attributes above let a member typed Подарок hold any of the gift
        /// subclasses in XML. These private fields back the settable properties below and are not
        /// serialized directly.
        /// </summary>
        private string основаниеОтчужденияField;

        /// <summary>
        /// Приобретатель (text) and ПриобретательИмущества (a СубъектПрава object) are stored
        /// separately; setting one leaves the other unchanged.
        /// </summary>
        private string приобретательField;

        private СубъектПрава приобретательИмуществаField;

        private string юрФизЛицоField;

        /// <summary>
        /// Get-only, so XmlSerializer neither writes nor reads it. The base returns "Подарок", and
        /// each subclass overrides it with a constant category label.
        /// </summary>
        public virtual string КатегорияПодарка
        {
            get
            {
                return "Подарок";
            }
        }

        /// <summary>
        /// Get-only and not serialized. The base name is an empty string; subclasses compute it
        /// from their wrapped asset on every read.
        /// </summary>
        public virtual string Наименование
        {
            get
            {
                return "";
            }
        }

        public string ОснованиеОтчуждения
        {
            get
            {
                return this.основаниеОтчужденияField;
            }
            set
            {
                this.основаниеОтчужденияField = value;
                RaisePropertyChanged("ОснованиеОтчуждения");
            }
        }

        public string Приобретатель
        {
            get
            {
                return this.приобретательField;
            }
            set
            {
                this.приобретательField = value;
                RaisePropertyChanged("Приобретатель");
            }
        }

        public СубъектПрава ПриобретательИмущества
        {
            get
            {
                return this.приобретательИмуществаField;
            }
            set
            {
                this.приобретательИмуществаField = value;
                RaisePropertyChanged("ПриобретательИмущества");
            }
        }

        /// <summary>
        /// Kept as free text alongside ПриобретательИмущества; no shown code derives one from the
        /// other.
        /// </summary>
        public string ЮрФизЛицо
        {
            get
            {
                return this.юрФизЛицоField;
            }
            set
            {
                this.юрФизЛицоField = value;
                RaisePropertyChanged("ЮрФизЛицо");
            }
        }

        /// <summary>
        /// Same body as the base, but here `this` is statically Подарок, so the visitor's Подарок
        /// overload is chosen.
        /// </summary>
        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
        {
            return visitor.Visit(this, arg);
        }
    }

    public partial class ПодарокЗемельныйУчасток : Подарок
    {

        /// <summary>
        /// The constructor fills this field, so a new gift, or one deserialized without this
        /// element, already has a land plot.
        /// </summary>
        private ЗемельныйУчасток земельныйУчастокField;

        /// <summary>
        /// XmlSerializer also calls this parameterless constructor and then replaces the default
        /// object if the XML contains the element.
        /// </summary>
        public ПодарокЗемельныйУчасток()
        {
            this.земельныйУчастокField = new ЗемельныйУчасток();
        }

        public override string КатегорияПодарка
        {
            get
            {
                return "Земельные участки";
            }
        }

        /// <summary>
        /// Reads through ЗемельныйУчасток without a null check, so it relies on the constructor's
        /// instance or on a non-null value being assigned.
        /// </summary>
        public override string Наименование
        {
            get
            {
                return this.ЗемельныйУчасток.Наименование;
            }
        }

        public ЗемельныйУчасток ЗемельныйУчасток
        {
            get
            {
                return this.земельныйУчастокField;
            }
            set
            {
                this.земельныйУчастокField = value;
                RaisePropertyChanged("ЗемельныйУчасток");
            }
        }

        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
        {
            return visitor.Visit(this, arg);
        }
    }

    public partial class ПодарокИноеНедвижимоеИмущество : Подарок
    {
        /// <summary>
        /// Unlike the other subclasses, this field is not preset, so it is null until set. Because
        /// it is typed НедвижимоеИмущество, any subclass of that type can be stored.
        /// </summary>
        private НедвижимоеИмущество иноеНедвижимоеИмуществоField;

        public ПодарокИноеНедвижимоеИмущество()
        {
        }

        public override string КатегорияПодарка
        {
            get
            {
                return "Иное недвижимое имущество";
            }
        }

        /// <summary>
        /// The null-conditional returns null, not an empty string, while no asset is set.
        /// </summary>
        public override string Наименование
        {
            get
            {
                return this.ИноеНедвижимоеИмущество?.Наименование;
            }
        }

        public НедвижимоеИмущество ИноеНедвижимоеИмущество
        {
            get
            {
                return this.иноеНедвижимоеИмуществоField;
            }
            set
            {
                this.иноеНедвижимоеИмуществоField = value;
                RaisePropertyChanged("ИноеНедвижимоеИмущество");
            }
        }

        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
        {
            return visitor.Visit(this, arg);
        }
    }

    public partial class ПодарокТранспортноеСредство : Подарок
    {

        /// <summary>
        /// Preset by the constructor, because Наименование below dereferences it without a null
        /// check.
        /// </summary>
        private ТранспортноеСредство транспортноеСредствоField;

        public ПодарокТранспортноеСредство()
        {
            this.транспортноеСредствоField = new ТранспортноеСредство();
        }

        public override string КатегорияПодарка
        {
            get
            {
                return "Транспортные средства";
            }
        }

        /// <summary>
        /// Joins the converted vehicle kind followed by ":" and then the vehicle's own name
        /// preceded by a space. With only a name "X" the result is " X" with a leading space; with
        /// only a kind it ends in ":"; with both blank it is an empty string.
        /// </summary>
        public override string Наименование
        {
            get
            {
                var ts = ТранспортноеСредство;
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                if (!ts.ВидТранспортногоСредства.IsNullOrWhiteSpace())
                {
                    sb.Append($"{ts.ВидТранспортногоСредства.FromCamleCaseToNormal()}:");
                }

                if (!ts.Наименование.IsNullOrWhiteSpace())
                {
                    sb.Append($" {ts.Наименование}");
                }
                return sb.ToString();
            }
        }

        public ТранспортноеСредство ТранспортноеСредство
        {
            get
            {
                return this.транспортноеСредствоField;
            }
            set
            {
                this.транспортноеСредствоField = value;
                RaisePropertyChanged("ТранспортноеСредство");
            }
        }

        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
        {
            return visitor.Visit(this, arg);
        }
    }

    public partial class ПодарокЦенныеБумаги : Подарок
    {

        /// <summary>
        /// Typed as plain EntityModel, so it can hold a ЦеннаяБумага, an
        /// УчастиеВКоммерческихОрганизацияхИФондах or any other entity. No default is created.
        /// </summary>
        private EntityModel ценныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондахField;

        public ПодарокЦенныеБумаги()
        {
        }

        public override string КатегорияПодарка
        {
            get
            {
                return "Ценные бумаги";
            }
        }

        /// <summary>
        /// Type patterns never match null, so both a null asset and an entity of any other type
        /// fall through to the discard and give an empty string.
        /// </summary>
        public override string Наименование
        {
            get
            {
                return ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах switch
                {
                    ЦеннаяБумага cb => cb.Наименование,
                    УчастиеВКоммерческихОрганизацияхИФондах up => up.Наименование,
                    _ => string.Empty
                };
            }
        }

        public EntityModel ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах
        {
            get
            {
                return this.ценныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондахField;
            }
            set
            {
                this.ценныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондахField = value;
                RaisePropertyChanged("ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах");
            }
        }

        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
        {
            return visitor.Visit(this, arg);
        }
    }

    public partial class ПодарокЦифроваяВалюта : Подарок
    {

        /// <summary>
        /// Preset by the constructor; Наименование still checks for null, so an asset explicitly
        /// set to null yields an empty string.
        /// </summary>
        private ЦифроваяВалюта цифроваяВалютаField;

        public ПодарокЦифроваяВалюта()
        {
            this.цифроваяВалютаField = new ЦифроваяВалюта();
        }

        public override string КатегорияПодарка
        {
            get
            {
                return "Цифровая валюта";
            }
        }

        public override string Наименование
        {
            get
            {
                return ЦифроваяВалюта != null ? ЦифроваяВалюта.Наименование : string.Empty;
            }
        }

        public ЦифроваяВалюта ЦифроваяВалюта
        {
            get
            {
                return this.цифроваяВалютаField;
            }
            set
            {
                this.цифроваяВалютаField = value;
                RaisePropertyChanged("ЦифроваяВалюта");
            }
        }

        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
        {
            return visitor.Visit(this, arg);
        }
    }

    public partial class ПодарокЦифровыеИныеПрава : Подарок
    {

        /// <summary>
        /// Preset by the constructor; Наименование reads it without a null check.
        /// </summary>
        private ЦифровыеИныеПрава цифровыеИныеПраваField;

        public ПодарокЦифровыеИныеПрава()
        {
            this.цифровыеИныеПраваField = new ЦифровыеИныеПрава();
        }

        public override string КатегорияПодарка
        {
            get
            {
                return "Цифровые права, включающие одновременно цифровые финансовые активы и иные цифровые права";
            }
        }

        public override string Наименование
        {
            get
            {
                return this.ЦифровыеИныеПрава.Наименование;
            }
        }

        public ЦифровыеИныеПрава ЦифровыеИныеПрава
        {
            get
            {
                return this.цифровыеИныеПраваField;
            }
            set
            {
                this.цифровыеИныеПраваField = value;
                RaisePropertyChanged("ЦифровыеИныеПрава");
            }
        }

        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
        {
            return visitor.Visit(this, arg);
        }
    }

    public partial class ПодарокЦифровыеУтилитарныеПрава : Подарок
    {

        /// <summary>
        /// Preset by the constructor; Наименование also guards against null and falls back to an
        /// empty string.
        /// </summary>
        private ЦифровыеУтилитарныеПрава цифровыеУтилитарныеПраваField;

        public ПодарокЦифровыеУтилитарныеПрава()
        {
            this.цифровыеУтилитарныеПраваField = new ЦифровыеУтилитарныеПрава();
        }

        public override string КатегорияПодарка
        {
            get
            {
                return "Утилитарные цифровые права";
            }
        }

        public override string Наименование
        {
            get
            {
                return ЦифровыеУтилитарныеПрава != null ? ЦифровыеУтилитарныеПрава.Наименование : string.Empty;
            }
        }

        public ЦифровыеУтилитарныеПрава ЦифровыеУтилитарныеПрава
        {
            get
            {
                return this.цифровыеУтилитарныеПраваField;
            }
            set
            {
                this.цифровыеУтилитарныеПраваField = value;
                RaisePropertyChanged("ЦифровыеУтилитарныеПрава");
            }
        }

        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
        {
            return visitor.Visit(this, arg);
        }
    }

    public partial class ПодарокЦифровыеФинансовыеАктивы : Подарок
    {

        /// <summary>
        /// Preset by the constructor; Наименование reads it without a null check.
        /// </summary>
        private ЦифровыеФинансовыеАктивы цифровыеФинансовыеАктивыField;

        public ПодарокЦифровыеФинансовыеАктивы()
        {
            this.цифровыеФинансовыеАктивыField = new ЦифровыеФинансовыеАктивы();
        }

        public override string КатегорияПодарка
        {
            get
            {
                return "Цифровые финансовые активы";
            }
        }

        public override string Наименование
        {
            get
            {
                return this.ЦифровыеФинансовыеАктивы.Наименование;
            }
        }

        public ЦифровыеФинансовыеАктивы ЦифровыеФинансовыеАктивы
        {
            get
            {
                return this.цифровыеФинансовыеАктивыField;
            }
            set
            {
                this.цифровыеФинансовыеАктивыField = value;
                RaisePropertyChanged("ЦифровыеФинансовыеАктивы");
            }
        }

        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
        {
            return visitor.Visit(this, arg);
        }
    }

    public partial class ФизическоеЛицоСубъектДарения : СубъектПрава
    {

        private Адрес адресРегистрацииField;

        private System.Nullable<System.DateTime> датаВыдачиField;

        private System.Nullable<System.DateTime> датаРожденияField;

        private string кемВыданField;

        private string номерField;

        private string серияField;

        private string типДокументаField;

        private string фИОField;

        /// <summary>
        /// Builds seven segments separated by ", ": name, birth date, document type, series and
        /// number, issue date, issuer, and registration address. A blank or unset part shows a
        /// bracketed Russian placeholder, so the segment count stays the same whatever is missing.
        /// The only exception is series and number for document types other than the two recognized
        /// ones.
        /// </summary>
        public string Приобретатель
        {
            get
            {
                var sb = new System.Text.StringBuilder();
                if (string.IsNullOrWhiteSpace(ФИО))
                {
                    sb.AppendFormat($"[ФИО не задано]");
                }
                else
                {
                    sb.Append(ФИО);
                }
                sb.Append(", ");

                // DateTime.MinValue, the default of a non-nullable DateTime, counts as unset just
                // like null.
                if (ДатаРождения is null || ДатаРождения == DateTime.MinValue)
                {
                    sb.AppendFormat($"[Дата рождения не задана]");
                }else
                {
                    // In the custom format "dd.MM.yyyy г.", the Cyrillic letter and the dots are
                    // copied literally, so 5 March 2001 gives "05.03.2001 г.".
                    sb.AppendFormat($"{ДатаРождения:dd.MM.yyyy г.}");
                }
                sb.Append(", ");

                // The type is trimmed and lower-cased before both the output and the comparison
                // below. " Паспорт " therefore prints as "паспорт" and matches; a null type
                // becomes an empty string and prints the placeholder.
                var docType = (ТипДокумента ?? "").Trim().ToLower();
                if (string.IsNullOrWhiteSpace(docType))
                {
                    sb.Append($"[Документ не задан]");
                }
                else
                {
                    sb.AppendFormat("{0}", docType);
                }

                sb.Append(", ");

                // For these two types both series and number are required. With series "1234" and
                // number "567890" the segment is "1234 567890"; if either is blank the placeholder
                // replaces both.
                if (docType == "паспорт" || docType == "свидетельство о рождении")
                {
                    if (string.IsNullOrWhiteSpace(Серия) || string.IsNullOrWhiteSpace(Номер))
                    {
                        sb.AppendFormat($"[Серия и/или номер не заданы]");
                    }
                    else
                    {
                        sb.AppendFormat("{0} {1}", Серия, Номер);
                    }
                }else
                {
                    // For any other type, whatever is present is printed and nothing is printed
                    // when both are blank. Number "5" alone gives " 5" with a leading space, and
                    // neither value leaves an empty segment between two commas.
                    if (!string.IsNullOrWhiteSpace(Серия))
                    {
                        sb.AppendFormat("{0}", Серия);
                    }
                    if (!string.IsNullOrWhiteSpace(Номер))
                    {
                        sb.AppendFormat(" {0}", Номер);
                    }
                }

                sb.Append(", ");

                if (ДатаВыдачи is null || ДатаВыдачи == DateTime.MinValue)
                {
                    sb.Append($"[Дата выдачи не задана]");
                }
                else
                {
                    // Uses the same date format as the birth date, prefixed with "выдан".
                    sb.AppendFormat($"выдан {ДатаВыдачи:dd.MM.yyyy г.}");
                }

                sb.Append(", ");
                if (string.IsNullOrWhiteSpace(КемВыдан))
                {
                    sb.Append($"[Орган, выдавший документ, не задан]");
                }
                else
                {
                    sb.AppendFormat($"{КемВыдан}");
                }

                sb.Append(", ");
                // Only a null address gets the placeholder; a non-null address prints its
                // ПолныйАдрес as it is, even if empty.
                if (АдресРегистрации != null)
                {
                    sb.AppendFormat("адрес регистрации {0}", АдресРегистрации.ПолныйАдрес);
                }
                else
                {
                    sb.AppendFormat($"[Адрес регистрации не задан]");
                }

                return sb.ToString();
            }
        }

        /// <summary>
        /// Returns only ФИО, which may be null. The legal-entity class returns its full summary
        /// string instead.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return ФИО;
            }
        }

        public Адрес АдресРегистрации
        {
            get
            {
                return this.адресРегистрацииField;
            }
            set
            {
                this.адресРегистрацииField = value;
                RaisePropertyChanged("АдресРегистрации");
            }
        }

        /// <summary>
        /// DataType "date" writes only the date part (yyyy-MM-dd). IsNullable true writes an
        /// element marked xsi:nil="true" for null instead of omitting it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "date", IsNullable = true)]
        public System.Nullable<System.DateTime> ДатаВыдачи
        {
            get
            {
                return this.датаВыдачиField;
            }
            set
            {
                this.датаВыдачиField = value;
                RaisePropertyChanged("ДатаВыдачи");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date", IsNullable = true)]
        public System.Nullable<System.DateTime> ДатаРождения
        {
            get
            {
                return this.датаРожденияField;
            }
            set
            {
                this.датаРожденияField = value;
                RaisePropertyChanged("ДатаРождения");
            }
        }

        public string КемВыдан
        {
            get
            {
                return this.кемВыданField;
            }
            set
            {
                this.кемВыданField = value;
                RaisePropertyChanged("КемВыдан");
            }
        }

        public string Номер
        {
            get
            {
                return this.номерField;
            }
            set
            {
                this.номерField = value;
                RaisePropertyChanged("Номер");
            }
        }

        public string Серия
        {
            get
            {
                return this.серияField;
            }
            set
            {
                this.серияField = value;
                RaisePropertyChanged("Серия");
            }
        }

        public string ТипДокумента
        {
            get
            {
                return this.типДокументаField;
            }
            set
            {
                this.типДокументаField = value;
                RaisePropertyChanged("ТипДокумента");
            }
        }

        public string ФИО
        {
            get
            {
                return this.фИОField;
            }
            set
            {
                this.фИОField = value;
                RaisePropertyChanged("ФИО");
            }
        }

        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
        {
            return visitor.Visit(this, arg);
        }
    }

    public partial class ЮридическоеЛицоСубъектДарения : СубъектПрава
    {

        private string иННField;

        private string оГРНField;

        private string юрЛицоField;

        /// <summary>
        /// Builds three segments separated by ", ": name, ИНН and ОГРН, with bracketed placeholders
        /// for blank values. For example, name "X", a blank ИНН and ОГРН "123" give "X, [ИНН не
        /// задано], ОГРН: 123".
        /// </summary>
        public string Приобретатель
        {
            get
            {
                var sb = new System.Text.StringBuilder();
                if (string.IsNullOrWhiteSpace(ЮрЛицо))
                {
                    sb.AppendFormat($"[ЮрЛицо не задано]");
                }
                else
                {
                    sb.Append(ЮрЛицо);
                }
                sb.Append(", ");

                if (string.IsNullOrWhiteSpace(ИНН))
                {
                    sb.AppendFormat($"[ИНН не задано]");
                }
                else
                {
                    sb.Append($"ИНН: {ИНН}");
                }
                sb.Append(", ");

                if (string.IsNullOrWhiteSpace(ОГРН))
                {
                    sb.AppendFormat($"[ОГРН не задано]");
                }
                else
                {
                    sb.Append($"ОГРН: {ОГРН}");
                }

                return sb.ToString();
            }
        }

        /// <summary>
        /// Reuses the full summary, so the display text always has all three segments, with
        /// placeholders where values are blank.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return Приобретатель;
            }
        }

        public string ИНН
        {
            get
            {
                return this.иННField;
            }
            set
            {
                this.иННField = value;
                RaisePropertyChanged("ИНН");
            }
        }

        public string ОГРН
        {
            get
            {
                return this.оГРНField;
            }
            set
            {
                this.оГРНField = value;
                RaisePropertyChanged("ОГРН");
            }
        }

        public string ЮрЛицо
        {
            get
            {
                return this.юрЛицоField;
            }
            set
            {
                this.юрЛицоField = value;
                RaisePropertyChanged("ЮрЛицо");
            }
        }

        /// <summary>
        /// Dispatches to the visitor overload for ЮридическоеЛицоСубъектДарения, the last
        /// type-specific Visit among the classes here.
        /// </summary>
        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
        {
            return visitor.Visit(this, arg);
        }
    }
}

#pragma warning restore
