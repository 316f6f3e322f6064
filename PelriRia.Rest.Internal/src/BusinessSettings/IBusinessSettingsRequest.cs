/*
 * Declares a single parameterless read that returns the rating popin settings model as a Task.
 */
using System.Threading.Tasks;
using PelriRia.Rest.Internal.BusinessSettings.Models;

namespace PelriRia.Rest.Internal.BusinessSettings
{
	public interface IBusinessSettingsRequest : IPelriRiaRequest
	{
		Task<RatingPopinSettingsModel> GetRatingPopinSettings();
	}
}
