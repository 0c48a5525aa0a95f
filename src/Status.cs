using UnityEngine;

/// <summary>
/// The enemy's health, on its root. hp starts at 100, so TerrorBehaviour reads any wound as
/// injured.
/// </summary>
public class Status : MonoBehaviour {

    public int hp = 100;

    /// <summary>
    /// Lowers hp while the enemy is alive. A hit that leaves it alive plays its hit reaction; the
    /// one that takes it to 0 or below plays its death once and counts the kill.
    /// </summary>
    public void ApplyDamage(int damage, Vector3 force, int reaction)
    {
        if (hp <= 0)
            return;
        hp -= damage;
        if (hp > 0)
        {
            SendMessage("HittedAction");
        }
        else
        {
            SendMessage("DeadAction");
            FindObjectOfType<Controller>().UpdateEnemyCount();
        }
    }
}
