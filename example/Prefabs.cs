// The host's part: the weapon prefabs that both the menu's shop and the player in space use, with
// the pooled shots and effects they fire.
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Builds the weapon prefabs with their shots and effects as component stacks on assets. Effect
    /// makes a sound-playing effect whose clip calls SetInactive at the clip's own length. Shot
    /// makes a trigger-collider projectile on the ammo layer that carries its speed, damage, pierce
    /// flag and hit effect. Weapons creates one hit effect and one muzzle flash shared by all three
    /// weapons, then builds Blaster, Laser and Plasma through Weapon. Weapon adds a Projectile_Ammo
    /// to the shot and attaches a shooting point at local x 0.5 holding the fire rate,
    /// bulletsInSequence and angleRange. Every shot and effect made here is appended to the list
    /// passed in.
    /// </summary>
    public static class Prefabs
    {
        /// <summary>A pooled effect that plays a random sound and goes back to its pool when its clip ends.</summary>
        public static GameObject Effect(string name, float length)
        {
            GameObject fx = Build.Prefab(name);
            fx.Add<SpriteRenderer>();
            fx.Add<AudioSource>(a => a.playOnAwake = false);
            fx.Add<SFX>();
            fx.Add<Animator>(a => a.clip = Build.Clip(length, length, "SetInactive"));
            fx.Add<Effect>(e => e.sfxToUse = new List<AudioClip> { Build.Sound(name + " 1"), Build.Sound(name + " 2") });
            return fx;
        }

        public static GameObject Shot(string name, string tag, float speed, float damage, bool pierce, GameObject hitEffect)
        {
            GameObject shot = Build.Prefab(name, tag);
            shot.layer = k.Layers.AMMO;
            shot.Add<SpriteRenderer>();
            shot.Add<AudioSource>(a => a.playOnAwake = false);
            shot.Add<SFX>();
            shot.Add<Rigidbody2D>();
            shot.Add<CircleCollider2D>(c => { c.isTrigger = true; c.radius = 0.1f; });
            shot.Add<Ammo>(a => { a.ammo_Speed = speed; a.ammo_Damage = damage; a.pierce = pierce; a.hitEffect = hitEffect; a.hitSfxs = new[] { Build.Sound("Hit") }; });
            return shot;
        }

        /// <summary>The weapon prefabs, in the bank's order; their shots and effects are added to pooled.</summary>
        public static GameObject[] Weapons(List<GameObject> pooled)
        {
            GameObject hit = Effect("Hit Effect", 0.2f);
            GameObject flash = Effect("Muzzle Flash", 0.1f);
            pooled.Add(hit);
            pooled.Add(flash);
            return new[]
            {
                Weapon("Blaster", 0f, 0, true, Shot("Blaster Shot", "Player_Ammo", 600f, 1f, false, hit), flash, 0.3f, 1, 4f, pooled),
                Weapon("Laser", 0f, 500, false, Shot("Laser Shot", "Player_Ammo", 800f, 1f, false, hit), flash, 0.5f, 3, 2f, pooled),
                Weapon("Plasma", 0.05f, 2000, false, Shot("Plasma Shot", "Player_Ammo", 400f, 2f, true, hit), flash, 0.6f, 1, 30f, pooled)
            };
        }

        static GameObject Weapon(string name, float unlock, int price, bool byDefault, GameObject shot, GameObject flash, float rate, int sequence, float spread, List<GameObject> pooled)
        {
            pooled.Add(shot);
            shot.Add<Projectile_Ammo>();
            GameObject weapon = Build.Prefab(name);
            weapon.Add<Weapon>(w => { w.weaponPrefsKey = name; w.difficultyToUnlock = unlock; w.priceToBuy = price; w.boughtByDefault = byDefault; });
            GameObject point = Build.Obj("Shooting Point", weapon.transform).At(0.5f, 0f);
            point.Add<ParticleSystem>();
            point.Add<AudioSource>(a => a.playOnAwake = false);
            point.Add<SFX>();
            point.Add<WeaponShootingPoint>(p =>
            {
                p.defaultBulletPrefab = shot;
                p.muzzleFlashPrefab = flash;
                p.rateOfFire = rate;
                p.bulletsInSequence = sequence;
                p.sequenceRateOfFire = 0.05f;
                p.angleRange = spread;
                p.particlesPerShot = 2;
            });
            point.Add<WeaponStationaryBonus>(b => b.maxDelta = 0.05f);
            return weapon;
        }
    }
}
