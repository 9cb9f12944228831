/*
 * Abstract base asset that stores an NPC health value behind a plain property.
 */
using UnityEngine;

namespace ProjectAsteroid
{
    public abstract class NPCData : ScriptableObject
    {
        [SerializeField]
        private int npcHealth;

        public int NpcHealth { get => npcHealth; set => npcHealth = value; }

    }
}
