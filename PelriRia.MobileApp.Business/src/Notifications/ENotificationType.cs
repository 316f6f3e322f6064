/*
 * Declares the device platform enum and the notification type enum.
 */
namespace PelriRia.MobileApp.Business.Notifications
{
public enum DevicePlatform
{
    Android,
    iOS
}

public enum NotificationType
{
    Empty,
    OpenUrl,
    RequestEmail,
    ActionInData
}
}
