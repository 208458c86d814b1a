/*
 * Userinfo response holding only the sub value and an error string.
 */
namespace InspirePhone.Models
{
    public class HutchIdUserinfo
    {
        public string sub { get; set; }
        public string error {get; set;}
    }
}
