/*
 * Holds the data of one bullet hit; the box pushes the hit transform's Rigidbody with the bullet
 * force, applied at the hit point.
 */
using UnityEngine;

namespace AnimFollow {
    public class BulletHitInfo_AF {
        public Transform hitTransform;
        public Vector3 hitPoint;
        public Vector3 bulletForce;
        public Vector3 hitNormal;

        public BulletHitInfo_AF() {
        }
    }

    public class BoxHitByBullet_AF : MonoBehaviour {
        private void HitByBullet(BulletHitInfo_AF bulletHitInfo) {
            bulletHitInfo.hitTransform.GetComponent<Rigidbody>().AddForceAtPosition(bulletHitInfo.bulletForce, bulletHitInfo.hitPoint);
        }
    }
}
