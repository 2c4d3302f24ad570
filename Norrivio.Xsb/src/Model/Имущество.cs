/*
 * Base for the property items of the model: it holds the asset and property kind strings with
 * change notifications and declares the virtual name and category properties that subclasses
 * override. XmlInclude lets a member typed Имущество, such as Собственность.Имущество, be written
 * and read back by XmlSerializer as its runtime subclass, so a new subclass has to be added to
 * this list.
 */
using System.Xml.Serialization;

namespace Norrivio.Xsb.Model
{
    /// <summary>
    /// Имущество
    /// </summary>
    [XmlInclude(typeof(ТранспортноеСредство))]
    [XmlInclude(typeof(НедвижимоеИмущество))]
    [XmlInclude(typeof(Квартира))]
    [XmlInclude(typeof(ИноеНедвижимоеИмущество))]
    [XmlInclude(typeof(ЗемельныйУчасток))]
    [XmlInclude(typeof(ЖилойДомИлиДача))]
    [XmlInclude(typeof(ЖилойДом))]
    [XmlInclude(typeof(ДачныйДом))]
    [XmlInclude(typeof(Дача))]
    [XmlInclude(typeof(Гараж))]
    public class Имущество : EntityModel
    {
        /// <summary>
        /// Backing fields for ВидАктива and ВидИмущества. The base getters of КатегорияИмущества,
        /// Наименование and НаименованиеИмущества have no setter and stay null unless a subclass
        /// overrides them.
        /// </summary>
        private string видАктиваField;

        private string видИмуществаField;

        /// <summary>
        /// Категория имущества
        /// </summary>
        public virtual string КатегорияИмущества { get; }
        
        /// <summary>
        /// Наименование
        /// </summary>
        public virtual string Наименование { get; }

        /// <summary>
        /// Наименование имущества
        /// </summary>
        public virtual string НаименованиеИмущества { get; }

        /// <remarks/>
        public string ВидАктива
        {
            get
            {
                return this.видАктиваField;
            }
            set
            {
                // The field is written before RaisePropertyChanged so listeners read the new
                // value; there is no equality check, so assigning the same value still raises.
                this.видАктиваField = value;
                this.RaisePropertyChanged("ВидАктива");
            }
        }

        /// <remarks/>
        public string ВидИмущества
        {
            get
            {
                return this.видИмуществаField;
            }
            set
            {
                this.видИмуществаField = value;
                this.RaisePropertyChanged("ВидИмущества");
            }
        }

        /// <inheritdoc />
        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
        {
            return visitor.Visit(this, arg);
        }
    }
}
