/*
 * Central hub of the script: its static fields hold one shared instance of each subsystem, and
 * other code reaches them through Core. GlobalTick is the first of these fields, so it is created
 * before the later static initializers run, and Updater's constructor subscribes to it. Init
 * creates one Core and forwards its tick and key events here. Each tick refreshes the input source
 * and then lets InputHandler and GlobalTick do their per-tick work. Key-up events drive a
 * prop-hash notice and, in debug mode, hotkeys for the debug overlay and OnClearAll.
 */
using GTA;
using GTA.Native;
using System.Drawing;
using System.Windows.Forms;

namespace Zalnovel
{
    public delegate void ClearAll(object sender, DeathEventArgs e);
    
    public class Core
    {

        public static event ClearAll OnClearAll;

        //Globals
        public static readonly GlobalTick GlobalTick = new GlobalTick();
        public static readonly SpawnPool Sp = new SpawnPool();
        public static readonly Raycaster Raycaster = new Raycaster();
        public static readonly PrepersonPedHandling Preperson = new PrepersonPedHandling();
        public static readonly Names Names = new Names();

        public static readonly Audio Audio = new Audio();
        /// <summary>
        /// The radio settings are read from SettingsManager once, when Core's static fields are
        /// initialized, so later setting changes do not reach this instance through these
        /// arguments.
        /// </summary>
        public static readonly RadioManager RadioManager = new RadioManager(
            SettingsManager.UseMobileRadio,
            SettingsManager.LockRadio,
            SettingsManager.LockedRadioIndex,
            SettingsManager.LockedRadioChange);
        public static readonly DialogueController Dialogue = new DialogueController();
        
        public static readonly VATS VATS = new VATS();
        public static readonly PipboyController Pipboy = new PipboyController();
        public static readonly InteractControl RadialController = new InteractControl();

        public static readonly PlayerData PlayerData = new PlayerData();
        public static readonly WorldCheckers WorldCheckers = new WorldCheckers();

        public static readonly GUI_Debug DebugGUI = new GUI_Debug();
        public static readonly GUI_Compass Compass = new GUI_Compass();
        public static readonly GUI_Stealth GUIStealth = new GUI_Stealth();
        public static readonly EnemySpawner Spawner = new EnemySpawner();
        public static readonly PossibleTargetManager TargetManager = new PossibleTargetManager();
        public static readonly Lifter Lifter = new Lifter();
        public static readonly FOHud FOHud = new FOHud();
        public static VisibilityState Visibility { get { return GUIStealth.Visibility; } }

        /// <summary>
        /// Public and writable; both the Core constructor and Init.InitializePlayer set it from
        /// whether Reload is held at startup.
        /// </summary>
        public static bool DebugMode = false;
        public static readonly InputHandler InputHandler = new InputHandler();
        public static readonly CorpseLootManager LootManager = new CorpseLootManager();
        public static InputSource InputSource { get; private set; }

        /// <summary>
        /// Asks the game on every tick whether keyboard and mouse are in use, so readers such as
        /// DialogueController see the device used on the current frame.
        /// </summary>
        private void UpdateInputSource()
        {
            bool usingKeyboard = Function.Call<bool>(Hash.IS_USING_KEYBOARD_AND_MOUSE, 2);

            if (usingKeyboard)
            {
                InputSource = InputSource.KeyboardMouse;
            }
            else
                InputSource = InputSource.Controller;
        }

        /// <summary>
        /// Holding Reload while the script loads turns on debug mode, makes the player invincible
        /// and shows the debug GUI; otherwise debug mode and the debug GUI are both switched off.
        /// </summary>
        public Core()
        {
            if (Game.IsControlPressed(0, GTA.Control.Reload))
            {
                DebugMode = true;
                Game.Player.Character.IsInvincible = true;
                DebugGUI.Active = true;
            }
            else
            {
                DebugMode = false;
                DebugGUI.Active = false;
            }
        }

        /// <summary>
        /// True while any of five modal states is open: VATS, a conversation, the Pipboy, radial
        /// choosing or the loot window.
        /// </summary>
        public static bool Busy
        {
            get
            {
                if (VATS.Active ||
                    Dialogue.InConversation ||
                    Pipboy.Visible ||
                    RadialController.Choosing ||
                    LootManager.Visible)
                    return true;
                return false;
            }
        }

        public void OnTick()
        {
            UpdateInputSource();
            InputHandler.OnTick();
            if (GlobalTick != null)
                GlobalTick.Ticker();
            // In debug mode, invincibility is applied again on any tick where the game reports
            // that the player is not invincible.
            if (!Invincible)
                if (DebugMode)
                    Game.Player.Character.IsInvincible = true;
        }

        public void OnKeyUp(KeyEventArgs e)
        {
            InputHandler.OnKeyUp(e);
            // When a prop is under the raycaster, R shows that prop's model hash, but only if the
            // hash is a key of the carriable-loot whitelist.
            if (e.KeyCode == Keys.R && Raycaster.HitProp != null)
            {
                if (PropData.WhitelistedCarriableLoot.ContainsKey(Raycaster.HitProp.Model.Hash))
                {
                    UI.Notify(Raycaster.HitProp.Model.Hash.ToString());
                }

            }
            if (DebugMode)
            {
                if (e.KeyCode == Keys.F5)
                    DebugGUI.Active = !DebugGUI.Active;
                // Shift+O raises OnClearAll with DeathEventArgs(false) and plain O raises it with
                // true; the null check skips raising the event when nobody has subscribed.
                if (e.KeyCode == Keys.O && e.Shift && OnClearAll != null)
                    OnClearAll(this, new DeathEventArgs(false));
                if (e.KeyCode == Keys.O && !e.Shift && OnClearAll != null)
                    OnClearAll(this, new DeathEventArgs(true));

            }
        }

        public void OnKeyDown(KeyEventArgs e)
        {
            InputHandler.OnKeyDown(e);
        }

        /// <summary>
        /// Opaque orange (R 255, G 153, B 51), built again on every read.
        /// </summary>
        public static Color PrimaryColor
        {
            get { return Color.FromArgb(255, 255, 153, 51); }
        }

        public static Color PrimaryGreen
        {
            get { return Color.FromArgb(255, 153, 255, 125); }
        }

        /// <summary>
        /// Read from the game through a native call on each access rather than cached.
        /// </summary>
        private bool Invincible
        {
            get
            {
                return Function.Call<bool>(Hash.GET_PLAYER_INVINCIBLE, Game.Player);
            }
        }
    }
}
