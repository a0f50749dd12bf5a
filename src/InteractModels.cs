/*
 * Builds the row of interaction prompts shown for what the player targets: unknown or known peds,
 * unknown or known vehicles, and props. Each builder fills InteractOption structs with a label, a
 * PC colour, an Xbox button, a PC key taken from SettingsManager and hold or tap modifiers. It
 * returns them in display order with the name first. Which options appear depends on the target's
 * state: death, friendliness, the prop type from Core.Raycaster and whether Core.Lifter is holding
 * something.
 */
using GTA;
using GTA.Math;
using GTA.Native;

namespace Zalnovel
{
    public static class InteractModels
    {
        public static InteractOption[] BuildUnknownPerson(Ped ped)
        {
            // InteractOption is a value type declared without new, so every field must be assigned
            // before it goes into an array. A field added to the struct must therefore be set in
            // every builder here.
            InteractOption unknown;
            unknown.Label = "UNKNOWN";
            unknown.PcColor = StringColor.White;
            unknown.Button = XBoxButton.None;
            unknown.Key = System.Windows.Forms.Keys.None;
            unknown.PcModifier = LabelModifier.None;
            unknown.XboxModifier = LabelModifier.None;

            InteractOption talk;
            talk.Label = "Speak";
            talk.PcColor = StringColor.Yellow;
            talk.Button = XBoxButton.A;
            talk.Key = SettingsManager.InteractKey;
            talk.PcModifier = LabelModifier.None;
            talk.XboxModifier = LabelModifier.None;

            // Assigning talk copies the struct, so the fields set below change only vats, and
            // every field is still set again.
            InteractOption vats = talk;
            vats.Label = "V.A.T.S";
            vats.PcColor = StringColor.Yellow;
            vats.Button = XBoxButton.RB;
            vats.Key = SettingsManager.VatsInitiate;
            vats.PcModifier = LabelModifier.None;
            vats.XboxModifier = LabelModifier.None;

            // A dead ped gets two options, with the second relabelled Loot but keeping the
            // interact key and A button. A living ped adds V.A.T.S as a third option.
            if (ped.IsDead)
            {
                unknown.Label = "DEAD";
                talk.Label = "Loot";

                InteractOption[] options = new InteractOption[] { unknown, talk };
                return options;
            }
            else
            {
                InteractOption[] options = new InteractOption[] { unknown, talk, vats };
                return options;
            }
        }

        /// <summary>
        /// The name comes from the person's Flavor and is shown in green, unlike the white label
        /// for unknown peds.
        /// </summary>
        public static InteractOption[] BuildKnownPerson(FOPersonBase person)
        {
            InteractOption name;
            name.Label = person.Flavor.Name;
            name.PcColor = StringColor.Green;
            name.Button = XBoxButton.None;
            name.Key = System.Windows.Forms.Keys.None;
            name.PcModifier = LabelModifier.None;
            name.XboxModifier = LabelModifier.None;

            InteractOption talk;
            talk.Label = "Speak";
            talk.PcColor = StringColor.Yellow;
            talk.Button = XBoxButton.A;
            talk.Key = SettingsManager.InteractKey;
            talk.PcModifier = LabelModifier.None;
            talk.XboxModifier = LabelModifier.None;


            // Actions is held on PC but tapped on Xbox.
            InteractOption quickActions;
            quickActions.Label = "Actions";
            quickActions.PcColor = StringColor.Yellow;
            quickActions.Button = XBoxButton.RS;
            quickActions.Key = SettingsManager.QuickOptShow;
            quickActions.PcModifier = LabelModifier.Hold;
            quickActions.XboxModifier = LabelModifier.Tap;

            InteractOption vats;
            vats.Label = "V.A.T.S";
            vats.PcColor = StringColor.Yellow;
            vats.Button = XBoxButton.RB;
            vats.Key = SettingsManager.VatsInitiate;
            vats.PcModifier = LabelModifier.None;
            vats.XboxModifier = LabelModifier.None;

            // Friendly persons get no V.A.T.S option, and others get it as the fourth option.
            if (person.Relations.IsFriendly)
            {
                InteractOption[] options = new InteractOption[] { name, talk, quickActions };
                return options;
            }
            else
            {
                InteractOption[] options = new InteractOption[] { name, talk, quickActions, vats };
                return options;
            }
        }

