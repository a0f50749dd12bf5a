using System.Collections.Generic;
using System.Drawing;
using GTA;

namespace Zalnovel
{
    /// <summary>
    /// Turns one long description into stacked, centred text lines for a menu page.
    /// </summary>
    public static class MultilineStringBuilder
    {
        /// <summary>
        /// Wraps the input into lines and creates one centred white UIText per line, adding each to
        /// the container. The returned array is in top-to-bottom order and has one entry per
        /// wrapped line. The size and offsets come from clickArgs.
        /// </summary>
        public static UIText[] BigStringToMultipleUIText(UIContainer container, string input, FosaClickArgs clickArgs)
        {
            List<string> splitText = new List<string>();
            float textSize = 0.26f;

            // Zero means no size was set, so the 0.26 default stays.
            if (clickArgs.newDescriptionSize != 0)
                textSize = clickArgs.newDescriptionSize;

            // Casting truncates, so the default 0.26 gives 4 (0.26 * 16 = 4.16), 0.3 also gives 4
            // and 0.8 gives 12. Larger text therefore means fewer characters per line and more
            // space between lines.
            int adjustTextSize = (int)(textSize * 16);
            // With the default size the wrap width is 49 - 4 = 45 characters. With size 0.8 it is
            // 49 - 12 = 37.
            splitText = input.SplitOn(49 - adjustTextSize); //Splits into sentences of ~49 characters

            UIText[] array = new UIText[splitText.Count];

            for (int i = 0; i < splitText.Count; i++)
            {
                UIText newText;
                
                // Data page text starts at Y 180 and other pages at 200. Each line then steps down
                // 10 + adjust/2 pixels, which is 12 for the default size and 16 for size 0.8.
                if (clickArgs.originPage == PipboyPage.Data)
                    newText = new UIText("", new Point((container.Size.Width / 2) + clickArgs.OffsetTextX, 180 + i * (10 + adjustTextSize / 2) + clickArgs.OffsetTextYBy), textSize, Color.White);
                else
                    newText = new UIText("", new Point((container.Size.Width / 2) + clickArgs.OffsetTextX, 200 + i * (10 + adjustTextSize / 2) + clickArgs.OffsetTextYBy), textSize, Color.White);

                // This is applied after the base position is chosen, so the 110 pixel lift stacks
                // with OffsetTextYBy.
                if (clickArgs.MoveTextUp)
                    newText.Position = new Point(newText.Position.X, newText.Position.Y - 110);

                newText.Caption = splitText[i];
                newText.Centered = true;

                // Each UIText here is newly created, so this check only skips an item the
                // container already holds. The same object is still written to the returned array.
                if (!container.Items.Contains(newText))
                    container.Items.Add(newText);

                array[i] = newText;
            }

            return array;
        }
    }
}
