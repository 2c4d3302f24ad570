namespace EAN13Lib.Data
{
    /// <summary>
    /// This selects which date is used.
    /// </summary>
    public enum DateType
    {
        /// <summary>
        /// Дата упаковки
        /// </summary>
        PacketDate,
        /// <summary>
        /// Дата производства
        /// </summary>
        PrintDate
    }
}
