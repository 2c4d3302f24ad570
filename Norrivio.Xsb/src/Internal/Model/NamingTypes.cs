/*
 * Two enums with implicit values from 0, so their defaults are AtributeFirst and XsbObject.
 */
namespace Norrivio.Xsb.Internal.Model
{
    public enum XsbNamingTypes
    {
        AtributeFirst,
        NameFirst
    }

    public enum XsbObjectTypes
    {
        XsbObject, 
        XsbElement
    }
}
