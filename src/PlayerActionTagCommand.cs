/*
 * A command that completes at once with success and has nothing to undo.
 */
using Commands;
using Cysharp.Threading.Tasks;

namespace Dialogue
{
    public class PlayerActionTagCommand :Command
    {
        protected override UniTask<bool> ExecuteInternal()
        {
            return UniTask.FromResult(true);
        }

        protected override void UndoInternal()
        {
            
        }
    }
}
