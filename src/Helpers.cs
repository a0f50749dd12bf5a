/*
 * Builds a PNG path from three parts: the assembly's directory, then a subfolder chosen by image
 * type, then a file name. ImageTypeToFolderString supplies the subfolder and GetPathToFosaPNG
 * joins the three parts.
 */
using System.Linq;
using System.Text;
using System.Windows.Forms;
using GTA;
using GTA.Native;

namespace Zalnovel {
    public static class Helpers {
        /// <summary>
        /// Each subfolder string starts and ends with a backslash so it can sit between the
        /// directory and the file name. A type without a case gets the empty string, which puts the
        /// file name straight after the directory with no separator.
        /// </summary>
        private static string ImageTypeToFolderString(FosaImageType imageType) {
            switch (imageType) {
                case FosaImageType.Cursors:
                    return "\\cursors\\";
                case FosaImageType.GreenBlip:
                    return "\\greenblip\\";
                case FosaImageType.Pipboy:
                    return "\\pipboy\\";
                case FosaImageType.PipboyArtwork:
                    return "\\pipboy\\artwork\\";
                case FosaImageType.RadioLogo:
                    return "\\pipboy\\artwork\\radiologo\\";
                case FosaImageType.StatsPage:
                    return "\\pipboy\\artwork\\stats\\";
                case FosaImageType.RedBlip:
                    return "\\redblip\\";
                case FosaImageType.Robco:
                    return "\\robco\\";
                case FosaImageType.OrangeBlip:
                    return "\\orangeblip\\";

                case FosaImageType.PipboySpecial:
                    return "\\pipboy\\artwork\\special\\";
                case FosaImageType.PipboyReputation:
                    return "\\pipboy\\artwork\\reps\\";
                case FosaImageType.PipboySkills:
                    return "\\pipboy\\artwork\\skill\\";

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// For RadioLogo and "space.png" the result is the assembly directory followed by
        /// \pipboy\artwork\radiologo\space.png.
        /// </summary>
        public static string GetPathToFosaPNG(FosaImageType imageType, string filename) {
            StringBuilder sb = new StringBuilder();
            sb.Append(Shortcuts.AssemblyDirectory);
            sb.Append(ImageTypeToFolderString(imageType));
            sb.Append(filename);

            return sb.ToString();
        }
    }
}
