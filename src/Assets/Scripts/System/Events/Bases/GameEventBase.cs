/*
 * Abstract base for game events that exposes their runtime type and a settable sender.
 */
using System;

namespace Assets.Scripts.System.Events.Bases
{
	public abstract class GameEventBase
	{
        #region Properties

        /// <summary>
        /// Evaluated on each access, it returns the most derived type rather than GameEventBase.
        /// </summary>
        public Type EventType => GetType();

        public virtual object Sender { get; set; }

        #endregion
    }
}
