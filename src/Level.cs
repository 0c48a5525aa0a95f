using UnityEngine;

/// <summary>
/// One level of a mode scene, as LevelEnabler reads it.
/// </summary>
[System.Serializable]
public class Level
{
    public GameObject levelObject;
    public int EnemyCount;
    public GameObject StartingPosition;
}
