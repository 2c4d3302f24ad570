/*
 * Extension helpers that each run one visitor over an entity tree: XML serialization and
 * deserialization visitors, and per-node visitors that null out address codes, comparison results
 * or reviews.
 */
using System.Xml.Linq;
using Norrivio.Xsb.Model.Visitors;
using Norrivio.Xsb.Utils;

namespace Norrivio.Xsb.Model;

public static class EntityModelExt
{
    /// <summary>
    /// Accept without an argument: the visitor gets the default value of TArg.
    /// </summary>
    public static TResult Accept<TArg, TResult>(this EntityModel entity, IModelNodeVisitor<TArg, TResult> visitor)
    {
        return entity.Accept(visitor, default(TArg));
    }

    public static XElement GetXmlOld(this EntityModel entity)
    {
        var visitor = new SerializeVisitor();
        entity.Accept<object, object>(visitor, null);
        // The visitor collects output during the walk, so GetXml is read only after Accept
        // returns.
        return visitor.GetXml();
    }

    public static void ReadXmlOld(this EntityModel entity, string xml)
    {
        // XsbUtils.GetXsbEntity parses the input first; the visitor then copies its values onto
        // the existing entity during the walk.
        var visitor = new DeserializeVisitor(XsbUtils.GetXsbEntity(xml));
        entity.Accept<object, object>(visitor, null);
    }

    public static void ReadXmlOld(this EntityModel entity, XDocument xDoc)
    {
        var visitor = new DeserializeVisitor(XsbUtils.GetXsbEntity(xDoc));
        entity.Accept<object, object>(visitor, null);
    }

    public static void ClearKladrFromAddress(this EntityModel entity)
    {
        var visitor = new ForEachVisitor<object, object>(
            (x, arg) =>
            {
                // Only nodes of type Адрес are touched; every other node passes through unchanged.
                if (x is Адрес адрес) адрес.Кладр = null;
            });
        entity.Accept<object, object>(visitor, null);
    }

    public static void ClearCompareResult(this EntityModel entity)
    {
        // Runs for each node the visitor reaches, so every node in the visited tree loses its
        // comparison data.
        var visitor = new ForEachVisitor<object, object>((x, arg) => { x.compareResult = null; });
        entity.Accept<object, object>(visitor, null);
    }

    public static void ClearReviews(this EntityModel entity)
    {
        var visitor = new ForEachVisitor<object, object>((x, arg) => { x.reviews = null; });
        entity.Accept<object, object>(visitor, null);
    }
}
