/*
 * Chooses the concrete Доход subclass for JSON reading from the integer field ВидДохода, cast to
 * ВидыДоходов. AbstractJsonConverter then fills the chosen instance from the same JSON object.
 */
using Norrivio.Xsb.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Norrivio.Xsb.Utils
{
    /// <summary>
    /// Конвертер для преобразования объекта Доход
    /// </summary>
    public class ДоходConverter : AbstractJsonConverter<Доход>
    {
        protected override Доход Create(Type objectType, JObject jObject)
        {
            if (FieldExists(jObject, "ВидДохода", JTokenType.Integer))
            {
                // The integer is cast straight to the enum without a range check, so any value
                // outside the five compared members falls through to the exception below.
                var typeProfit = (ВидыДоходов)(int)jObject["ВидДохода"];
                if (typeProfit == ВидыДоходов.ДоходПоОсновномуМестуРаботы)
                    return new ДоходПоОсновномуМестуРаботы();
                if (typeProfit == ВидыДоходов.ДоходОтПедагогическойИНаучнойДеятельности)
                    return new ДоходОтПедагогическойИНаучнойДеятельности();
                if (typeProfit == ВидыДоходов.ДоходОтИнойТворческойДеятельности)
                    return new ДоходОтИнойТворческойДеятельности();
                if (typeProfit == ВидыДоходов.ДоходОтВкладовВБанкахИИныхКредитныхОрганизациях)
                    return new ДоходОтВкладовВБанкахИИныхКредитныхОрганизациях();
                if (typeProfit == ВидыДоходов.ДоходОтЦенныхБумагИДолейУчастияВКоммерческихОрганизациях)
                    return new ДоходОтЦенныхБумагИДолейУчастияВКоммерческихОрганизациях();
            }

            // This is reached when ВидДохода is missing, is not an integer, or matches none of the
            // five compared members.
            throw new InvalidOperationException();
        }
    }
}
