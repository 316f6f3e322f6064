using Xamarin.Forms;

namespace RalvaLio.Effects
{
	public class BasePelririaEffect : RoutingEffect
	{
		/// <summary>
		/// Prefixes every effect name with "Pelriria." so the routing finds platform effects
		/// registered under that group.
		/// </summary>
		public BasePelririaEffect(string name) : base($"Pelriria.{name}")
		{
		}
	}
}
