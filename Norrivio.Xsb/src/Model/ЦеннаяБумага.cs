/*
 * Describes one security holding: asset kind, security kind, name, nominal value, total value,
 * total count and issuer. Equality compares five of these fields by value through IEquatable.
 * Equals(object) delegates to the typed overload, and the hash code is built only from
 * ВидЦеннойБумаги. Setters store the value and raise a change notification, and Accept passes the
 * object to the visitor's overload for this type.
 */
using System;

namespace Norrivio.Xsb.Model
{
    /// <summary>
    ///     Модель сведений о ценной бумаге
    /// </summary>
    public class ЦеннаяБумага : EntityModel, IEquatable<ЦеннаяБумага>
    {
        /// <summary>
        ///     Вид ценной бумаги с заглавной буквы для печати.
        /// </summary>
        public string ВидЦеннойБумагиДляПечати
        {
            get { return ВидЦеннойБумаги.ToUpperFirst(); }
        }

        /// <summary>
        /// Because the class implements IEquatable, EqualityComparer.Default, and so dictionaries,
        /// HashSet and Distinct, call this overload directly.
        /// </summary>
        public bool Equals(ЦеннаяБумага other)
        {
            if (other is null)
                return false;
            if (ReferenceEquals(this, other))
                return true;

            // Compares kind, nominal value, total value, count and issuer. Наименование and
            // ВидАктива take no part, so two records that differ only in those fields are equal.
            // object.Equals on the nullable decimals treats two nulls as equal and compares
            // values, so 10.0m equals 10.00m.
            return string.Equals(this.ВидЦеннойБумаги, other.ВидЦеннойБумаги) &&
                   object.Equals(this.НоминальнаяВеличинаОбязательства, other.НоминальнаяВеличинаОбязательства) &&
                   object.Equals(this.ОбщаяСтоимость, other.ОбщаяСтоимость) &&
                   object.Equals(this.ОбщееКоличество, other.ОбщееКоличество) && string.Equals(this.Эмитент, other.Эмитент);
        }

        public string ВидАктива
        {
            get
            {
                return this.видАктиваField;
            }
            set
            {
                this.видАктиваField = value;
                this.RaisePropertyChanged("ВидАктива");
            }
        }

        /// <summary>
        ///     Вид ценной бумаги
        /// </summary>
        public string ВидЦеннойБумаги
        {
            get
            {
                return this.видЦеннойБумагиField;
            }
            set
            {
                this.видЦеннойБумагиField = value;
                this.RaisePropertyChanged("ВидЦеннойБумаги");
            }
        }

        /// <summary>
        ///     Наименование ценной бумаги
        /// </summary>
        public string Наименование
        {
            get
            {
                return this.наименованиеField;
            }
            set
            {
                this.наименованиеField = value;
                this.RaisePropertyChanged("Наименование");
            }
        }

        /// <summary>
        ///     Номинальная величина обязательства
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public decimal? НоминальнаяВеличинаОбязательства
        {
            get
            {
                return this.номинальнаяВеличинаОбязательстваField;
            }
            set
            {
                this.номинальнаяВеличинаОбязательстваField = value;
                this.RaisePropertyChanged("НоминальнаяВеличинаОбязательства");
            }
        }

        /// <summary>
        ///     Общая стоимость ценных бумаг
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public decimal? ОбщаяСтоимость
        {
            get
            {
                return this.общаяСтоимостьField;
            }
            set
            {
                this.общаяСтоимостьField = value;
                this.RaisePropertyChanged("ОбщаяСтоимость");
            }
        }

        /// <summary>
        ///     Общее количество
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public decimal? ОбщееКоличество
        {
            get
            {
                return this.общееКоличествоField;
            }
            set
            {
                this.общееКоличествоField = value;
                this.RaisePropertyChanged("ОбщееКоличество");
            }
        }

        /// <summary>
        ///     Эмитент ценной бумаги
        /// </summary>
        public string Эмитент
        {
            get
            {
                return this.эмитентField;
            }
            set
            {
                this.эмитентField = value;
                this.RaisePropertyChanged("Эмитент");
            }
        }

        /// <summary>
        ///     Принятие визитора для этого узла.
        /// </summary>
        /// <typeparam name="TArg">Тип аргумента.</typeparam>
        /// <typeparam name="TResult">Тип результата обработки.</typeparam>
        /// <param name="visitor">Ссылка на визитор.</param>
        /// <param name="arg">Аргумент обработки.</param>
        /// <returns>Результат обработки или значение по умолчанию.</returns>
        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
        {
            // The Visit overload for ЦеннаяБумага is chosen at compile time.
            return visitor.Visit(this, arg);
        }

        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact runtime type is required, so this method returns false for a derived
            // instance even when all fields match.
            if (obj.GetType() != GetType()) return false;

            return Equals((ЦеннаяБумага) obj);
        }

        public override int GetHashCode()
        {
            // Only the kind is hashed. Equals requires equal kinds, so equal objects share a hash,
            // and records that differ only in other fields collide.
            return ВидЦеннойБумаги == null ? 0 : ВидЦеннойБумаги.GetHashCode();
        }

        private string видАктиваField;

        private string видЦеннойБумагиField;

        private string наименованиеField;

        private decimal? номинальнаяВеличинаОбязательстваField;

        private decimal? общаяСтоимостьField;

        private decimal? общееКоличествоField;

        private string эмитентField;
    }
}
