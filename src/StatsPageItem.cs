namespace Zalnovel
{
    /// <summary>
    /// Holds the title, info text, path and click arguments for one item; the path cannot change
    /// after construction.
    /// </summary>
    public struct StatsPageItem
    {
        public string title;
        public string info;
        public readonly string path;
        public FosaClickArgs e;

        public StatsPageItem(string title, string info, string path, FosaClickArgs e)
        {
            this.title = title;
            this.info = info;
            this.path = path;
            this.e = e;
        }
    }
}
