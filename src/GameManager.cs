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

    /// <summary>Shows the LevelComplete panel when the level's task is done.</summary>
    public void TaskComplete()
    {
        LevelComplete.SetActive(true);
    }

    public void GameLoose(int reason)
    {
        LevelFailed.SetActive(true);
    }
}
