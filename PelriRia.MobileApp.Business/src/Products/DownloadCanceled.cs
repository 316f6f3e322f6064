namespace PelriRia.MobileApp.Business.Products
{
/// <summary>
/// Called when download for a product before completion
/// </summary>
public delegate void DownloadCanceled(object sender, DownloadCanceledEventArgs e);

/// <summary>
/// Called when download for a product is completed.
/// </summary>
public delegate void DownloadCompleted(object sender, DownloadCompletedEventArgs eventArgs);

/// <summary>
/// Called every time percentage value changes when downloading a product
/// </summary>
public delegate void DownloadProgress(object sender, DownloadProgressEventArgs e);

/// <summary>
/// Called when download for a product failed
/// </summary>
public delegate void ErrorOccuredOnDownload(object sender, DownloadErrorEventArgs e);
}
