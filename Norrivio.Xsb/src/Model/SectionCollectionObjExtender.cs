/*
 * Hands this entity to the visitor's Visit overload for its type, passing arg through and
 * returning the visitor's result.
 */
namespace Norrivio.Xsb.Model;

using System.Diagnostics.CodeAnalysis;

public class SectionCollectionObjExtender : EntityModel
{
    public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
    {
        return visitor.Visit(this, arg);
    }
    }
