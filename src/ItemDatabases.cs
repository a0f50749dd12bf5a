namespace Zalnovel
{
    /// <summary>
    /// Has no members, so nothing in these files depends on it.
    /// </summary>
    public class ItemDatabases
    {

    }
}
