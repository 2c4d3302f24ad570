/*
 * Lists who a document is meant for: self, spouse or child.
 */
namespace EAN13Lib
{
    public enum DocDestination
    {
        MySelft, WifeOrHusband, Child
    }
}
