/*
 * Implicit values 0 to 5: ИнойДоход is 5, the default is ДоходПоОсновномуМестуРаботы, and
 * reordering renumbers members.
 */
namespace Norrivio.Xsb.Model
{
    public enum ВидыДоходов
    {
        ДоходПоОсновномуМестуРаботы,
        ДоходОтПедагогическойИНаучнойДеятельности,
        ДоходОтИнойТворческойДеятельности,
        ДоходОтВкладовВБанкахИИныхКредитныхОрганизациях,
        ДоходОтЦенныхБумагИДолейУчастияВКоммерческихОрганизациях,
        ИнойДоход,
    }
}
