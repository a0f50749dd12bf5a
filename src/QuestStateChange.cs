/*
 * Declares the handler signature for quest state events, taking QuestEventArgs.
 */
namespace Zalnovel
{
    public delegate void QuestStateChange(object sender, QuestEventArgs e);
}
