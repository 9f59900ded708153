/*
 * Health starts at 100 and each TakeDamage call subtracts its amount.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour
{
    public float health = 100;

    public void TakeDamage(float amount)
    {
        health -= amount;
    }

    public float RemainingHealth()
    {
        return health;
    }
}
