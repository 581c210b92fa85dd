using CommandLine;
using JetBrains.Annotations;
using Questing;

namespace Dialogue
{
    /// <summary>
    /// Verb option for the quest cli command
    /// </summary>
    [Verb("QUEST", aliases: new string[] { "Q" })]
    public class QuestVerbOption
    {
        /// <summary>
        /// So called top task id
        /// </summary>
        [Option('t', "topId", Required = true)]
        public string TopTaskId
        {
            get;
            set;
        }

        /// <summary>
        /// The actual task id to be changed
        /// </summary>
        [Option('i', "taskId", Required = true)]
        public string TaskId
        {
            get;
            set;
        }

        /// <summary>
        /// New state to be set
        /// </summary>
        [Option('s', "state", Required = false)]
        [CanBeNull]
        public string State
        {
            get;
            set;
        }

        [Option('e', "secret", Required = false)] public bool? Secret { get; set; }
    }
}
