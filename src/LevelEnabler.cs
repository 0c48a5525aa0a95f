/*
 * Sets up the scene for the level number held by GameManager when this component starts. It shows
 * only that level's object and hides every other entry in levels. It then writes
 * GameManager.Instance.LevelThreshold and moves player to the level's StartingPosition.
 * GameManager.Instance must already exist with currentLevel and isMode2 set before Start runs.
 */
using UnityEngine;

public class LevelEnabler : MonoBehaviour
{
    /// <summary>
    /// Only the first LevelEnabler to reach Start fills this; a later one leaves the existing value
    /// as it is.
    /// </summary>
    public static LevelEnabler instance;
    public GameObject player;
    public Level[] levels;
    [Header("For EDitor USe Only")]
    public bool isEditor;
    public int levelnum;
    public bool ismode2;
    // Start is called before the first frame update
    void Start()
    {

        if (instance == null)
        {
            instance = this;
        }

        // currentLevel counts from 1 and the array from 0, so currentLevel 3 turns on levels[2]
        // and turns off all others; a currentLevel of 0 or beyond levels.Length turns every level
        // off.
        for(int i = 0; i < levels.Length; i++)
        {
            if(i == GameManager.Instance.currentLevel - 1)
            {
                levels[i].levelObject.SetActive(true);
            }
            else
            {
                levels[i].levelObject.SetActive(false);
            }
        }

        // Each branch below handles one level from 1 to 10; any other currentLevel leaves
        // LevelThreshold and the player's position untouched, and levels must hold at least
        // currentLevel entries or the index throws.
        if(GameManager.Instance.currentLevel == 1)
        {
            if(GameManager.Instance.isMode2)
            {
                // In mode 2 the threshold is that level's EnemyCount.
                GameManager.Instance.LevelThreshold = levels[0].EnemyCount;
            }
            else
            {
                // Outside mode 2 each level has a fixed threshold: 1, 2, 5, 5, 5, 7, 7, 5, 5, 5
                // for levels 1 to 10.
                GameManager.Instance.LevelThreshold = 1;
            }
            

            // The player is placed on the position of the level's StartingPosition object at
            // start, so that object must be assigned for every level that can be loaded.
            player.transform.position = levels[0].StartingPosition.transform.position;
        }
        else if (GameManager.Instance.currentLevel == 2)
        {
            if (GameManager.Instance.isMode2)
            {
                GameManager.Instance.LevelThreshold = levels[1].EnemyCount;
            }
            else
            {
                GameManager.Instance.LevelThreshold = 2;
            }

            player.transform.position = levels[1].StartingPosition.transform.position;
        }
        else if (GameManager.Instance.currentLevel == 3)
        {
            if (GameManager.Instance.isMode2)
            {
                GameManager.Instance.LevelThreshold = levels[2].EnemyCount;
            }
            else
            {
                GameManager.Instance.LevelThreshold = 5;
            }
            player.transform.position = levels[2].StartingPosition.transform.position;
        }
        else if (GameManager.Instance.currentLevel == 4)
        {
            if (GameManager.Instance.isMode2)
            {
                GameManager.Instance.LevelThreshold = levels[3].EnemyCount;
            }
            else
            {
                GameManager.Instance.LevelThreshold = 5;
            }
            player.transform.position = levels[3].StartingPosition.transform.position;
        }
        else if (GameManager.Instance.currentLevel == 5)
        {
            if (GameManager.Instance.isMode2)
            {
                GameManager.Instance.LevelThreshold = levels[4].EnemyCount;
            }
            else
            {
                GameManager.Instance.LevelThreshold = 5;
            }
            player.transform.position = levels[4].StartingPosition.transform.position;
        }
        else if (GameManager.Instance.currentLevel == 6)
        {
            if (GameManager.Instance.isMode2)
            {
                GameManager.Instance.LevelThreshold = levels[5].EnemyCount;
            }
            else
            {
                // Level 6 raises the fixed threshold to 7, and level 7 keeps it.
                GameManager.Instance.LevelThreshold = 7;
            }
            player.transform.position = levels[5].StartingPosition.transform.position;
        }
        else if (GameManager.Instance.currentLevel == 7)
        {
            if (GameManager.Instance.isMode2)
            {
                GameManager.Instance.LevelThreshold = levels[6].EnemyCount;
            }
            else
            {
                GameManager.Instance.LevelThreshold = 7;
            }
            player.transform.position = levels[6].StartingPosition.transform.position;
        }
        else if (GameManager.Instance.currentLevel == 8)
        {
            if (GameManager.Instance.isMode2)
            {
                GameManager.Instance.LevelThreshold = levels[7].EnemyCount;
            }
            else
            {
                // From level 8 on, the fixed threshold drops back to 5.
                GameManager.Instance.LevelThreshold = 5;
            }
            player.transform.position = levels[7].StartingPosition.transform.position;
        }
        else if (GameManager.Instance.currentLevel == 9)
        {
            if (GameManager.Instance.isMode2)
            {
                GameManager.Instance.LevelThreshold = levels[8].EnemyCount;
            }
            else
            {
                GameManager.Instance.LevelThreshold = 5;
            }
            player.transform.position = levels[8].StartingPosition.transform.position;
        }
        else if (GameManager.Instance.currentLevel == 10)
        {
            if (GameManager.Instance.isMode2)
            {
                GameManager.Instance.LevelThreshold = levels[9].EnemyCount;
            }
            else
            {
                GameManager.Instance.LevelThreshold = 5;
            }
            // Level 10 is the last case handled, so levels needs ten entries to cover every branch
            // here.
            player.transform.position = levels[9].StartingPosition.transform.position;
        }
    }
}
