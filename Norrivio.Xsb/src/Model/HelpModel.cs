/*
 * Holds data for a declaration model: a list entry wrapping an address, and three grouping nodes
 * whose properties are either model nodes or a flag. Each grouping node inherits BaseModel,
 * reports every property assignment through RaisePropertyChanged with the property's name, and
 * sends a visitor to its own Visit overload through Accept. ModelNodeVisitor descends into the
 * vehicle and expense groups slot by slot, but treats the accounts group as a leaf. The vehicle
 * and expense constructors put a new BaseModel in every slot, so a fresh object holds no null
 * there.
 */
namespace Norrivio.Xsb.Model
{
    /// <summary>
    /// Plain holder with no change notification, unlike the model classes below, so changes made
    /// after construction reach no listener.
    /// </summary>
    public class AddressListView
    {
        public string label { get; set; }

        public int number { get; set; }

        public bool dbValid { get; set; }

        public Адрес value { get; set; }

        /// <summary>
        /// The parameters come in the order label, value, number, flag, which differs from the
        /// order the properties are declared in; positional callers must follow this list, e.g. new
        /// AddressListView("x", addr, 1, true).
        /// </summary>
        public AddressListView(string label, Адрес value, int number, bool dBvalid)
        {
            this.label = label;
            this.value = value;
            this.number = number;
            this.dbValid = dBvalid;
        }
    }

    /// <summary>
    /// AnonymousType = true tells XmlSerializer that this type has no named schema type of its own;
    /// only its public properties are read and written.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class СправкаТранспортныеСредстваCollectionObj : BaseModel {
        
        /// <summary>
        /// Backing fields for the seven vehicle-kind slots. They are typed as BaseModel, so any
        /// node derived from it can sit in a slot.
        /// </summary>
        private BaseModel легковойАвтомобильField;
        
        private BaseModel грузовойАвтомобильField;
        
        private BaseModel мототранспортноеСредствоField;
        
        private BaseModel сельскохозяйственнаяТехникаField;
        
        private BaseModel водныйТранспортField;
        
        private BaseModel воздушныйТранспортField;
        
        private BaseModel иноеТранспортноеСредствоField;
        
        /// <summary>
        /// The string passed to RaisePropertyChanged in each setter must match the property name
        /// exactly; after a rename, listeners that match on the name would miss the change.
        /// </summary>
        public BaseModel ЛегковойАвтомобиль {
            get {
                return this.легковойАвтомобильField;
            }
            // There is no equality check, so assigning the same instance again still raises the
            // notification.
            set {
                this.легковойАвтомобильField = value;
                this.RaisePropertyChanged("ЛегковойАвтомобиль");
            }
        }
        
        public BaseModel ГрузовойАвтомобиль {
            get {
                return this.грузовойАвтомобильField;
            }
            set {
                this.грузовойАвтомобильField = value;
                this.RaisePropertyChanged("ГрузовойАвтомобиль");
            }
        }
        
        public BaseModel МототранспортноеСредство {
            get {
                return this.мототранспортноеСредствоField;
            }
            set {
                this.мототранспортноеСредствоField = value;
                this.RaisePropertyChanged("МототранспортноеСредство");
            }
        }
        
        public BaseModel СельскохозяйственнаяТехника {
            get {
                return this.сельскохозяйственнаяТехникаField;
            }
            set {
                this.сельскохозяйственнаяТехникаField = value;
                this.RaisePropertyChanged("СельскохозяйственнаяТехника");
            }
        }
        
        public BaseModel ВодныйТранспорт {
            get {
                return this.водныйТранспортField;
            }
            set {
                this.водныйТранспортField = value;
                this.RaisePropertyChanged("ВодныйТранспорт");
            }
        }
        
        public BaseModel ВоздушныйТранспорт {
            get {
                return this.воздушныйТранспортField;
            }
            set {
                this.воздушныйТранспортField = value;
                this.RaisePropertyChanged("ВоздушныйТранспорт");
            }
        }
        
        public BaseModel ИноеТранспортноеСредство {
            get {
                return this.иноеТранспортноеСредствоField;
            }
            set {
                this.иноеТранспортноеСредствоField = value;
                this.RaisePropertyChanged("ИноеТранспортноеСредство");
            }
        }
        
