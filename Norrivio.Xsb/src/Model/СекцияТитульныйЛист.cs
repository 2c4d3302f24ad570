/*
 * Models the title section as a BaseSection built with SectionNumbers.Title and
 * SectionCategory.Title. It holds who the declaration is filled for, the reporting and signature
 * dates, several text and flag fields, and two ЛичныеДанные blocks. Every setter stores its value
 * and raises a change notification with the property's name. ЛичныеДанныеДляОтображения picks one
 * of the two blocks from ЗаполняетсяНа. Merge overwrites this section's scalar fields and
 * ЛичныеДанные references from another title section, but only when that section has ЗаполняетсяНа
 * set. The three BaseModel slots are created in the constructor and are left untouched by Merge.
 */
namespace Norrivio.Xsb.Model;

using System;
using System.Xml.Serialization;

/// <summary>
/// Титульный лист (9) XSD схемы.
/// </summary>
public class СекцияТитульныйЛист : BaseSection
{
    /// <summary>
    /// Nullable so that "not chosen" is distinct from every ЗаполняетсяНа value. A null here in a
    /// source section makes Merge copy nothing, and the display selection returns null for it. With
    /// IsNullable = true, the serializer writes null as an element marked xsi:nil.
    /// </summary>
    private System.Nullable<ЗаполняетсяНа> заполняетсяНаField;

    /// <summary>
    /// A BaseModel slot with no more specific type. The constructor fills it with an empty
    /// BaseModel, so a new section never exposes null here, although the setter accepts null.
    /// </summary>
    private BaseModel кудаПодаётсяСправкаField;

    private string наименованиеКадровогоПодразделенияField;

    private bool уточнениеField;

    private BaseModel вСвязиСЧемПодаётсяСправкаField;

    private string основаниеПодачиСправкиField;

    private string иноеОснованиеПодачиСправкиField;

    private ЛичныеДанные личныеДанныеField;

    /// <summary>
    /// The second ЛичныеДанные block. It is shown when ЗаполняетсяНа is НаСебя, while the other
    /// block serves the remaining two choices.
    /// </summary>
    private ЛичныеДанные личныеДанныеЗаявителяField;

    private bool правовыеОснованияДляПредоставленияСведенийОРасходахОтсутствуютField;

    private bool признакЗаполненияОсновныхДанныхField;

    /// <summary>
    /// An unset date keeps default(DateTime), which is DateTime.MinValue. Because the property has
    /// DataType = "date", XmlSerializer writes only the date part and drops any time of day. The
    /// same holds for the other DateTime fields below.
    /// </summary>
    private System.DateTime датаУтвержденияДолжностиField;

    private string типДолжностиЗаявителяField;

    private BaseModel отчётныеДатыField;

    private System.DateTime датаОтчетаField;

    private System.DateTime отчетныйПериодНачалоField;

    private System.DateTime отчетныйПериодКонецField;

    private System.DateTime датаПодписиField;

    private string достоверностьИПолнотуНастоящихСведенийПодтверждаюField;

    private string количествоЛистовПриложенияField;

    private string названиеПринтераField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public System.Nullable<ЗаполняетсяНа> ЗаполняетсяНа
    {
        get => заполняетсяНаField;
        set
        {
            заполняетсяНаField = value;
            RaisePropertyChanged(nameof(ЗаполняетсяНа));
        }
    }

    /// <remarks/>
    public BaseModel КудаПодаётсяСправка
    {
        get => кудаПодаётсяСправкаField;
        set
        {
            кудаПодаётсяСправкаField = value;
            RaisePropertyChanged(nameof(КудаПодаётсяСправка));
        }
    }

    /// <remarks/>
    public string НаименованиеКадровогоПодразделения
    {
        get => наименованиеКадровогоПодразделенияField;
        set
        {
            наименованиеКадровогоПодразделенияField = value;
            RaisePropertyChanged(nameof(НаименованиеКадровогоПодразделения));
        }
    }

    /// <remarks/>
    public bool Уточнение
    {
        get => уточнениеField;
        set
        {
            уточнениеField = value;
            RaisePropertyChanged(nameof(Уточнение));
        }
    }

    /// <remarks/>
    public BaseModel ВСвязиСЧемПодаётсяСправка
    {
        get => вСвязиСЧемПодаётсяСправкаField;
        set
        {
            вСвязиСЧемПодаётсяСправкаField = value;
            RaisePropertyChanged(nameof(ВСвязиСЧемПодаётсяСправка));
        }
    }

