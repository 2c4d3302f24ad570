/*
 * Implicit values 0 to 2, so an unset field reads as Индивидуальная.
 */
namespace Norrivio.Xsb.Model
{
    public enum ВидСобственности
    {
        Индивидуальная,
        Долевая,
        Совместная,
    }
}
