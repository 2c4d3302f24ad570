/*
 * Plain holder of four integer counters, with no logic of its own.
 */
namespace Norrivio.Xsb.Utils;

public class LoadReviews
{
    public int Total { get; set; }
    public int Load { get; set; }
    public int Duplicate { get; set; }
    public int BadLink { get; set; }
}
