namespace PelriRia.Rest.Models
{
    /// <summary>
    /// Body of the V2 sign-ups; no field of it is set anywhere.
    /// </summary>
    public class SignUpModel
    {
    }
}
