/*
 * Describes one obligation or debt: its kind and explanation, the second party and that party's
 * role, the basis, the sum and size, and the condition. When the second party is a person or an
 * organisation, it also holds the name, birth date, ИНН, ОГРН and address. Read-only properties
 * turn these values into print text, with ТипВторойСтороныОбязательства choosing which
 * second-party text is used, and ToString joins the main pieces into one line. Equality compares
 * nine of the fields by value, and the hash code uses only ВидОбязательства, which is one of those
 * nine.
 */
namespace Norrivio.Xsb.Model
{
    using System;
    using Norrivio.Xsb.UtilsImport.Sys;
    using Norrivio.Xsb.Internal;

    /// <summary>
    /// Модель сведений об обязательствах
    /// </summary>
    public class СрочноеОбязательство : EntityModel
    {
        public СрочноеОбязательство()
        {
            // Writes the field directly, so a new object starts with an empty kind rather than
            // null, and no change notification is raised.
            this.видОбязательстваField = "";
        }

        /// <summary>
        /// Вторая сторона обязательства для печати.
        /// </summary>
        public string ВтораяСторонаОбязательстваДляПечати
        {
            get
            {
                // Built from the inside out. First comes КредиторИлиДолжник with "{0}", then
                // УточнениеСтатусаВторойСтороны as " ({0})", then a colon added by Append
                // unconditionally, then the second-party text as " {0}". That text is the
                // free-text ВтораяСторонаОбязательства when the type is "НеУказан" or blank,
                // ФизЛицоДляПечати when it is "ФизЛицо", and ЮрЛицоДляПечати for any other value.
                return StringHelper.AppendFormatIfNotEmpty(
                    StringHelper.AppendFormatIfNotEmpty(
                        StringHelper.AppendFormatIfNotEmpty(StringHelper.CreateBuilder(), "{0}", КредиторИлиДолжник),
                        " ({0})", УточнениеСтатусаВторойСтороны).Append(":"),
                    " {0}", ТипВторойСтороныОбязательства == "НеУказан" || ТипВторойСтороныОбязательства.IsNullOrWhiteSpace()
                        ? ВтораяСторонаОбязательства
                        : ТипВторойСтороныОбязательства == "ФизЛицо" ? ФизЛицоДляПечати : ЮрЛицоДляПечати).ToString();
            }
        }

        /// <summary>
        /// Размер обязательства для печати
        /// </summary>
        public string РазмерОбязательстваДляПечати
        {
            get
            {
                // A null size gives an empty string. When neither the sum nor the size is set,
                // СуммаИРазмерОбязательстваДляПечати returns this empty string.
                if (РазмерОбязательства == null)
                {
                    return string.Empty;
                }
                // Passes 2 as the second argument, the same as for the sum.
                return XsbConverter.ToHumanString(РазмерОбязательства, 2);
            }
        }

        /// <summary>
        /// Содержание обязательства/задолженности для печати.
        /// </summary>
        public string СодержаниеОбязательства
        {
            get
            {
                // The kind comes first, then the explanation as " {0}". The final Trim removes
                // whitespace left at either end of the combined text, for example when the kind is
                // the constructor's empty string.
                return StringHelper.AppendFormatIfNotEmpty(StringHelper.AppendIfNotEmpty(StringHelper.CreateBuilder(), ВидОбязательства), " {0}", ПоясненияОбязательства).ToString().Trim();
            }
        }

        /// <summary>
        /// Сведения о физ. лице, в случае, если вторая сторона - физ. лицо
        /// </summary>
        private string ФизЛицоДляПечати
        {
            get
            {
                var result = new System.Text.StringBuilder();

                // Without a name, the placeholder is the whole result; the birth date and address
                // are not printed even if they are set.
                if (ФИО.IsNullOrWhiteSpace())
                {
                    result.AppendFormat("[ФИО не задано]");
                    return result.ToString();
                }

                result.Append(ФИО);
                // DateTime.MinValue counts as no date, the same as null, so a default date prints
                // the placeholder.
                if (ДатаРождения == null || ДатаРождения == DateTime.MinValue)
                {
                    result.AppendFormat(" [Дата рождения не задана]");
                }
                else
                {
                    result.AppendFormat(" {0} г.", ДатаРождения.Value.ToString("dd.MM.yyyy"));
                }
                if (Адрес != null)
                {
                    // The person branch prints ПолныйАдрес, while ЮрЛицоДляПечати prints the
                    // address's ДляПечати.
                    result.AppendFormat(", адрес: {0}", Адрес.ПолныйАдрес);
                }
                else
                {
                    result.AppendFormat(", [Адрес не задан]");
                }
                return result.ToString();
            }
        }

