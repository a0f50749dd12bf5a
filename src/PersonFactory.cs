/*
 * Holds creation arguments for persons, plus static helpers that create FOPerson instances or look
 * up registered persons near a given one. Creation with RandomWorldPos set also gives the person a
 * blip and a random road position.
 */
using System;

using GTA;
using GTA.Math;
using GTA.Native;

namespace Zalnovel
{
    public class PersonCreationArgs : CreationArgs
    {
        public CustomSound Sound;
        public Ped ped;

        public PersonCreationArgs(bool randPos) : base (randPos)
        {
            base.RandomWorldPos = randPos;
        }

        public PersonCreationArgs() { }
    }

    public class CreationArgs : EventArgs
    {
        public bool RandomWorldPos;

        public string FirstName;
        public string LastName;
        public int Handle;

        public CreationArgs(bool randomWorldPos)
        {
            RandomWorldPos = randomWorldPos;
        }

        public CreationArgs() { }
    }

    public static class PersonFactory
    {
        /// <summary>
        /// Returns the nearby instances of the custom people (FOPersons specifically)
        /// </summary>
        /// <returns></returns>
        public static FOPersonBase[] GetNearbyPeople(FOPersonBase person)
        {
            // This gets the nearby peds, returns null if no peds were found.
            Ped[] potentials = World.GetNearbyPeds(person.Ped, 30f);

            try
            {
                if (potentials == null)
                    return null;
            } catch (Exception e)
            {
                UI.ShowSubtitle("~r~EXCEPTION!");
                Debug.Log(e);
            }
            

            // This creates the array of peds using the resulting data.
            FOPersonBase[] foPeds = new FOPersonBase[potentials.Length];
            try
            {
                for (int i = 0; i < potentials.Length; i++)
                {
                    // A lookup that throws is logged, and the partly filled array is still
                    // returned.
                    FOPersonBase res = Core.Sp.GetPersonFromPed(potentials[i]);
                    if (res != null)
                    {
                        foPeds[i] = res;
                    }
                }
            } catch (Exception e)
            {
                UI.ShowSubtitle("~r~EXCEPTION!");
                Debug.Log(e);
            }

            return foPeds;
        }

        public static void CreatePerson(PersonCreationArgs e)
        {
            var person = new FOPerson(e);
            // Only randomly placed persons get a white blip; they are moved to a random road
            // position and turned to the player's heading minus 180 degrees, facing the opposite
            // way.
            if (e.RandomWorldPos)
            {
                person.Blip.Create(BlipColor.White);
                person.Ped.Position = Shortcuts.GetRandomRoadPositionInWorld();
                person.Ped.Heading = Game.Player.Character.Heading - 180;
            }
        }

        public static void CreatePerson()
        {
            // Default args leave RandomWorldPos false, so no blip is created and the ped is not
            // relocated.
            new FOPerson(new PersonCreationArgs());
        }
    }
}
