/*
 * Supplies the effect with no animation: the JavaScript expression that builds it and the name of
 * its embedded script.
 */
namespace DrameTec.Flyout2.Effects
{
	using System;
	
	/// <summary>
	/// Summary description for None.
	/// </summary>
	[Serializable]
	internal class None : Effect
	{
		public override string renderInit()
		{
			return "new NoneEffect()";
		}

		public override string libraryLocation()
		{
			return "DrameTec.Flyout2.script.effect_none.js";
		}
	}
}
