/*
 * Draws a heading strip at the top centre of the screen, or at a fixed spot low on the left when
 * CompassPosition is 0. The N, W, S and E labels slide across it by one pixel per degree of the
 * player's heading. Update runs on each quick tick: it returns early when the compass is off, or
 * in the lower position during dialogue. Otherwise it places and colours the labels, rebuilds a
 * background rectangle and draws it before the container. Registered entity and world markers put
 * their items in that same container, so they are drawn along with the labels; a waypoint marker
 * is created on demand and released by Dispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using GTA;
using GTA.Math;
using GTA.Native;

namespace Zalnovel
{
    public class GUI_Compass : QuickUpdater, IDisposable
    {
        #region Properties

        public UIContainer Container { get => container; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds the marker to the tracking list and its UI item to the compass container, so it
        /// draws with the labels, then hands the same instance back to the caller.
        /// </summary>
        public EntityMarker RegisterCompassMarker(EntityMarker newMarker)
        {
            entityMarkers.Add(newMarker);
            container.Items.Add(newMarker.GetMarker());
            return newMarker;
        }

        public WorldMarker RegisterWorldMarker(WorldMarker newMarker)
        {
            worldMarkers.Add(newMarker);
            container.Items.Add(newMarker.GetMarker());
            return newMarker;
        }

        /// <summary>
        /// Undoes RegisterCompassMarker in order: list entry, then container item, then disposes
        /// the marker itself.
        /// </summary>
        public void DeleteCompassMarker(EntityMarker marker)
        {
            entityMarkers.Remove(marker);
            container.Items.Remove(marker.GetMarker());
            marker.Dispose();
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// x = WIDTH/2 - 100 with a width of 200 puts the middle of the strip on the screen's
        /// centre line.
        /// </summary>
        private UIContainer container = new UIContainer(new Point(UI.WIDTH / 2 - 100, 0), new Size(200, 25), Color.FromArgb(100, Color.Black));
        private UIText[] texts;
        private string[] displays = new string[8];
        private Vector2 destination = new Vector2(1765, 3298);
        private List<EntityMarker> entityMarkers = new List<EntityMarker>();
        private List<WorldMarker> worldMarkers = new List<WorldMarker>();
        private WorldMarker waypointMarker;
        private Color fontColor = Color.White;
        private Color backgroundColor = Color.FromArgb(100, 0, 0, 0);
        private Color userColor;
        private bool disposedValue = false;

        #endregion

        #region Constructor(Auto-generated)

        public GUI_Compass()
        {
            // The settings channels are assembled in alpha, red, green, blue order; this colour
            // becomes the backdrop when AdvancedCompassColor is set.
            userColor = Color.FromArgb(SettingsManager.CompassA, SettingsManager.CompassR, SettingsManager.CompassG, SettingsManager.CompassB);
            texts = new UIText[displays.Length];
            for (int i = 0; i < displays.Length; i++)
            {
                // Every displays entry is null, so the slots start with no caption; Update fills
                // indices 1 to 4 with N, W, S, E and 6 and 7 with centre tick marks.
                texts[i] = new UIText(displays[i], new Point(0, 4), 0.3f);
                container.Items.Add(texts[i]);
            }
        }
        #endregion

        #region Update Method(Where the magic dies.)

        protected override void Update(int tick)
        {
            if (waypointMarker == null && SettingsManager.UseCompass && SettingsManager.UseCompassWaypointMarkers)
            {
                waypointMarker = new WorldMarker();
            }
            // && binds tighter than ||, so this returns when the compass is disabled, or when it
            // sits in the lower position (0) while a conversation runs; the waypoint marker above
            // is still created first.
            if (!SettingsManager.UseCompass || SettingsManager.CompassPosition == 0 && Core.Dialogue.InConversation) return;
            texts[0].Position = new Point(0, 50);
            texts[1].Caption = "N"; texts[2].Caption = "W"; texts[3].Caption = "S"; texts[4].Caption = "E";
            texts[6].Caption = "|"; texts[7].Caption = "|";
            // The cast truncates the heading to whole degrees.
            int heading = (int)Game.Player.Character.Heading;
            int half = container.Size.Width / 2;
            // northX is where north falls on the 200-pixel strip: heading 0 gives 100, the centre,
            // and each extra degree moves every label one pixel right.
            int northX = heading + half;
            texts[0].Color = Color.White;
            for (int i = 1; i < texts.Length; i++) texts[i].Color = Color.White;
            // Base offsets space the labels about 90 pixels apart; at heading 180 northX is 280,
            // so S lands at 97 near the centre while N at 276 is off the strip.
            texts[1].Position = new Point((northX) - 4, 4);
            texts[2].Position = new Point(northX - 95, 4);
            texts[3].Position = new Point(northX - 183, 4);
            texts[4].Position = new Point(northX - 273, 4);
            // Past 98 degrees N wraps 360 pixels left and is shown only above 262: heading 300
            // gives 400 - 4 - 360 = 36.
            if (heading > 98)
            {
                texts[1].Position = new Point(texts[1].Position.X - 360, 4);
                if (heading > 262) texts[1].Color = fontColor; else texts[1].Color = Color.Transparent;
            }
            // W wraps the same way after 183 and shows again above 354, e.g. heading 358 gives 458
            // - 95 - 360 = 3; at or below 183 it keeps the white set above.
            if (heading > 183)
            {
                texts[2].Position = new Point(texts[2].Position.X - 360, 4);
                if (heading > 354) texts[2].Color = fontColor; else texts[2].Color = Color.Transparent;
            }
            // S never wraps; it is visible only from 82 to 275 inclusive.
            if (heading > 275 || heading < 82) texts[3].Color = Color.Transparent; else texts[3].Color = fontColor;
            // Below heading 5 the east label is shifted 360 pixels right to wrap round to the
            // strip's right end.
            if (heading < 5) texts[4].Position = new Point(texts[4].Position.X + 360, 4);
            // E is hidden from 5 to 172; heading 270 puts it at 370 - 273 = 97.
            if (heading < 173 && heading >= 5) texts[4].Color = Color.Transparent; else texts[4].Color = fontColor;
            // The container's own fill is cleared because the rectangle drawn each frame serves as
            // the backdrop.
            container.Color = Color.Transparent;
            UIRectangle rect;
            // The rectangle is rebuilt on every Update; the plain branch reads backgroundColor as
            // the previous Update left it, since it is reassigned further down.
            if (SettingsManager.AdvancedCompassColor) rect = new UIRectangle(new Point(UI.WIDTH / 2 - 91, 0), new Size(195, 30), userColor);
            else rect = new UIRectangle(new Point(UI.WIDTH / 2 - 91, 0), new Size(195, 30), Color.FromArgb(100, backgroundColor));
            texts[6].Position = new Point(half - 1, 5); texts[6].Color = Color.FromArgb(255, 200, 200, 255);
            texts[7].Color = Color.FromArgb(255, 200, 200, 255); texts[7].Position = new Point((half + 3), 5);
            if (SettingsManager.AdvancedCompassColor) backgroundColor = userColor;
            else if (SettingsManager.FalloutHudColor == 0 || SettingsManager.FalloutHudColor == 3) { backgroundColor = Color.FromArgb(150, 0, 51, 25); }
            else { backgroundColor = Color.FromArgb(150, 65, 37, 0); }
            // The lower position moves rectangle and container to the same point and widens the
            // rectangle to 205; the fontColor chosen here reaches the labels on the next Update,
            // as they were coloured above.
            if (SettingsManager.CompassPosition == 0)
            {
                rect.Position = new Point(225, UI.HEIGHT - 118);
                container.Position = rect.Position;
                fontColor = Color.FromArgb(255, 200, 255, 200);
                rect.Size = new Size(205, 30);
            }
            else fontColor = Color.White;
            // The rectangle goes first so the labels and markers in the container draw over it.
            rect.Draw();
            container.Draw();
        }
        #endregion

        #region IDispose
        /// <summary>
        /// disposedValue makes repeated calls do nothing; only the waypoint marker is released
        /// here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    if (waypointMarker != null) waypointMarker.Dispose();
                }

                disposedValue = true;
            }
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
