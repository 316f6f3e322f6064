using System.Collections.Generic;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Subscriptions.Models.v1;

namespace PelriRia.Rest.Internal.Subscriptions
{
	/// <summary>
	/// Contract for card payments handled by Ogone and stored through Sagapay.
	/// </summary>
	public interface IOgonePaymentRequest : IPelriRiaRequest
	{
		/// <summary>
		/// Prepares a payment order for subscription id.
		/// </summary>
		Task<OgonePrepareOutputModel> PrepareOrderAsync( int id, OgonePrepareInputModel input );

		/// <summary>
		/// Prepare an order for a card change
		/// </summary>
		Task<OgonePrepareOutputModel> ChangeCardAsync( int id, OgonePrepareInputModel input );

		/// <summary>
		///     Save the payment transaction in Sagapay database for tracking
		/// </summary>
		/// <param name="input">Informations returned from the Ogone payment application</param>
		Task<bool> PaymentValidateAsync( IDictionary<string, string> input );

		/// <summary>
		///     Save the payment failure on Sagapay
		/// </summary>
		/// <param name="input">Informations returned from the Ogone payment application</param>
		Task<bool> PaymentFailedAsync( IDictionary<string, string> input );

		/// <summary>
		///     Save the payment update of a contract date to Sagapay
		/// </summary>
		/// <param name="input">Informations returned from the Ogone payment application</param>
		Task<bool> PaymentUpdateAsync( IDictionary<string, string> input );
	}
}
