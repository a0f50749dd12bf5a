namespace Zalnovel
{
    /// <summary>
    /// The value the Pipboy's info images pass after their draw level.
    /// </summary>
    public enum SpriteRenderLayer
    {
        PipboyTextOver = 50
    }
}
