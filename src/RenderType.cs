namespace Zalnovel
{
    /// <summary>
    /// The texture index the Pipboy's info images are drawn with.
    /// </summary>
    public enum RenderType
    {
        NoRenderType = 0
    }
}
