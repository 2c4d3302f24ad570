/*
 * Exposes only a read-only ChangesCount; how it is computed is left to implementers.
 */
namespace Norrivio.Xsb.Model
{
    public interface IComparableSection
    {
        #region Properties (1)

        int ChangesCount { get; }

        #endregion Properties 
    }
}
