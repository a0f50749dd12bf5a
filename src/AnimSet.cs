/// <summary>
/// Pairs two strings, animDict and two, stored as given with no checks, so either may be null.
/// </summary>
public class AnimSet
{
    public string animDict;
    public string two;

    public AnimSet(string animDict, string two)
    {
        this.animDict = animDict;
        this.two = two;
    }
}
