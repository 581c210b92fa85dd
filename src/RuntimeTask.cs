namespace Questing
{
    /// <summary>
    /// A task as the story has changed it so far.
    /// </summary>
    public class RuntimeTask
    {
        public string    TopTaskId;
        public string    Id;
        public TaskState State = TaskState.Inactive;
        public bool      Secret;
    }
}
