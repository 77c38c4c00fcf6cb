/*
 * Pairs a property name with its value for AspNetProfile.SetProperty.
 */
namespace WELTERIX.Tools.AspNet
{
    public class ProfileNameValue
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
