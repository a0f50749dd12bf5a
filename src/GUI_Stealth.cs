/*
 * Shows a status label below screen centre while the player moves in stealth, stands upright, and
 * is in neither dialogue nor VATS, and keeps a VisibilityState that other code reads through
 * Visibility. Each Update starts from HIDDEN and scans peds within 100 units. A ped that detects
 * the player raises the state to DETECTED, or to DANGER if it is a hostile in combat or reloading.
 * A hostile in combat that has not detected the player gives CAUTION. While those conditions fail,
 * nothing is drawn and the state is left unchanged.
 */
using GTA;
using GTA.Native;
using System.Drawing;

namespace Zalnovel
{
    public class GUI_Stealth : QuickUpdater
    {
        #region Private Fields
        private UIContainer container = new UIContainer(Point.Empty, new Size(200, 50), Color.FromArgb(100, Color.Black));
        private VisibilityState visibility;
        private UIText[] texts;
        private string[] displays = new string[1];
        private bool sneaking;
        #endregion

        #region Properties
        /// <summary>
        /// Keeps its last value while the player is not sneaking, since Update only assigns it
        /// inside the sneaking branch.
        /// </summary>
        public VisibilityState Visibility { get => visibility; }
        #endregion

        #region Constructor(Auto-generated)
        public GUI_Stealth()
        {
            // Centred horizontally and 125 pixels below vertical centre, by offsetting the
            // top-left corner by half of the 200x50 size.
            container.Position = new Point(UI.WIDTH / 2 - container.Size.Width / 2, UI.HEIGHT / 2 - container.Size.Height / 2 + 125);
            texts = new UIText[displays.Length];
            for (int i = 0; i < displays.Length; i++)
            {
                texts[i] = new UIText(displays[i], new Point(container.Size.Width / 2, 12), 0.5f);
                container.Items.Add(texts[i]);
            }
        }
        #endregion

        #region Update Method(Where the magic dies.)
        protected override void Update(int tick)
        {
            sneaking = Function.Call<bool>(Hash.GET_PED_STEALTH_MOVEMENT, Game.Player.Character);
            if (sneaking && !Core.Dialogue.InConversation && !Core.VATS.Active
                && Game.Player.Character.IsUpright)
            {
                texts[0].Caption = "[HIDDEN]";
                visibility = VisibilityState.HIDDEN;
                // Peds within 100 units are checked; each ped overwrites the result, so the state
                // left is from the last ped matched in array order, except that DANGER stands.
                Ped[] peds = World.GetNearbyPeds(Game.Player.Character, 100);
                texts[0].Color = Core.PrimaryColor;
                for (int i = 0; i < peds.Length; i++)
                {
                    if (Stealth.DetectedPlayer(peds[i]))
                    {
                        // Once DANGER is reached it holds for the rest of the scan: later
                        // detecting peds are skipped, and the CAUTION branch checks for it too.
                        if (visibility == VisibilityState.DANGER) continue;
                        texts[0].Color = Core.PrimaryColor;
                        texts[0].Caption = "[DETECTED]";
                        visibility = VisibilityState.DETECTED;
                        if (Relation.IsEnemy(peds[i].RelationshipGroup))
                        {
                            if (peds[i].IsInCombat || peds[i].IsReloading)
                            {
                                texts[0].Color = Color.Red;
                                texts[0].Caption = "[DANGER]";
                                visibility = VisibilityState.DANGER;
                            }
                            else
                            {
                                texts[0].Caption = "[DETECTED]";
                                texts[0].Color = Core.PrimaryColor;
                            }
                        }

                    }
                    else
                    {
                        if (visibility != VisibilityState.DANGER && Relation.IsEnemy(peds[i].RelationshipGroup) && peds[i].IsInCombat)
                        {
                            texts[0].Color = Core.PrimaryColor;
                            texts[0].Caption = "[CAUTION]";
                            visibility = VisibilityState.CAUTION;
                        }
                    }
                }
                // Centered makes the caption's x of 100, half the container width, its midpoint.
                texts[0].Centered = true;
                container.Draw();
            }
        }
        #endregion
    }
}
