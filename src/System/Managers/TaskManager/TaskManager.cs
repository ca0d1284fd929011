using System.Collections.Generic;
using UnityEngine;

namespace System.Managers.TaskManager
{
    /// <summary>
    /// Runs the timed task queues. The scene holds one; its Update advances every running queue.
    /// </summary>
    public class TaskManager : MonoBehaviour
    {
        private static readonly List<TaskQueue> Queues = new List<TaskQueue>();

        /// <summary>
        /// Queues handed over since the last Update; they begin on the next one.
        /// </summary>
        private static readonly List<TaskQueue> NewQueues = new List<TaskQueue>();

        public static TaskQueue WaitFor(float seconds)
        {
            return AddQueue(new TaskQueue(QueueTypes.OneShot).WaitFor(seconds));
        }

        public static TaskQueue WaitUntil(Func<float, bool> predicate)
        {
            return AddQueue(new TaskQueue(QueueTypes.OneShot).WaitUntil(predicate));
        }

        public static TaskQueue AddQueue(TaskQueue queue)
        {
            NewQueues.Add(queue);
            return queue;
        }

        private void Update()
        {
            Queues.AddRange(NewQueues);
            NewQueues.Clear();
            foreach (var queue in Queues.ToArray())
            {
                if (queue.Running) queue.Advance(Time.deltaTime);
            }
            Queues.RemoveAll(queue => queue.Stopped);
        }

        /// <summary>
        /// Queues belong to the scene, so they go with it.
        /// </summary>
        private void OnDestroy()
        {
            Queues.Clear();
            NewQueues.Clear();
        }
    }
}
