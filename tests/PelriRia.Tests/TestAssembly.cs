// The app's statics (IoC container, SecureStorage, the Android host, the EPUB server) are shared: tests run one at a
// time, and the started app's tests run first, before other tests put their own services into those statics.
using System.Collections.Generic;
using System.Linq;
using Xunit;
using Xunit.Abstractions;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("PelriRia.Tests.StartedAppFirst", "PelriRia.Tests")]

namespace PelriRia.Tests
{
    public class StartedAppFirst : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections) =>
            testCollections.OrderBy(collection => collection.DisplayName != "Phone");
    }
}
