/*
 * Records how the story changes quest tasks, keyed by task id alone, and logs each change to the
 * Unity console. Either change call makes the task on first use, so GetRuntimeTaskById gives null
 * only for a task id that has never been changed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Questing
{
    /// <summary>
    /// Keeps the runtime tasks by id; a task is made the first time it is changed.
    /// </summary>
    public class QuestManager
    {
        private readonly Dictionary<string, RuntimeTask> _tasks = new Dictionary<string, RuntimeTask>();

        public void ChangeTaskState(string topTaskId, string taskId, TaskState state)
        {
            this.GetOrMakeTask(topTaskId, taskId).State = state;
            Debug.Log($"Quest {topTaskId}/{taskId}: {state}");
        }

        public void ChangeSecret(string topTaskId, string taskId, bool secret)
        {
            this.GetOrMakeTask(topTaskId, taskId).Secret = secret;
            Debug.Log($"Quest {topTaskId}/{taskId}: secret {secret}");
        }

        public RuntimeTask GetRuntimeTaskById(string taskId) => this._tasks.TryGetValue(taskId, out var task) ? task : null;

        private RuntimeTask GetOrMakeTask(string topTaskId, string taskId)
        {
            // The top task id is stored only when the task is made. A later call that passes
            // another top id changes the same task and keeps the first top id.
            if (!this._tasks.TryGetValue(taskId, out var task)) this._tasks[taskId] = task = new RuntimeTask { TopTaskId = topTaskId, Id = taskId };
            return task;
        }
    }
}
