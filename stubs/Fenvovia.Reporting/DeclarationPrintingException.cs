// Stand-in for the page renderer Fenvovia.Reporting (not in this repository): the renderer's
// error for data the user can fix; PrintingController reports it as a business error.
namespace Fenvovia.Reporting
{
    public class DeclarationPrintingException : Exception
    {
        public DeclarationPrintingException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
