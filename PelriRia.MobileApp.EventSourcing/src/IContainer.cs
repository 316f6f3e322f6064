namespace PelriRia.MobileApp.EventSourcing
{
    /// <summary>
    /// Builds the handlers of the buses: BuildUp makes a new instance with its dependencies injected,
    /// Resolve returns the registered one.
    /// </summary>
    public interface IContainer
    {
        T BuildUp<T>() where T : class;

        T Resolve<T>() where T : class;
    }
}
