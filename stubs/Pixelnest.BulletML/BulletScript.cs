// Stand-in for the BulletML plug-in's script that moves one fired bullet.
using BulletMLLib;
using UnityEngine;

namespace Pixelnest.BulletML
{
    public class BulletScript : MonoBehaviour
    {
        /// <summary>
        /// The BulletMLLib bullet that moves this object, set by the BulletSourceScript that fired it.
        /// </summary>
        public Bullet bullet;

        void Update()
        {
            if (bullet == null)
            {
                return;
            }
            if (bullet.Update() == ERunStatus.Stop)
            {
                RemoveBullet();
                return;
            }
            transform.position = new Vector3(bullet.X / BulletSourceScript.Scale, bullet.Y / BulletSourceScript.Scale, transform.position.z);
        }

        /// <summary>
        /// Takes the bullet out of its pattern and destroys its object.
        /// </summary>
        public void RemoveBullet()
        {
            bullet = null;
            Destroy(gameObject);
        }
    }
}
