/*
 * Tree node for validation results, where children holds the nested nodes. The two setters write a
 * declaration or section type string into this node and, when рекурсивно is true, into every
 * descendant depth-first. Both return this so calls can be chained. Add creates the child list on
 * first use, so a node that was never filled keeps children null.
 */
using System.Collections.Generic;

namespace Norrivio.Xsb.Model;

public class FieldsValidationStatus
{
    public List<FieldsValidationStatus> children { get; set; }
    public string declaration { get; set; }
    public string sectionType { get; set; }
    public string source { get; set; }
    public bool isALeaf { get; set; } = false;

    public FieldsValidationStatus УстановитьСправку(Справка справка, bool рекурсивно)
    {
        declaration = справка.ToString();
        if (рекурсивно && children != null)
        {
            foreach (var элемент in children)
            {
                элемент.УстановитьСправку(справка, рекурсивно: true);
            }
        }

        return this;
    }

    public FieldsValidationStatus УстановитьТипРаздела(ТипРаздела тип, bool рекурсивно)
    {
        sectionType = тип.ToString();
        if (рекурсивно && children != null)
        {
            foreach (var элемент in children)
            {
                элемент.УстановитьТипРаздела(тип, рекурсивно: true);
            }
        }

        return this;
    }


    /// <summary>
    /// A null value is skipped, so no null child is ever stored.
    /// </summary>
    public void AddIfNotNull(FieldsValidationStatus value)
    {
        if (this != null && value != null)
        {
            Add(value);
        }
    }

    public void Add(FieldsValidationStatus value)
    {
        if (this.children == null)
        {
            this.children = new List<FieldsValidationStatus>();
        }

        children.Add(value);
    }
}