    /// <remarks/>
    public string ОснованиеПодачиСправки
    {
        get => основаниеПодачиСправкиField;
        set
        {
            основаниеПодачиСправкиField = value;
            RaisePropertyChanged(nameof(ОснованиеПодачиСправки));
        }
    }

    /// <remarks/>
    public string ИноеОснованиеПодачиСправки
    {
        get => иноеОснованиеПодачиСправкиField;
        set
        {
            иноеОснованиеПодачиСправкиField = value;
            RaisePropertyChanged(nameof(ИноеОснованиеПодачиСправки));
        }
    }

    /// <remarks/>
    public ЛичныеДанные ЛичныеДанные
    {
        get => личныеДанныеField;
        set
        {
            личныеДанныеField = value;
            RaisePropertyChanged(nameof(ЛичныеДанные));
        }
    }

    /// <remarks/>
    public ЛичныеДанные ЛичныеДанныеЗаявителя
    {
        get => личныеДанныеЗаявителяField;
        set
        {
            личныеДанныеЗаявителяField = value;
            RaisePropertyChanged(nameof(ЛичныеДанныеЗаявителя));
        }
    }

    /// <remarks/>
    public bool ПравовыеОснованияДляПредоставленияСведенийОРасходахОтсутствуют
    {
        get => правовыеОснованияДляПредоставленияСведенийОРасходахОтсутствуютField;
        set
        {
            правовыеОснованияДляПредоставленияСведенийОРасходахОтсутствуютField = value;
            RaisePropertyChanged(nameof(ПравовыеОснованияДляПредоставленияСведенийОРасходахОтсутствуют));
        }
    }

