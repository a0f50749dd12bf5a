/// <summary>
/// Pairs two strings, one and two, stored as given with no checks, so either may be null.
/// </summary>
public class AnimSet
{
    public string one;
    public string two;

    public AnimSet(string one, string two)
    {
        this.one = one;
        this.two = two;
    }
}