        /// <summary>
        /// Unknown vehicles offer only an Identify prompt on the interact key and A button.
        /// </summary>
        public static InteractOption[] BuildUnknownVehicle()
        {
            InteractOption unknown;
            unknown.Label = "UNKNOWN";
            unknown.PcColor = StringColor.Green;
            unknown.Key = System.Windows.Forms.Keys.None;
            unknown.PcModifier = LabelModifier.None;
            unknown.Button = XBoxButton.None;
            unknown.XboxModifier = LabelModifier.None;

            InteractOption idOption;
            idOption.Label = "Identify";
            idOption.PcColor = StringColor.Yellow;
            idOption.Key = SettingsManager.InteractKey;
            idOption.PcModifier = LabelModifier.None;
            idOption.Button = XBoxButton.A;
            idOption.XboxModifier = LabelModifier.None;

            InteractOption[] options = new InteractOption[] { unknown, idOption };
            return options;

        }

        /// <summary>
        /// Known vehicles show their name and Actions only, with no use or V.A.T.S option.
        /// </summary>
        public static InteractOption[] BuildKnownVehicle(FOVehicleBase vehicle)
        {
            InteractOption name;
            name.Label = vehicle.Flavor.Name;
            name.PcColor = StringColor.Green;
            name.Key = System.Windows.Forms.Keys.None;
            name.PcModifier = LabelModifier.None;
            name.Button = XBoxButton.None;
            name.XboxModifier = LabelModifier.None;

            InteractOption quickActions;
            quickActions.Label = "Actions";
            quickActions.PcColor = StringColor.Yellow;
            quickActions.Key = SettingsManager.QuickOptShow;
            quickActions.PcModifier = LabelModifier.Hold;
            quickActions.XboxModifier = LabelModifier.Tap;
            quickActions.Button = XBoxButton.RS;

            InteractOption[] options = new InteractOption[] { name,  quickActions };
            return options;

        }

        /// <summary>
        /// The hash only supplies the name. The use label comes from Core.Raycaster.PropType, so it
        /// reflects whatever prop the raycaster last typed.
        /// </summary>
        public static InteractOption[] BuildProp(int hash)
        {
            InteractOption name;
            name.Label = PropData.HashToName(hash);
            name.PcColor = StringColor.Green;
            name.Key = System.Windows.Forms.Keys.None;
            name.PcModifier = LabelModifier.None;
            name.XboxModifier = LabelModifier.None;
            name.Button = XBoxButton.None;

            InteractOption use;
            // Unlisted types fall back to Admire, the same as DecorativeOnly.
            switch (Core.Raycaster.PropType)
            {
                case PropType.Container:
                    use.Label = "Open";
                    break;
                case PropType.Interact:
                    use.Label = "Use";
                    break;
                case PropType.Pickup:
                    use.Label = "Steal";
                    break;
                case PropType.SalvagableOnly:
                    use.Label = "Scrap";
                    break;
                case PropType.DecorativeOnly:
                    use.Label = "Admire";
                    break;
                case PropType.RobcoTerminal:
                    use.Label = "Hack";
                    break;
                case PropType.Drink:
                    use.Label = "Drink";
                    break;
                default:
                    use.Label = "Admire";
                    break;
            }
            use.PcColor = StringColor.Yellow;
            use.Key = SettingsManager.InteractKey;
            use.PcModifier = LabelModifier.None;
            use.XboxModifier = LabelModifier.None;
            use.Button = XBoxButton.A;

            // While Core.Lifter is holding something, the prompt reads Release in red, otherwise
            // Grab in yellow; both use the grab key.
            InteractOption move;
            if (Core.Lifter.Holding)
            {
                move.Label = "Release";
                move.PcColor = StringColor.Red;
            }
            else
            {
                move.Label = "Grab";
                move.PcColor = StringColor.Yellow;
            }
            move.Key = SettingsManager.GrabKey;
            move.PcModifier = LabelModifier.Hold;
            move.XboxModifier = LabelModifier.Tap;
            move.Button = XBoxButton.RS;

            // Always three options, in the order name, use, move.
            InteractOption[] options = new InteractOption[] { name, use, move };
            return options;

        }
    }
}
