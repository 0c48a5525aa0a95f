/*
 * Applies damage to the Status on a parent object when a bullet hits, then plays impact audio at
 * the hit point and runs the base handling.
 */
using UnityEngine;

public class Hit_Body : AS_BulletHiter {
    public override void OnHit(RaycastHit hit, AS_Bullet bullet) {
        print("on hit called: " + bullet);
        if (bullet && RootObject.GetComponent<Status>()) {
            GetComponentInParent<Status>().ApplyDamage(bullet.Damage,
                bullet.transform.forward * bullet.HitForce, Random.Range(0, 2));
        } else {
            // Without a bullet, a fixed 20 damage is applied along world forward; the integer
            // Random.Range gives 0 or 1.
            GetComponentInParent<Status>().ApplyDamage(20, Vector3.forward, Random.Range(0, 2));
        }
        AddAudio(hit.point);
        base.OnHit(hit, bullet);
    }
}
