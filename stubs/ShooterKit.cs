// Stand-ins for the first-person shooter kit that the game is built on (FPSPlayer, FPSController,
// TouchScreenVal, GunHanddle, AS_Bullet, AS_BulletHiter): not the kit's code, only what the game's
// scripts call, written from their use. The gun fires along the player's aim by Physics.Raycast.
using System;
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public GameObject gunMesh;
}

/// <summary>
/// Turns the player: yaw by the aim's x, pitch by its y (a positive pitch looks down, as Unity's
/// x angle does).
/// </summary>
public class FPSController : MonoBehaviour
{
    public float jumpHeight = 1f;
    float yaw, pitch;
    bool jumping;

    public void Aim(Vector2 aim)
    {
        yaw += aim.x;
        pitch += aim.y;
        transform.rotation = Quaternion.Euler(pitch, yaw, 0f);
    }

    /// <summary>
    /// Hops up while the button is held and comes down when it is let go.
    /// </summary>
    public void Jump(bool pressed)
    {
        if (pressed == jumping)
            return;
        jumping = pressed;
        transform.position += Vector3.up * (pressed ? jumpHeight : -jumpHeight);
    }
}

/// <summary>
/// A touch area on the screen.
/// </summary>
[Serializable]
public class TouchScreenVal
{
    public Rect ButtonArea;

    bool Touched() { return Driver.TouchCount == 1 && ButtonArea.Contains(Driver.TouchPosition); }

    /// <summary>
    /// This frame's drag of a touch in the area.
    /// </summary>
    public Vector2 OnDragDirection(bool isMove) { return Touched() ? Driver.DragDelta : Vector2.zero; }

    /// <summary>
    /// The touch's offset from the area's centre.
    /// </summary>
    public Vector2 OnTouchDirection(bool isMove) { return Touched() ? Driver.TouchPosition - ButtonArea.center : Vector2.zero; }

    /// <summary>
    /// The area has no picture of its own here: nothing is drawn.
    /// </summary>
    public void Draw() { }
}

public class AS_Bullet : MonoBehaviour
{
    public int Damage = 50;
    public float HitForce = 10f;
}

/// <summary>
/// What a bullet can strike; RootObject is the body it belongs to.
/// </summary>
public class AS_BulletHiter : MonoBehaviour
{
    public GameObject RootObject;

    public virtual void OnHit(RaycastHit hit, AS_Bullet bullet) { }

    /// <summary>
    /// Plays the hit sound where this part has one.
    /// </summary>
    public void AddAudio(Vector3 point)
    {
        AudioSource audio = GetComponent<AudioSource>();
        if (audio)
            audio.Play();
    }
}

/// <summary>
/// Fires its bullet from the player along the player's aim; the part struck gets OnHit.
/// </summary>
public class GunHanddle : MonoBehaviour
{
    public AS_Bullet Bullet;
    public float Range = 1000f;

    public void Shoot()
    {
        Bullet.transform.position = transform.position;
        Bullet.transform.rotation = transform.rotation;
        RaycastHit hit;
        if (Physics.Raycast(transform.position, transform.forward, out hit, Range))
        {
            AS_BulletHiter hiter = hit.collider.GetComponent<AS_BulletHiter>();
            if (hiter)
                hiter.OnHit(hit, Bullet);
        }
    }
}
