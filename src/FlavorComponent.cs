namespace Zalnovel
{
    /// <summary>
    /// The name and GUI colour shown for an entity. A person without names in its creation args
    /// is named from Core.Names by its gender and handle, so the same ped always gets the same
    /// name.
    /// </summary>
    public class FlavorComponent
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public RGB GUIColor { get; set; }

        /// <summary>
        /// First and last name; either may be empty, and an empty part leaves no space behind.
        /// </summary>
        public string Name
        {
            get { return (FirstName + " " + LastName).Trim(); }
        }

        public bool IsJohnCena
        {
            get { return FirstName == "John" && LastName == "Cena"; }
        }

        /// <summary>
        /// The hint is not kept: the target panel builds its key help from InteractModels.
        /// </summary>
        public FlavorComponent(string first, string last, RGB color, string hint)
        {
            FirstName = first;
            LastName = last;
            GUIColor = color;
        }

        public FlavorComponent(FOPersonBase person, PersonCreationArgs e)
        {
            FirstName = e.FirstName ?? Core.Names.GetFirstName(person.Ped.Gender, person.Ped.Handle);
            LastName = e.LastName ?? Core.Names.GetLastName(person.Ped.Handle);
            GUIColor = RGB.Default;
        }

        /// <summary>
        /// FOVehicle names the vehicle by its make and plate after this runs.
        /// </summary>
        public FlavorComponent(FOVehicleBase vehicle, CreationArgs e)
        {
            FirstName = e.FirstName ?? "";
            LastName = e.LastName ?? "";
            GUIColor = RGB.Default;
        }
    }
}
