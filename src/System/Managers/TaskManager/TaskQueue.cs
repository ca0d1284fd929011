/*
 * Runs a chain of steps in order as the TaskManager calls Advance with each frame's deltaTime. A
 * step is either an action, run at once, or a wait predicate given the seconds since the previous
 * step ended. current and waited keep the queue's place across frames, so one call may run several
 * steps and halt at the first unfinished wait. One-shot queues run from construction and end
 * Stopped; reusable ones run only after Restart.
 */
using System.Collections.Generic;
using System.Constants;
using Assets.Scripts.System.Constants;
using UnityEngine;

namespace System.Managers.TaskManager
{
    /// <summary>
    /// A chain of steps run in order by the TaskManager: actions, and waits for a time or for a
    /// condition.
    /// </summary>
    public class TaskQueue
    {
        /// <summary>
        /// Advance treats any step without an Action as a wait on Done, with an optional Timeout
        /// and Message.
        /// </summary>
        private class Step
        {
            public Action Action;
            public Func<float, bool> Done;
            public float Timeout;
            public string Message;
        }

        private readonly List<Step> steps = new List<Step>();
        private readonly QueueTypes type;
        private int current;
        private float waited;

        public TaskQueue(QueueTypes type)
        {
            this.type = type;
            Running = type == QueueTypes.OneShot;
        }

        internal bool Running { get; private set; }

        internal bool Stopped { get; private set; }

        public TaskQueue Run(Action action)
        {
            steps.Add(new Step {Action = action});
            return this;
        }

        public TaskQueue Then(Action action)
        {
            return Run(action);
        }

        public TaskQueue WaitFor(float seconds)
        {
            // The wait ends once the waited sum reaches seconds less Misc.Delta: for example,
            // WaitFor(1) with 0.4 s frames sums 0.4, 0.8 and 1.2, and ends on the third frame if
            // Misc.Delta is below 0.2.
            steps.Add(new Step {Done = x => x >= seconds - Misc.Delta});
            return this;
        }

        public TaskQueue ThenWaitFor(float seconds)
        {
            return WaitFor(seconds);
        }

        /// <summary>
        /// The predicate gets the seconds waited so far. With a timeout, the queue goes on once that
        /// much time has passed.
        /// </summary>
        public TaskQueue WaitUntil(Func<float, bool> predicate, float timeout = 0f, string message = null)
        {
            steps.Add(new Step {Done = predicate, Timeout = timeout, Message = message});
            return this;
        }

        public TaskQueue ThenWaitUntil(Func<float, bool> predicate, float timeout = 0f, string message = null)
        {
            return WaitUntil(predicate, timeout, message);
        }

        public void Restart()
        {
            current = 0;
            waited = 0f;
            Running = true;
        }

        public void Stop()
        {
            Running = false;
            Stopped = true;
        }

        /// <summary>
        /// Runs every step that is ready, waiting steps counting deltaTime once.
        /// </summary>
        internal void Advance(float deltaTime)
        {
            waited += deltaTime;
            while (Running && current < steps.Count)
            {
                var step = steps[current];
                if (step.Action != null)
                {
                    step.Action();
                }
                else if (!step.Done(waited))
                {
                    // With no timeout the queue stays on this step until the predicate holds. Once
                    // the timeout has passed, it logs Message when warnings are on and moves on.
                    if (step.Timeout <= 0f || waited < step.Timeout - Misc.Delta) return;
                    if (GlobalDebugSwitches.DebugWarningsEnabled) Debug.LogWarning(step.Message);
                }
                current++;
                // A wait that follows in the same call starts from zero, so each frame's deltaTime
                // is counted only once.
                waited = 0f;
            }
            if (!Running || current < steps.Count) return;
            Running = false;
            if (type == QueueTypes.OneShot) Stopped = true;
        }
    }
}
