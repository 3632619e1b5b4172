/*
 * Supplies the flying effect, keeping the start position it is given and emitting it as a quoted
 * argument of the client-side constructor.
 */
namespace DrameTec.Flyout2.Effects
{
	using System;

	/// <summary>
	/// Summary description for Flying.
	/// </summary>
	[Serializable]
	internal class Flying : Effect
	{
		private FlyingEffectStyle startpos;

		public Flying(FlyingEffectStyle StartPosition)
		{
			startpos = StartPosition;
		}

		// initialize effect
		public override string renderInit()
		{
            // The enum member's name becomes a single-quoted JavaScript string, so the client
            // script receives the name rather than the number.
            return "new FlyingEffect('" + startpos.ToString() + "')";
		}

		public override string libraryLocation()
		{
			return "DrameTec.Flyout2.script.effect_flying.js";
		}
	}
}
