// Stand-in for UnityEngine: the engine, plainly; written from the calls of this project.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
