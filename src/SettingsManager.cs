/*
 * Keeps the mod's settings in static fields read from scripts\fosa.ini by SetConfig and exposed
 * through read-only properties. Before SetConfig runs, every value is its type default (false, 0
 * or Keys.None) except the shout key, which starts as B. SetConfig replaces every field on each
 * call, so calling it again picks up an edited file. GetControlsString turns the loaded inventory
 * and shout keys into help text.
 */
using System.Text;
using System.Windows.Forms;
using GTA;

namespace Zalnovel
{
    public static class SettingsManager
    {
        /// <summary>
        /// Kept after loading but read only inside SetConfig.
        /// </summary>
        private static ScriptSettings _config;
        /// <summary>
        /// These three are public fields as well as sources for properties, so other code can
        /// change them at runtime and the properties follow.
        /// </summary>
        public static bool _useCustomSound;
        public static bool _useAlternateAudio;
        public static bool _useSound;
        private static Keys _vatsInitiate;
        private static Keys _vatsUp;
        private static Keys _vatsDown;
        private static Keys _vatsLeft;
        private static Keys _vatsRight;
        private static Keys _vatsPerform;
        private static Keys _vatsPointAdd;
        private static Keys _vatsPointRemove;
        private static Keys _interactKey;
        private static Keys _quickOptShow;
        private static Keys _quickOptScroll;
        private static Keys _quickOptChoose;
        private static Keys _quickOptCancel;
        private static Keys _pipboyKey;
        private static Keys _pipboyScrollUp;
        private static Keys _pipboyScrollDown;
        private static Keys _grabKey;
        private static Keys _helpKey;
        private static Keys _menuCancel;
        private static bool _useCompass;
        private static bool _useCompassWaypointMarkers;
        private static bool _useCompassImportantMarkers;
        private static bool _useCompassAmbientMarkers;
        private static int _compassPosition;
        private static int _falloutHudColor;
        private static bool _advancedCompassColor;
        /// <summary>
        /// Colour channels are stored as read, with no clamping; a value outside 0 to 255 passes
        /// through unchanged.
        /// </summary>
        private static int _compassA;
        private static int _compassR;
        private static int _compassG;
        private static int _compassB;
        private static bool _useFalloutPlayerHealthHud;
        private static bool _useFalloutTargetHealthHud;
        private static bool _showFosaCrosshair;
        private static bool _useCustomCrosshairColor;
        private static int _crosshairA;
        private static int _crosshairR;
        private static int _crosshairG;
        private static int _crosshairB;
        private static bool _useMobileRadio;
        private static bool _lockRadio;
        private static int _lockedRadioIndex;
        private static bool _lockedRadioChange;
        private static bool _showApAmmoBar;
        /// <summary>
        /// The B initializer only lasts until SetConfig, whose default for a missing "shout" entry
        /// is X.
        /// </summary>
        private static Keys _shoutKey = Keys.B;

        public static bool UseCustomSound => _useCustomSound;

        public static bool UseAlternateAudio => _useAlternateAudio;

        public static bool UseSound => _useSound;

        public static Keys ShoutKey => _shoutKey;

        public static Keys VatsInitiate => _vatsInitiate;

        public static Keys VatsUp => _vatsUp;

        public static Keys VatsDown => _vatsDown;

        public static Keys VatsLeft => _vatsLeft;

        public static Keys VatsRight => _vatsRight;

        public static Keys VatsPerform => _vatsPerform;

        public static Keys VatsPointAdd => _vatsPointAdd;

        public static Keys VatsPointRemove => _vatsPointRemove;

        public static Keys InteractKey => _interactKey;

        public static Keys QuickOptShow => _quickOptShow;

        public static Keys QuickOptScroll => _quickOptScroll;

        public static Keys QuickOptChoose => _quickOptChoose;

        public static Keys QuickOptCancel => _quickOptCancel;

        /// <summary>
        /// The inventory properties read the pipboy fields, which come from the pipboyToggle and
        /// pipboyScroll entries.
        /// </summary>
        public static Keys InventoryKey => _pipboyKey;

