/*
 * Pairs a city name with its number of users.
 */
namespace SolneNia.Droid.Classes
{
    public class CityUsers
    {
        public string City { get; set; }
        public int NoOfUsers { get; set; }
    }
}
