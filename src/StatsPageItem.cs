/*
 * Holds one stats-page entry: a title, a description, an image path that cannot change once built,
 * and click arguments.
 */
namespace Zalnovel
{
    public struct StatsPageItem
    {
        public string title;
        public string info;
        public readonly string path;
        public FosaClickArgs e;

        public StatsPageItem(string name, string description, string imagePath = "", FosaClickArgs e = null)
        {
            this.title = name;
            this.info = description;
            this.path = imagePath;
            // A null e is replaced with a new FosaClickArgs, though default(StatsPageItem) still
            // holds null.
            this.e = e ?? new FosaClickArgs();
        }
    }
}
