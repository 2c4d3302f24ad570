/*
 * SectionsIntersection's value 3 equals Section1Except | Section2Except numerically.
 */
namespace Norrivio.Xsb.Model.Visitors
{
    public enum CompareResult
    {
        None = 0,
        Section1Except = 1,
        Section2Except = 2,
        SectionsIntersection = 3
    }
}
