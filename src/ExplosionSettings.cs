/*
 * Static per-type damage table for explosions. Item code overwrites the player entries with Set
 * according to upgrade levels. Each explosion copies its type's damage through Apply just before
 * it goes off. The table is built on first use and kept for the life of the process, so values set
 * once stay for later explosions.
 */
using Skill.Framework.Dynamics;
using UnityEngine;

public class ExplosionSettings : MonoBehaviour
{
    private class ExpSettings
    {
        public ExplosionType Type;
        public float Damage = 100f;
    }

    /// <summary>
    /// Four entries, looked up by a linear search; the player types start at the default of 100.
    /// </summary>
    private static ExpSettings[] _Settings;

    private static void ValidateSettings()
    {
        if (_Settings == null)
        {
            _Settings = new ExpSettings[]
                          {
                              new ExpSettings(){Type=ExplosionType.PlayerGrenade},
                              new ExpSettings(){Type=ExplosionType.PlayerMortar},
                              new ExpSettings(){Type=ExplosionType.EnemyGrenade,Damage=100f},
                              new ExpSettings(){Type=ExplosionType.EnemyRpg,Damage=120f},
                          };
        }
    }

    private static ExpSettings GetSettings(ExplosionType type)
    {
        ValidateSettings();
        for (int i = 0; i < _Settings.Length; i++)
        {
            if (_Settings[i].Type == type)
            {
                return _Settings[i];
            }
        }
        // Returns null when no entry has the given type.
        return null;
    }

    public static void Set(ExplosionType type, float damage)
    {
        Set(GetSettings(type), damage);
    }

    private static void Set(ExpSettings settings,float damage)
    {
        settings.Damage = damage;
    }

    public static void Apply(ExplosionType type, Explosion explosion)
    {
        Apply(explosion, GetSettings(type));
    }


    private static void Apply(Explosion explosion, ExpSettings settings)
    {
        // Overwrites the explosion's own damage with the table value before any wave scaling.
        explosion.Damage = settings.Damage;
        if (settings.Type==ExplosionType.EnemyRpg||settings.Type==ExplosionType.EnemyGrenade)
        {
            // Enemy explosions gain 10% of their base per wave: an EnemyRpg at wave 3 deals 120 +
            // 120 × 0.3 = 156.
            explosion.Damage += settings.Damage * (EnemySpawnerFeed.Instance.WaveNumber*0.1f);
        }
    }
}
