namespace RalvaLio.Effects
{
    public class iOSSafeAreaInsetEffect: BasePelririaEffect
    {
        /// <summary>
        /// Resolves to "Pelriria.iOSSafeAreaInsetEffect"; renaming the class changes the resolved
        /// effect name.
        /// </summary>
        public iOSSafeAreaInsetEffect() : base(nameof(iOSSafeAreaInsetEffect))
        {
        }
    }
}
