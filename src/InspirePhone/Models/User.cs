/*
 * Holds a user's first and last name as plain settable strings.
 */
namespace InspirePhone.Models
{
    public class User
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }
}
