/*
 * Abstract game event that carries the Unity Collision data for collision-based events.
 */
using Assets.Scripts.System.Events.Bases;
using UnityEngine;

namespace Assets.Scripts.System.Events.Bases.Collision
{
	public abstract class CollisionEventBase : GameEventBase
	{
		public global::UnityEngine.Collision Collision;
	}
}
