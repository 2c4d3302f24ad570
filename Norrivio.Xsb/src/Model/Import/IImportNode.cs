namespace Norrivio.Xsb.Model.Import
{
    /// <summary>
    /// Узел модели объектов декларации
    /// </summary>
    public interface IImportNode
    {
        #region Methods (1)

        // Public Methods (1) 

        TResult Accept<TArg, TResult>(IImportNodeVisitor<TArg, TResult> visitor, TArg arg);

        #endregion Methods 
    }
}
