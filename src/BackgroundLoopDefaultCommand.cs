using Background;
using Cysharp.Threading.Tasks;
using Zenject;

namespace Commands
{
    /// <summary>
    /// Sets whether the pictures shown from now on loop.
    /// </summary>
    public class BackgroundLoopDefaultCommand : Command
    {
        [Inject] private BackgroundManager _backgroundManager;
        private bool _loop;

        public Command Supply(bool loop)
        {
            this._loop = loop;
            return this;
        }

        protected override UniTask<bool> ExecuteInternal()
        {
            this._backgroundManager.DefaultLoop = this._loop;
            return UniTask.FromResult(true);
        }
    }
}
