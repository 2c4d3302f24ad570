namespace Norrivio.Xsb.Utils
{
    /// <summary>
    ///  Тип операции.
    /// </summary>
    public enum OperationType
    {
        /// <summary>
        /// Созданный.
        /// </summary>
        NEW,
        /// <summary>
        /// Добавление: то же, что NEW (0).
        /// </summary>
        ADD = NEW,
        /// <summary>
        /// Операция по умолчанию: то же, что NEW (0).
        /// </summary>
        DEFAULT = NEW,
        /// <summary>
        /// NEW is implicitly 0, so the values run 0, 1, 2 with gaps before 99 and 100.
        /// </summary>
        CHANGE = 1,
        REMOVE = 2,
        NONE = 99,
        DONE = 100
    }

    public enum UnionPackageResponseCode
    {
        OK = 0,
        /// <summary>
        /// The only negative code; every other failure is positive and zero means success.
        /// </summary>
        SPOUSE_CHECK_ERROR = -1,
        LOAD_PACKAGE_ERROR = 1,
        /// <summary>
        /// Пустой пакет при объединении
        /// </summary>
        SRC_PACKAGE_EMPTY = 2,
        TGT_PACKAGE_EMPTY = 3,
        RECOMMENDATION = 4,
    }


    public enum SAVE_MODE
    {
        SAVE,
        SAVE_AS,
        SAVE_AND_EXIT,
        SAVE_AND_NEW,
        SAVE_REVIEWS,
        SAVE_AS_MASTER
    }

}
