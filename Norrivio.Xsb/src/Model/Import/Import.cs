/*
 * Defines XML-serializable import nodes in the spravka-bk-import namespace, some subclasses that
 * add nothing but their own dispatch, and a default visitor that walks the node tree. Each node
 * keeps values in private fields and raises PropertyChanged from every setter. Optional value-type
 * elements are stored as a value, a Specified flag that XmlSerializer consults, and a nullable
 * Adapter property that keeps the two in step. Every Accept calls visitor.Visit(this, arg), so the
 * overload the compiler binds is the one for the class that declares the method; subclasses
 * override Accept to reach their own overloads. ImportNodeVisitor starts from a Конверт node,
 * walks its collections and nested nodes depth first, passes the same arg everywhere, discards
 * child results and returns default(TResult).
 */
using System.Linq;

namespace Norrivio.Xsb.Model.Import{
/// <summary>
/// Optional dates and the quantity each come as a value, a Specified flag and an Adapter. The two
/// string members have no flag: XmlSerializer leaves a null string element out, so null already
/// means absent.
/// </summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="spravka-bk-import")]
public class ЦифроваяВалюта : IImportNode, System.ComponentModel.INotifyPropertyChanged {
    
    private string наименованиеЦифровойВалютыField;
    
    private System.DateTime датаПриобретенияField;
    
    /// <summary>
    /// Backs ДатаПриобретенияSpecified. While it is false, XmlSerializer does not write
    /// ДатаПриобретения, even if the date field holds a real value.
    /// </summary>
    private bool датаПриобретенияFieldSpecified;
    
    private System.DateTime датаОтчужденияField;
    
    private bool датаОтчужденияFieldSpecified;
    
    private decimal общееКоличествоField;
    
    private bool общееКоличествоFieldSpecified;
    
    private string идентификационныйНомерField;
    
    private System.DateTime датаТранзакцииField;
    
