/*
 * Tests the static event hub: each test starts from cleared statics, records the Side of every
 * wall event its handler hears, and checks which raises reached which listeners.
 */
using System.Collections.Generic;
using System.Constants.Enums;
using System.Events;
using System.Managers;
using Assets.Scripts.System.Events.Bases.Collision;
using Xunit;

namespace Tests
{
    public class EventsManagerTests
    {
        private readonly List<Side> heard = new List<Side>();

        public EventsManagerTests()
        {
            // xUnit builds a new instance for each test, so this runs before every test and starts
            // each one from cleared static state.
            Scene.ClearStatics();
        }

        private void OnWall(OnPlayerCollideWithWall e)
        {
            heard.Add(e.Side);
        }

        [Fact]
        public void AListenerAddedTwiceIsCalledOnceAndRemoveDropsIt()
        {
            EventsManager.Listener<OnPlayerCollideWithWall>(AddOrRemove.Add, OnWall);
            // The second add of the same handler adds nothing, so the raise below records Top
            // once; after the remove no listener is left for the type.
            EventsManager.Listener<OnPlayerCollideWithWall>(AddOrRemove.Add, OnWall);
            EventsManager.Raise(new OnPlayerCollideWithWall(Side.Top));
            Assert.Equal(new[] {Side.Top}, heard);

            EventsManager.Listener<OnPlayerCollideWithWall>(AddOrRemove.Remove, OnWall);
            EventsManager.Raise(new OnPlayerCollideWithWall(Side.Left));
            Assert.Equal(new[] {Side.Top}, heard);
            Assert.False(EventsManager.EventExists<OnPlayerCollideWithWall>());
        }

        [Fact]
        public void RaiseReachesListenersOfTheExactTypeOnly()
        {
            EventsManager.Listener<OnPlayerCollideWithWall>(AddOrRemove.Add, OnWall);
            // This listener is not reached by the spike raise or the wall raise, so heard ends
            // with Right alone.
            EventsManager.Listener<TriggerEventBase>(AddOrRemove.Add, e => heard.Add(Side.None));
            EventsManager.Raise(new OnPlayerCollideWithSpike(null, Side.Bottom));
            EventsManager.Raise(new OnPlayerCollideWithWall(Side.Right));
            Assert.Equal(new[] {Side.Right}, heard);
        }
    }
}
