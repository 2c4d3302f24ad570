/*
 * Document kinds, with explicit values Specify = 0 and Usually = 1.
 */
namespace EAN13Lib
{
    public enum DocType
    {
        Specify = 0, Usually = 1
    }
}
