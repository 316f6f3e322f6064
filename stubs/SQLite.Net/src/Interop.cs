// Replacement of SQLite.Net-PCL's interop types; sqlite-net-pcl needs no platform object.
namespace SQLite.Net.Interop
{
    public interface ISQLitePlatform
    {
    }

    [System.Flags]
    public enum CreateFlags
    {
        None = 0,
        ImplicitPK = 1,
        ImplicitIndex = 2,
        AllImplicit = 3,
        AutoIncPK = 4
    }
}

namespace SQLite.Net.Platform.XamarinAndroid
{
    /// <summary>Marker of the platform the connection runs on.</summary>
    public class SQLitePlatformAndroidN : SQLite.Net.Interop.ISQLitePlatform
    {
    }
}
