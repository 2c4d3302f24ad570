/*
 * Plain data holder pairing a Sex value with a string.
 */
namespace dravatro.Models.System.ObjectModel.DataProcessing
{
    public class GenderValueEntity
    {
        public Sex Sex { get; set; }
        public string Value { get; set; }
    }
}
