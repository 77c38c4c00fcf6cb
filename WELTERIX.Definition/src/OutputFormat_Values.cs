/*
 * Output file formats, each pinned to an explicit integer value.
 */
namespace WELTERIX.Definition {
    public enum OutputFormat_Values {
        XLS = 0,
        CSV = 1,
        XML = 2,
        PDF = 3,
        CSV_Ascii = 4,
        JSON = 5,
    }
}
