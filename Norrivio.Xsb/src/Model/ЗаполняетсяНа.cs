/*
 * Implicit values 0 to 2, so an unset field reads as НаСебя.
 */
namespace Norrivio.Xsb.Model
{
    public enum ЗаполняетсяНа
    {
        НаСебя, 
        НаСупругаИлиСупругу,
        НаНесовершеннолетнегоРебенка,
    }
}
