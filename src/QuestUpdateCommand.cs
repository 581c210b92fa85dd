/*
 * Sets a task's state through the quest manager. Supply stores the ids and state only when the
 * state and both ids are present. Otherwise it logs an error and leaves the fields unset, and
 * ExecuteInternal then skips the change because the stored state is null. Execution reports
 * success either way.
 */
using Commands;
using Cysharp.Threading.Tasks;
using JetBrains.Annotations;
using Questing;
using UnityEngine;
using Zenject;

namespace Dialogue
{
    public class QuestUpdateCommand : Command
    {
        [Inject]
        private QuestManager _questManager;

        private string _newQuestId;
        private string _newStageId;
        [CanBeNull]
        private TaskState _newState;

        protected override UniTask<bool> ExecuteInternal()
        {
            // A null state marks a Supply call that was rejected or never made.
            if (this._newState is not null)
            {
                _questManager.ChangeTaskState(_newQuestId, _newStageId, _newState);
            }
            
            return UniTask.FromResult(true);
        }
        
        public Command Supply(string questId, string questStageId, TaskState newState = null)
        {
            if (newState == null)
            {
                Debug.LogError("state or visibility is null");
                return this;
            }

            if (string.IsNullOrEmpty(questId) || string.IsNullOrEmpty(questStageId))
            {
                Debug.LogError("quest or stage id is null ");
                return this;
            }

            this._newQuestId = questId;
            this._newStageId = questStageId;
            this._newState = newState;

            return this;
        }
    }
}