        /// <summary>
        /// Here this has the static type of this class, so overload resolution picks
        /// Visit(СправкаТранспортныеСредстваCollectionObj, ...). In ModelNodeVisitor that overload
        /// visits the seven slots in declaration order, from ЛегковойАвтомобиль to
        /// ИноеТранспортноеСредство, and the visitor's result is returned unchanged.
        /// </summary>
        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) {
            return visitor.Visit(this, arg);
        }
        
        /// <summary>
        /// Each slot starts as a plain BaseModel, which ModelNodeVisitor routes to Visit(BaseModel)
        /// without descending further. A slot set to null later is still tolerated by the
        /// traversal, because AcceptSingle skips null.
        /// </summary>
        public СправкаТранспортныеСредстваCollectionObj() {
            this.легковойАвтомобильField = new BaseModel();
            this.грузовойАвтомобильField = new BaseModel();
            this.мототранспортноеСредствоField = new BaseModel();
            this.сельскохозяйственнаяТехникаField = new BaseModel();
            this.водныйТранспортField = new BaseModel();
            this.воздушныйТранспортField = new BaseModel();
            this.иноеТранспортноеСредствоField = new BaseModel();
        }
    }
    /// <summary>
    /// Accounts group with a single flag and no child nodes, so the matching overload in
    /// ModelNodeVisitor returns default without visiting anything.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class СправкаСчетаCollectionObj : BaseModel {
        
        /// <summary>
        /// There is no constructor, so the flag starts as false.
        /// </summary>
        private bool суммаНеПревышаетОбщийДоходField;
        public bool СуммаНеПревышаетОбщийДоход {
            get {
                return this.суммаНеПревышаетОбщийДоходField;
            }
            set {
                this.суммаНеПревышаетОбщийДоходField = value;
                this.RaisePropertyChanged("СуммаНеПревышаетОбщийДоход");
            }
        }
        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) {
            return visitor.Visit(this, arg);
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class СправкаРасходыCollectionObj : BaseModel {
        
        /// <summary>
        /// Six expense slots, typed as BaseModel so any node derived from it can be stored.
        /// </summary>
        private BaseModel расходНаПриобретениеЗемельногоУчасткаField;
                
        private BaseModel расходНаПриобретениеИногоНедвижимогоИмуществаField;

        private BaseModel расходНаПриобретениеТранспортногоСредстваField;
        
        private BaseModel расходНаПриобретениеЦенныхБумагField;
        
        private BaseModel расходНаПриобретениеЦифровогоФинансовогоАктиваField;
        
        private BaseModel расходНаПриобретениеЦифровойВалютыField;
        public BaseModel РасходНаПриобретениеЗемельногоУчастка {
            get {
                return this.расходНаПриобретениеЗемельногоУчасткаField;
            }
            set {
                this.расходНаПриобретениеЗемельногоУчасткаField = value;
                this.RaisePropertyChanged("РасходНаПриобретениеЗемельногоУчастка");
            }
        }
        
        public BaseModel РасходНаПриобретениеИногоНедвижимогоИмущества {
            get {
                return this.расходНаПриобретениеИногоНедвижимогоИмуществаField;
            }
            set {
                this.расходНаПриобретениеИногоНедвижимогоИмуществаField = value;
                this.RaisePropertyChanged("РасходНаПриобретениеИногоНедвижимогоИмущества");
            }
        }
        
        public BaseModel РасходНаПриобретениеТранспортногоСредства {
            get {
                return this.расходНаПриобретениеТранспортногоСредстваField;
            }
            set {
                this.расходНаПриобретениеТранспортногоСредстваField = value;
                this.RaisePropertyChanged("РасходНаПриобретениеТранспортногоСредства");
            }
        }
        
        public BaseModel РасходНаПриобретениеЦенныхБумаг {
            get {
                return this.расходНаПриобретениеЦенныхБумагField;
            }
            set {
                this.расходНаПриобретениеЦенныхБумагField = value;
                this.RaisePropertyChanged("РасходНаПриобретениеЦенныхБумаг");
            }
        }
        
        public BaseModel РасходНаПриобретениеЦифровогоФинансовогоАктива {
            get {
                return this.расходНаПриобретениеЦифровогоФинансовогоАктиваField;
            }
            set {
                this.расходНаПриобретениеЦифровогоФинансовогоАктиваField = value;
                this.RaisePropertyChanged("РасходНаПриобретениеЦифровогоФинансовогоАктива");
            }
        }
        
        public BaseModel РасходНаПриобретениеЦифровойВалюты {
            get {
                return this.расходНаПриобретениеЦифровойВалютыField;
            }
            set {
                this.расходНаПриобретениеЦифровойВалютыField = value;
                this.RaisePropertyChanged("РасходНаПриобретениеЦифровойВалюты");
            }
        }
        
        /// <summary>
        /// The matching overload in ModelNodeVisitor visits the slots in this order: land, other
        /// real estate, vehicle, securities, digital financial asset, digital currency. A subclass
        /// visitor that overrides it decides that order instead.
        /// </summary>
        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) {
            return visitor.Visit(this, arg);
        }
        
        /// <summary>
        /// As in the vehicle group, every slot starts non-null, so a property read right after
        /// construction returns a placeholder rather than null.
        /// </summary>
        public СправкаРасходыCollectionObj() {
            this.расходНаПриобретениеЗемельногоУчасткаField = new BaseModel();
            this.расходНаПриобретениеИногоНедвижимогоИмуществаField = new BaseModel();
            this.расходНаПриобретениеТранспортногоСредстваField = new BaseModel();
            this.расходНаПриобретениеЦенныхБумагField = new BaseModel();
            this.расходНаПриобретениеЦифровогоФинансовогоАктиваField = new BaseModel();
            this.расходНаПриобретениеЦифровойВалютыField = new BaseModel();
        }
    }
}