    private bool датаТранзакцииFieldSpecified;
    
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// Copies the handler into a local before the null test, so the test and the call use the same
    /// delegate even if a subscriber detaches in between. Every setter calls this without comparing
    /// old and new values, so assigning an unchanged value still raises the event.
    /// </summary>
    protected void RaisePropertyChanged(string propertyName) {
        System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
        if ((propertyChanged != null)) {
            propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }

    public string НаименованиеЦифровойВалюты {
        get {
            return this.наименованиеЦифровойВалютыField;
        }
        set {
            this.наименованиеЦифровойВалютыField = value;
            this.RaisePropertyChanged("НаименованиеЦифровойВалюты");
        }
    }
    
    /// <summary>
    /// DataType date makes XmlSerializer write and read only the calendar date (xs:date). Any
    /// time-of-day part of the DateTime does not survive a round trip.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
    public System.DateTime ДатаПриобретения {
        get {
            return this.датаПриобретенияField;
        }
        set {
            this.датаПриобретенияField = value;
            this.RaisePropertyChanged("ДатаПриобретения");
        }
    }
    
    /// <summary>
    /// XmlIgnore keeps the flag itself out of the XML. XmlSerializer still finds it by its name: it
    /// emits ДатаПриобретения only when the flag is true, and sets the flag to true when it reads
    /// that element.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ДатаПриобретенияSpecified {
        get {
            return this.датаПриобретенияFieldSpecified;
        }
        set {
            this.датаПриобретенияFieldSpecified = value;
            this.RaisePropertyChanged("ДатаПриобретенияSpecified");
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
    public System.DateTime ДатаОтчуждения {
        get {
            return this.датаОтчужденияField;
        }
        set {
            this.датаОтчужденияField = value;
            this.RaisePropertyChanged("ДатаОтчуждения");
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ДатаОтчужденияSpecified {
        get {
            return this.датаОтчужденияFieldSpecified;
        }
        set {
            this.датаОтчужденияFieldSpecified = value;
            this.RaisePropertyChanged("ДатаОтчужденияSpecified");
        }
    }
    
    public decimal ОбщееКоличество {
        get {
            return this.общееКоличествоField;
        }
        set {
            this.общееКоличествоField = value;
            this.RaisePropertyChanged("ОбщееКоличество");
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ОбщееКоличествоSpecified {
        get {
            return this.общееКоличествоFieldSpecified;
        }
        set {
            this.общееКоличествоFieldSpecified = value;
            this.RaisePropertyChanged("ОбщееКоличествоSpecified");
        }
    }
    
    public string ИдентификационныйНомер {
        get {
            return this.идентификационныйНомерField;
        }
        set {
            this.идентификационныйНомерField = value;
            this.RaisePropertyChanged("ИдентификационныйНомер");
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
    public System.DateTime ДатаТранзакции {
        get {
            return this.датаТранзакцииField;
        }
        set {
            this.датаТранзакцииField = value;
            this.RaisePropertyChanged("ДатаТранзакции");
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ДатаТранзакцииSpecified {
        get {
            return this.датаТранзакцииFieldSpecified;
        }
        set {
            this.датаТранзакцииFieldSpecified = value;
            this.RaisePropertyChanged("ДатаТранзакцииSpecified");
        }
    }
    
    /// <summary>
    /// Presents the date and its flag as one nullable value. Reading returns null whenever the flag
    /// is false, whatever the stored date is. The setter assigns the value before the flag, so
    /// listeners get two PropertyChanged events in that order. Neither event carries the adapter's
    /// own name.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public System.Nullable<System.DateTime> ДатаПриобретенияАдаптер
    {
		get {
                if (this.ДатаПриобретенияSpecified)
                {
                	return this.ДатаПриобретения;
                }
                else
                {
                    return null;
                }
            }
            set {
                // Clearing also writes default(DateTime). After a null assignment here, no stale
                // date stays behind the false flag.
                if ((value == null))
                {
                	this.ДатаПриобретения = default(System.DateTime);
                    this.ДатаПриобретенияSpecified = false;
                }
                else
                {
                    this.ДатаПриобретения = value.Value;
                    this.ДатаПриобретенияSpecified = true;
                }
            }
	}
	
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public System.Nullable<System.DateTime> ДатаОтчужденияАдаптер
    {
		get {
                if (this.ДатаОтчужденияSpecified)
                {
                	return this.ДатаОтчуждения;
                }
                else
                {
                    return null;
                }
            }
            set {
                if ((value == null))
                {
                	this.ДатаОтчуждения = default(System.DateTime);
                    this.ДатаОтчужденияSpecified = false;
                }
                else
                {
                    this.ДатаОтчуждения = value.Value;
                    this.ДатаОтчужденияSpecified = true;
                }
            }
	}
	
    /// <summary>
    /// Example: assigning 0.5m stores 0.5 and sets ОбщееКоличествоSpecified, so the getter returns
    /// 0.5. Assigning null stores 0 and clears the flag, so the getter returns null, not 0. An
    /// explicit zero therefore stays distinct from an absent element.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public System.Nullable<decimal> ОбщееКоличествоАдаптер
    {
		get {
                if (this.ОбщееКоличествоSpecified)
                {
                	return this.ОбщееКоличество;
                }
                else
                {
                    return null;
                }
            }
            set {
                if ((value == null))
                {
                	this.ОбщееКоличество = default(decimal);
                    this.ОбщееКоличествоSpecified = false;
                }
                else
                {
                    this.ОбщееКоличество = value.Value;
                    this.ОбщееКоличествоSpecified = true;
                }
            }
	}
	
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public System.Nullable<System.DateTime> ДатаТранзакцииАдаптер
    {
		get {
                if (this.ДатаТранзакцииSpecified)
                {
                	return this.ДатаТранзакции;
                }
                else
                {
                    return null;
                }
            }
            set {
                if ((value == null))
                {
                	this.ДатаТранзакции = default(System.DateTime);
                    this.ДатаТранзакцииSpecified = false;
                }
                else
                {
                    this.ДатаТранзакции = value.Value;
                    this.ДатаТранзакцииSpecified = true;
                }
            }
	}

	/// <summary>
	/// The static type of this is ЦифроваяВалюта, so the compiler binds Visit(ЦифроваяВалюта,
	/// TArg). The method is virtual so that КонвертЦифроваяВалюта can override it and bind its own
	/// overload. The visitor's result is returned unchanged.
	/// </summary>
	public virtual TResult Accept<TArg,TResult>(IImportNodeVisitor<TArg,TResult> visitor, TArg arg)
	{
		return visitor.Visit(this, arg);
	}
}

/// <summary>
/// The XmlInclude list lets XmlSerializer recognise these subclasses where a member is typed as
/// this abstract class, marking them with xsi:type. A subclass not listed here cannot be serialized
/// through a member of this base type.
/// </summary>
[System.Xml.Serialization.XmlIncludeAttribute(typeof(ЦифровыеУтилитарныеПрава))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(ЦифровыеАктивы))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(ЦифровыеФинансовыеАктивы))]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="spravka-bk-import")]
public abstract class ЦифровыеПрава : IImportNode, System.ComponentModel.INotifyPropertyChanged {
    
    private System.DateTime датаПриобретенияField;
    
    private bool датаПриобретенияFieldSpecified;
    
    private System.DateTime датаОтчужденияField;
    
    private bool датаОтчужденияFieldSpecified;
    
    /// <summary>
    /// Operator name and the two registration codes are plain strings with no Specified flag; null
    /// means the element is omitted.
    /// </summary>
    private string наименованиеОператораField;
    
    private string иННОператораField;

    private string оГРНОператораField;

    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// Protected, so the properties declared in the subclasses below raise their events through
    /// this method.
    /// </summary>
    protected void RaisePropertyChanged(string propertyName) {
        System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
        if ((propertyChanged != null)) {
            propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
    public System.DateTime ДатаПриобретения {
        get {
            return this.датаПриобретенияField;
        }
        set {
            this.датаПриобретенияField = value;
            this.RaisePropertyChanged("ДатаПриобретения");
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ДатаПриобретенияSpecified {
        get {
            return this.датаПриобретенияFieldSpecified;
        }
        set {
            this.датаПриобретенияFieldSpecified = value;
            this.RaisePropertyChanged("ДатаПриобретенияSpecified");
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
    public System.DateTime ДатаОтчуждения {
        get {
            return this.датаОтчужденияField;
        }
        set {
            this.датаОтчужденияField = value;
            this.RaisePropertyChanged("ДатаОтчуждения");
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ДатаОтчужденияSpecified {
        get {
            return this.датаОтчужденияFieldSpecified;
        }
        set {
            this.датаОтчужденияFieldSpecified = value;
            this.RaisePropertyChanged("ДатаОтчужденияSpecified");
        }
    }
    
    public string НаименованиеОператора {
        get {
            return this.наименованиеОператораField;
        }
        set {
            this.наименованиеОператораField = value;
            this.RaisePropertyChanged("НаименованиеОператора");
        }
    }
    
    public string ИННОператора {
        get {
            return this.иННОператораField;
        }
        set {
            this.иННОператораField = value;
            this.RaisePropertyChanged("ИННОператора");
        }
    }
    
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
    /// Uses the same null/flag mapping as the ЦифроваяВалюта adapters. Every subclass inherits it
    /// together with both dates and the operator fields.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public System.Nullable<System.DateTime> ДатаПриобретенияАдаптер
    {
		get {
                if (this.ДатаПриобретенияSpecified)
                {
                	return this.ДатаПриобретения;
                }
                else
                {
                    return null;
                }
            }
            set {
                if ((value == null))
                {
                	this.ДатаПриобретения = default(System.DateTime);
                    this.ДатаПриобретенияSpecified = false;
                }
                else
                {
                    this.ДатаПриобретения = value.Value;
                    this.ДатаПриобретенияSpecified = true;
                }
            }
	}
	
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public System.Nullable<System.DateTime> ДатаОтчужденияАдаптер
    {
		get {
                if (this.ДатаОтчужденияSpecified)
                {
                	return this.ДатаОтчуждения;
                }
                else
                {
                    return null;
                }
            }
            set {
                if ((value == null))
                {
                	this.ДатаОтчуждения = default(System.DateTime);
                    this.ДатаОтчужденияSpecified = false;
                }
                else
                {
                    this.ДатаОтчуждения = value.Value;
                    this.ДатаОтчужденияSpecified = true;
                }
            }
	}

	/// <summary>
	/// Binds to Visit(ЦифровыеПрава). Every concrete subclass shown here overrides Accept, so
	/// instances of those classes reach their own overloads. A visitor that overrides only
	/// Visit(ЦифровыеПрава) will not see them.
	/// </summary>
	public virtual TResult Accept<TArg,TResult>(IImportNodeVisitor<TArg,TResult> visitor, TArg arg)
	{
		return visitor.Visit(this, arg);
	}
}

/// <summary>
/// Adds a string designation and an optional decimal amount to the dates and operator fields
/// inherited from ЦифровыеПрава.
/// </summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="spravka-bk-import")]
public class ЦифровыеУтилитарныеПрава : ЦифровыеПрава {
    
    private string уникальноеУсловноеОбозначениеField;
    
    private decimal объемИнвестицийField;
    
    private bool объемИнвестицийFieldSpecified;
    
    public string УникальноеУсловноеОбозначение {
        get {
            return this.уникальноеУсловноеОбозначениеField;
        }
        set {
            this.уникальноеУсловноеОбозначениеField = value;
            this.RaisePropertyChanged("УникальноеУсловноеОбозначение");
        }
    }
    
    public decimal ОбъемИнвестиций {
        get {
            return this.объемИнвестицийField;
        }
        set {
            this.объемИнвестицийField = value;
            this.RaisePropertyChanged("ОбъемИнвестиций");
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ОбъемИнвестицийSpecified {
        get {
            return this.объемИнвестицийFieldSpecified;
        }
        set {
            this.объемИнвестицийFieldSpecified = value;
            this.RaisePropertyChanged("ОбъемИнвестицийSpecified");
        }
    }
    
    /// <summary>
    /// Example: after assigning 1000m, the getter returns 1000 and ОбъемИнвестицийSpecified is
    /// true. After assigning null, the field holds 0 and the getter returns null.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public System.Nullable<decimal> ОбъемИнвестицийАдаптер
    {
		get {
                if (this.ОбъемИнвестицийSpecified)
                {
                	return this.ОбъемИнвестиций;
                }
                else
                {
                    return null;
                }
            }
            set {
                if ((value == null))
                {
                	this.ОбъемИнвестиций = default(decimal);
                    this.ОбъемИнвестицийSpecified = false;
                }
                else
                {
                    this.ОбъемИнвестиций = value.Value;
                    this.ОбъемИнвестицийSpecified = true;
                }
            }
	}
	
	/// <summary>
	/// Overrides Accept so that instances bind Visit(ЦифровыеУтилитарныеПрава) instead of the
	/// ЦифровыеПрава overload.
	/// </summary>
	public override TResult Accept<TArg,TResult>(IImportNodeVisitor<TArg,TResult> visitor, TArg arg)
	{
		return visitor.Visit(this, arg);
	}
}

/// <summary>
/// An abstract middle layer that adds four strings and an optional decimal to ЦифровыеПрава. Its
/// own XmlInclude names ЦифровыеФинансовыеАктивы, so that subclass is recognised where a member is
/// typed as ЦифровыеАктивы.
/// </summary>
[System.Xml.Serialization.XmlIncludeAttribute(typeof(ЦифровыеФинансовыеАктивы))]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="spravka-bk-import")]
public abstract class ЦифровыеАктивы : ЦифровыеПрава {
    
    private string видАктиваField;
    
    private string наименованиеЦифровогоАктиваField;
    
    /// <summary>
    /// This is a separate field from ЦифроваяВалюта.ОбщееКоличество; the two classes share no base,
    /// only the pattern.
    /// </summary>
    private decimal общееКоличествоField;
    
    private bool общееКоличествоFieldSpecified;
    
    private string странаРегистрацииField;
    
    private string регистрационныйНомерField;

    public string ВидАктива {
        get {
            return this.видАктиваField;
        }
        set {
            this.видАктиваField = value;
            this.RaisePropertyChanged("ВидАктива");
        }
    }
    
    public string НаименованиеЦифровогоАктива {
        get {
            return this.наименованиеЦифровогоАктиваField;
        }
        set {
            this.наименованиеЦифровогоАктиваField = value;
            this.RaisePropertyChanged("НаименованиеЦифровогоАктива");
        }
    }
    
    public decimal ОбщееКоличество {
        get {
            return this.общееКоличествоField;
        }
        set {
            this.общееКоличествоField = value;
            this.RaisePropertyChanged("ОбщееКоличество");
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ОбщееКоличествоSpecified {
        get {
            return this.общееКоличествоFieldSpecified;
        }
        set {
            this.общееКоличествоFieldSpecified = value;
            this.RaisePropertyChanged("ОбщееКоличествоSpecified");
        }
    }
    
    public string СтранаРегистрации {
        get {
            return this.странаРегистрацииField;
        }
        set {
            this.странаРегистрацииField = value;
            this.RaisePropertyChanged("СтранаРегистрации");
        }
    }
    
    public string РегистрационныйНомер {
        get {
            return this.регистрационныйНомерField;
        }
        set {
            this.регистрационныйНомерField = value;
            this.RaisePropertyChanged("РегистрационныйНомер");
        }
    }

    /// <summary>
    /// Same null/flag mapping: null stores 0 with the flag cleared, and reading returns null until
    /// a value is assigned.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public System.Nullable<decimal> ОбщееКоличествоАдаптер
    {
		get {
                if (this.ОбщееКоличествоSpecified)
                {
                	return this.ОбщееКоличество;
                }
                else
                {
                    return null;
                }
            }
            set {
                if ((value == null))
                {
                	this.ОбщееКоличество = default(decimal);
                    this.ОбщееКоличествоSpecified = false;
                }
                else
                {
                    this.ОбщееКоличество = value.Value;
                    this.ОбщееКоличествоSpecified = true;
                }
            }
	}

	/// <summary>
	/// Binds Visit(ЦифровыеАктивы). ЦифровыеФинансовыеАктивы and КонвертЦифровыеАктивы override
	/// this again, so their instances go to their own overloads.
	/// </summary>
	public override TResult Accept<TArg,TResult>(IImportNodeVisitor<TArg,TResult> visitor, TArg arg)
	{
		return visitor.Visit(this, arg);
	}
}

/// <summary>
/// Adds no members over ЦифровыеАктивы. It is a concrete, instantiable type of that abstract layer,
/// and its Accept override gives it a Visit overload of its own.
/// </summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="spravka-bk-import")]
public class ЦифровыеФинансовыеАктивы : ЦифровыеАктивы {
	public override TResult Accept<TArg,TResult>(IImportNodeVisitor<TArg,TResult> visitor, TArg arg)
	{
		return visitor.Visit(this, arg);
	}
}

/// <summary>
/// Each reference-typed member may be null, and XmlSerializer omits null ones. СуммаСделки is the
/// only value type, so it is the only member with a Specified flag and an adapter.
/// </summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="spravka-bk-import")]
public class Расход : IImportNode, System.ComponentModel.INotifyPropertyChanged {
    
    private string видРасходаField;
    
    private decimal суммаСделкиField;
    
    private bool суммаСделкиFieldSpecified;
    
    private ТранспортноеСредство транспортноеСредствоField;
    
    private string наименованиеНедвижимогоИмуществаField;
    
    private Адрес местонахождениеИмуществаField;
    
    private ЦифровыеФинансовыеАктивы цифровыеФинансовыеАктивыField;
    
    private ЦифроваяВалюта цифроваяВалютаField;
    
    /// <summary>
    /// Holds whichever of the two choice elements declared on Item was present.
    /// </summary>
    private object itemField;
    
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    protected void RaisePropertyChanged(string propertyName) {
        System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
        if ((propertyChanged != null)) {
            propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }

    public string ВидРасхода {
        get {
            return this.видРасходаField;
        }
        set {
            this.видРасходаField = value;
            this.RaisePropertyChanged("ВидРасхода");
        }
    }
    
    public decimal СуммаСделки {
        get {
            return this.суммаСделкиField;
        }
        set {
            this.суммаСделкиField = value;
            this.RaisePropertyChanged("СуммаСделки");
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool СуммаСделкиSpecified {
        get {
            return this.суммаСделкиFieldSpecified;
        }
        set {
            this.суммаСделкиFieldSpecified = value;
            this.RaisePropertyChanged("СуммаСделкиSpecified");
        }
    }
    
    public ТранспортноеСредство ТранспортноеСредство {
        get {
            return this.транспортноеСредствоField;
        }
        set {
            this.транспортноеСредствоField = value;
            this.RaisePropertyChanged("ТранспортноеСредство");
        }
    }
    
    public string НаименованиеНедвижимогоИмущества {
        get {
            return this.наименованиеНедвижимогоИмуществаField;
        }
        set {
            this.наименованиеНедвижимогоИмуществаField = value;
            this.RaisePropertyChanged("НаименованиеНедвижимогоИмущества");
        }
    }
    
    public Адрес МестонахождениеИмущества {
        get {
            return this.местонахождениеИмуществаField;
        }
        set {
            this.местонахождениеИмуществаField = value;
            this.RaisePropertyChanged("МестонахождениеИмущества");
        }
    }
    
    public ЦифровыеФинансовыеАктивы ЦифровыеФинансовыеАктивы {
        get {
            return this.цифровыеФинансовыеАктивыField;
        }
        set {
            this.цифровыеФинансовыеАктивыField = value;
            this.RaisePropertyChanged("ЦифровыеФинансовыеАктивы");
        }
    }
    
    public ЦифроваяВалюта ЦифроваяВалюта {
        get {
            return this.цифроваяВалютаField;
        }
        set {
            this.цифроваяВалютаField = value;
            this.RaisePropertyChanged("ЦифроваяВалюта");
        }
    }
    
    /// <summary>
    /// XmlSerializer chooses the type from the element name when reading, and the element name from
    /// the runtime type when writing. An АкцииДолиВУставнКапитале element becomes
    /// УчастиеВКоммерческихОрганизацияхИФондах; a ЦенныеБумаги element becomes ЦеннаяБумага.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("АкцииДолиВУставнКапитале", typeof(УчастиеВКоммерческихОрганизацияхИФондах))]
    [System.Xml.Serialization.XmlElementAttribute("ЦенныеБумаги", typeof(ЦеннаяБумага))]
    public object Item {
        get {
            return this.itemField;
        }
        set {
            this.itemField = value;
            this.RaisePropertyChanged("Item");
        }
    }
    
    /// <summary>
    /// A real zero amount must be assigned as 0m through the adapter, or with the flag set, to be
    /// written. Assigning null leaves СуммаСделки at 0 with the flag cleared, and nothing is
    /// emitted.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public System.Nullable<decimal> СуммаСделкиАдаптер
    {
		get {
                if (this.СуммаСделкиSpecified)
                {
                	return this.СуммаСделки;
                }
                else
                {
                    return null;
                }
            }
            set {
                if ((value == null))
                {
                	this.СуммаСделки = default(decimal);
                    this.СуммаСделкиSpecified = false;
                }
                else
                {
                    this.СуммаСделки = value.Value;
                    this.СуммаСделкиSpecified = true;
                }
            }
	}

	/// <summary>
	/// Binds Visit(Расход), whose default walks the nested members listed there.
	/// </summary>
	public virtual TResult Accept<TArg,TResult>(IImportNodeVisitor<TArg,TResult> visitor, TArg arg)
	{
		return visitor.Visit(this, arg);
	}
}

/// <summary>
/// ГодВыпуска is the only value-type member, so it is the one with a Specified flag and an adapter.
/// All the string members rely on null to mean absent.
/// </summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="spravka-bk-import")]
public class ТранспортноеСредство : IImportNode, System.ComponentModel.INotifyPropertyChanged {
    
    private string видСобственностиField;
    
    private string государственныйНомерField;
    
    private string видТранспортногоСредстваField;
    
    private uint годВыпускаField;
    
    private bool годВыпускаFieldSpecified;
    
    private string маркаТранспортногоСредстваField;
    
    private string местоРегистрацииField;
    
    private string модельТранспортногоСредстваField;
    
    private string наименованиеТранспортногоСредстваField;
    
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    protected void RaisePropertyChanged(string propertyName) {
        System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
        if ((propertyChanged != null)) {
            propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }

    public string ВидСобственности {
        get {
            return this.видСобственностиField;
        }
        set {
            this.видСобственностиField = value;
            this.RaisePropertyChanged("ВидСобственности");
        }
    }
    
    public string ГосударственныйНомер {
        get {
            return this.государственныйНомерField;
        }
        set {
            this.государственныйНомерField = value;
            this.RaisePropertyChanged("ГосударственныйНомер");
        }
    }
    
    public string ВидТранспортногоСредства {
        get {
            return this.видТранспортногоСредстваField;
        }
        set {
            this.видТранспортногоСредстваField = value;
            this.RaisePropertyChanged("ВидТранспортногоСредства");
        }
    }
    
    public uint ГодВыпуска {
        get {
            return this.годВыпускаField;
        }
        set {
            this.годВыпускаField = value;
            this.RaisePropertyChanged("ГодВыпуска");
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ГодВыпускаSpecified {
        get {
            return this.годВыпускаFieldSpecified;
        }
        set {
            this.годВыпускаFieldSpecified = value;
            this.RaisePropertyChanged("ГодВыпускаSpecified");
        }
    }
    
    public string МаркаТранспортногоСредства {
        get {
            return this.маркаТранспортногоСредстваField;
        }
        set {
            this.маркаТранспортногоСредстваField = value;
            this.RaisePropertyChanged("МаркаТранспортногоСредства");
        }
    }
    
    public string МестоРегистрации {
        get {
            return this.местоРегистрацииField;
        }
        set {
            this.местоРегистрацииField = value;
            this.RaisePropertyChanged("МестоРегистрации");
        }
    }
    
    public string МодельТранспортногоСредства {
        get {
            return this.модельТранспортногоСредстваField;
        }
        set {
            this.модельТранспортногоСредстваField = value;
            this.RaisePropertyChanged("МодельТранспортногоСредства");
        }
    }
    
    public string НаименованиеТранспортногоСредства {
        get {
            return this.наименованиеТранспортногоСредстваField;
        }
        set {
            this.наименованиеТранспортногоСредстваField = value;
            this.RaisePropertyChanged("НаименованиеТранспортногоСредства");
        }
    }
    
    /// <summary>
    /// A year of 0 and an absent year differ only in ГодВыпускаSpecified. The adapter returns 0
    /// when the flag is set and null when it is not.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public System.Nullable<uint> ГодВыпускаАдаптер
    {
		get {
                if (this.ГодВыпускаSpecified)
                {
                	return this.ГодВыпуска;
                }
                else
                {
                    return null;
                }
            }
            set {
                if ((value == null))
                {
                	this.ГодВыпуска = default(uint);
                    this.ГодВыпускаSpecified = false;
                }
                else
                {
                    this.ГодВыпуска = value.Value;
                    this.ГодВыпускаSpecified = true;
                }
            }
	}

	/// <summary>
	/// Virtual so that КонвертТранспортноеСредство can bind its own overload instead of this one.
	/// </summary>
	public virtual TResult Accept<TArg,TResult>(IImportNodeVisitor<TArg,TResult> visitor, TArg arg)
	{
		return visitor.Visit(this, arg);
	}
}

/// <summary>
/// AnonymousType=true tells XmlSerializer to treat this as an anonymous schema type. The class adds
/// no data. Its Accept override sends instances to Visit(КонвертТранспортноеСредство), so a visitor
/// that overrides only Visit(ТранспортноеСредство) will not see them.
/// </summary>
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="spravka-bk-import")]
public class КонвертТранспортноеСредство : ТранспортноеСредство {
		public override TResult Accept<TArg,TResult>(IImportNodeVisitor<TArg,TResult> visitor, TArg arg)
	{
		return visitor.Visit(this, arg);
	}
}
/// <summary>
/// Like the other Конверт subclasses, it only redirects dispatch. Its instances reach
/// Visit(КонвертЦифровыеАктивы), not the ЦифровыеАктивы overload.
/// </summary>
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="spravka-bk-import")]
public class КонвертЦифровыеАктивы : ЦифровыеАктивы {
		public override TResult Accept<TArg,TResult>(IImportNodeVisitor<TArg,TResult> visitor, TArg arg)
	{
		return visitor.Visit(this, arg);
	}
}
/// <summary>
/// Instances reach Visit(КонвертЦифровыеУтилитарныеПрава). The inherited investment adapter and
/// operator fields behave exactly as in the base class.
/// </summary>
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="spravka-bk-import")]
public class КонвертЦифровыеУтилитарныеПрава : ЦифровыеУтилитарныеПрава {
		public override TResult Accept<TArg,TResult>(IImportNodeVisitor<TArg,TResult> visitor, TArg arg)
	{
		return visitor.Visit(this, arg);
	}
}
/// <summary>
/// Overrides the virtual ЦифроваяВалюта.Accept so that these instances bind
/// Visit(КонвертЦифроваяВалюта).
/// </summary>
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="spravka-bk-import")]
public class КонвертЦифроваяВалюта : ЦифроваяВалюта {
		public override TResult Accept<TArg,TResult>(IImportNodeVisitor<TArg,TResult> visitor, TArg arg)
	{
		return visitor.Visit(this, arg);
	}
}
/// <summary>
/// Instances reach Visit(КонвертУчастиеВКоммерческихОрганизацияхИФондах). That overload repeats the
/// base overload's descent into ЮридическийАдрес.
/// </summary>
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="spravka-bk-import")]
public class КонвертУчастиеВКоммерческихОрганизацияхИФондах : УчастиеВКоммерческихОрганизацияхИФондах {
		public override TResult Accept<TArg,TResult>(IImportNodeVisitor<TArg,TResult> visitor, TArg arg)
	{
		return visitor.Visit(this, arg);
	}
}
/// <summary>
/// Instances reach Visit(КонвертЦеннаяБумага), which does nothing by default, the same as the base
/// overload.
/// </summary>
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="spravka-bk-import")]
public class КонвертЦеннаяБумага : ЦеннаяБумага {
		public override TResult Accept<TArg,TResult>(IImportNodeVisitor<TArg,TResult> visitor, TArg arg)
	{
		return visitor.Visit(this, arg);
	}
}
/// <summary>
/// Instances reach Visit(КонвертПользование) rather than Visit(Пользование).
/// </summary>
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="spravka-bk-import")]
public class КонвертПользование : Пользование {
		public override TResult Accept<TArg,TResult>(IImportNodeVisitor<TArg,TResult> visitor, TArg arg)
	{
		return visitor.Visit(this, arg);
	}
}
/// <summary>
/// Instances reach Visit(КонвертСрочноеОбязательство), which also visits Адрес.
/// </summary>
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="spravka-bk-import")]
public class КонвертСрочноеОбязательство : СрочноеОбязательство {
		public override TResult Accept<TArg,TResult>(IImportNodeVisitor<TArg,TResult> visitor, TArg arg)
	{
		return visitor.Visit(this, arg);
	}
}
/// <summary>
/// Instances reach Visit(КонвертПодарок), a no-op by default.
/// </summary>
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="spravka-bk-import")]
public class КонвертПодарок : Подарок {
		public override TResult Accept<TArg,TResult>(IImportNodeVisitor<TArg,TResult> visitor, TArg arg)
	{
		return visitor.Visit(this, arg);
	}
}

/// <summary>
/// Every overload returns default(TResult). The overloads for composite nodes first pass their
/// children back into this visitor through Accept. A subclass can override only the overloads it
/// needs and still keep the walk. Child results are dropped, so anything a subclass gathers has to
/// live in its own state or in arg.
/// </summary>
public abstract class ImportNodeVisitor<TArg,TResult> : IImportNodeVisitor<TArg,TResult>
{
	/// <summary>
	/// Accepts a null collection. OfType skips null entries and any entry that is not an
	/// IImportNode. Each child's Accept calls back into the matching virtual Visit, so a subclass's
	/// overrides run during the walk.
	/// </summary>
	private TResult AcceptAll(System.Collections.IEnumerable items, TArg arg)
	{
		if (items != null)
		{
			foreach (var item in items.OfType<IImportNode>())
			{
				AcceptSingle(item, arg);
			}
		}
		return default(TResult);
	}

	/// <summary>
	/// Skips a null member, so optional nodes missing from the XML are passed over. Its own result
	/// and the result of item.Accept are both discarded.
	/// </summary>
	private TResult AcceptSingle(IImportNode item, TArg arg)
	{
		if (item != null)
		{
					item.Accept(this, arg);
			}
		return default(TResult);
	}

	/// <summary>
	/// Walks the collections in this fixed order, depth first. Each child and its nested nodes are
	/// finished before the next child starts, so every Доходы entry and its addresses are seen
	/// before any Расходы entry. Overriding this without calling the base stops the whole descent.
	/// </summary>
	public virtual TResult Visit(Конверт node, TArg arg)
	{
		AcceptAll(node.Доходы,arg);
		AcceptAll(node.Расходы,arg);
		AcceptAll(node.Недвижимость,arg);
		AcceptAll(node.Транспорт,arg);
		AcceptAll(node.ЦифровыеАктивы,arg);
		AcceptAll(node.ЦифровыеУтилитарныеПрава,arg);
		AcceptAll(node.ЦифроваяВалюта,arg);
		AcceptAll(node.БанковскиеСчета,arg);
		AcceptAll(node.Акции,arg);
		AcceptAll(node.ЦенныеБумаги,arg);
		AcceptAll(node.Пользование,arg);
		AcceptAll(node.СрочныеОбязательства,arg);
		AcceptAll(node.Подарки,arg);
		return default(TResult);
	}

	/// <summary>
	/// Descends into the three nested members in the order written. Any of them may be null, and a
	/// null one is skipped.
	/// </summary>
	public virtual TResult Visit(Доход node, TArg arg)
	{
		AcceptSingle(node.ЮридическийАдрес,arg);
		AcceptSingle(node.ТранспортноеСредство,arg);
		AcceptSingle(node.МестонахождениеИмущества,arg);
		return default(TResult);
	}

	/// <summary>
	/// A leaf overload: no children are visited.
	/// </summary>
	public virtual TResult Visit(Адрес node, TArg arg)
	{
		return default(TResult);
	}

	public virtual TResult Visit(Подарок node, TArg arg)
	{
		return default(TResult);
	}

	/// <summary>
	/// Адрес is the only child visited.
	/// </summary>
	public virtual TResult Visit(СрочноеОбязательство node, TArg arg)
	{
		AcceptSingle(node.Адрес,arg);
		return default(TResult);
	}

	public virtual TResult Visit(Пользование node, TArg arg)
	{
		return default(TResult);
	}

	public virtual TResult Visit(БанковскийСчёт node, TArg arg)
	{
		return default(TResult);
	}

	/// <summary>
	/// АдресМестонахождения is the only child visited.
	/// </summary>
	public virtual TResult Visit(ОбьектНедвижимости node, TArg arg)
	{
		AcceptSingle(node.АдресМестонахождения,arg);
		return default(TResult);
	}

	/// <summary>
	/// Only ЮридическийАдрес is visited. The Конверт variant of this type has its own overload with
	/// the same body.
	/// </summary>
	public virtual TResult Visit(УчастиеВКоммерческихОрганизацияхИФондах node, TArg arg)
	{
		AcceptSingle(node.ЮридическийАдрес,arg);
		return default(TResult);
	}

	public virtual TResult Visit(ЦеннаяБумага node, TArg arg)
	{
		return default(TResult);
	}

	public virtual TResult Visit(ЦифроваяВалюта node, TArg arg)
	{
		return default(TResult);
	}

	/// <summary>
	/// Instances of the subclasses shown here never reach this overload, because each of them
	/// overrides Accept.
	/// </summary>
	public virtual TResult Visit(ЦифровыеПрава node, TArg arg)
	{
		return default(TResult);
	}

	public virtual TResult Visit(ЦифровыеУтилитарныеПрава node, TArg arg)
	{
		return default(TResult);
	}

	public virtual TResult Visit(ЦифровыеАктивы node, TArg arg)
	{
		return default(TResult);
	}

	public virtual TResult Visit(ЦифровыеФинансовыеАктивы node, TArg arg)
	{
		return default(TResult);
	}

	/// <summary>
	/// Visits the vehicle, the property location and the two digital holdings, in that order. Item
	/// is not passed to AcceptSingle here, so an override that needs its contents has to visit it
	/// itself.
	/// </summary>
	public virtual TResult Visit(Расход node, TArg arg)
	{
		AcceptSingle(node.ТранспортноеСредство,arg);
		AcceptSingle(node.МестонахождениеИмущества,arg);
		AcceptSingle(node.ЦифровыеФинансовыеАктивы,arg);
		AcceptSingle(node.ЦифроваяВалюта,arg);
		return default(TResult);
	}

	public virtual TResult Visit(ТранспортноеСредство node, TArg arg)
	{
		return default(TResult);
	}

	/// <summary>
	/// Separate from Visit(ТранспортноеСредство). КонвертТранспортноеСредство instances arrive
	/// here, and by default nothing is done with them.
	/// </summary>
	public virtual TResult Visit(КонвертТранспортноеСредство node, TArg arg)
	{
		return default(TResult);
	}

	public virtual TResult Visit(КонвертЦифровыеАктивы node, TArg arg)
	{
		return default(TResult);
	}

	public virtual TResult Visit(КонвертЦифровыеУтилитарныеПрава node, TArg arg)
	{
		return default(TResult);
	}

	public virtual TResult Visit(КонвертЦифроваяВалюта node, TArg arg)
	{
		return default(TResult);
	}

	/// <summary>
	/// Repeats the base type's descent into ЮридическийАдрес. A change to one overload's traversal
	/// is not picked up by the other.
	/// </summary>
	public virtual TResult Visit(КонвертУчастиеВКоммерческихОрганизацияхИФондах node, TArg arg)
	{
		AcceptSingle(node.ЮридическийАдрес,arg);
		return default(TResult);
	}

	public virtual TResult Visit(КонвертЦеннаяБумага node, TArg arg)
	{
		return default(TResult);
	}

	public virtual TResult Visit(КонвертПользование node, TArg arg)
	{
		return default(TResult);
	}

	/// <summary>
	/// Visits Адрес like Visit(СрочноеОбязательство). Keep both in step when the traversal changes,
	/// since neither calls the other.
	/// </summary>
	public virtual TResult Visit(КонвертСрочноеОбязательство node, TArg arg)
	{
		AcceptSingle(node.Адрес,arg);
		return default(TResult);
	}

	/// <summary>
	/// A leaf overload: by default it returns default(TResult) and visits nothing.
	/// </summary>
	public virtual TResult Visit(КонвертПодарок node, TArg arg)
	{
		return default(TResult);
	}
}
}
