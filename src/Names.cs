using System;
using GTA;

namespace Zalnovel
{
    /// <summary>
    /// The name lists people are named from. A name is picked by the ped's handle, so the same
    /// handle always gives the same name.
    /// </summary>
    public class Names
    {
        private static readonly string[] _maleFirstNames =
        {
            "John", "Mike", "Dave", "Steve", "Tony", "Frank", "Carl", "Eddie", "Gus", "Hank",
            "Jimmy", "Lenny", "Marty", "Nate", "Oscar", "Pete", "Ray", "Sam", "Ted", "Vince",
            "Walt", "Bobby", "Chuck", "Danny", "Earl", "Floyd", "Gary", "Harold", "Ivan", "Jack",
            "Kenny", "Lou", "Moe", "Ned", "Rick", "Stan"
        };

        private static readonly string[] _femaleFirstNames =
        {
            "Amanda", "Betty", "Carol", "Dana", "Ellie", "Fran", "Gina", "Holly", "Irene", "Jane",
            "Karen", "Linda", "Mary", "Nancy", "Olivia", "Peggy", "Rita", "Sally", "Tina", "Vera",
            "Wendy", "Alice", "Brenda", "Cindy", "Donna", "Emma", "Faye", "Grace", "Heather", "Judy",
            "Kim", "Lucy", "Maggie", "Nora", "Rose", "Sue"
        };

        private static readonly string[] _lastNames =
        {
            "Smith", "Johnson", "Williams", "Brown", "Jones", "Miller", "Davis", "Garcia", "Wilson",
            "Anderson", "Taylor", "Thomas", "Moore", "Martin", "Jackson", "Thompson", "White",
            "Harris", "Clark", "Lewis", "Walker", "Hall", "Young", "King", "Wright", "Lopez", "Hill",
            "Scott", "Green", "Adams", "Baker", "Nelson", "Carter", "Mitchell", "Perez", "Cena"
        };

        public string GetFirstName(Gender gender, int handle)
        {
            string[] names = gender == Gender.Male ? _maleFirstNames : _femaleFirstNames;
            return names[new Random(handle).Next(0, names.Length)];
        }

        /// <summary>
        /// Seeded with the handle's complement, so the last name does not move in step with the
        /// first name.
        /// </summary>
        public string GetLastName(int handle)
        {
            return _lastNames[new Random(~handle).Next(0, _lastNames.Length)];
        }
    }
}