    /// <remarks/>
    public bool ПризнакЗаполненияОсновныхДанных
    {
        get => признакЗаполненияОсновныхДанныхField;
        set
        {
            признакЗаполненияОсновныхДанныхField = value;
            RaisePropertyChanged(nameof(ПризнакЗаполненияОсновныхДанных));
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
    public System.DateTime ДатаУтвержденияДолжности
    {
        get => датаУтвержденияДолжностиField;
        set
        {
            датаУтвержденияДолжностиField = value;
            RaisePropertyChanged(nameof(ДатаУтвержденияДолжности));
        }
    }

    /// <remarks/>
    public string ТипДолжностиЗаявителя
    {
        get => типДолжностиЗаявителяField;
        set
        {
            типДолжностиЗаявителяField = value;
            RaisePropertyChanged(nameof(ТипДолжностиЗаявителя));
        }
    }

    /// <remarks/>
    public BaseModel ОтчётныеДаты
    {
        get => отчётныеДатыField;
        set
        {
            отчётныеДатыField = value;
            RaisePropertyChanged(nameof(ОтчётныеДаты));
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
    public System.DateTime ДатаОтчета
    {
        get => датаОтчетаField;
        set
        {
            датаОтчетаField = value;
            RaisePropertyChanged(nameof(ДатаОтчета));
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
    public System.DateTime ОтчетныйПериодНачало
    {
        get => отчетныйПериодНачалоField;
        set
        {
            отчетныйПериодНачалоField = value;
            RaisePropertyChanged(nameof(ОтчетныйПериодНачало));
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
    public System.DateTime ОтчетныйПериодКонец
    {
        get => отчетныйПериодКонецField;
        set
        {
            отчетныйПериодКонецField = value;
            RaisePropertyChanged(nameof(ОтчетныйПериодКонец));
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
    public System.DateTime ДатаПодписи
    {
        get => датаПодписиField;
        set
        {
            датаПодписиField = value;
            RaisePropertyChanged(nameof(ДатаПодписи));
        }
    }

    /// <remarks/>
    public string ДостоверностьИПолнотуНастоящихСведенийПодтверждаю
    {
        get => достоверностьИПолнотуНастоящихСведенийПодтверждаюField;
        set
        {
            достоверностьИПолнотуНастоящихСведенийПодтверждаюField = value;
            RaisePropertyChanged(nameof(ДостоверностьИПолнотуНастоящихСведенийПодтверждаю));
        }
    }

    /// <remarks/>
    public string КоличествоЛистовПриложения
    {
        get => количествоЛистовПриложенияField;
        set
        {
            количествоЛистовПриложенияField = value;
            RaisePropertyChanged(nameof(КоличествоЛистовПриложения));
        }
    }

    /// <remarks/>
    public string НазваниеПринтера
    {
        get => названиеПринтераField;
        set
        {
            названиеПринтераField = value;
            RaisePropertyChanged(nameof(НазваниеПринтера));
        }
    }

    public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
    {
        return visitor.Visit(this, arg);
    }

    /// <summary>
    /// Конструктор по умолчанию.
    /// </summary>
    public СекцияТитульныйЛист() : base(SectionNumbers.Title, SectionCategory.Title)
    {
        // The base constructor has already run with the title section's number and category. These
        // lines go through the setters, so each slot raises a change notification during
        // construction.
        ВСвязиСЧемПодаётсяСправка = new BaseModel();
        КудаПодаётсяСправка = new BaseModel();
        ОтчётныеДаты = new BaseModel();
    }

    /// <summary>
    /// Личные данные для отображения. Выбираем, на кого заполнена справка ("На себя" или "На супруга / супругу").
    /// </summary>
    public ЛичныеДанные ЛичныеДанныеДляОтображения
    {
        get
        {
            // Maps the choice to the block to show. НаСебя gives ЛичныеДанныеЗаявителя, while
            // НаСупругаИлиСупругу and НаНесовершеннолетнегоРебенка both give ЛичныеДанные. The
            // result is recomputed on every read, and this property raises no notification of its
            // own when ЗаполняетсяНа changes.
            switch (ЗаполняетсяНа)
            {
                case Model.ЗаполняетсяНа.НаСебя:
                    return ЛичныеДанныеЗаявителя;
                case Model.ЗаполняетсяНа.НаСупругаИлиСупругу:
                    return ЛичныеДанные;
                case Model.ЗаполняетсяНа.НаНесовершеннолетнегоРебенка:
                    return ЛичныеДанные;
                default:
                    // Reached when ЗаполняетсяНа is null or holds an enum value not listed above,
                    // so callers must be ready for a null result.
                    return null;
            }
        }
    }

    /// <summary>
    /// Слить данные из другой секции в текущую.
    /// </summary>
    /// <param name="other">Секция, из которой надо взять данные.</param>
    public override void Merge(ISection other)
    {
        // The cast throws InvalidCastException when other is a section of another type. A null
        // other passes the cast but fails with NullReferenceException at the first read in the
        // typed overload, so callers must pass a title section.
        Merge((СекцияТитульныйЛист) other);
    }

    /// <summary>
    /// Слить данные из другой секции в текущую.
    /// </summary>
    /// <param name="other">Секция, из которой надо взять данные.</param>
    private void Merge(СекцияТитульныйЛист other)
    {
        // A source whose ЗаполняетсяНа is unset counts as empty. Nothing is copied, including its
        // dates and flags, so this section stays exactly as it was.
        if (!other.ЗаполняетсяНа.HasValue)
        {
            return;
        }

        // Each assignment goes through a public setter, and the setters do not compare old and new
        // values, so every copied property raises its own notification. КудаПодаётсяСправка,
        // ВСвязиСЧемПодаётсяСправка and ОтчётныеДаты are not copied and keep this section's
        // objects.
        ЗаполняетсяНа = other.ЗаполняетсяНа;
        ТипДолжностиЗаявителя = other.ТипДолжностиЗаявителя;
        НаименованиеКадровогоПодразделения = other.НаименованиеКадровогоПодразделения;
        ОснованиеПодачиСправки = other.ОснованиеПодачиСправки;
        ИноеОснованиеПодачиСправки = other.ИноеОснованиеПодачиСправки;
        ПризнакЗаполненияОсновныхДанных = other.ПризнакЗаполненияОсновныхДанных;
        ПравовыеОснованияДляПредоставленияСведенийОРасходахОтсутствуют =
            other.ПравовыеОснованияДляПредоставленияСведенийОРасходахОтсутствуют;
        ДостоверностьИПолнотуНастоящихСведенийПодтверждаю = other.ДостоверностьИПолнотуНастоящихСведенийПодтверждаю;
        КоличествоЛистовПриложения = other.КоличествоЛистовПриложения;
        // The dates are copied as they are, so a DateTime.MinValue in the source replaces a date
        // that is set here.
        ДатаУтвержденияДолжности = other.ДатаУтвержденияДолжности;
        ОтчетныйПериодНачало = other.ОтчетныйПериодНачало;
        ОтчетныйПериодКонец = other.ОтчетныйПериодКонец;
        ДатаОтчета = other.ДатаОтчета;
        ДатаПодписи = other.ДатаПодписи;
        НазваниеПринтера = other.НазваниеПринтера;
        Уточнение = other.Уточнение;
        // The two ЛичныеДанные blocks are copied by reference. After the merge, both sections
        // point at the same objects, so an edit made through one section is seen through the
        // other.
        ЛичныеДанные = other.ЛичныеДанные;
        ЛичныеДанныеЗаявителя = other.ЛичныеДанныеЗаявителя;
    }
    }
