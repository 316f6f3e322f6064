namespace RalvaLio.Effects
{
	public class BorderlessEntryEffect : BasePelririaEffect
	{
		/// <summary>
		/// Resolves to the effect name "Pelriria.BorderlessEntryEffect", which a platform effect
		/// must be exported under.
		/// </summary>
		public BorderlessEntryEffect() : base(nameof(BorderlessEntryEffect))
		{
		}
	}
}
