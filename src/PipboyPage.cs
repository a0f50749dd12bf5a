/*
 * Names three Pipboy pages and pairs a page name with an active page.
 */
namespace Zalnovel
{
    public enum PipboyPage
    {
        Stats,
        Items,
        Data
    }
    public struct PipboyPageContents
    {
        public string PageName;
        public int ActivePage;
    }
}
