/// <summary>
/// Pairs an animation dictionary and an animation name, stored as given with no checks, so
/// either may be null.
/// </summary>
public class AnimSet
{
    public string animDict;
    public string animName;

    public AnimSet(string animDict, string animName)
    {
        this.animDict = animDict;
        this.animName = animName;
    }
}
