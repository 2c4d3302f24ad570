/*
 * Abstract base for the party types that XmlSerializer must recognise: the XmlInclude attributes
 * let a property typed as СубъектПрава serialize and deserialize any of the listed derived
 * classes. Each subclass supplies DisplayName and may override Accept.
 */
namespace Norrivio.Xsb.Model;

using System.Xml.Serialization;

/// <remarks/>
[XmlIncludeAttribute(typeof(ЮридическоеЛицоСубъектДарения))]
[XmlIncludeAttribute(typeof(ЮридическоеЛицо))]
[XmlIncludeAttribute(typeof(ФизическоеЛицоСубъектДарения))]
[XmlIncludeAttribute(typeof(ФизическоеЛицо))]
[XmlIncludeAttribute(typeof(КредитнаяОрганизация))]
[XmlIncludeAttribute(typeof(КоммерческаяОрганизация))]
[XmlIncludeAttribute(typeof(КоммерческаяОрганизация))]
[XmlIncludeAttribute(typeof(КредитнаяОрганизация))]
[XmlIncludeAttribute(typeof(ФизическоеЛицо))]
[XmlIncludeAttribute(typeof(ФизическоеЛицоСубъектДарения))]
[XmlIncludeAttribute(typeof(ЮридическоеЛицо))]
[XmlIncludeAttribute(typeof(ЮридическоеЛицоСубъектДарения))]
public abstract class СубъектПрава : EntityModel
{
    /// <summary>
    /// Each subclass decides its own text here. For example, ЮридическоеЛицо returns its print
    /// name, while КоммерческаяОрганизация returns raw Имя.
    /// </summary>
    public abstract string DisplayName { get; }

    /// <summary>
    /// Here this has the static type СубъектПрава, so the base overload of Visit is chosen unless a
    /// subclass overrides Accept.
    /// </summary>
    public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
    {
        return visitor.Visit(this, arg);
    }

    protected СубъектПрава()
    {
    }
    }
