/*
 * Person's sex: Unknown is -1, so Male is 0 and Female 1.
 */
namespace dravatro.Models
{
    public enum Sex
    {
        Unknown = -1,
        Male,
        Female
    }
}
