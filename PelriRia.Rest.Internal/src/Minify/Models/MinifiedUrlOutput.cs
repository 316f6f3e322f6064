/*
 * Result of a minify call: the submitted URL paired with its shortened form.
 */
namespace PelriRia.Rest.Internal.Minify.Models
{
    public class MinifiedUrlOutput
    {
        public string OriginalUrl { get; set; }

        public string MinifiedUrl { get; set; }
    }
}
