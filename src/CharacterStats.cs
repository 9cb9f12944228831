/*
 * Holds a serialized health value in a shared asset; DealDamage subtracts from it without a lower
 * bound and logs the result.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "CharacterStats", menuName = "Character/ Stats")]
public class CharacterStats : ScriptableObject
{
    [SerializeField]
    private int health;

    public int Health { get => health; set => health = value; }

    public void DealDamage(int dmgAmount)
    { 
        health -= dmgAmount;
        Debug.Log(health);
    }

}
