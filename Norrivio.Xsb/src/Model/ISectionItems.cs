/*
 * Returns a non-generic IEnumerable, so callers cast items; the effect of isCompareMode is left to
 * implementers.
 */
using System.Collections;
using System.Collections.Generic;
using Norrivio.Xsb.Model;

namespace Norrivio.Xsb.Model
{
    public interface ISectionItems
    {
        #region Methods (1)

        // Public Methods (1) 

        IEnumerable GetItems(bool isCompareMode);

        #endregion Methods
    }
}
