using Background;

namespace Commands
{
    public class CommandBackgroundArgs
    {
        public string               BgId;
        /// <summary>
        /// The default place when null.
        /// </summary>
        public BackgroundPlace      Place;
        public float                transitionDelay;
        public float                transitionDuration;
        public string               coverTransitionTypeId;
        public BackgroundChangeMode ChangeMode;
    }
}
