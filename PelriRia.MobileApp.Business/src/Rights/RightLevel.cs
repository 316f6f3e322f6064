/*
 * Holds numeric right level constants; at present it defines only the streaming right.
 */
namespace PelriRia.MobileApp.Business.Rights
{
public static class RightLevel
        {
            public const int StreamingRight = 110;
        }
}
