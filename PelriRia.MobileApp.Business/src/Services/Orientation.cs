using System;

namespace PelriRia.MobileApp.Business.Services
{
    // Note: these values must match what the OS specifies.
    // iOS Orientation enum uses two bits for each one of landscape and portrait.
    [Flags]
    public enum Orientation
    {
        None = 0,
        Portrait = 1,
        Landscape = 2,
        PortraitUp = 5,
        PortraitDown = 9,
        LandscapeLeft = 18,
        LandscapeRight = 34
    }
}
