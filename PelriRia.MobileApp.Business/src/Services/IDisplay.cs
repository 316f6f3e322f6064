/*
 * Gives screen height, width and dots per inch, and converts a length in inches into width or
 * height requests.
 */
namespace PelriRia.MobileApp.Business.Services
{
public interface IDisplay
{
    int Height { get; }
    int Width { get; }
    double Xdpi { get; }
    double Ydpi { get; }
    double WidthRequestInInches(double inches);
    double HeightRequestInInches(double inches);
}
}
