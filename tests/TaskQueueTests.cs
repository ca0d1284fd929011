/*
 * Runs the task manager's queues frame by frame and records each step in a shared log to check
 * order and timing. The constructor clears static state and adds a new TaskManager component, so
 * each test starts with an empty manager. Frames advances the host a given number of frames, and
 * the waits are read against it: a 0.1 second wait lets its next step run on the fifth frame but
 * not the fourth.
 */
using System.Collections.Generic;
using System.Managers.TaskManager;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class TaskQueueTests
    {
        /// <summary>
        /// Steps append here, and the order of entries is what each test asserts.
        /// </summary>
        private readonly List<string> log = new List<string>();

        public TaskQueueTests()
        {
            Scene.ClearStatics();
            new GameObject("Managers").AddComponent<TaskManager>();
        }

        private static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Host.Frame();
        }

        [Fact]
        public void StepsRunInOrderAndWaitForWaits()
        {
            TaskManager.WaitFor(0.1f).Then(() => log.Add("a")).ThenWaitFor(0.1f).Then(() => log.Add("b")).Then(() => log.Add("c"));
            Frames(4);
            Assert.Empty(log);
            Frames(1);
            Assert.Equal(new[] {"a"}, log);
            Frames(4);
            Assert.Equal(new[] {"a"}, log);
            Frames(1);
            // 'b' and 'c' arrive in the same frame, so consecutive Then steps don't cost a frame
            // each.
            Assert.Equal(new[] {"a", "b", "c"}, log);
        }

        [Fact]
        public void AQueueStartedDuringAnUpdateBeginsOnTheNextOne()
        {
            Frames(1);
            // The queue created inside a step is picked up only on the following frame.
            TaskManager.WaitFor(0f).Then(() => log.Add("first")).Then(() => TaskManager.WaitFor(0f).Then(() => log.Add("second")));
            Frames(1);
            Assert.Equal(new[] {"first"}, log);
            Frames(1);
            Assert.Equal(new[] {"first", "second"}, log);
        }

        [Fact]
        public void WaitUntilGoesOnWhenThePredicateHoldsOrAfterItsTimeout()
        {
            bool ready = false;
            TaskManager.WaitUntil(x => ready).Then(() => log.Add("ready"));
            // The 0.1 second timeout lets this queue go on after five frames even though its
            // predicate never holds.
            TaskManager.AddQueue(new TaskQueue(QueueTypes.OneShot).WaitUntil(x => false, 0.1f, "timed out").Then(() => log.Add("timeout")));
            Frames(4);
            Assert.Empty(log);
            Frames(1);
            Assert.Equal(new[] {"timeout"}, log);
            ready = true;
            // The first queue goes on in the frame after its predicate turns true.
            Frames(1);
            Assert.Equal(new[] {"timeout", "ready"}, log);
        }

        [Fact]
        public void AReusableQueueRunsOnlyOnRestartAndNotAfterStop()
        {
            var queue = new TaskQueue(QueueTypes.Reusable).Run(() => log.Add("run")).WaitFor(0.04f).Then(() => log.Add("done"));
            TaskManager.AddQueue(queue);
            // A reusable queue that was only added does nothing until Restart.
            Frames(5);
            Assert.Empty(log);
            queue.Restart();
            Frames(5);
            Assert.Equal(new[] {"run", "done"}, log);
            queue.Restart();
            Frames(1);
            // Stopping after one frame keeps 'run' but drops the pending wait, so 'done' never
            // comes.
            queue.Stop();
            Frames(5);
            Assert.Equal(new[] {"run", "done", "run"}, log);
            queue.Restart();
            Frames(5);
            // After Stop, a later Restart doesn't run the queue again.
            Assert.Equal(new[] {"run", "done", "run"}, log);
        }
    }
}
