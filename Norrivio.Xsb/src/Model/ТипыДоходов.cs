namespace Norrivio.Xsb.Model
{
    /// <summary>
    /// Constant strings are copied into callers at compile time, so changing one requires
    /// recompiling them.
    /// </summary>
    public static class ТипыДоходов
    {
        public const string ИнойДоход = "Иной доход";

        public const string ОсновнойДоход = "Основной доход";
    }
}
