/*
 * A counted dictionary key with an optional code, ordered by Counter.
 */
namespace Fenvovia
{
    public class DictionaryStatItem
    {
        public DictionaryStatItem(string key, int counter = 1)
        {
            Key = key;
            Counter = counter;
        }

        public string Key { get; set; }
        public int Counter { get; set; }

        public string Code { get; set; } = "";

        /// <summary>
        /// Orders by Counter descending: 5 against 3 gives -1, so larger counts sort first; null,
        /// non-items or equal counts give 0.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null)
                return 0;

            if (!(obj is DictionaryStatItem))
                return 0;

            if (this.Counter == ((DictionaryStatItem)obj).Counter)
                return 0;

            if (this.Counter >= ((DictionaryStatItem)obj).Counter)
                return -1;

            return 1;
        }
    }
}
