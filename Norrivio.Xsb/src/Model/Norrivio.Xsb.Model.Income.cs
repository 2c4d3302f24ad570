/*
 * Defines model nodes for single income entries. Each covers one kind of income: selling or
 * renting out real estate, apartments or vehicles, or selling securities, digital currency,
 * digital rights or utilitarian digital rights. Each concrete class reports a fixed
 * ВидыИныхДоходов value and a fixed category text, except the two vehicle classes, which return
 * the user-set ИнаяКатегорияДохода instead. СведениеОДоходе is rebuilt from the current field
 * values on every read, so nothing is cached and no call order is required. Setters store the
 * value and then call RaisePropertyChanged, and Accept hands the object to the matching
 * IModelNodeVisitor overload.
 */
using System;
using System.Linq;
using Norrivio.Xsb.UtilsImport.Sys;

namespace Norrivio.Xsb.Model {
    /// <summary>
    /// Доход, полученный от продажи недвижимого имущества
    /// </summary>
    public class ДоходПолученныйОтПродажиИногоНедвижимогоИмущества : ДоходСвязанныйСНедвижимостью {
        /// <summary>
        /// Starts with an ИнаяСобственность rather than a plain Собственность, assigned through the
        /// inherited property; the two apartment classes below start with a plain Собственность
        /// instead.
        /// </summary>
        public ДоходПолученныйОтПродажиИногоНедвижимогоИмущества() {
            this.Собственность = new ИнаяСобственность();
        }
        public override ВидыИныхДоходов ВидИногоДохода {
            get {
                return ВидыИныхДоходов.ДоходПолученныйОтПродажиНедвижимогоИмущества;
            }
        }
        public override string КатегорияДохода {
            get {
                return "Доход, полученный от продажи недвижимого имущества";
            }
        }
        /// <summary>
        /// Double dispatch: inside this override `this` has the static type of this class, so the
        /// compiler picks the visitor's Visit overload for exactly this class. Without the
        /// override, instances would reach whatever overload the inherited Accept selects.
        /// </summary>
        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) {
            return visitor.Visit(this, arg);
        }
    }

    /// <summary>
    /// Доход, полученный от продажи квартиры
    /// </summary>
    public class ДоходПолученныйОтПродажиКвартиры : ДоходСвязанныйСНедвижимостью {
        /// <summary>
        /// Apart from its kind and label, this class differs from the real-estate sale class above
        /// only in starting with a plain Собственность.
        /// </summary>
        public ДоходПолученныйОтПродажиКвартиры() {
            this.Собственность = new Собственность();
        }
        public override ВидыИныхДоходов ВидИногоДохода {
            get {
                return ВидыИныхДоходов.ДоходПолученныйОтПродажиКвартиры;
            }
        }
        public override string КатегорияДохода {
            get {
                return "Доход, полученный от продажи квартиры";
            }
        }
        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) {
            return visitor.Visit(this, arg);
        }
    }

    /// <summary>
    /// Income from selling a vehicle. It keeps its own ownership, vehicle and free-text category
    /// fields rather than inheriting real-estate ones, and it prints ownership only for the shared
    /// kinds listed in СведениеОДоходе.
    /// </summary>
    public class ДоходПолученныйОтПродажиТранспортногоСредства : ДоходИнойБазовый {
        
        /// <summary>
        /// The constructor fills this field and the vehicle field with fresh objects, while the
        /// category field stays null until it is set.
        /// </summary>
        private Собственность собственностьField;
        
        private ТранспортноеСредство транспортноеСредствоField;
        
        /// <seealso cref="КатегорияДохода"/>
        private string инаяКатегорияДоходаField;
        
        /// <summary>
        /// Конструктор
        /// </summary>
        public ДоходПолученныйОтПродажиТранспортногоСредства() {
            // Assigned through the setters, so each assignment already raises a change
            // notification during construction. The vehicle rental class below writes its fields
            // directly instead.
            this.Собственность = new Собственность();
            this.ТранспортноеСредство = new ТранспортноеСредство();
        }

        public override ВидыИныхДоходов ВидИногоДохода {
            get {
                return ВидыИныхДоходов.ДоходПолученныйОтПродажиТранспортногоСредства;
            }
        }

        /// <summary>
        /// Joins the vehicle's name, make and model with spaces. Name and model are tested for null
        /// or empty; make is not tested, so a null make simply vanishes and can leave extra spaces.
        /// Example: name "N", make "M", model "C" gives "N M C"; name "N" and no model gives "N M";
        /// no name and no model returns the make as it is, possibly null. ТранспортноеСредство must
        /// be non-null here.
        /// </summary>
        public string НаименованиеИМаркаТранспортногоСредстваДляПечати {
            get {
                var с = this.ТранспортноеСредство;
                if (!string.IsNullOrEmpty(с.НаименованиеТранспортногоСредства)) {
                    return !string.IsNullOrEmpty(с.МодельТранспортногоСредства)
                        ? $"{с.НаименованиеТранспортногоСредства} {с.МаркаТранспортногоСредства} {с.МодельТранспортногоСредства}"
                        : с.НаименованиеТранспортногоСредства + " " + с.МаркаТранспортногоСредства;
                }
                return !string.IsNullOrEmpty(с.МодельТранспортногоСредства)
                    ? с.МаркаТранспортногоСредства + " " + с.МодельТранспортногоСредства
                    : с.МаркаТранспортногоСредства;
            }
        }
        
        /// <summary>
        /// Returns the user-entered ИнаяКатегорияДохода, so the category is null until that
        /// property is set. In that case StringBuilder.Append adds nothing at the start of
        /// СведениеОДоходе.
        /// </summary>
        public override string КатегорияДохода {
            get {
                return ИнаяКатегорияДохода;
            }
        }
        
        /// <summary>
        /// All classes in this file that derive from ДоходИнойБазовый report ИнойДоход here.
        /// </summary>
        public override ВидыДоходов ВидДохода {
            get {
                return ВидыДоходов.ИнойДоход;
            }
        }
        
        /// <seealso cref="КатегорияДохода"/>
        /// <seealso cref="this.Собственность"/>
        /// <seealso cref="this.ТранспортноеСредство"/>
        public override string СведениеОДоходе {
            get {
                // Ownership is printed only when ВидСобственности equals one of these four strings
                // exactly. Contains uses ordinal, case-sensitive equality, so any other spelling
                // or a null kind adds nothing.
                var видыСобственности = new[]{"Общая долевая", "Общая совместная", "Долевая", "Совместная"};
                var ТС = this.ТранспортноеСредство;
                var sb = new System.Text.StringBuilder();
                // Appends the category, then the text from ТранспортноеСредство's own
                // НаименованиеИМаркаТранспортногоСредстваДляПечати inside the " (" … ")" group.
                // That text comes from the vehicle object, not from this class. The ?. passes null
                // to AppendIfNotEmpty when there is no vehicle.
                sb.Append(КатегорияДохода)
                    .BeginOptional(" (", ")")
                        .AppendIfNotEmpty(ТС?.НаименованиеИМаркаТранспортногоСредстваДляПечати)
                    .EndOptional();
                // Example: kind "Долевая" appends ", Собственность: " followed by
                // ВидСобственностиДляПечати; kind "Индивидуальная" appends nothing.
                if (this.Собственность != null && видыСобственности.Contains(this.Собственность.ВидСобственности)) {
                    sb.Append($", Собственность: {this.Собственность.ВидСобственностиДляПечати}");
                }
                return sb.ToString();
            }
        }
        /// <summary>
        /// Собственность
        /// </summary>
        public Собственность Собственность {
            get {
                return this.собственностьField;
            }
            // Every setter in this file has this shape: store the value, then notify with the
            // property name as a string literal. Renaming a property therefore means updating the
            // literal as well.
            set {
                this.собственностьField = value;
                this.RaisePropertyChanged("Собственность");
            }
        }
        
        /// <summary>
        /// Транспортное средство
        /// </summary>
        public ТранспортноеСредство ТранспортноеСредство {
            get {
                return this.транспортноеСредствоField;
            }
            set {
                this.транспортноеСредствоField = value;
                this.RaisePropertyChanged("ТранспортноеСредство");
            }
        }

        /// <summary>
        /// Категория дохода
        /// </summary>
        public string ИнаяКатегорияДохода {
            get {
                return this.инаяКатегорияДоходаField;
            }
            set {
                this.инаяКатегорияДоходаField = value;
                this.RaisePropertyChanged("ИнаяКатегорияДохода");
            }
        }

        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) {
            return visitor.Visit(this, arg);
        }
    }
    
    /// <summary>
    /// Income from selling utilitarian digital rights. It is identified by a designation, a
    /// disposal date and the operator's name, INN and OGRN, all of which feed the comma-joined
    /// НаименованиеИмущества.
    /// </summary>
    public class ДоходПолученныйОтПродажиУтилитарныхЦифровыхПрав : ДоходИнойБазовый {
        
        /// <remarks/>
        private string уникальноеУсловноеОбозначениеField;
        
        /// <remarks/>
        private System.Nullable<System.DateTime> датаОтчужденияField;
        
        /// <remarks/>
        private string наименованиеОператораField;
        
        /// <remarks/>
        private string иННОператораField;
        
        /// <remarks/>
        private string оГРНОператораField;

        /// <summary>
        /// Наименование имущества
        /// </summary>
        public string НаименованиеИмущества {
            // Builds five parts, drops those that are empty or whitespace, and joins the rest with
            // ", ". A null date formats to an empty string and drops out, and INN and OGRN get
            // their labels only when set. Example: designation "A", no date, operator "B", INN
            // "123", no OGRN gives "A, B, ИНН: 123". When every part drops out, DefaultIfEmpty
            // supplies one null element and Aggregate returns it unchanged, so the result is null
            // rather than an empty string.
            get {
                return new[] {
                    $"{this.УникальноеУсловноеОбозначение}",
                    $"{this.ДатаОтчуждения:dd.MM.yyyy}",
                    $"{this.НаименованиеОператора}",
                    string.IsNullOrEmpty(this.ИННОператора) ? "" : $"ИНН: {this.ИННОператора}",
                    string.IsNullOrEmpty(this.ОГРНОператора) ? "" : $"ОГРН: {this.ОГРНОператора}"
                }.Where(s => s.Trim().Length > 0).DefaultIfEmpty().Aggregate((p, n) => p + ", " + n);
            }
        }

        /// <inheritdoc />
        public override ВидыИныхДоходов ВидИногоДохода {
            get {
                return ВидыИныхДоходов.ДоходПолученныйОтПродажиУтилитарныхЦифровыхПрав;
            }
        }
        
        /// <inheritdoc />
        public override string КатегорияДохода {
            get {
                return "Доход, полученный от продажи утилитарных цифровых прав";
            }
        }
        
        /// <inheritdoc />
        public override ВидыДоходов ВидДохода {
            get {
                return ВидыДоходов.ИнойДоход;
            }
        }
        
        /// <inheritdoc />
        /// <summary>
        /// Сведения о категории дохода
        /// </summary>
        /// <seealso cref="КатегорияДохода"/>
        /// <seealso cref="this.НаименованиеИмущества"/>
        public override string СведениеОДоходе {
            get {
                // Always wraps the name in parentheses. Interpolation turns a null
                // НаименованиеИмущества into an empty string, which gives the category followed by
                // " ()".
                return $"{this.КатегорияДохода} ({this.НаименованиеИмущества})";
            }
        }
        
        /// <remarks/>
        public string УникальноеУсловноеОбозначение {
            get {
                return this.уникальноеУсловноеОбозначениеField;
            }
            set {
                this.уникальноеУсловноеОбозначениеField = value;
                this.RaisePropertyChanged("УникальноеУсловноеОбозначение");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", IsNullable=true)]
        public System.Nullable<System.DateTime> ДатаОтчуждения {
            // The attribute above maps this property to xs:date, so XmlSerializer writes only the
            // date part, and writes a nil element when the value is null.
            get {
                return this.датаОтчужденияField;
            }
            set {
                this.датаОтчужденияField = value;
                this.RaisePropertyChanged("ДатаОтчуждения");
            }
        }
        
        /// <remarks/>
        public string НаименованиеОператора {
            get {
                return this.наименованиеОператораField;
            }
            set {
                this.наименованиеОператораField = value;
                this.RaisePropertyChanged("НаименованиеОператора");
            }
        }
        
        /// <remarks/>
        public string ИННОператора {
            get {
                return this.иННОператораField;
            }
            set {
                this.иННОператораField = value;
                this.RaisePropertyChanged("ИННОператора");
            }
        }
        
        /// <remarks/>
        public string ОГРНОператора {
            get {
                return this.оГРНОператораField;
            }
            set {
                this.оГРНОператораField = value;
                this.RaisePropertyChanged("ОГРНОператора");
            }
        }

        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) {
            return visitor.Visit(this, arg);
        }
    }

    /// <summary>
    /// Income from selling securities, described by the organization name, its legal address, the
    /// securities name and the ownership. There is no constructor, so Собственность and
    /// ЮридическийАдрес stay null until they are set or deserialized.
    /// </summary>
    public class ДоходПолученныйОтПродажиЦенныхБумаг : ДоходИнойБазовый {
        /// <remarks/>
        private string наименованиеОрганизацииField;

        /// <remarks/>
        private string наименованиеЦенныхБумагField;

        /// <remarks/>
        private Собственность собственностьField;

        /// <summary>
        /// Юридический адрес
        /// </summary>
        private Адрес юридическийАдресField;



        /// <inheritdoc />
        public override ВидыИныхДоходов ВидИногоДохода {
            get {
                return ВидыИныхДоходов.ДоходПолученныйОтПродажиЦенныхБумаг;
            }
        }
        /// <summary>
        /// Наименование имущества
        /// </summary>
        public string НаименованиеИмущества {
            get {
                // Empty when the organization-and-address text is null, empty or whitespace, so
                // the securities name is never printed on its own. Otherwise the builder receives
                // the organization text followed by ", Ценные бумаги:", then a space and the
                // securities name.
                return НаименованиеОрганизацииИЮридическийАдресДляПечати.IsNullOrWhiteSpace()
                    ? string.Empty
                    : StringHelper.CreateBuilder().AppendIfNotEmpty(НаименованиеОрганизацииИЮридическийАдресДляПечати + ", Ценные бумаги:").AppendIfNotEmpty(" " + НаименованиеЦенныхБумаг).ToString();
            }
        }

        /// <summary>
        /// Наименование организации и юридический адрес для печати
        /// </summary>
        public string НаименованиеОрганизацииИЮридическийАдресДляПечати {
            get {
                // Both reads of ДляПечати go through ?., so a null address falls through to the
                // second return. Example: organization "O" with address text "A" gives "O A"; an
                // empty address text gives just "O", which may itself be null.
                if (!string.IsNullOrEmpty(this.ЮридическийАдрес?.ДляПечати)) {
                    return this.НаименованиеОрганизации + " " + this.ЮридическийАдрес?.ДляПечати;
                }
                return this.НаименованиеОрганизации;
            }
        }
        /// <summary>
        /// Собственность для печати
        /// <see cref="this.Собственность"/>
        /// </summary>
        protected string СобственностьДляПечати {
            get {
                // Reads Собственность without a null check, so this requires a set Собственность.
                // The trimmed print text gets the label, and a null or whitespace-only text yields
                // an empty string.
                string строкаСобственность = this.Собственность.ВидСобственностиДляПечати?.Trim();
                if (!string.IsNullOrEmpty(строкаСобственность)) {
                    return "Собственность: " + строкаСобственность;
                }
                return string.Empty;
            }
        }
        /// <summary>
        /// Категория дохода от продажи ценных бумаг
        /// </summary>
        public override string КатегорияДохода {
            get {
                return "Доход, полученный от продажи ценных бумаг";
            }
        }
        /// <inheritdoc />
        /// <summary>
        /// Вид дохода
        /// </summary>
        public override ВидыДоходов ВидДохода {
            get {
                return ВидыДоходов.ИнойДоход;
            }
        }
        /// <inheritdoc />
        /// <summary>
        /// Сведения об иных доходах
        /// </summary>
        /// <seealso cref="КатегорияДохода"/>
        /// <seealso cref="this.НаименованиеИмущества"/>
        public override string СведениеОДоходе {
            get {
                var sb = new System.Text.StringBuilder();
                sb.Append(this.КатегорияДохода);
                if (!string.IsNullOrEmpty(this.НаименованиеИмущества)) {
                    sb.Append($" ({this.НаименованиеИмущества})");
                }
                // Ownership is appended for every kind except the exact string "Индивидуальная", a
                // null kind included. The vehicle-sale class does the opposite: it lists the kinds
                // to print.
                if (this.Собственность != null && this.Собственность.ВидСобственности != "Индивидуальная") {
                    sb.Append($", Собственность: {this.Собственность.ВидСобственностиДляПечати}");
                }
                return sb.ToString();
            }
        }
        /// <summary>
        /// Наименование организации
        /// </summary>
        public string НаименованиеОрганизации {
            get {
                return this.наименованиеОрганизацииField;
            }
            set {
                this.наименованиеОрганизацииField = value;
                this.RaisePropertyChanged("НаименованиеОрганизации");
            }
        }

        /// <summary>
        /// Наименование ценных бумаг
        /// </summary>
        public string НаименованиеЦенныхБумаг {
            get {
                return this.наименованиеЦенныхБумагField;
            }
            set {
                this.наименованиеЦенныхБумагField = value;
                this.RaisePropertyChanged("НаименованиеЦенныхБумаг");
            }
        }

        /// <summary>
        /// Собственность
        /// </summary>
        public Собственность Собственность {
            get {
                return this.собственностьField;
            }
            set {
                this.собственностьField = value;
                this.RaisePropertyChanged("Собственность");
            }
        }
        /// <summary>
        /// Юридический адрес Юридического лица
        /// </summary>
        public Адрес ЮридическийАдрес {
            get {
                return this.юридическийАдресField;
            }
            set {
                this.юридическийАдресField = value;
                this.RaisePropertyChanged("ЮридическийАдрес");
            }
        }

        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) {
            return visitor.Visit(this, arg);
        }
    }
    
    /// <summary>
    /// Income from selling digital currency, described only by the currency kind and the disposal
    /// date.
    /// </summary>
    public class ДоходПолученныйОтПродажиЦифровойВалюты : ДоходИнойБазовый {
        /// <remarks/>
        private string видЦифровойВалютыField;
        /// <remarks/>
        private System.Nullable<System.DateTime> датаОтчужденияField;

        /// <summary>
        /// Наименование имущества
        /// </summary>
        public string НаименованиеИмущества {
            get {
                // Same filter-and-join as the utilitarian rights class, with two parts. Kind "K"
                // with no date gives "K". When both parts are empty the result is null, which
                // СведениеОДоходе prints as " ()".
                return new[] {
                    $"{this.ВидЦифровойВалюты}",
                    $"{this.ДатаОтчуждения:dd.MM.yyyy}",
                }.Where(s => s.Trim().Length > 0).DefaultIfEmpty().Aggregate((p, n) => p + ", " + n);
            }
        }


        /// <inheritdoc />
        public override ВидыИныхДоходов ВидИногоДохода {
            get {
                return ВидыИныхДоходов.ДоходПолученныйОтПродажиЦифровойВалюты;
            }
        }
        
        /// <inheritdoc />
        public override string КатегорияДохода {
            get {
                return "Доход, полученный от продажи цифровой валюты";
            }
        }
        
        /// <inheritdoc />
        public override ВидыДоходов ВидДохода {
            get {
                return ВидыДоходов.ИнойДоход;
            }
        }
        
        /// <inheritdoc />
        /// <summary>
        /// Сведения о категории дохода
        /// </summary>
        /// <seealso cref="КатегорияДохода"/>
        /// <seealso cref="this.НаименованиеИмущества"/>
        public override string СведениеОДоходе {
            get {
                return $"{this.КатегорияДохода} ({this.НаименованиеИмущества})";
            }
        }
        
        /// <remarks/>
        public string ВидЦифровойВалюты {
            get {
                return this.видЦифровойВалютыField;
            }
            set {
                this.видЦифровойВалютыField = value;
                this.RaisePropertyChanged("ВидЦифровойВалюты");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", IsNullable=true)]
        public System.Nullable<System.DateTime> ДатаОтчуждения {
            get {
                return this.датаОтчужденияField;
            }
            set {
                this.датаОтчужденияField = value;
                this.RaisePropertyChanged("ДатаОтчуждения");
            }
        }

        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) {
            return visitor.Visit(this, arg);
        }
    }

    /// <summary>
    /// Concrete digital rights sale. All fields and formatting come from the abstract base below;
    /// only the kind, the label and the visitor dispatch are set here.
    /// </summary>
    public class ДоходПолученныйОтПродажиЦифровыхПрав : ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивовЦифровыхПрав {
        /// <inheritdoc />
        public override ВидыИныхДоходов ВидИногоДохода {
            get {
                return ВидыИныхДоходов.ДоходПолученныйОтПродажиЦифровыхПрав;
            }
        }
        /// <inheritdoc />
        public override string КатегорияДохода {
            get {
                return "Доход, полученный от продажи цифровых прав";
            }
        }
        /// <summary>
        /// Needed even though the base class overrides Accept: without it `this` would have the
        /// abstract base's static type, and the visitor would receive the base overload.
        /// </summary>
        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) {
            return visitor.Visit(this, arg);
        }
    }
    
    /// <summary>
    /// Digital financial asset counterpart of the class above, differing only in its kind and
    /// label.
    /// </summary>
    public class ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивов : ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивовЦифровыхПрав {
        /// <inheritdoc />
        public override ВидыИныхДоходов ВидИногоДохода {
            get {
                return ВидыИныхДоходов.ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивов;
            }
        }
        /// <inheritdoc />
        public override string КатегорияДохода {
            get {
                return "Доход, полученный от продажи цифровых финансовых активов";
            }
        }
        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) {
            return visitor.Visit(this, arg);
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивов))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ДоходПолученныйОтПродажиЦифровыхПрав))]
    public abstract class ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивовЦифровыхПрав : ДоходИнойБазовый {
        /// <summary>
        /// Shared fields of both digital asset sale classes. The XmlInclude attributes on this
        /// class let XmlSerializer recognise the two subclasses wherever the abstract type is
        /// declared.
        /// </summary>
        private string наименованиеЦифровогоФинансовогоАктиваИлиЦифровогоПраваField;
        private System.Nullable<System.DateTime> датаОтчужденияField;
        private string наименованиеОператораField;
        private string странаРегистрацииField;
        private string регистрационныйНомерField;
        private string иННОператораField;
        private string оГРНОператораField;

        /// <summary>
        /// Наименование имущества
        /// </summary>
        public string НаименованиеИмущества {
            get {
                // The comparison is exact and case-sensitive, so only this spelling selects the
                // domestic layout with INN and OGRN. Any other value, null included, selects the
                // foreign layout with "№ " plus the registration number; the country is printed in
                // both. Example of the foreign layout: name "N", operator "P", country "C", number
                // "7" gives "N, P, C, № 7".
                if (this.СтранаРегистрации == "Российская Федерация") {
                    return new[] {
                        $"{this.НаименованиеЦифровогоФинансовогоАктиваИлиЦифровогоПрава}",
                        $"{this.ДатаОтчуждения:dd.MM.yyyy}",
                        $"{this.НаименованиеОператора}",
                        $"{this.СтранаРегистрации}",
                        string.IsNullOrEmpty(this.ИННОператора) ? "" : $"ИНН: {this.ИННОператора}",
                        string.IsNullOrEmpty(this.ОГРНОператора) ? "" : $"ОГРН: {this.ОГРНОператора}"
                    }.Where(s => s.Trim().Length > 0).DefaultIfEmpty().Aggregate((p, n) => p + ", " + n);
                }

                return new[] {
                    $"{this.НаименованиеЦифровогоФинансовогоАктиваИлиЦифровогоПрава}",
                    $"{this.ДатаОтчуждения:dd.MM.yyyy}",
                    $"{this.НаименованиеОператора}",
                    $"{this.СтранаРегистрации}",
                    string.IsNullOrEmpty(this.РегистрационныйНомер) ? "" : $"№ {this.РегистрационныйНомер}"
                }.Where(s => s.Trim().Length > 0).DefaultIfEmpty().Aggregate((p, n) => p + ", " + n);
            }
        }
        /// <inheritdoc />
        public override ВидыДоходов ВидДохода => ВидыДоходов.ИнойДоход;
        /// <inheritdoc />
        public override string СведениеОДоходе {
            get {
                // The category comes from the concrete subclass. As in the other digital classes,
                // an all-empty name prints as " ()".
                return $"{this.КатегорияДохода} ({this.НаименованиеИмущества})";
            }
        }
        
        /// <remarks/>
        public string НаименованиеЦифровогоФинансовогоАктиваИлиЦифровогоПрава {
            get {
                return this.наименованиеЦифровогоФинансовогоАктиваИлиЦифровогоПраваField;
            }
            set {
                this.наименованиеЦифровогоФинансовогоАктиваИлиЦифровогоПраваField = value;
                this.RaisePropertyChanged("НаименованиеЦифровогоФинансовогоАктиваИлиЦифровогоПрава");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", IsNullable=true)]
        public System.Nullable<System.DateTime> ДатаОтчуждения {
            get {
                return this.датаОтчужденияField;
            }
            set {
                this.датаОтчужденияField = value;
                this.RaisePropertyChanged("ДатаОтчуждения");
            }
        }
        
        /// <remarks/>
        public string НаименованиеОператора {
            get {
                return this.наименованиеОператораField;
            }
            set {
                this.наименованиеОператораField = value;
                this.RaisePropertyChanged("НаименованиеОператора");
            }
        }
        
        /// <remarks/>
        public string СтранаРегистрации {
            get {
                return this.странаРегистрацииField;
            }
            set {
                this.странаРегистрацииField = value;
                this.RaisePropertyChanged("СтранаРегистрации");
            }
        }
        
        /// <remarks/>
        public string РегистрационныйНомер {
            get {
                return this.регистрационныйНомерField;
            }
            set {
                this.регистрационныйНомерField = value;
                this.RaisePropertyChanged("РегистрационныйНомер");
            }
        }
        
        /// <remarks/>
        public string ИННОператора {
            get {
                return this.иННОператораField;
            }
            set {
                this.иННОператораField = value;
                this.RaisePropertyChanged("ИННОператора");
            }
        }
        
        /// <remarks/>
        public string ОГРНОператора {
            get {
                return this.оГРНОператораField;
            }
            set {
                this.оГРНОператораField = value;
                this.RaisePropertyChanged("ОГРНОператора");
            }
        }

        /// <summary>
        /// This override targets the abstract type's Visit overload; both subclasses override
        /// Accept again to reach their own overloads.
        /// </summary>
        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) {
            return visitor.Visit(this, arg);
        }
    }

    /// <summary>
    /// Доход, полученный от сдачи имущества в аренду
    /// </summary>
    public class ДоходПолученныйОтСдачиИмуществаВАренду : ДоходИнойБазовый {
        /// <remarks/>
        private string наименованиеИмуществаField;
        /// <remarks/>
        private Собственность собственностьField;

        /// <summary>
        /// Конструктор
        /// </summary>
        public ДоходПолученныйОтСдачиИмуществаВАренду() {
            // Writes the backing field directly, so creating the object raises no change
            // notification; НаименованиеИмущества starts as null.
            this.собственностьField = new Собственность();
        }

        /// <inheritdoc />
        public override ВидыИныхДоходов ВидИногоДохода {
            get {
                return ВидыИныхДоходов.ДоходПолученныйОтСдачиИмуществаВАренду;
            }
        }
        /// <summary>
        /// Форматированная строка собственности
        /// </summary>
        protected string СобственностьДляПечати => !string.IsNullOrEmpty(this.Собственность.ВидСобственностиДляПечати)
            ? $"Собственность: {this.Собственность.ВидСобственностиДляПечати}"
            : string.Empty;
        /// <inheritdoc />
        public override string КатегорияДохода {
            get {
                return "Доход, полученный от сдачи имущества в аренду";
            }
        }

        /// <inheritdoc />
        public override ВидыДоходов ВидДохода {
            get {
                return ВидыДоходов.ИнойДоход;
            }
        }

        /// <inheritdoc />
        /// <see cref="this.КатегорияДохода"/>
        /// <see cref="this.НаименованиеИмущества"/>
        /// Собственность - <see cref="this.Собственность"/>
        public override string СведениеОДоходе {
            get {
                // Appends the category, then the property name through the " ({0})" format, then
                // the labelled ownership text for any kind other than exactly "Индивидуальная".
                // СобственностьДляПечати reads Собственность without a null check, so the
                // ownership object the constructor creates is expected to stay set.
                var sb = StringHelper.CreateBuilder()
                    .Append(this.КатегорияДохода)
                    .AppendFormatIfNotEmpty(" ({0})", this.НаименованиеИмущества);
                if (this.Собственность?.ВидСобственности != "Индивидуальная") {
                    sb.AppendFormatIfNotEmpty(", {0}", this.СобственностьДляПечати);
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Наименование имущества
        /// </summary>
        public string НаименованиеИмущества {
            get {
                return this.наименованиеИмуществаField;
            }
            set {
                this.наименованиеИмуществаField = value;
                this.RaisePropertyChanged("НаименованиеИмущества");
            }
        }

        /// <summary>
        /// Собственность
        /// </summary>
        public Собственность Собственность {
            get {
                return this.собственностьField;
            }
            set {
                this.собственностьField = value;
                this.RaisePropertyChanged("Собственность");
            }
        }

        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) {
            return visitor.Visit(this, arg);
        }
    }
    /// <summary>
    /// Доход, полученный от сдачи квартиры в аренду
    /// </summary>
    public class ДоходПолученныйОтСдачиКвартирыВАренду : ДоходСвязанныйСНедвижимостью {
        /// <summary>
        /// Конструктор
        /// </summary>
        public ДоходПолученныйОтСдачиКвартирыВАренду() {
            // Set through the inherited property. НедвижимоеИмущество reads
            // Собственность.Имущество without a null check, so Собственность must remain non-null.
            this.Собственность = new Собственность();
        }
        /// <inheritdoc />
        public override ВидыИныхДоходов ВидИногоДохода {
            get {
                return ВидыИныхДоходов.ДоходПолученныйОтСдачиКвартирыВАренду;
            }
        }
        /// <summary>
        /// Недвижимое имущество, указанное в собственности
        /// </summary>
        public НедвижимоеИмущество НедвижимоеИмущество => this.Собственность.Имущество as НедвижимоеИмущество;
        /// <inheritdoc />
        public override string КатегорияДохода {
            get {
                return "Доход, полученный от сдачи квартиры в аренду";
            }
        }
        /// <inheritdoc />
        public override string СведенияОДоходеБезАдреса {
            get {
                // Address-free variant: category, then the real-estate name in the " ({0})"
                // format, then the ownership print text. НедвижимоеИмущество comes from an `as`
                // cast and is null when the owned item is another type; in that case
                // AppendFormatIfNotEmpty receives null for the name.
                return StringHelper.CreateBuilder()
                    .AppendIfNotEmpty(this.КатегорияДохода)
                    .AppendFormatIfNotEmpty(" ({0})", this.НедвижимоеИмущество?.НаименованиеНедвижимогоИмущества)
                    .AppendFormatIfNotEmpty(", Собственность: {0}", this.Собственность?.ВидСобственностиДляПечати)
                    .ToString();
            }
        }
        /// <inheritdoc />
        /// <seealso cref="КатегорияДохода"/>
        /// <seealso cref="this.Собственность"/>
        /// <seealso cref="this.НедвижимоеИмущество"/>
        public override string СведениеОДоходе {
            get {
                // The branches below are mutually exclusive. With both a real-estate item and a
                // location, the name, explanations, address and area go in parentheses. With only
                // a location, address and area go in. With neither, only the area is added.
                var sb = new System.Text.StringBuilder()
                    .Append(this.КатегорияДохода);
                if (this.НедвижимоеИмущество != null && this.МестонахождениеИмущества != null) {
                    var nimset = this.НедвижимоеИмущество;
                    sb.BeginOptional(" (", ")")
                        .AppendIfNotEmpty(nimset.НаименованиеНедвижимогоИмущества)
                        .AppendIfNotEmpty(nimset.Пояснения)
                        .AppendFormatIfNotEmpty(", {0}", this.МестонахождениеИмущества?.ПолныйАдрес)
                        .AppendFormatIfNotEmpty(", {0}.", this.ПлощадьДляПечати)
                        .EndOptional();
                }
                else if (this.МестонахождениеИмущества != null)
                    sb.BeginOptional(" (", ")")
                        .AppendIfNotEmpty(this.МестонахождениеИмущества?.ПолныйАдрес)
                        .AppendFormatIfNotEmpty(", {0}.", this.ПлощадьДляПечати)
                        .EndOptional();
                else if (this.Площадь > 0) {
                    // Reached only with no location. A null Площадь fails the > 0 test, so nothing
                    // is added. With ПлощадьДляПечати text "T" this appends " (T.)".
                    sb.Append($" ({this.ПлощадьДляПечати}.)");
                }
                // Ownership is printed for any kind except exactly "Индивидуальная". With a null
                // Собственность the ?. leaves the text after the colon empty.
                if (this.Собственность?.ВидСобственности != "Индивидуальная") {
                    sb.Append($", Собственность: {this.Собственность?.ВидСобственностиДляПечати}");
                }
                return sb.ToString();
            }
        }

        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) {
            return visitor.Visit(this, arg);
        }
    }

    /// <summary>
    /// Доход, полученный от сдачи недвижимого имущества в аренду
    /// </summary>
    public class ДоходПолученныйОтСдачиНедвижимогоИмуществаВАренду : ДоходСвязанныйСНедвижимостью {
            
        /// <summary>
        /// Конструктор
        /// </summary>
        public ДоходПолученныйОтСдачиНедвижимогоИмуществаВАренду() {
            // Starts with an ИнаяСобственность, like the real-estate sale class, instead of the
            // plain Собственность used by the apartment classes.
            this.Собственность = new ИнаяСобственность();
        }
            
        /// <inheritdoc />
        public override ВидыИныхДоходов ВидИногоДохода {
            get {
                return ВидыИныхДоходов.ДоходПолученныйОтСдачиНедвижимогоИмуществаВАренду;
            }
        }

        /// <inheritdoc />
        public override string КатегорияДохода {
            get {
                return "Доход, полученный от сдачи недвижимого имущества в аренду";
            }
        }

        /// <inheritdoc />
        /// <seealso cref="КатегорияДохода"/>
        /// <seealso cref="this.НаименованиеНедвижимогоИмущества"/>
        /// <seealso cref="Пояснения"/>
        public override string СведенияОДоходеБезАдреса {
            get {
                // Category first, then the name and explanations go to AppendWrapped with a space
                // separator and a " ({0})" wrapper. RemoveTrash runs on the finished string.
                var sb = new System.Text.StringBuilder();
                sb.Append($"{this.КатегорияДохода}");
                sb.AppendWrapped(" ", " ({0})", this.НаименованиеНедвижимогоИмущества, this.Пояснения);
                return sb.ToString().RemoveTrash();
            }
        }

        /// <inheritdoc />
        /// <seealso cref="КатегорияДохода"/>
        /// <seealso cref="this.Собственность"/>
        /// <seealso cref="this.НаименованиеНедвижимогоИмущества"/>
        /// <seealso cref="Пояснения"/>
        /// <seealso cref="this.МестонахождениеИмущества"/>
        /// <seealso cref="this.Площадь"/>
        public override string СведениеОДоходе {
            get {
                // Ownership is printed when the print text contains either word in any letter
                // case, so "Общая долевая" and "Совместная" both match and "Индивидуальная" does
                // not. With a null Собственность the ?. chain yields null, the comparison with 0
                // is false, and nothing is added.
                var видыСобственности = new[] {"совместная", "долевая"};
                // AppendIf receives its condition as a lambda but its text as an ordinary
                // argument. Both the area string and the ownership string are therefore built on
                // every read, even when the condition is false; only the decision is deferred.
                return StringHelper.CreateBuilder()
                    .AppendIfNotEmpty(this.КатегорияДохода)
                    .BeginOptional(" (", ")")
                        .AppendIfNotEmpty(this.НаименованиеНедвижимогоИмущества)
                        .AppendIfNotEmpty(this.Пояснения)
                        .AppendIfNotEmpty(", ", this.МестонахождениеИмущества?.ПолныйАдрес)
                        .AppendIf(() => this.Площадь.HasValue, ", " + this.ПлощадьДляПечати + ".")
                    .EndOptional()
                    .AppendIf(() => видыСобственности.Any(x => this.Собственность?.ВидСобственностиДляПечати.IndexOf(x, StringComparison.OrdinalIgnoreCase) >= 0), ", Собственность: " + this.Собственность?.ВидСобственностиДляПечати)
                    .ToString()
                    .RemoveTrash();
            }
        }

        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) {
            return visitor.Visit(this, arg);
        }
    }

    /// <summary>
    /// Income from renting out a vehicle. It has the same fields and free-text category as the
    /// vehicle-sale class, but prints ownership for any kind other than "Индивидуальная".
    /// </summary>
    public class ДоходПолученныйОтСдачиТранспортногоСредстваВАренду : ДоходИнойБазовый {
        
        private Собственность собственностьField;
        
        private ТранспортноеСредство транспортноеСредствоField;
        
        /// <seealso cref="КатегорияДохода"/>
        private string инаяКатегорияДоходаField;
        
        /// <summary>
        /// Конструктор
        /// </summary>
        public ДоходПолученныйОтСдачиТранспортногоСредстваВАренду() {
            // Fields are written directly, so construction raises no change notifications, unlike
            // the vehicle-sale constructor, which goes through the setters.
            this.собственностьField = new Собственность();
            this.транспортноеСредствоField = new ТранспортноеСредство();
        }

        public override ВидыИныхДоходов ВидИногоДохода {
            get {
                return ВидыИныхДоходов.ДоходПолученныйОтСдачиТранспортногоСредстваВАренду;
            }
        }

        /// <summary>
        /// Same name, make and model rule as in the vehicle-sale class; see the example there.
        /// </summary>
        public string НаименованиеИМаркаТранспортногоСредстваДляПечати {
            get {
                var с = this.ТранспортноеСредство;
                if (!string.IsNullOrEmpty(с.НаименованиеТранспортногоСредства)) {
                    return !string.IsNullOrEmpty(с.МодельТранспортногоСредства)
                        ? $"{с.НаименованиеТранспортногоСредства} {с.МаркаТранспортногоСредства} {с.МодельТранспортногоСредства}"
                        : с.НаименованиеТранспортногоСредства + " " + с.МаркаТранспортногоСредства;
                }
                return !string.IsNullOrEmpty(с.МодельТранспортногоСредства)
                    ? с.МаркаТранспортногоСредства + " " + с.МодельТранспортногоСредства
                    : с.МаркаТранспортногоСредства;
            }
        }
        
        public override string КатегорияДохода {
            get {
                return this.ИнаяКатегорияДохода;
            }
        }
        /// <summary>
        /// Сведения об иных доходах
        /// </summary>
        /// <seealso cref="КатегорияДохода"/>
        /// <seealso cref="this.ТранспортноеСредство"/>
        /// <seealso cref="this.Собственность"/>
        /// <seealso cref="this.ИнаяКатегорияДохода"/>
        public override string СведениеОДоходе {
            get {
                var sb = new System.Text.StringBuilder();
                sb.Append(this.КатегорияДохода);
                // Prints the name-and-make text from the ТранспортноеСредство object in
                // parentheses, only when that text is neither null nor whitespace.
                if (this.ТранспортноеСредство != null && !this.ТранспортноеСредство.НаименованиеИМаркаТранспортногоСредстваДляПечати.IsNullOrWhiteSpace()) {
                    sb.Append($" ({this.ТранспортноеСредство.НаименованиеИМаркаТранспортногоСредстваДляПечати})");
                }
                // Exact, case-sensitive comparison, so a null or differently spelled kind still
                // produces an ownership part.
                if (this.Собственность != null && this.Собственность.ВидСобственности != "Индивидуальная") {
                    sb.Append($", Собственность: {this.Собственность.ВидСобственностиДляПечати}");
                }
                return sb.ToString();
            }
        }
        
        public override ВидыДоходов ВидДохода {
            get {
                return ВидыДоходов.ИнойДоход;
            }
        }
        
        /// <summary>
        /// Собственность
        /// </summary>
        public Собственность Собственность {
            get {
                return this.собственностьField;
            }
            set {
                this.собственностьField = value;
                this.RaisePropertyChanged("Собственность");
            }
        }
        
        /// <summary>
        /// Транспортное средство
        /// </summary>
        public ТранспортноеСредство ТранспортноеСредство {
            get {
                return this.транспортноеСредствоField;
            }
            set {
                this.транспортноеСредствоField = value;
                this.RaisePropertyChanged("ТранспортноеСредство");
            }
        }

        /// <summary>
        /// Категория дохода
        /// </summary>
        public string ИнаяКатегорияДохода {
            get {
                return this.инаяКатегорияДоходаField;
            }
            set {
                this.инаяКатегорияДоходаField = value;
                this.RaisePropertyChanged("ИнаяКатегорияДохода");
            }
        }

        /// <summary>
        /// Every concrete class in this file has its own override of this kind, so the visitor
        /// always receives the concrete type.
        /// </summary>
        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) {
            return visitor.Visit(this, arg);
        }
    }
}
