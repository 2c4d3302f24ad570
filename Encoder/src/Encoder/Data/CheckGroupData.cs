/*
 * A grouping key paired with its item count.
 */
namespace Encoder.Data
{
    public class CheckGroupData
    {

        public string Key { get; set; }
        public int Count { get; set; }
    }
}
