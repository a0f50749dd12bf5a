/*
 * Enumerates seven kinds of GUI button, from inventory types to an exit button.
 */
using GTA;

namespace Zalnovel
{
    public enum ButtonType
    {
        InventoryType,
        CategoryButton,
        QuestChoice,
        MiscChoice,
        FosaHelpChoice,
        RadioChoice,
        ExitButton
    }
}
