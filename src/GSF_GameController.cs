using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Holds CollisionEnter, which the scene wires to what happens when a castle is reached.
/// </summary>
public class GSF_GameController : MonoBehaviour
{
    public static GSF_GameController Instance;

    public UnityEvent CollisionEnter;

    void Awake()
    {
        Instance = this;
    }
}
