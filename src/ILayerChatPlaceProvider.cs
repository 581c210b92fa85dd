/*
 * A chat place that can also hand out its Unity GameObject.
 */
using UnityEngine;

namespace Dialogue
{
    public interface ILayerChatPlaceProvider : IChat
    {
        GameObject GetGameObject();
    }
}
