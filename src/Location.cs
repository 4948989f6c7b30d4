/*
 * Scene data for one playable location: covers, enemy spawn points, cutscene, start point, scene
 * objects and ground settings.
 */
using Skill.Framework.Sequence;
using UnityEngine;

public class Location : MonoBehaviour
{
    public CoverManager PlayerCovers;
    public SpawnLocation[] EnemyLocations;
    public EnemySpawner Spawner;
    public Matinee StartCutscene;
    public Transform PlayerStartPoint;
    public Cover SlipCover;
    public GameObject[] SceneObjects;
    public GroundMaterial PlayerGround;
    /// <summary>
    /// Read by GrenadeBullet to pick how high a grenade arc rises.
    /// </summary>
    public bool OutDoor = true;
}
