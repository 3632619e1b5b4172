/*
 * Supplies the sliding effect, keeping a direction and a range and emitting both as arguments of
 * the client-side constructor.
 */
namespace DrameTec.Flyout2.Effects
{
	using System;

	/// <summary>
	/// Summary description for Sliding.
	/// </summary>
	[Serializable]
	internal class Sliding : Effect
	{
		private SlidingEffectStyle direction;
		private int range;

		public Sliding(SlidingEffectStyle Direction, int Range)
		{
			direction = Direction;
			range = Range;
		}

		// initialize effect
		public override string renderInit()
		{
			// The direction is concatenated by its enum name and quoted, while range goes in as a
			// bare number; a range of 50 ends the expression with ",50)".
			return "new SlidingEffect('" + direction + "'," + range + ")";
		}

		public override string libraryLocation()
		{
			return "DrameTec.Flyout2.script.effect_sliding.js";
		}
	}
}
