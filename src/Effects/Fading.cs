/*
 * Supplies the fading effect: the JavaScript expression that builds it on the client and the name
 * of its embedded script.
 */
namespace DrameTec.Flyout2.Effects
{
	using System;

	/// <summary>
	/// Summary description for Fading.
	/// </summary>
	[Serializable]
	internal class Fading : Effect
	{
		public override string renderInit()
		{
			return "new FadingEffect()";
		}

		public override string libraryLocation()
		{
			return "DrameTec.Flyout2.script.effect_fading.js";
		}
	}
}
