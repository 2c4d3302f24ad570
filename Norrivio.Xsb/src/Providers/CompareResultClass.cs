/*
 * Collects the outcome of comparing two packages section by section. AddSection wraps a section in
 * a ComparedSection, appends it to ComparedSections and fills it at once with ComparedPair entries
 * built from the section's compare strategy results. An item found in both sections becomes one
 * equal pair. An item found in only one section becomes an unequal pair with the other side empty,
 * unless its type is listed in PackageComparer.OneRowTypeName, in which case first-side and
 * second-side items of that type share one pair. The other classes are plain containers for
 * per-item solutions, their authors and texts, and title page values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Norrivio.Xsb.Model;
using Norrivio.Xsb.Model.Visitors;
using static Norrivio.Xsb.Providers.PackageComparer;

namespace Norrivio.Xsb.Providers;

public class CompareResultClass
{
	private Model.Справка? _resultPerson1;
	private Model.Справка? _resultPerson2;
	private List<ComparedSection>? _comparedSections;

	/// <summary>
	/// результирующий объект справки первого пакета
	/// </summary>
	public Model.Справка? ResultPerson1 => _resultPerson1;
	/// <summary>
	/// результирующий объект справки второго пакета
	/// </summary>
	public Model.Справка? ResultPerson2 => _resultPerson2;

	public string ComparisionType { get; set; } = "package";
	public Пакет? Package1 { get; set; }
	public Пакет? Package2 { get; set; }
	public Model.Справка? Spravka1 { get; set; }
	public Model.Справка? Spravka2 { get; set; }

	public bool Analyse { get; set; }
	public bool MainDeclarant { get; set; }

	public ComparedPair<EntityModel>? CurrentComparedPair { get; set; }
    public ISection? CurrentSection { get; set; }
	public string? CurrentItemTypeName { get; set; }
	public object? CurrentComparedResult { get; set; }
	public bool CurrentPerson { get; set; }

	/// <summary>
	/// Created on first read, so reading never returns null; assigning null just makes the next
	/// read start a fresh empty list.
	/// </summary>
	public List<ComparedSection> ComparedSections
	{
		get 
		{
			if (_comparedSections == null)
				_comparedSections = new List<ComparedSection>();
			return _comparedSections;
		}
		set
		{
			_comparedSections = value;
		}
	}

	/// <summary>
	/// Добавление результатов сравнения справок
	/// </summary>
	/// <param name="resultPerson1">справка первого пакета</param>
	/// <param name="resultPerson2">справка второго пакета</param>
	public void SetResultPersons(Model.Справка? resultPerson1, Model.Справка? resultPerson2)
	{
		_resultPerson1 = resultPerson1;
		_resultPerson2 = resultPerson2;
	}

	/// <summary>
	/// Empties only the section list; the result справки and all other properties keep their
	/// values.
	/// </summary>
	public void Clear()
	{
		ComparedSections.Clear();
	}
	/// <summary>
	/// T must be the item type of the section's IComparableSection&lt;T&gt;, because
	/// ProcessCompareSection casts to that interface and throws on a mismatch.
	/// </summary>
	public void AddSection<T>(IComparableSection section) where T : EntityModel
    {
        var comparedSection = new ComparedSection(section);
		ComparedSections.Add(comparedSection);
		//выполнение конкретных операций по сравнению сведений
        ProcessCompareSection<T>(section, comparedSection);
    }

    /// <summary>
    /// Places an item that is present in only one section, with firstItem choosing its side. For a
    /// one-row type, the first item of that type creates a pair registered under the type name, and
    /// each later item of that type is written into that pair, so a first-side and a second-side
    /// item share one row; a later item on a side already filled replaces the earlier one.
    /// </summary>
    protected void ProcessSectionException(bool firstItem, ComparedSection comparedSection, EntityModel item, string? sectionTitle, string itemTitle, bool oneRowType, Dictionary<string, ComparedPair<EntityModel>>? oneRowPairs, string? path = null)
    {
        //eсли это "табличный" элемент - проверяем пренадлежат ли они к одному типу, если да - то формируем список из них в один ComparedPair для формирования в одной строке таблицы
        if (oneRowType && oneRowPairs!.ContainsKey(itemTitle))
        {
            if (firstItem)
            {
                oneRowPairs![itemTitle].FirstItem = item;
            }
            else
            {
                oneRowPairs![itemTitle].SecondItem = item;
            }
        }
        else
        {
            // Example: firstItem false gives a pair with an empty first side and the item on the
            // second side, titled "SectionType/ItemType".
            var newComparedPair = new ComparedPair<EntityModel>(false, firstItem? item: null, firstItem ? null : item, path, sectionTitle + "/" + itemTitle);
            comparedSection.ComparedPairs.Add(newComparedPair);
            //добавляем его в словарь если он из таблицы
            if (oneRowType)
                oneRowPairs?.Add(itemTitle, newComparedPair);
        }
    }

    /// <summary>
    /// Walks the section as a plain IEnumerable and returns the zero-based position of the element
    /// with the given Id as text, e.g. "2" for the third element. Returns null when no element
    /// matches or the walk throws, such as for a section that is not enumerable or holds an element
    /// that is not an EntityModel.
    /// </summary>
    private string? GetSrcIndex(IComparableSection section, string Id)
    {
        string? resIndex = null;
		try
		{
			int i = 0;
			foreach (var item in (System.Collections.IEnumerable)section)
			{
				if ((item as EntityModel)!.Id == Id)
				{
					resIndex = i.ToString();
					break;
				}
				i++;
			}
		}
		catch (Exception)
		{
		}
        return resIndex;
    }

    public void ProcessCompareSection<T>(IComparableSection section, ComparedSection comparedSection) where T : EntityModel
    {
        //сортируем элементы секции в порядке определенном сравнением
        var itms = (section as IComparableSection<T>)!.CompareStrategy.ResultCollection.OrderBy(it => it.Order).ToList();
        // Scoped to this call, so one-row merging only joins items within the same section.
        var oneRowPairs = new Dictionary<string, ComparedPair<EntityModel>>();

        var sectionTitle = section.GetType().Name;
        int k = 0;
        foreach (var item in  itms )
        {
            // Looked up in the section's own enumeration order, which can differ from the sorted
            // order of itms.
            var srcIndex = GetSrcIndex(section, item.Id);

            var itemTitle = item.GetType().Name;
            var oneRowType = PackageComparer.OneRowTypeName.Contains(itemTitle);
            switch (item.CompareGroup.Result)
            {
                case CompareResult.SectionsIntersection:
                    // Both sides point to the same item and the pair is marked equal.
                    comparedSection.ComparedPairs.Add(new ComparedPair<EntityModel>(true, item, item, srcIndex, sectionTitle + "/" + itemTitle));
                    k++;
                    break;
                case CompareResult.Section1Except:
                    ProcessSectionException(true, comparedSection, item, sectionTitle, itemTitle, oneRowType, oneRowPairs, srcIndex);
                    k++;
                    break;
                case CompareResult.Section2Except:
                    // Unlike the first-side case, no source index is passed, so the pair's path
                    // stays null.
                    ProcessSectionException(false, comparedSection, item, sectionTitle, itemTitle, oneRowType, oneRowPairs);
                    break;
            }
        }
    }
}

/// <summary>
/// Holds the verdict for one compared item, with solutions attached through AddSolution.
/// </summary>
public class CompareSolution
{
    //результат сравнения в соответствии с [Norrivio.Xsb.Model.Visitors.CompareResult]
	public Model.Visitors.CompareResult result { get; set; }
	public List<SolutionItem>? data { get; set; }
	public string? index { get; set; } //is not null if resul==(Section1Except || Section2Except)
	public object? packageSolution { get; set; }

	public CompareSolution(bool equal, string? index)
	{
		this.index = index;
		// equal maps to the CompareResult member with underlying value 3, and anything else to
		// value 1.
		result = (Model.Visitors.CompareResult)(equal ? 3 : 1);
	}

    /// <summary>
    /// The list is created on the first call; the optional id ends up in the item's rule property.
    /// </summary>
    public void AddSolution(string author, string type, string text, string? id = null)
    {
		if (data == null)
			data = new List<SolutionItem>();
		data.Add(new SolutionItem(author, type, text, id));
	}
}

public class PackageSolution
{
	public object? compareResult { get; set; }

    /// <summary>
    /// Stores the CompareSolution typed only as object.
    /// </summary>
    public PackageSolution(CompareSolution compareSolution)
    {
		compareResult = compareSolution;
    }
}
public class SolutionItem
{
	public string? author { get; set; }
	public string? type { get; set; }
	public string? text { get; set; }
	public string? rule { get; set; }

	public SolutionItem(string author, string type, string text, string? rule = null)
	{
		this.author = author;
		this.type = type;
		this.text = text;
		this.rule = rule;
    }
} 

public class TitleItem
{
	public CompareSolution? compareResult { get; set; }
	public string? name { get; set; }
	public string? value { get; set; }
	public string? type { get; set; }
	public string? Id { get; set; }

    public TitleItem(string name, string value, string type, string id, CompareSolution? compareResult = null)
    {
        this.name = name;
        this.value = value;
		this.type = type;
		Id = id;
        this.compareResult = compareResult;
    }
}
