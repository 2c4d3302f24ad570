using System;
using Norrivio.Xsb.Model;

namespace Norrivio.Xsb.Contracts
{
    /// <summary>
    /// Contract for a declarant's personal data; the patronymic can be marked absent separately
    /// from being left empty.
    /// </summary>
    public interface IPersonInfo
    {
        /// <summary>
        /// Фамилия
        /// </summary>
        string Фамилия { get; set; }

        /// <summary>
        /// Имя
        /// </summary>
        string Имя { get; set; }

        /// <summary>
        /// Отчество
        /// </summary>
        string Отчество { get; set; }

        /// <summary>
        /// Отчество отсутствует
        /// </summary>
        bool ОтчествоОтсутствует { get; set; }

        /// <summary>
        /// Пол
        /// </summary>
        Пол? Пол { get; set; }

        /// <summary>
        /// Дата рождения
        /// </summary>
        DateTime ДатаРождения { get; set; }

        /// <summary>
        /// Read-only, so it is derived from the name fields by the implementer and cannot be
        /// assigned directly.
        /// </summary>
        string ФамилияИнициалы { get; }
    }
}
