/*
 * Turns a quest tag into either a secret-flag change or a task state change. Run needs a state or
 * a secret flag, plus both ids. When a secret flag is present it issues TaskSecretChangeCommand
 * and stops. Otherwise the state string is converted to a TaskState and passed to
 * QuestUpdateCommand.
 */
using System;
using Ardalis.SmartEnum;
using Architecture;
using Commands;
using Questing;
using UnityEngine;

namespace Dialogue
{
    /// <summary>
    /// Implementation for the quest cli command
    /// </summary>
    public class QuestInstructionWare : InstructionWareBase
    {
        public QuestInstructionWare(CommandManager commandManager) : base(commandManager)
        {
        }

        public override Type GetVerbHandlingType()
        {
            return typeof(QuestVerbOption);
        }

        public override void Run(object typeVerb, string tag)
        {
            var verb = typeVerb as QuestVerbOption;
            if (verb.State == null)
            {
                // A tag missing both -s and -e is rejected here with a warning.
                if (!verb.Secret.HasValue)
                {
                    Debug.LogWarning(tag + " . Provide State or secret!");
                    return;
                }
            }

            var taskSmartEnumState = (TaskState)verb.State;
            var mainTaskId = verb.TopTaskId;
            var taskId = verb.TaskId;

            if (new[] { mainTaskId, taskId }.IsNullOrEmptyAny())
            {
                Debug.LogWarning(tag + " topTaskId, taskId null tag ");
                return;
            }

            // The secret takes priority: when both -s and -e are given, only the secret changes
            // and the state is ignored.
            if (verb.Secret.HasValue)
            {
                Command.Create<TaskSecretChangeCommand>().Supply(mainTaskId, taskId, verb.Secret.Value)
                    .Execute();
                return;
            }

            // A null conversion result is treated as an unsupported state, and no command is
            // issued.
            if (taskSmartEnumState == null)
            {
                Debug.LogWarning(tag + " unsupported tag ");
                return;
            }

            Command.Create<QuestUpdateCommand>().Supply(mainTaskId, taskId, taskSmartEnumState).Execute();
        }
    }
}
