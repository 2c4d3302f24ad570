/*
 * Walks a Пакет of declarations and builds a tree through TreeWriter. Each Справка becomes a node
 * holding a title-page node and one node per non-empty numbered section. Other entities go through
 * VisitInternal, which reflects over public properties and recurses into entity values and entity
 * collections. Every Адрес becomes a leaf, recorded in PlainAddressesDict. Visit methods return
 * default(TResult), so the real output is the tree and that dictionary.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Norrivio.Xsb.Internal;
using Norrivio.Xsb.Internal.Model;

namespace Norrivio.Xsb.Model.Visitors;

/// <summary>
/// Carries the property name an entity was reached through or, for section items, the entity's type
/// name instead.
/// </summary>
public class PropDesc
{
    public string Name;
    public string Type;

    public PropDesc(string name, string type)
    {
        Name = name;
        Type = type;
    }
}

/// <summary>
/// Обходчик коннтейнера данных формата СПНИБВ, пакет "Справки о доходах, расходах об имуществе и обязательствах имущественного характера" 
/// </summary>
public class AddressValidationVisitor<TResult> : BaseVisitor<PropDesc, TResult>,IVisitorCallback
{
    public TreeWriter Writer { get; private set; }
    public int CurrentDeclaration { get; private set; }
    /// <summary>
    /// Filled only by Visit(Адрес), and maps each address leaf the writer creates back to its
    /// address object.
    /// </summary>
    public Dictionary<Internal.Model.TreeElement, Адрес> PlainAddressesDict;
    public AddressValidationVisitor() 
    {
      this.Writer = new TreeWriter(this);
      this.PlainAddressesDict = new Dictionary<Internal.Model.TreeElement, Адрес>();
    }

    public override TResult Visit(Пакет item, PropDesc arg)
    {
        Writer.BeginTreeNode(nameof(Пакет),ТипРаздела.НеЗадан);
        for (int i = 0; i < item.Справки.Count; i++)
        {
            // Set before each Accept so that code running during the visit can read the zero-based
            // index of the current declaration.
            CurrentDeclaration = i;
            item.Справки[i].Accept(this, arg);
        }
        Writer.EndTreeNode();

        return default(TResult);
    }

    public override TResult Visit(Адрес item, PropDesc arg)
    {
      // The leaf label joins the property name and the printable address: a name X and text Y give
      // "X: Y".
      this.PlainAddressesDict.Add(Writer.AddAddressTreeLeaf($"{arg.Name}: {item.ДляПечати}", ТипРаздела.НеЗадан), item);
       
      return default(TResult);
    }

    public override TResult Visit(Справка item, PropDesc arg)
    {
        Writer.BeginTreeNode(item.DeclarationDescription(), ТипРаздела.НеЗадан);
        
        Writer.BeginTreeNode(nameof(Справка.ТитульныйЛист), ТипРаздела.НеЗадан);
        // Missing personal-data parts are skipped, but the title-page node is written even when
        // both are absent.
        item.ТитульныйЛист.ЛичныеДанныеЗаявителя?.Accept(this, new PropDesc(nameof(СекцияТитульныйЛист.ЛичныеДанныеЗаявителя), null));
        item.ТитульныйЛист.ЛичныеДанные?.Accept(this, new PropDesc(nameof(СекцияТитульныйЛист.ЛичныеДанные), null));
        Writer.EndTreeNode();
       
        VisitAll("Раздел 1. Сведения о доходах", item.Доходы,ТипРаздела.Доходы);
        VisitAll("Раздел 2. Сведения о расходах", item.Расходы,ТипРаздела.Расходы);
        VisitAll("Раздел 3.1. Недвижимое имущество", item.Недвижимость,ТипРаздела.НедвижимоеИмущество);
        VisitAll("Раздел 3.2. Транспортные средства", item.ТранспортныеСредства,ТипРаздела.ТранспортныеСредства);
        VisitAll("Раздел 3.3. Цифровые финансовые активы, цифровые права, включающие одновременно цифровые финансовые активы и иные цифровые права", item.ЦифровыеАктивы,ТипРаздела.Цифровые_финансовые_активы_цифровые_права);
        VisitAll("Раздел 3.4. Утилитарные цифровые права", item.ЦифровыеУтилитарныеПрава,ТипРаздела.Утилитарные_цифровые_права);
        VisitAll("Раздел 3.5. Цифровая валюта", item.ЦифроваяВалюта,ТипРаздела.Цифровая_валюта);
        VisitAll("Раздел 4. Сведения о счетах в банках и иных кредитных организациях", item.Счета,ТипРаздела.СведенияОСчетахВБанкахИИныхКредитныхОрганизациях);
        VisitAll("Раздел 5.1. Акции и иное участие в коммерческих организациях и фондах", item.Акции,ТипРаздела.АкцииИИноеУчастиеВКоммерческихОрганизацияхИФондах);
        VisitAll("Раздел 5.2. Иные ценные бумаги", item.ЦенныеБумаги,ТипРаздела.ИныеЦенныеБумаги);
        VisitAll("Раздел 6.1. Объекты недвижимого имущества, находящиеся в пользовании", item.Пользование,ТипРаздела.ОбъектыНедвижимогоИмуществаНаходящиесяВПользовании);
        VisitAll("Раздел 6.2. Срочные обязательства финансового характера", item.СрочныеОбязательства,ТипРаздела.СрочныеОбязательстваФинансовогоХарактера);
        VisitAll("Раздел 7. Безвозмездные сделки", item.Подарки,ТипРаздела.Подарки);
        VisitAll("Приложения", item.Приложения,ТипРаздела.Приложение);
        
        Writer.EndTreeNode();
        return default(TResult);
    }

    private void VisitAll(string containerName, IEnumerable<EntityModel> children, ТипРаздела sectionType=ТипРаздела.НеЗадан)
    {
        // The sequence is turned into a list so it is enumerated only once, and an empty section
        // gets no container node.
        List<EntityModel> list = children.ToList();
        if (list.Any())
        {
            Writer.BeginTreeNode(containerName, sectionType);
            foreach (EntityModel entityModel in list)
                entityModel.Accept(this, new PropDesc(null, entityModel.GetType().Name));
            Writer.EndTreeNode();
        }
    }

    protected override TResult VisitInternal(EntityModel item, PropDesc arg)
    {
       // Opens a node named after the property the entity was reached through, then visits its
       // properties before closing the node.
       Writer.BeginTreeNode(arg.Name,ТипРаздела.НеЗадан);
       VisitProperties(item, arg);
       Writer.EndTreeNode();
       return default(TResult);
    }

    internal void VisitProperties(EntityModel item, PropDesc arg)
    {
        // Every public instance property getter is invoked, and values that are neither an entity
        // nor a collection of entities are ignored.
        PropertyInfo[] properties = item.GetType().GetProperties( BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty);
        foreach (PropertyInfo propertyInfo in properties)
        {
            var value = propertyInfo.GetValue(item, null);

            if (value is EntityModel entityModel)
            {
                entityModel.Accept(this, new PropDesc(propertyInfo.Name,null));
            }
            else if (value is IEnumerable<EntityModel> entityModels)
            {
                foreach (EntityModel em in entityModels)
                    em.Accept(this, new PropDesc(propertyInfo.Name,null));
            }
        }
    }

}