        /// <summary>
        /// Сведения о юр. лице, в случае, если вторая сторона - юр. лицо.
        /// </summary>
        private string ЮрЛицоДляПечати
        {
            get
            {
                var result = new System.Text.StringBuilder();

                if (ЮрЛицо.IsNullOrWhiteSpace())
                {
                    result.Append("[Юр. лицо не задано]");
                    return result.ToString();
                }

                // The name, ИНН and ОГРН are trimmed. ИНН and ОГРН are left out when blank, but a
                // missing address still prints a placeholder.
                result.Append(ЮрЛицо.Trim());

                if (!ИНН.IsNullOrWhiteSpace())
                {
                    result.AppendFormat(", ИНН: {0}", ИНН.Trim());
                }
                if (!ОГРН.IsNullOrWhiteSpace())
                {
                    result.AppendFormat(", ОГРН: {0}", ОГРН.Trim());
                }
                if (Адрес != null)
                {
                    result.AppendFormat(", адрес: {0}", Адрес.ДляПечати);
                }
                else
                {
                    result.AppendFormat(", [Адрес не задан]");
                }

                return result.ToString();
            }
        }

        /// <summary>
        /// Размер и сумма обязательства для печати
        /// </summary>
        public string СуммаИРазмерОбязательстваДляПечати
        {
            get
            {
                // Both set gives "sum / size"; only the sum set gives the sum alone. Otherwise the
                // size text is returned, which is empty when the size is null too.
                if (СуммаОбязательства != null && РазмерОбязательства != null)
                {
                    return СуммаОбязательстваДляПечати + " / " + РазмерОбязательстваДляПечати;
                }
                if (СуммаОбязательства != null)
                {
                    return СуммаОбязательстваДляПечати;
                }
                return РазмерОбязательстваДляПечати;
            }
        }

        /// <summary>
        /// Сумма обязательства для печати
        /// </summary>
        public string СуммаОбязательстваДляПечати
        {
            get
            {
                if (СуммаОбязательства == null)
                {
                    return string.Empty;
                }
                return XsbConverter.ToHumanString(СуммаОбязательства, 2);
            }
        }

        public override string ToString()
        {
            // Nested from the inside out, so the pieces come in this order:
            // СодержаниеОбязательства; ", " with ВтораяСторонаОбязательства (the raw free-text
            // field, not the print form); ", " with КредиторИлиДолжник; ", " with
            // ОснованиеВозникновения; the amounts as " ({0})"; and ", " with УсловиеОбязательства.
            // Spaces and commas are trimmed from both ends of ОснованиеВозникновения, so ",
            // договор," becomes "договор" and does not double the separator.
            var result = StringHelper.AppendIfNotEmpty(StringHelper.AppendFormatIfNotEmpty(StringHelper.AppendIfNotEmpty(
                        StringHelper.AppendIfNotEmpty(StringHelper.AppendIfNotEmpty(StringHelper.AppendFormatIfNotEmpty(
                            StringHelper.CreateBuilder(), "{0}", СодержаниеОбязательства),
                    ", ", ВтораяСторонаОбязательства), ", ", КредиторИлиДолжник), ", ", ОснованиеВозникновения?.Trim(' ', ',')),
                " ({0})", СуммаИРазмерОбязательстваДляПечати), ", ", УсловиеОбязательства);

            return result.ToString().RemoveTrash();
        }

        public override int InitialOrder => 200;

        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // This method requires the exact same runtime type, so it returns false for an
            // instance of a derived class even when all fields match.
            if (obj.GetType() != GetType()) return false;
            return Equals((СрочноеОбязательство) obj);
        }

        public override int GetHashCode()
        {
            // Only ВидОбязательства is hashed. The typed Equals requires this field to match, so
            // equal objects share a hash, while objects that differ only in other fields collide.
            return ВидОбязательства == null ? 0 : ВидОбязательства.GetHashCode();
        }

        public bool Equals(СрочноеОбязательство other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            // Compares nine fields. Strings are compared ordinally and case-sensitively, with two
            // nulls counting as equal. Decimals are compared by value through Nullable.Equals, so
            // 5.0m equals 5.00m and two nulls are equal. ТипВторойСтороныОбязательства, ФИО,
            // ДатаРождения, ИНН, ОГРН, ЮрЛицо and Адрес take no part.
            return string.Equals(this.КредиторИлиДолжник, other.КредиторИлиДолжник) &&
                   string.Equals(this.УточнениеСтатусаВторойСтороны, other.УточнениеСтатусаВторойСтороны) &&
                   string.Equals(this.ВидОбязательства, other.ВидОбязательства) &&
                   string.Equals(this.ПоясненияОбязательства, other.ПоясненияОбязательства) &&
                   string.Equals(this.ВтораяСторонаОбязательства, other.ВтораяСторонаОбязательства) &&
                   string.Equals(this.ОснованиеВозникновения, other.ОснованиеВозникновения) &&
                   Nullable.Equals(this.СуммаОбязательства, other.СуммаОбязательства) && Nullable.Equals(this.РазмерОбязательства, other.РазмерОбязательства) &&
                   string.Equals(this.УсловиеОбязательства, other.УсловиеОбязательства);
        }

