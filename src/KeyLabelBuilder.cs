/*
 * Builds prompt strings with game colour codes (~y~, ~s~, and so on). The brackets are square for
 * keyboard and mouse and round for other input. The BuildLabel overloads format one key or a pair
 * of keys, given as Keys values or as plain text. Each ends by resetting to the standard colour
 * and adding a trailing space, so labels can be joined directly. BuildInteract builds a title,
 * then one line per option through BuildSingleInteractLine, which picks the key or button, its
 * colour and an optional modifier based on the input source.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace Zalnovel
{
    public static class KeyLabelBuilder
    {
        #region Color SetUps
        // Converts StringColor to String
        private static string GetColorFromStringColor(StringColor keycolor)
        {
            // Any value not listed, including the standard one, maps to "~s~".
            switch (keycolor)
            {
                case StringColor.Blue:
                    return "~b~";
                case StringColor.Green:
                    return "~g~";
                case StringColor.Red:
                    return "~r~";
                case StringColor.White:
                    return "~w~";
                case StringColor.Yellow:
                    return "~y~";
                default: // Standard
                    return "~s~";
            }
        }
        #endregion
        #region Console Bracket Setups
        // Quickie to determine the proper command brackets to use
        public static string ConsoleBracket(InputSource input, bool open)
        {
            // Keyboard and mouse get square brackets; every other source gets parentheses.
            if (input == InputSource.KeyboardMouse)
            {
                if (open)
                    return "[";
                return "]";

            }
            if (open)
                return "(";
            return ")";
        }
        #endregion

        // For Single Key entries
        public static string BuildLabel(InputSource input, string prior, StringColor keyColor, System.Windows.Forms.Keys key)
        {
            // Example: (KeyboardMouse, "Perform", Yellow, Keys.E) gives "Perform [~y~E~s~] ".
            StringBuilder build = new StringBuilder();
            build.Append(prior);
            build.Append(" ");
            build.Append(ConsoleBracket(input, true));
            build.Append(GetColorFromStringColor(keyColor));
            build.Append(key.ToString());
            build.Append("~s~");
            build.Append(ConsoleBracket(input, false));
            build.Append(" ");
            return build.ToString();
        }
        // Static entry for generic strings
        public static string BuildLabel(InputSource input, string prior, StringColor keyColor, string keystring)
        {
            // Same layout as the Keys overload, but the text is inserted as given, such as
            // "L-Click".
            StringBuilder build = new StringBuilder();
            build.Append(prior);
            build.Append(" ");
            build.Append(ConsoleBracket(input, true));
            build.Append(GetColorFromStringColor(keyColor));
            build.Append(keystring);
            build.Append("~s~");
            build.Append(ConsoleBracket(input, false));
            build.Append(" ");
            return build.ToString();
        }

        // For Double Key entries
        public static string BuildLabel(InputSource input, string prior, StringColor keyColor, System.Windows.Forms.Keys key, System.Windows.Forms.Keys keyTwo)
        {

            // Example: (KeyboardMouse, "Limbs", Yellow, Keys.W, Keys.S) gives "Limbs
            // [~y~W~s~/~y~S~s~] ".
            StringBuilder build = new StringBuilder();
            build.Append(prior);
            build.Append(" ");
            build.Append(ConsoleBracket(input, true));
            build.Append(GetColorFromStringColor(keyColor));
            build.Append(key.ToString());
            // Resetting before the slash keeps the slash in the standard colour. The key colour is
            // then applied again for the second key.
            build.Append("~s~/");
            build.Append(GetColorFromStringColor(keyColor));
            build.Append(keyTwo.ToString());
            build.Append("~s~");
            build.Append(ConsoleBracket(input, false));
            build.Append(" ");
            return build.ToString();
        }

        // Static entry for generic strings
        public static string BuildLabel(InputSource input, string prior, StringColor keyColor, string key, string keyTwo)
        {
            // Text form of the two-key label. For a controller it gives "Speed: (~y~D-Pad
            // L~s~/~y~D-Pad R~s~) ".
            StringBuilder build = new StringBuilder();
            build.Append(prior);
            build.Append(" ");
            build.Append(ConsoleBracket(input, true));
            build.Append(GetColorFromStringColor(keyColor));
            build.Append(key);
            build.Append("~s~/");
            build.Append(GetColorFromStringColor(keyColor));
            build.Append(keyTwo);
            build.Append("~s~");
            build.Append(ConsoleBracket(input, false));
            build.Append(" ");
            return build.ToString();
        }

        // For handling multiple Key Labels At Once
        public static string BuildInteract(InputSource input, InteractOption[] options)
        {
            // Element 0 contributes only its Label, as a title followed by a blank line. Each
            // later element becomes one prompt line. An empty array returns an empty string, and
            // three options give a title and two lines.
            StringBuilder build = new StringBuilder();


            for (int i = 0; i < options.Length; i++)
            {

                if (i == 0) //assume that the first [0] is the special title string
                {

                    build.Append(options[0].Label);
                    build.Append("\n\n");
                }
                else
                {
                    build.Append(BuildSingleInteractLine(input, options[i]));
                }
            }
   
            return build.ToString();

        }



        private static string BuildSingleInteractLine(InputSource input, InteractOption single)
        {

            StringBuilder build = new StringBuilder();



            // Line layout: label, then a yellow bracket, the coloured key or button, a yellow
            // closing bracket, an optional modifier, and a final reset.
            build.Append(single.Label);
            build.Append(" ~y~");

            build.Append(ConsoleBracket(input, true));
            if (input == InputSource.KeyboardMouse)
            {
                build.Append(GetColorFromStringColor(single.PcColor));
                // An unset key leaves the brackets empty, so the line shows "[]".
                if(single.Key != Keys.None)
                {
                    build.Append(single.Key.ToString());
                }
            }
            else
            {
                // For a controller, the colour comes from XBoxHelpers for that button, not from
                // the option's PC colour.
                build.Append(GetColorFromStringColor(XBoxHelpers.GetStringColor(single.Button)));
                if(single.Button != XBoxButton.None)
                {
                    build.Append(single.Button.ToString());
                }
            }

            
            // Switches back to yellow so the closing bracket matches the opening one.
            build.Append("~y~");
            build.Append(ConsoleBracket(input, false));

            // The modifier follows the input source, so the same option can read " (Hold)" on one
            // device and show nothing on the other.
            if (input == InputSource.KeyboardMouse)
            {
                if(single.PcModifier != LabelModifier.None)
                {

                    build.Append("~s~"); //do this for white
                    build.Append(" (");  
                    build.Append(GetLabelModifierString(single.PcModifier));
                    build.Append(")");
                }
            }
            else
            {
                if(single.XboxModifier != LabelModifier.None)
                {
                    build.Append("~s~"); //do this for white
                    build.Append(" (");    
                    build.Append(GetLabelModifierString(single.XboxModifier));
                    build.Append(")");
                }

            }

            // A final reset keeps the next line from inheriting a colour.
            build.Append("~s~"); 
            build.Append("\n");





            return build.ToString();
        }

        



        // Simple ripoff so I don't need to use Enumstring
        private static string GetLabelModifierString(LabelModifier mod)
        {


            // Any value not handled below returns "?".
            switch(mod)
            {
                case LabelModifier.Hold:
                    return "Hold";
                case LabelModifier.Press:
                    return "Press";
                case LabelModifier.Tap:
                    return "Tap";
                case LabelModifier.Release:
                    return "Release";
            }
            return "?";
        }
    }
}
