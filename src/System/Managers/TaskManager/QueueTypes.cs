namespace System.Managers.TaskManager
{
    public enum QueueTypes
    {
        /// <summary>
        /// Runs once and is dropped after its last step.
        /// </summary>
        OneShot,

        /// <summary>
        /// Stays after its last step and runs again on each Restart.
        /// </summary>
        Reusable
    }
}
