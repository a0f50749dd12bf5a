namespace Zalnovel
{
    public static class FlavorStringBuilder
    {
        /// <summary>
        /// The target panel's text. With update set, the panel shows the name line and the keys
        /// for whatever the crosshair is on, from InteractModels; otherwise, as while the
        /// QuickOptions menu is open, only the name.
        /// </summary>
        public static string GetString(FlavorComponent flavor, bool update)
        {
            if (!update)
                return flavor.Name;

            Raycaster ray = Core.Raycaster;
            InteractOption[] options;
            // Same order as InteractControl.SetFlavor: a wrapped entity first, then a prop, then
            // an unwrapped ped or vehicle.
            if (ray.HitPersonBase != null)
                options = InteractModels.BuildKnownPerson(ray.HitPersonBase);
            else if (ray.HitVehicleBase != null)
                options = InteractModels.BuildKnownVehicle(ray.HitVehicleBase);
            else if (ray.HitProp != null)
                options = InteractModels.BuildProp(ray.HitProp.Model.Hash);
            else if (ray.HitPed != null)
                options = InteractModels.BuildUnknownPerson(ray.HitPed);
            else if (ray.HitVehicle != null)
                options = InteractModels.BuildUnknownVehicle();
            else
                return flavor.Name;

            return KeyLabelBuilder.BuildInteract(Core.InputSource, options);
        }
    }
}
