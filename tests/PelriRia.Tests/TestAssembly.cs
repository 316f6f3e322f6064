// The app's statics (IoC container, SecureStorage, the Android host, the EPUB server) are shared: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