        public System.String ВидОбязательства
        {
            get
            {
                return this.видОбязательстваField;
            }
            set
            {
                this.видОбязательстваField = value;
                this.RaisePropertyChanged("ВидОбязательства");
            }
        }

        public System.String ВтораяСторонаОбязательства
        {
            get
            {
                return this.втораяСторонаОбязательстваField;
            }
            set
            {
                this.втораяСторонаОбязательстваField = value;
                this.RaisePropertyChanged("ВтораяСторонаОбязательства");
            }
        }

        public System.String КредиторИлиДолжник
        {
            get
            {
                return this.кредиторИлиДолжникField;
            }
            set
            {
                this.кредиторИлиДолжникField = value;
                this.RaisePropertyChanged("КредиторИлиДолжник");
            }
        }

        public System.String УточнениеСтатусаВторойСтороны
        {
            get
            {
                return this.уточнениеСтатусаВторойСтороныField;
            }
            set
            {
                this.уточнениеСтатусаВторойСтороныField = value;
                this.RaisePropertyChanged("УточнениеСтатусаВторойСтороны");
            }
        }

        /// <summary>
        /// Основание возникновения обязательства
        /// </summary>
        public System.String ОснованиеВозникновения
        {
            get
            {
                return this.основаниеВозникновенияField;
            }
            set
            {
                this.основаниеВозникновенияField = value;
                this.RaisePropertyChanged("ОснованиеВозникновения");
            }
        }

        /// <summary>
        /// Пояснения об обязательстве
        /// </summary>
        public System.String ПоясненияОбязательства
        {
            get
            {
                return this.поясненияОбязательстваField;
            }
            set
            {
                this.поясненияОбязательстваField = value;
                this.RaisePropertyChanged("ПоясненияОбязательства");
            }
        }

        /// <summary>
        /// The print code recognises "НеУказан" and "ФизЛицо"; any other non-blank value is printed
        /// as an organisation.
        /// </summary>
        public System.String ТипВторойСтороныОбязательства
        {
            get
            {
                return this.типВторойСтороныОбязательстваField;
            }
            set
            {
                this.типВторойСтороныОбязательстваField = value;
                this.RaisePropertyChanged("ТипВторойСтороныОбязательства");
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
                this.RaisePropertyChanged("ФИО");
            }
        }

        /// <summary>
        /// DataType "date" keeps only the date part in XML. ФизЛицоДляПечати prints it as
        /// dd.MM.yyyy followed by " г.".
        /// </summary>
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
                this.RaisePropertyChanged("ДатаРождения");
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
                this.RaisePropertyChanged("ИНН");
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
                this.RaisePropertyChanged("ОГРН");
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
                this.RaisePropertyChanged("ЮрЛицо");
            }
        }

        /// <summary>
        /// Адрес второй стороны обязательства.
        /// </summary>
        public Адрес Адрес
        {
            get
            {
                return this.адресField;
            }
            set
            {
                this.адресField = value;
                this.RaisePropertyChanged("Адрес");
            }
        }

        /// <summary>
        /// Размер обязательства
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<decimal> РазмерОбязательства
        {
            get
            {
                return this.размерОбязательстваField;
            }
            set
            {
                this.размерОбязательстваField = value;
                this.RaisePropertyChanged("РазмерОбязательства");
            }
        }

        /// <summary>
        /// Сумма обязательства
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<decimal> СуммаОбязательства
        {
            get
            {
                return this.суммаОбязательстваField;
            }
            set
            {
                this.суммаОбязательстваField = value;
                this.RaisePropertyChanged("СуммаОбязательства");
            }
        }

        /// <summary>
        /// Becomes the last piece of ToString, after a comma.
        /// </summary>
        public string УсловиеОбязательства
        {
            get
            {
                return this.условиеОбязательстваField;
            }
            set
            {
                this.условиеОбязательстваField = value;
                this.RaisePropertyChanged("УсловиеОбязательства");
            }
        }


        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
        {
            // The Visit overload for СрочноеОбязательство is chosen at compile time.
            return visitor.Visit(this, arg);
        }

        /// <summary>
        /// Starts as an empty string, set in the constructor, rather than null.
        /// </summary>
        private string видОбязательстваField;

        private string втораяСторонаОбязательстваField;

        private string кредиторИлиДолжникField;

        private string уточнениеСтатусаВторойСтороныField;

        private string основаниеВозникновенияField;

        private string поясненияОбязательстваField;

        private string типВторойСтороныОбязательстваField;

        private string фИОField;

        private System.Nullable<System.DateTime> датаРожденияField;

        private string иННField;

        private string оГРНField;

        private string юрЛицоField;

        private Адрес адресField;

        private System.Nullable<decimal> размерОбязательстваField;

        private System.Nullable<decimal> суммаОбязательстваField;

        private string условиеОбязательстваField;
    }
}
