/*
 * Extends the title page section with the справка's identifiers and timestamps, written as XML
 * attributes, so that a title page can be built straight from a справка. The copying constructor
 * takes most values from the справка's ТитульныйЛист, and the identity and timestamp from the
 * справка itself. The parameterless constructor leaves everything at defaults, since XmlSerializer
 * needs one to create instances.
 */
using System;
using System.Xml.Serialization;
using Norrivio.Xsb.Model;

namespace Norrivio.Xsb.Utils;

public class СекцияТитульныйЛистQR : СекцияТитульныйЛист
{
    #region Свойства

    /// <summary> Идентификатор справки </summary>
    [XmlAttribute]
    public string? СправкаId { get; set; } = null!;

    /// <summary> Идентификатор версии справки </summary>
    [XmlAttribute]
    public string? СправкаIdВерсии { get; set; } = null!;

    /// <summary> Дата корректировки данных </summary>
    [XmlAttribute]
    public DateTime СправкаДатаКоррекции { get; set; }

    /// <summary> Признак (метка) получения справки оператором системы </summary>
    [XmlAttribute]
    public DateTime СправкаМеткаВремени { get; set; }

    /// <summary> Код ОС для партнёров </summary>
    [XmlAttribute]
    public string? СправкаОСКод { get; set; }

    /// <summary> GUID документа </summary>
    [XmlAttribute]
    public string? СправкаGUID { get; set; }

    #endregion

    #region Конструкторы

    /// <inheritdoc />
    public СекцияТитульныйЛистQR()
    {
    }

    /// <inheritdoc />
    public СекцияТитульныйЛистQR(Model.Справка? declaration)
    {
        // A null справка yields the same empty object as the parameterless constructor.
        if (declaration == null)
            return;
        // Every title page field below is assigned from this source page, including Id, so the new
        // section carries the same Id as the original title page.
        var sectTitlePage = declaration.ТитульныйЛист;
        ЛичныеДанные = sectTitlePage.ЛичныеДанные;
        ЛичныеДанныеЗаявителя = sectTitlePage.ЛичныеДанныеЗаявителя;
        ДатаОтчета = sectTitlePage.ДатаОтчета;
        ДатаПодписи = sectTitlePage.ДатаПодписи;
        ДатаУтвержденияДолжности = sectTitlePage.ДатаУтвержденияДолжности;
        ДостоверностьИПолнотуНастоящихСведенийПодтверждаю = sectTitlePage.ДостоверностьИПолнотуНастоящихСведенийПодтверждаю;
        НаименованиеКадровогоПодразделения = sectTitlePage.НаименованиеКадровогоПодразделения;
        ОснованиеПодачиСправки = sectTitlePage.ОснованиеПодачиСправки;
        ОтчетныйПериодКонец = sectTitlePage.ОтчетныйПериодКонец;
        ОтчетныйПериодНачало = sectTitlePage.ОтчетныйПериодНачало;
        ПравовыеОснованияДляПредоставленияСведенийОРасходахОтсутствуют = sectTitlePage.ПравовыеОснованияДляПредоставленияСведенийОРасходахОтсутствуют;
        Уточнение = sectTitlePage.Уточнение;
        ЗаполняетсяНа = sectTitlePage.ЗаполняетсяНа;
        ПризнакЗаполненияОсновныхДанных = sectTitlePage.ПризнакЗаполненияОсновныхДанных;
        ТипДолжностиЗаявителя = sectTitlePage.ТипДолжностиЗаявителя;
        Id = sectTitlePage.Id;
        КудаПодаётсяСправка = sectTitlePage.КудаПодаётсяСправка;
        ВСвязиСЧемПодаётсяСправка = sectTitlePage.ВСвязиСЧемПодаётсяСправка;
        ОтчётныеДаты = sectTitlePage.ОтчётныеДаты;
        ИноеОснованиеПодачиСправки = sectTitlePage.ИноеОснованиеПодачиСправки;
        // Only СправкаId and СправкаМеткаВремени are filled here. СправкаIdВерсии, СправкаОСКод
        // and СправкаGUID stay null, and СправкаДатаКоррекции stays DateTime.MinValue, unless they
        // are set afterwards.
        СправкаId = declaration.Id;
        СправкаМеткаВремени = declaration.МеткаВремени;
    }

    #endregion
}
