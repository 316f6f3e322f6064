/*
 * Declares one call that takes a URL string and returns a MinifiedUrlOutput model.
 */
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Minify.Models;

namespace PelriRia.Rest.Internal.Minify
{
	public interface IMinifyRequest : IPelriRiaRequest
	{
		Task<MinifiedUrlOutput> MinifyAsync( string url );
	}
}
