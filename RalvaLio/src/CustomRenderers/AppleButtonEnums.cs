/*
 * Declares two enums, each with three values: button styles and button types.
 */
namespace RalvaLio.CustomRenderers
{
    public enum AppleSigninButtonStyle
    {
        White,
        Black,
        WhiteOutlined,
    }

    public enum AppleSigninButtonType
    {
        SingIn,
        SignUp,
        Continue,
    }
}
