/*
 * Menu-creatable asset type for enemies, adding nothing to the inherited NPC health.
 */
using UnityEngine;

namespace ProjectAsteroid
{
    [CreateAssetMenu(fileName = "EnemyData", menuName = "NPC/Enemy")]
    public class EnemyData : NPCData
    {
 

    }
}
