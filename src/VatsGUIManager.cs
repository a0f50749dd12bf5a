using GTA;

namespace Zalnovel
{
    /// <summary>
    /// One label per limb, indexed by the Limb value; each is drawn by its own tick while active.
    /// </summary>
    public class VatsGUIManager
    {
        private VatsHUD[] huds = new VatsHUD[6];

        public VatsGUIManager()
        {
            for (int i = 0; i < huds.Length; i++)
            {
                huds[i] = new VatsHUD();
                huds[i].Label = ((Limb)i).ToString();
            }
        }

        /// <summary>
        /// Moves each label to its limb's bone on the ped and marks the limb being aimed at.
        /// </summary>
        public void SetPositions(Ped ped)
        {
            for (int i = 0; i < huds.Length; i++)
            {
                huds[i].Set(VatsInfo.GetLimbsLoc(ped, (Limb)i), i);
                huds[i].Selected = (Limb)i == Core.VATS.CurrentLimbTarget;
            }
        }

        public void ToggleAll(bool state)
        {
            for (int i = 0; i < huds.Length; i++)
            {
                huds[i].Active = state;
            }
        }
    }
}
