/*
 * Gives visitors read-only access to an int CurrentDeclaration value.
 */
namespace Norrivio.Xsb.Model.Visitors
{
    public interface IVisitorCallback
    {
        int CurrentDeclaration { get; }
    }
}
