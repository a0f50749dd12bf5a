namespace Zalnovel
{
    /// <summary>
    /// Has no members, and nothing uses it.
    /// </summary>
    public class ItemDatabases
    {

    }
}
