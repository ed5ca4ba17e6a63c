// Stand-in for the BulletML plug-in's script that fires a pattern from its object.
using BulletMLLib;
using UnityEngine;

namespace Pixelnest.BulletML
{
    public class BulletSourceScript : MonoBehaviour
    {
        /// <summary>
        /// BulletML units in one world unit: at 50 frames a second, speed 1 crosses a 10-unit wide
        /// screen in 5 s, speed 2 in 2.5 s.
        /// </summary>
        public const float Scale = 25f;

        public TextAsset xmlFile;
        public GameObject bulletPrefab;

        /// <summary>
        /// True once the top actions have ended; set it to stop them. Fired bullets fly on.
        /// </summary>
        public bool IsEnded { get; set; }

        private Bullet source;

        /// <summary>
        /// Parses xmlFile (a missing reference throws here) and starts its top actions afresh.
        /// </summary>
        public void ParsePattern()
        {
            BulletMLNode pattern = BulletMLNode.ReadXml(xmlFile.text);
            source = new Bullet(pattern, transform.position.x * Scale, transform.position.y * Scale, AimTarget, Fire);
            IsEnded = false;
        }

        void Update()
        {
            if (source == null || IsEnded)
            {
                return;
            }
            source.X = transform.position.x * Scale;
            source.Y = transform.position.y * Scale;
            IsEnded = source.Update() != ERunStatus.Continue;
        }

        /// <summary>
        /// The player.
        /// </summary>
        private Vector2 AimTarget()
        {
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            return new Vector2(player.transform.position.x * Scale, player.transform.position.y * Scale);
        }

        private void Fire(Bullet bullet)
        {
            Vector2 move = bullet.DirectionToVector(bullet.Direction);
            Vector3 position = new Vector3(bullet.X / Scale, bullet.Y / Scale, bulletPrefab.transform.position.z);
            GameObject shot = (GameObject)Instantiate(bulletPrefab, position, Quaternion.Euler(0f, 0f, Mathf.Atan2(move.y, move.x) * Mathf.Rad2Deg));
            BulletScript script = shot.GetComponent<BulletScript>();
            if (script == null)
            {
                script = shot.AddComponent<BulletScript>();
            }
            script.bullet = bullet;
        }
    }
}
