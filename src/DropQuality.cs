/*
 * Ranks drop quality in three ascending steps: poor, average and wealthy.
 */
namespace Zalnovel
{
    public enum DropQuality
    {
        Poor,
        Average,
        Wealthy
    }
}
