/*
 * Chooses the concrete Документ subclass for JSON reading from the string field Тип. The base
 * converter then fills it from the same object.
 */
using Norrivio.Xsb.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Norrivio.Xsb.Utils
{
    /// <summary>
    /// Конвертер для преобразования объекта Документ
    /// </summary>
    public class ДокументConverter : AbstractJsonConverter<Документ>
    {
        protected override Документ Create(Type objectType, JObject jObject)
        {
            if (FieldExists(jObject, "Тип", JTokenType.String))
            {
                var kindDoc = (string)jObject["Тип"];
                // This is a substring match, so both "Паспорт" and "ПаспортЗаявителя" give
                // Паспорт.
                if (kindDoc.IndexOf("Паспорт") >= 0) 
                    return new Паспорт();
                if (kindDoc == nameof(СвидетельствоОРождении))
                    return new СвидетельствоОРождении();
                if (kindDoc == nameof(ИностранныйДокумент))
                    return new ИностранныйДокумент();
                if (kindDoc == "Другое")
                    return new ДругойДокумент();
            }

            // A missing, non-string or unmatched Тип throws.
            throw new InvalidOperationException();
        }
    }
}
