/*
 * Shows a 32-row debug panel in the top-left corner while Active is set, listing player position,
 * spawn-pool dictionary sizes and a frame rate refreshed every tenth tick.
 */
using GTA;

namespace Zalnovel
{
	public class GUI_Debug : QuickUpdater
	{
		private UIContainer container = new UIContainer(System.Drawing.Point.Empty, new System.Drawing.Size(200, 300), System.Drawing.Color.FromArgb(100, System.Drawing.Color.Black));
		private UIText[] texts;
		private string[] displays = new string[32];
		public bool Active = true;

		public GUI_Debug()
		{
			texts = new UIText[displays.Length];
			for (int i = 0; i < displays.Length; i++)
			{
				// Rows sit 13 pixels apart, starting at the container's top edge.
				texts[i] = new UIText(displays[i], new System.Drawing.Point(0, 13 * i), 0.3f);
				container.Items.Add(texts[i]);
			}
		}

		protected override void Update(int tick)
		{
			if (Active)
			{
				// The container is drawn before the captions change, so each frame shows the text
				// set on the previous tick.
				container.Draw();
				texts[0].Caption = "Player location: " + Shortcuts.SimplifyVector3String(Game.Player.Character.Position);
				texts[1].Caption = "PedDict size" + Core.Sp.PedDict.Count;
				texts[2].Caption = "VehDict size" + Core.Sp.VehDict.Count;
				texts[11].Caption = "vehdict size" + Core.Sp.VehDict.Count;
				if (tick % 10 == 0)
				{
					System.Text.StringBuilder stb = new System.Text.StringBuilder();
					stb.Append("FPS");
					stb.Append((int)Game.FPS);
					texts[13].Caption = stb.ToString();
				}
			}
		}
	}
}
