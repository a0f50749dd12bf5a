/*
 * Draws a floating name and health bar above a tracked entity. On each tick, Update draws only
 * when an entity is set, the HUD is Active, the entity is within 255 units of the player character
 * and is not occluded. EntityRender projects a point above the entity to screen space and, for
 * peds only, draws the label, a black backing bar and a red health bar there.
 */
using System.Drawing;
using GTA;
using GTA.Native;
using GTA.Math;

namespace Zalnovel
{
    public class OverheadHealthHUD : OverheadHUDBase
    {
        public OverheadHealthHUD(EntityBase ent, FlavorComponent flav) : base(ent, flav) { }

        public OverheadHealthHUD() { }

        protected override void Update(int tick)
        {
            if (_entity != null && Active)
                if (_entity.Position.DistanceTo(Game.Player.Character.Position) < 255 && !_entity.IsOccluded)
                    EntityRender();
        }

        private void EntityRender()
        {
            int health = _entity.Health;
            float distToPlayer = _entity.Position.DistanceTo(Game.Player.Character.Position);
            OutputArgument x = new OutputArgument();
            OutputArgument y = new OutputArgument();
            Vector3 pos = _entity.Position;
            Vector3 dims = _entity.Model.GetDimensions();
            // Moves the anchor back half the model's Y extent along world Y and one unit up, so
            // the bars sit above the entity.
            pos.Y -= dims.Y / 2;
            pos.Z += 1;
            // The screen position comes back as 0..1 fractions, which are scaled by UI.WIDTH and
            // UI.HEIGHT below.
            Function.Call(Hash.GET_SCREEN_COORD_FROM_WORLD_COORD, pos.X, pos.Y, pos.Z, x, y);
            UI.WorldToScreen(pos);
            var screenX = x.GetResult<float>();
            var screenY = y.GetResult<float>();
            string label = "Unnamed";
            if (_flavor.Name != "")
                label = _flavor.Name;

            if (_entity is Ped)
            {
                var nameWidth = label.Length;
                var distAlpha = DistanceMath(distToPlayer);

                // Each step of Offset moves this HUD 20 pixels down, so several HUDs can stack.
                UIText text = new UIText(label, new Point((int)(UI.WIDTH * screenX), (int)(UI.HEIGHT * screenY) - 5 + Offset * 20),
                    0.21f, Color.FromArgb(distAlpha, 255, 255, 255));
                // Both bars start 2*len+10 pixels left of the anchor and add 2*len to their width.
                // For "Bob" (3) with MaxHealth 200 and Health 150, the backing is 206 wide and the
                // red bar 156, so the black gap shows lost health.
                UIRectangle rect = new UIRectangle(
                    new Point((int)(UI.WIDTH * screenX) - (nameWidth * 2 + 10), (int)(UI.HEIGHT * screenY) - 2 + Offset * 20),
                    new Size(nameWidth * 2 + _entity.MaxHealth, 9), Color.FromArgb(distAlpha, 0, 0, 0));
                UIRectangle healthBar = new UIRectangle(
                    new Point((int)(UI.WIDTH * screenX) - (nameWidth * 2 + 10), (int)(UI.HEIGHT * screenY) - 2 + Offset * 20),
                    new Size(nameWidth * 2 + health, 9),
                    Color.FromArgb(distAlpha, 255, 0, 0));
                text.Draw();
                rect.Draw();
                healthBar.Draw();
            }
        }
    }
}
