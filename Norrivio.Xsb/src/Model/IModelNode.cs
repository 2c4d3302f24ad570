/*
 * Accept is generic, so each call picks its own TArg and TResult for the visitor it passes.
 */
namespace Norrivio.Xsb.Model
{
    public interface IModelNode
    {
        #region Methods (1)

        // Public Methods (1) 

        TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg);

        #endregion Methods 
    }
}
