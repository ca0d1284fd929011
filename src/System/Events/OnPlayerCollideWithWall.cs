using System.Constants.Enums;
using Assets.Scripts.System.Events.Bases.Collision;

namespace System.Events
{
    public class OnPlayerCollideWithWall : TriggerEventBase
    {
        public Side Side;
        public bool Entering;
        public bool TriggerStay;

        public OnPlayerCollideWithWall(Side side)
        {
            Side = side;
        }
    }
}
