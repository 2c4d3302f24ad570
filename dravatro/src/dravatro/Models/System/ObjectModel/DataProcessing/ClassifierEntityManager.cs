/*
 * Turns one classifier, loaded by id from an XML file through ClassifierEntity.Load, into a list
 * of label, value and order items sorted by order. An exception during loading, or a null result,
 * gives an empty sequence instead.
 */
using БК.МодельДанных.Классификатор;
using System;
using System.Collections.Generic;
using System.Linq;

namespace dravatro.Models.System.ObjectModel.DataProcessing;

public class ClassifierEItem
{
    public string Label { get; set; }
    public string Value { get; set; }
    public string Order { get; set; }
}

public class ClassifierEntityManager
{
    public static ClassifierEntity ClassifierInstance;

    public IEnumerable<ClassifierEItem> GetInformation(string id, string fileName = "Classifiers.xml")
    {
        var ClassifierEntity = _getClassifier(id, fileName);
        if (ClassifierEntity == null)
        {
            return Enumerable.Empty<ClassifierEItem>();
        }

        var list = new List<ClassifierEItem>();
        foreach (var item in ClassifierEntity.Items)
        {
            // The item's Id becomes Value and its text becomes Label; Order is kept as a string so
            // the sort below can fall back to text.
            list.Add(new ClassifierEItem { Value = item.Id, Label = item.Value, Order = item.Order.ToString() });
        }

        // Order is compared as a number when both values parse, otherwise as text.
        list.Sort((ClassifierEItem x, ClassifierEItem y) =>
        {
            // For example, orders "2" and "10" both parse, so 2 comes first; if either fails to
            // parse, "10" sorts before "2" as text.
            return double.TryParse(x.Order, out var a) && double.TryParse(y.Order, out var b)
                ? a.CompareTo(b)
                : x.Order.CompareTo(y.Order);
        });
        return list;
    }

    private ClassifierEntity _getClassifier(string id, string fileName)
    {
        try
        {
            return ClassifierEntity.Load(id, fileName);
        }
        catch
        {
            return null;
        }
    }
}
