/*
 * When the Ink line just continued carries tags, each tag goes to the instruction coordinator as
 * an instruction. It is registered right after StoryEndWare. Execute leaves Consumed unset, unlike
 * the other wares here, and the story goes on at the next frame when the ware finishes.
 */
namespace Dialogue
{
    public class TagLineWare : BaseLineWare
    {
        private InkManager _inkManager;

        public bool CanProcessTags()
        {
            // The tags are Ink's currentTags for the most recent Continue.
            return _inkManager.GetListOfTags().Count > 0;
        }

        public TagLineWare(InkBasedDialogueManager basedDialogueManager, InkManager inkManager) :
            base(basedDialogueManager)
        {
            _inkManager = inkManager;
        }

        public override bool IsThisWare()
        {
            return CanProcessTags();
        }

        public override void Execute()
        {
            var tags = _inkManager.GetListOfTags();

            if (UnityEngine.Debug.isDebugBuild) tags.ForEach(tag => { UnityEngine.Debug.Log("tag is: " + tag); });

            tags.ForEach(tag => { BasedDialogueManager.InstructionWareCoordinator.ExecuteByTag(tag); });
        }

        public override void OnWareFinished()
        {
            BasedDialogueManager.ContinueOnNewFrame();
        }
    }
}
