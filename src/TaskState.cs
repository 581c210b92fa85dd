/*
 * The four states a quest task can be in, as a smart enum with values 0 to 3. The string cast
 * finds a state by name, so (TaskState)"completed" gives Completed.
 */
using Ardalis.SmartEnum;

namespace Questing
{
    public sealed class TaskState : SmartEnum<TaskState>
    {
        /// <summary>
        /// A RuntimeTask starts in this state.
        /// </summary>
        public static readonly TaskState Inactive  = new TaskState(nameof(Inactive), 0);
        public static readonly TaskState Active    = new TaskState(nameof(Active), 1);
        public static readonly TaskState Completed = new TaskState(nameof(Completed), 2);
        public static readonly TaskState Failed    = new TaskState(nameof(Failed), 3);

        private TaskState(string name, int value) : base(name, value)
        {
        }

        /// <summary>
        /// By name in any case; null for null or an unknown name.
        /// </summary>
        public static explicit operator TaskState(string name) =>
            name != null && TryFromName(name, true, out var state) ? state : null;
    }
}
