/*
 * Lists framework targets, with _NotDefined as the zero default.
 */
namespace WELTERIX.Tools.ReleaseHelpers
{
    public enum FrameworkVersion_Values
    {
        _NotDefined = 0,
        Framework461,
        Corev1,
        Corev2
    }
}