        public static Keys InventoryScrollUp => _pipboyScrollUp;

        public static Keys InventoryScrollDown => _pipboyScrollDown;

        public static Keys GrabKey => _grabKey;

        public static Keys Helpkey => _helpKey;

        public static Keys MenuCancel => _menuCancel;

        public static bool UseCompass => _useCompass;

        public static bool UseCompassWaypointMarkers => _useCompassWaypointMarkers;

        public static bool UseCompassImportantMarkers => _useCompassImportantMarkers;

        public static bool UseCompassAmbientMarkers => _useCompassAmbientMarkers;

        public static int CompassPosition => _compassPosition;
        public static int FalloutHudColor => _falloutHudColor;

        public static bool AdvancedCompassColor => _advancedCompassColor;

        public static int CompassA => _compassA;

        public static int CompassR => _compassR;

        public static int CompassG => _compassG;

        public static int CompassB => _compassB;

        public static bool UseFalloutPlayerHealthHud => _useFalloutPlayerHealthHud;

        public static bool UseFalloutTargetHealthHud => _useFalloutTargetHealthHud;

        public static bool ShowFosaCrosshair => _showFosaCrosshair;

        public static bool UseCustomCrosshairColor => _useCustomCrosshairColor;

        public static int CrosshairA => _crosshairA;

        public static int CrosshairR => _crosshairR;

        public static int CrosshairG => _crosshairG;

        public static int CrosshairB => _crosshairB;

        public static bool UseMobileRadio => _useMobileRadio;

        public static bool LockRadio => _lockRadio;

        /// <summary>
        /// Filled from the "startupStation" entry.
        /// </summary>
        public static int LockedRadioIndex => _lockedRadioIndex;

        /// <summary>
        /// Filled from the "allowStationChanging" entry.
        /// </summary>
        public static bool LockedRadioChange => _lockedRadioChange;

        /// <summary>
        /// Filled from the "showApArmorBar" entry.
        /// </summary>
        public static bool ShowApAmmoBar => _showApAmmoBar;

