/*
 * A name and value pair, both set by the constructor.
 */
namespace Encoder.Data
{
    public class CheckData
    {

        public string Name { get; set; }
        public string Value { get; set; }
        public CheckData(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }
}
