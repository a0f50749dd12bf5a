/*
 * A Pipboy button that carries a StatsPageItem beside the usual button state. It hands every
 * constructor's arguments to FosaGuiButton unchanged, with an empty ButtonMeta.
 */
using System.Drawing;
using GTA;
using GTA.Native;

using Font = GTA.Font;

namespace Zalnovel
{
    public class FosaPipButton : FosaGuiButton
    {
        /// <summary>
        /// The stats page item this button stands for. The base button's meta stays empty.
        /// </summary>
        public StatsPageItem MenuItemInfo;

        public FosaPipButton(Point position, StatsPageItem meta, int index, FosaClickArgs e) 
            : base(position, new ButtonMeta(""), index, e){
            MenuItemInfo = meta;
        }

        public FosaPipButton(Point position, StatsPageItem meta, int index, Font font, FosaClickArgs e) 
            :base (position, new ButtonMeta(""), index, font, e)
        {
            MenuItemInfo = meta;
        }

        public FosaPipButton(Point position, StatsPageItem meta, int index, Font font, float scale, bool horizontal, FosaClickArgs e)
            : base(position, new ButtonMeta(""), index, font, scale, horizontal, e) {
                MenuItemInfo = meta;
        }
    }
}
