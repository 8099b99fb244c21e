// Stand-ins for the store assets that the scripts use: SWS's splineMove (the path follower, which
// moves nothing here), the minimap kit's bl_MiniMapItem (an icon on the minimap), and the namespaces
// of DOTween and Anti-Cheat Toolkit, which the scripts name in a using and never call.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public bool paused;

        /// <summary>Stops the follower where it is.</summary>
        public void Pause(float seconds) => paused = true;
    }
}

public class bl_MiniMapItem : MonoBehaviour
{
    public bool hidden;

    public void HideItem() => hidden = true;
}

namespace DG.Tweening { }

namespace CodeStage.AntiCheat.ObscuredTypes { }
