/*
 * XmlSerializer root for an import file with thirteen sections. Each section is an array property
 * that the serializer writes as a wrapper element named after the property, with one child per
 * item named by XmlArrayItem. Setters replace the whole array and raise PropertyChanged with the
 * property name. Changing an element inside an array raises nothing here. Accept dispatches to the
 * visitor's Visit(Конверт, TArg) overload.
 */
namespace Norrivio.Xsb.Model.Import {
    using System.Xml.Serialization;
    
    /// <summary>
    /// Root element of the import file, in the spravka-bk-import namespace. Each section is a wrapper
    /// element holding repeated items; an item element is named after its record type, and the
    /// anonymous Конверт... item types are declared in Import.cs. A missing section stays null.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="spravka-bk-import")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="spravka-bk-import", IsNullable=false)]
    public partial class Конверт : IImportNode, System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Four sections (Доходы, Расходы, Недвижимость, БанковскиеСчета) hold standalone record
        /// types; the other nine hold the Конверт-prefixed item types.
        /// </summary>
        private Доход[] доходыField;
        
        private Расход[] расходыField;
        
        /// <summary>
        /// Item element names must match the XML exactly, including the spelling
        /// ОбьектНедвижимости. XmlSerializer ignores elements it does not recognise rather than
        /// mapping them.
        /// </summary>
        private ОбьектНедвижимости[] недвижимостьField;
        
        private КонвертТранспортноеСредство[] транспортField;
        
        private КонвертЦифровыеАктивы[] цифровыеАктивыField;
        
        private КонвертЦифровыеУтилитарныеПрава[] цифровыеУтилитарныеПраваField;
        
        private КонвертЦифроваяВалюта[] цифроваяВалютаField;
        
        private БанковскийСчёт[] банковскиеСчетаField;
        
        private КонвертУчастиеВКоммерческихОрганизацияхИФондах[] акцииField;
        
        private КонвертЦеннаяБумага[] ценныеБумагиField;
        
        private КонвертПользование[] пользованиеField;
        
        private КонвертСрочноеОбязательство[] срочныеОбязательстваField;
        
        private КонвертПодарок[] подаркиField;
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// The handler is copied to a local, so an unsubscribe between the null check and the call
        /// does not throw.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        /// <summary>
        /// XmlArrayItem renames only the items; the wrapper keeps the property name Доходы.
        /// IsNullable=false means a null entry in the array produces no element at all rather than
        /// one marked xsi:nil.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Доход", IsNullable=false)]
        public Доход[] Доходы {
            get {
                return this.доходыField;
            }
            set {
                this.доходыField = value;
                this.RaisePropertyChanged("Доходы");
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Расход", IsNullable=false)]
        public Расход[] Расходы {
            get {
                return this.расходыField;
            }
            set {
                this.расходыField = value;
                this.RaisePropertyChanged("Расходы");
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("ОбьектНедвижимости", IsNullable=false)]
        public ОбьектНедвижимости[] Недвижимость {
            get {
                return this.недвижимостьField;
            }
            set {
                this.недвижимостьField = value;
                this.RaisePropertyChanged("Недвижимость");
            }
        }
        
        /// <summary>
        /// The wrapper is named Транспорт, but each item element is ТранспортноеСредство. Its type
        /// is КонвертТранспортноеСредство, not the ТранспортноеСредство used inside Доход.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("ТранспортноеСредство", IsNullable=false)]
        public КонвертТранспортноеСредство[] Транспорт {
            get {
                return this.транспортField;
            }
            set {
                this.транспортField = value;
                this.RaisePropertyChanged("Транспорт");
            }
        }
        
        /// <summary>
        /// Here the item element repeats the wrapper's name, so each child of ЦифровыеАктивы is
        /// also named ЦифровыеАктивы. The same holds for ЦифровыеУтилитарныеПрава, ЦифроваяВалюта
        /// and Пользование.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("ЦифровыеАктивы", IsNullable=false)]
        public КонвертЦифровыеАктивы[] ЦифровыеАктивы {
            get {
                return this.цифровыеАктивыField;
            }
            set {
                this.цифровыеАктивыField = value;
                this.RaisePropertyChanged("ЦифровыеАктивы");
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("ЦифровыеУтилитарныеПрава", IsNullable=false)]
        public КонвертЦифровыеУтилитарныеПрава[] ЦифровыеУтилитарныеПрава {
            get {
                return this.цифровыеУтилитарныеПраваField;
            }
            set {
                this.цифровыеУтилитарныеПраваField = value;
                this.RaisePropertyChanged("ЦифровыеУтилитарныеПрава");
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("ЦифроваяВалюта", IsNullable=false)]
        public КонвертЦифроваяВалюта[] ЦифроваяВалюта {
            get {
                return this.цифроваяВалютаField;
            }
            set {
                this.цифроваяВалютаField = value;
                this.RaisePropertyChanged("ЦифроваяВалюта");
            }
        }
        
        /// <summary>
        /// The item element БанковскийСчёт uses the letter ё, which element-name matching treats as
        /// distinct from е.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("БанковскийСчёт", IsNullable=false)]
        public БанковскийСчёт[] БанковскиеСчета {
            get {
                return this.банковскиеСчетаField;
            }
            set {
                this.банковскиеСчетаField = value;
                this.RaisePropertyChanged("БанковскиеСчета");
            }
        }
        
        /// <summary>
        /// The property and wrapper are named Акции, while the items are
        /// УчастиеВКоммерческихОрганизацияхИФондах elements. The separate ЦенныеБумаги section
        /// holds ЦеннаяБумага items.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("УчастиеВКоммерческихОрганизацияхИФондах", IsNullable=false)]
        public КонвертУчастиеВКоммерческихОрганизацияхИФондах[] Акции {
            get {
                return this.акцииField;
            }
            set {
                this.акцииField = value;
                this.RaisePropertyChanged("Акции");
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("ЦеннаяБумага", IsNullable=false)]
        public КонвертЦеннаяБумага[] ЦенныеБумаги {
            get {
                return this.ценныеБумагиField;
            }
            set {
                this.ценныеБумагиField = value;
                this.RaisePropertyChanged("ЦенныеБумаги");
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Пользование", IsNullable=false)]
        public КонвертПользование[] Пользование {
            get {
                return this.пользованиеField;
            }
            set {
                this.пользованиеField = value;
                this.RaisePropertyChanged("Пользование");
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("СрочноеОбязательство", IsNullable=false)]
        public КонвертСрочноеОбязательство[] СрочныеОбязательства {
            get {
                return this.срочныеОбязательстваField;
            }
            set {
                this.срочныеОбязательстваField = value;
                this.RaisePropertyChanged("СрочныеОбязательства");
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Подарок", IsNullable=false)]
        public КонвертПодарок[] Подарки {
            get {
                return this.подаркиField;
            }
            set {
                this.подаркиField = value;
                this.RaisePropertyChanged("Подарки");
            }
        }
        
        /// <summary>
        /// Visit(Конверт, TArg) is picked at compile time from this type; the sections themselves
        /// are not visited here.
        /// </summary>
        public virtual TResult Accept<TArg, TResult>(IImportNodeVisitor<TArg, TResult> visitor, TArg arg)
        {
            return visitor.Visit(this, arg);
        }
    }
}
