/*
 * Document scopes as bit flags, so several can be combined; None is zero.
 */
using System;

namespace EAN13Lib
{
    [Flags]
    public enum DocScope
    {
        None = 0,
        InCompany = 1,
        Candidate = 2,
        Other = 4
    }
}
