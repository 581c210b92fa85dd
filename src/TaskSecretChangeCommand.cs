/*
 * Changes the secret flag of a quest task through the quest manager. Supply stores both ids and
 * the new flag only when both ids are non-empty, and logs an error otherwise. ExecuteInternal
 * copies the task's current flag into _prevSecret when the task is found by its id, then asks the
 * manager to apply the new flag in every case.
 */
using Commands;
using Cysharp.Threading.Tasks;
using Questing;
using UnityEngine;
using Zenject;

namespace Dialogue
{
    /// <summary>
    /// Updates the secret property of the task
    /// </summary>
    public class TaskSecretChangeCommand : Command
    {
        [Inject]
        private QuestManager _questManager;
        private string _mainTaskId;
        private string _taskId;
        private bool _newSecret;
        private bool _prevSecret;

        /// <summary>
        /// Updates the secret property of the task
        /// </summary>
        public Command Supply(string mainTaskId,string taskId, bool newSecret)
        {
            if (string.IsNullOrEmpty(mainTaskId) || string.IsNullOrEmpty(taskId))
            {
                Debug.LogError("quest or stage id is null ");
                return this;
            }

            _mainTaskId = mainTaskId;
            _taskId = taskId;
            _newSecret = newSecret;
            return this;
        }

        protected override UniTask<bool> ExecuteInternal()
        {
            // The lookup uses only the task id, while the change below uses both the main and task
            // ids.
            var task = _questManager.GetRuntimeTaskById(_taskId);
            if (task != null)
            {
                _prevSecret = task.Secret;
            }
            _questManager.ChangeSecret(_mainTaskId, _taskId, _newSecret);

            return UniTask.FromResult(true);
        }

        protected override void UndoInternal()
        {
        }
    }
}
