using System.Windows.Forms;

namespace Zalnovel
{
    /// <summary>
    /// The BuildMode the input handler drives. Holding the grab key (two or more key-downs) picks
    /// up the prop under the crosshair on release; BuildMode's own keys drop, rotate and fade it.
    /// </summary>
    public class Lifter : BuildMode
    {
        private int grabTick;

        public bool Holding => CurrentBuildModeProp != null;

        public GTA.Prop Prop => CurrentBuildModeProp;

        public void OnStart() => PickupObject(Core.Raycaster.HitProp);

        public void OnStop() => DropObject();

        public new void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == SettingsManager.GrabKey)
                grabTick++;
            base.OnKeyDown(e);
        }

        public new void OnKeyUp(KeyEventArgs e)
        {
            // BuildMode handles the release first, so the press that drops a prop can't pick it
            // up again.
            base.OnKeyUp(e);
            if (e.KeyCode != SettingsManager.GrabKey)
                return;
            if (grabTick > 1 && !Core.Pipboy.Visible && Core.Raycaster.HitProp != null)
                OnStart();
            grabTick = 0;
        }
    }
}
