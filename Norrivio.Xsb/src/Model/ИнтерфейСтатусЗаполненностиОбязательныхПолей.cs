/*
 * Internal, so only code in this assembly can implement or read this status.
 */
namespace Norrivio.Xsb.Model
{
    internal interface ИнтерфейСтатусЗаполненностиОбязательныхПолей
    {
        FieldsValidationStatus СтатусЗаполненностиОбязательныхПолей { get; }
    }
}
