namespace DrameTec.Flyout2.Effects
{
	using System;

	/* internal abstract class with 2 virtual functions */
	/// <summary>
	/// Summary description for Effect.
	/// </summary>
	[Serializable]
	internal abstract class Effect
	{
		/// <summary>
		/// Effects initialize rendering
		/// </summary>
		public virtual string renderInit()
		{
			// Returning an empty string means no client effect object is built; subclasses return
			// a JavaScript constructor expression.
			return "";
		}

		/// <summary>
		/// Used to render js script references according to the effect
		/// </summary>
		public virtual string libraryLocation()
		{
			// Empty means no script file is needed; subclasses return an embedded resource name.
			return "";
		}
	}
}
