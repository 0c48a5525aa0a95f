/*
 * Handles head hits like body hits, but multiplies the bullet's damage by damageX, with a fixed
 * fallback of 50.
 */
using UnityEngine;

public class Hit_Head : AS_BulletHiter {
    public int damageX = 2;
    public override void OnHit(RaycastHit hit, AS_Bullet bullet) {
        print("head shot");
        if (bullet && RootObject.GetComponent<Status>()) {
            // For example, a bullet Damage of 10 with damageX 2 applies 20 damage.
            GetComponentInParent<Status>().ApplyDamage(bullet.Damage * damageX,
                bullet.transform.forward * bullet.HitForce, Random.Range(0, 2));
        } else {
            GetComponentInParent<Status>().ApplyDamage(50, Vector3.forward, Random.Range(0, 2));
        }
        AddAudio(hit.point);
        base.OnHit(hit, bullet);
    }

}
