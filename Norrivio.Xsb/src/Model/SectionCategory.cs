/*
 * Composite members are unions of flags, e.g. AnalysisMode = 1|4|8 = 13 and SpravkaMode = 2|4 = 6.
 */
using System;

namespace Norrivio.Xsb.Model
{
    [Flags]
    public enum SectionCategory
    {
        None = 0,
        Aggregate = 1,
        Title = 2,
        Table = 4,
        Appendix = 8,
        AnalysisMode = Aggregate | Table | Appendix,
        SpravkaMode = Title | Table
    }
}
