/*
 * Fills an ЛичныеДанные object from the children of an XsbEntity as part of the
 * DeserializeUIVisitor partial class. VisitЛичныеДанные gives ReadAttributes a table of handlers
 * keyed by attribute name. СНИЛС is read as text, the two addresses and МестоРаботы go through
 * ReadAttributeAsComplexChild2, and the identity document goes to the local ReadDocument.
 * ReadDocument makes sure item holds a document whose class matches the entity's Тип, then runs a
 * new DeserializeUIVisitor over that document with the same entity. Results come back only by
 * changing item.
 */
using Norrivio.Xsb.Internal.Model;

namespace Norrivio.Xsb.Model.Visitors;

internal partial class DeserializeUIVisitor
{
    public object VisitЛичныеДанные(ЛичныеДанные item, object? Arguments = null)
    {
        void ReadDocument(XsbEntity entity)
        {
            // A missing document defaults to Паспорт, so the visit at the end always has an object
            // to read into, even when the entity has no Тип child.
            if(item.ДокументУдостоверяющийЛичность == null)
                item.ДокументУдостоверяющийЛичность = new Паспорт();

            XsbEntity documentType = entity.Items.FirstOrDefault(el => el.Name == "Тип");
            if(documentType != null)
            {
                // "ПаспортЗаявителя" becomes "Паспорт" so it compares equal to the Паспорт case
                // below; any other value is kept as it is.
                var type = "";
                if (documentType.Value == "ПаспортЗаявителя")
                    type = "Паспорт";
                else
                    type = documentType.Value;

                // The block runs only when Тип names one of the four known kinds and the current
                // object is of a different class. An unknown Тип string keeps the existing
                // document.
                if(item.ДокументУдостоверяющийЛичность != null && (type == "Паспорт" && item.ДокументУдостоверяющийЛичность is not Паспорт ||
                    type == "СвидетельствоОРождении" && item.ДокументУдостоверяющийЛичность is not СвидетельствоОРождении ||
                    type == "ИностранныйДокумент" && item.ДокументУдостоверяющийЛичность is not ИностранныйДокумент ||
                    type == "Другое" && item.ДокументУдостоверяющийЛичность is not ДругойДокумент) )
                {
                    // After this loop every listed name has at least one child in entity.Items.
                    // Names that are already present, even more than once, are left as they are.
                    List<string> escapedNameAttr = new() {"Тип", "ОрганВыдавшийДокумент", "Серия", "Номер", "ДатаВыдачи", "Фамилия", "Имя", "Отчество", "ОтчествоОтсутствует", "ДатаРождения", "Пол", "Примечание", "Страна"};
                    foreach(string name in escapedNameAttr){
                        if (entity.Items.Where(el=>el.Name == name).Count() == 0){
                            var att = new XsbEntity
                                            {
                                                Name = name
                                            };
                            entity.Items.Add(att);
                        }
                    }
                    // Before the document object is replaced, the current document's values are
                    // handed to WriteAttributes for the entity's children with these names.
                    WriteAttributes(new Dictionary<string, Action<XsbEntity>>()
                    {
                        ["Тип"] = attribute => attribute.Value = item.ДокументУдостоверяющийЛичность.Тип,
                        ["ОрганВыдавшийДокумент"] = attribute => attribute.Value = item.ДокументУдостоверяющийЛичность.ОрганВыдавшийДокумент,
                        ["Серия"] = attribute => attribute.Value = item.ДокументУдостоверяющийЛичность.Серия,
                        ["Номер"] = attribute => attribute.Value = item.ДокументУдостоверяющийЛичность.Номер,
                        ["ДатаВыдачи"] = attribute => attribute.Value = item.ДокументУдостоверяющийЛичность.ДатаВыдачи.ToString(),

                        ["Фамилия"] = attribute => attribute.Value = item.ДокументУдостоверяющийЛичность.Фамилия,
                        ["Имя"] = attribute => attribute.Value = item.ДокументУдостоверяющийЛичность.Имя,
                        ["Отчество"] = attribute => attribute.Value = item.ДокументУдостоверяющийЛичность.Отчество,
                        ["ОтчествоОтсутствует"] = attribute => attribute.Value = item.ДокументУдостоверяющийЛичность.ОтчествоОтсутствует.ToString(),
                        ["ДатаРождения"] = attribute => attribute.Value = item.ДокументУдостоверяющийЛичность.ДатаРождения.ToString(),
                        ["Пол"] = attribute => attribute.Value = item.ДокументУдостоверяющийЛичность.Пол?.ToString(),

                        ["Примечание"] = attribute => { 
                            // Only ДругойДокумент and ИностранныйДокумент carry Примечание. For
                            // other classes the handler leaves attribute.Value unchanged.
                            if (item.ДокументУдостоверяющийЛичность is ДругойДокумент)
                                attribute.Value = ((ДругойДокумент)item.ДокументУдостоверяющийЛичность).Примечание; 
                            else if (item.ДокументУдостоверяющийЛичность is ИностранныйДокумент)
                                attribute.Value = ((ИностранныйДокумент)item.ДокументУдостоверяющийЛичность).Примечание;  
                        },
                        ["Страна"] = attribute => { 
                            // Only ИностранныйДокумент has Страна. For any other class this
                            // handler does nothing.
                            if(item.ДокументУдостоверяющийЛичность is ИностранныйДокумент)
                                attribute.Value = ((ИностранныйДокумент)item.ДокументУдостоверяющийЛичность).Страна;  
                        }
                    }, entity);

                    // A fresh, empty instance of the class named by type replaces the old
                    // document, and the visit below fills it.
                    if (type == "Паспорт")
                        item.ДокументУдостоверяющийЛичность = new Паспорт();
                    else if (type == "СвидетельствоОРождении")
                        item.ДокументУдостоверяющийЛичность = new СвидетельствоОРождении();
                    else if (type == "ИностранныйДокумент")
                        item.ДокументУдостоверяющийЛичность = new ИностранныйДокумент();
                    else if (type == "Другое")
                        item.ДокументУдостоверяющийЛичность = new ДругойДокумент();
                    else
                        item.ДокументУдостоверяющийЛичность = new Паспорт();
                }
            }

            // This runs whether or not the document was replaced. The child visitor shares _packet
            // and _indexСправка and reads the same entity into the document.
            item.ДокументУдостоверяющийЛичность.Accept(new DeserializeUIVisitor(entity, _packet, _indexСправка), null);
        }

        // Each key is an attribute name and its handler stores the parsed value on item. The
        // identity document is routed to ReadDocument above.
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>()
        {
             ["СНИЛС"] = entity => item.СНИЛС = entity.ConvertToString(),
             ["Регистрация"] = entity => item.Регистрация = ReadAttributeAsComplexChild2<Адрес>(entity, "Регистрация", item.Регистрация)!,
             ["ФактическоеПроживание"] = entity => item.ФактическоеПроживание = ReadAttributeAsComplexChild2<Адрес>(entity, "ФактическоеПроживание", item.ФактическоеПроживание),
             ["МестоРаботы"] = entity => item.МестоРаботы = ReadAttributeAsComplexChild2<МестоРаботы>(entity, "МестоРаботы", item.МестоРаботы),
             ["ДокументУдостоверяющийЛичность"] = entity => ReadDocument(entity),
        }
        );
        
        // The visit's result is only the change made to item, so the return value carries nothing.
        return null;
    }
}
