/*
 * IPersonInfo.Пол is nullable, so null means unset, whereas default(Пол) is Мужской.
 */
namespace Norrivio.Xsb.Model
{
    public enum Пол
    {
        Мужской,

        Женский,
    }
}
