// Stand-in for UnityEngine: the engine, plainly; written from the calls of this project.
namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour
    {
        /// <summary>
        /// 1 is the top, 0 the bottom.
        /// </summary>
        public float verticalNormalizedPosition { get; set; }
    }

    public class VerticalLayoutGroup : MonoBehaviour
    {
        public bool reverseArrangement { get; set; }
    }
}
