/*
 * Holds one public integer field, OffsetXPositionBy, and no behaviour.
 */
namespace Zalnovel
{
    public class SizeArgs
    {
        public int OffsetXPositionBy;
    }
}
