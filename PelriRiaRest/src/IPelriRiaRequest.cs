namespace PelriRia.Rest
{
    public interface IPelriRiaRequest
    {
        /// <summary>
        /// What went wrong in the last call; never null, with no messages after a call that went well.
        /// </summary>
        RequestError Error { get; }
    }
}