        public static void SetConfig()
        {
            // Relative path under the game folder. Each GetValue call falls back to its third
            // argument when the entry is missing, so an absent file leaves every setting at these
            // defaults.
            _config = ScriptSettings.Load("scripts\\fosa.ini");

            _useFalloutPlayerHealthHud = _config.GetValue("HUD", "showFalloutHealthHUD", true);
            _falloutHudColor           = _config.GetValue("HUD", "falloutHealthHUDColor", 0);
            _useFalloutTargetHealthHud = _config.GetValue("HUD", "showTargetHealthHUD", true);
            _showApAmmoBar             = _config.GetValue("HUD", "showApArmorBar", true );

            _useMobileRadio   = _config.GetValue("Radio", "useOnFootRadio", false);
            _lockRadio        = _config.GetValue("Radio", "lockRadio", false);
            _lockedRadioIndex = _config.GetValue("Radio", "startupStation", 0);
            _lockedRadioChange = _config.GetValue("Radio", "allowStationChanging", false);

            _showFosaCrosshair       = _config.GetValue("Crosshair", "showFosaCrosshair", true);
            // Custom crosshair colour defaults off, while the custom compass colour below defaults
            // on.
            _useCustomCrosshairColor = _config.GetValue("Crosshair", "useCustomFosaCrosshairColor", false);
            _crosshairA              = _config.GetValue("Crosshair", "crosshairA", 100);
            _crosshairR              = _config.GetValue("Crosshair", "crosshairR", 0);
            _crosshairG              = _config.GetValue("Crosshair", "crosshairG", 0);
            _crosshairB              = _config.GetValue("Crosshair", "crosshairB", 0);

            _useCompass                 = _config.GetValue("Compass", "enabled", true);
            _compassPosition            = _config.GetValue("Compass", "position", 0);
            _useCompassWaypointMarkers  = _config.GetValue("Compass", "markerWaypoint", true);
            _useCompassImportantMarkers = _config.GetValue("Compass", "markerImportantPeople", true);
            _useCompassAmbientMarkers   = _config.GetValue("Compass", "markerStrangers", true);
            _advancedCompassColor       = _config.GetValue("Compass", "useCustomCompassColor", true);
            _compassA                   = _config.GetValue("Compass", "compassA", 100);
            _compassR                   = _config.GetValue("Compass", "compassR", 0);
            _compassG                   = _config.GetValue("Compass", "compassG", 0);
            _compassB                   = _config.GetValue("Compass", "compassB", 0);

            _useCustomSound    = _config.GetValue("Audio", "useCustomAudio", true);
            _useSound          = _config.GetValue("Audio", "fosaSoundEnabled", true);
            _useAlternateAudio = _config.GetValue("Audio", "useNAudio", false);

            // Several defaults share a key: E for vatsPerform, quickOptions, quickOptChoose and
            // grab; W for three scroll-up actions; Z for interact and menuCancel. Nothing here
            // keeps bindings apart.
            _vatsInitiate    = _config.GetValue("Keys", "vatsInitiate", Keys.B);
            _vatsUp          = _config.GetValue("Keys", "vatsScrollUp", Keys.W);
            _vatsDown        = _config.GetValue("Keys", "vatsScrollDown", Keys.S);
            _vatsLeft        = _config.GetValue("Keys", "vatsScrollLeft", Keys.A);
            _vatsRight       = _config.GetValue("Keys", "vatsScrollRight", Keys.D);
            _vatsPerform     = _config.GetValue("Keys", "vatsPerform", Keys.E);
            // Keys.None by default, so point add and remove stay unbound unless the file sets
            // them.
            _vatsPointAdd    = _config.GetValue("Keys", "vatsPointAdd", Keys.None);
            _vatsPointRemove = _config.GetValue("Keys", "vatsPointRemove", Keys.None);

            _interactKey    = _config.GetValue("Keys", "interact", Keys.Z);
            _quickOptShow   = _config.GetValue("Keys", "quickOptions", Keys.E);
            _quickOptScroll = _config.GetValue("Keys", "quickOptScroll", Keys.W);
            _quickOptChoose = _config.GetValue("Keys", "quickOptChoose", Keys.E);
            _quickOptCancel = _config.GetValue("Keys", "quickOptCancel", Keys.N);

            _shoutKey = _config.GetValue("Keys", "shout", Keys.X);

            _pipboyKey        = _config.GetValue("Keys", "pipboyToggle", Keys.Tab);
            _pipboyScrollUp   = _config.GetValue("Keys", "pipboyScrollUp", Keys.W);
            _pipboyScrollDown = _config.GetValue("Keys", "pipboyScrollDown", Keys.S);

            _grabKey   = _config.GetValue("Keys", "grab", Keys.E);
            _helpKey   = _config.GetValue("Keys", "helpPanel", Keys.F5);
            _menuCancel = _config.GetValue("Keys", "menuCancel", Keys.Z);
        }

        /// <summary>
        /// Example: with the default keys the middle lines read "Pipboy: [~y~Tab~s~]" and "Shout:
        /// [~y~X~s~]", followed by the fixed controller lines.
        /// </summary>
        public static string GetControlsString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(
                "All controls are shown in tooltips when they can be used, " +
                "along with their associated button for key/mouse or controller " +
                "depending on which you're using." +
                "  With these exceptions:");
            // The blank padded lines give visual spacing in the displayed text.
            sb.Append("\n                          \n");
            sb.Append(BuildSingleString("Pipboy", InventoryKey));
            sb.Append(BuildSingleString("Shout", ShoutKey));
            sb.Append("\n                      \n");
            // Controller bindings are fixed text and do not come from the settings.
            sb.Append("Pipboy: DPad Right\n" +
                      "Shout: DPad Down");
            return sb.ToString();
        }

        private static string BuildSingleString(string keyLabel, Keys key)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(keyLabel);
            // In game text, ~y~ switches the key name to yellow and ~s~ returns to the standard
            // colour.
            sb.Append(": [~y~");
            // Keys is a flags enum, so a combination such as Shift with A prints as "A, Shift".
            sb.Append(key.ToString());
            sb.Append("~s~]\n");
            return sb.ToString();
        }
    }
}
