/*
 * Declares three header text levels, H1, H2 and H3, as enum values.
 */
namespace RalvaLio.CustomControls
{
    public enum ExpanderHeaderTextType
    {
        H1,
        H2,
        H3,
    }
}
