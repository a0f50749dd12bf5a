/*
 * Script entry point. The constructor clears cameras, loads settings and creates the single Core,
 * then hooks the game's tick and key events to it before resetting the player and relationships.
 * After that, all per-frame and key work runs through Core.
 */
using System;
using System.Windows.Forms;
using GTA;

namespace Zalnovel
{
    public class Init : Script
    {
        //VARIABLES
        public Core core;

        public Init()
        {
            World.DestroyAllCameras();
            SettingsManager.SetConfig();
            core = new Core();

            this.Tick += onTick;
            this.KeyUp += onKeyUp;
            this.KeyDown += onKeyDown;

            DisplayIntroMessages();
            InitializePlayer();
            InitializeRelationships();
        }

        private void DisplayIntroMessages()
        {
            Debug.Init();
            UI.Notify("~g~Fallout: San Andreas~s~|~r~ALPHA 5\n~s~");
            UI.Notify("~b~THE PIPBOY UPDATE!!!!!~s~");
            UI.Notify("Once in game, press ~y~[" + SettingsManager.InventoryKey.ToString() + "]~s~ or ~g~D-Pad Right (XBox)~s~ to get started!");
        }

        private void InitializePlayer()
        {
            Game.Player.CanControlCharacter = true;
            Game.Player.Character.Task.ClearAllImmediately();
            Game.TimeScale = 1.0f;
            Game.Player.Character.FreezePosition = false;
            // Repeats the Reload check from Core's constructor, which has already run by now; this
            // check sets invincibility but leaves the debug GUI as Core set it.
            if (Game.IsControlPressed(0, GTA.Control.Reload))
            {
                Core.DebugMode = true;
                Game.Player.Character.IsInvincible = true;
            }
            else
            {
                Core.DebugMode = false;
            }
            // A null rendering camera hands the view back to the gameplay camera.
            World.RenderingCamera = null;
            Shortcuts.StopAllScreenEffects();
            Shortcuts.ApplyPermaScreenEffect(ScreenEffect.SwitchShortNeutralIn);
        }

        private void InitializeRelationships()
        {
            Relation.Initialize();
        }

        private void onTick(object sender, EventArgs e)
        {
            // Any exception thrown during a tick is caught and dropped here, so it never leaves
            // the Tick handler.
            try
            {
                core.OnTick();
            }
            catch (Exception)
            {
            }
        }

        private void onKeyDown(object sender, KeyEventArgs e)
        {
            core.OnKeyDown(e);
        }

        private void onKeyUp(object sender, KeyEventArgs e)
        {
            core.OnKeyUp(e);
        }
    }
}
