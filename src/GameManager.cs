using UnityEngine;

/// <summary>
/// Holds the level being played and ends it, as won or as lost, by showing that panel.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    /// <summary>Set by whatever loads the level.</summary>
    public int CurrentLevel;
    public GameObject LevelComplete, LevelFailed;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>Called again and again by the castle coroutines and Hull: the panel just stays up.</summary>
    public void TaskComplete()
    {
        LevelComplete.SetActive(true);
    }

    public void GameLoose(int reason)
    {
        LevelFailed.SetActive(true);
    }
}
