/*
 * Holds the shared IRestInternalConfig in Current. The static constructor fills it with a
 * DefaultInternalConfig before first access, and callers may replace it afterwards.
 */
namespace PelriRia.Rest.Internal.Config
{
  public class RestInternalConfig
  {
    static RestInternalConfig() {
      if (Current == null) {
        Current = new DefaultInternalConfig();
      }
    }

    public static IRestInternalConfig Current { get; set; }
  }
}
