/*
 * Declares two provider choices, Facebook and Google, as enum values.
 */
namespace RalvaLio.CustomControls
{
    public enum Provider
    {
        Facebook,
        Google
    }
}
