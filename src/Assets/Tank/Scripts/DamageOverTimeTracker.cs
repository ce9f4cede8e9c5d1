/*
 * Deals delayHits damage ticks, damageDelay seconds apart, to the Deaths component on the root
 * object, then destroys itself; with zero ticks it is destroyed at once.
 */
using UnityEngine;
using System.Collections;

public class DamageOverTimeTracker : MonoBehaviour
{
    public int delayHits;
    public int damageRate;
    public float damageDelay;
    public bool ignoreArmor;
    public int damageRange;

    void Start()
    {
        StartCoroutine("Damage");
    }

    IEnumerator Damage()
    {
        for (int i = 0; i < delayHits; i++)
        {
            if (ignoreArmor)
            {
                transform.root.GetComponent<Deaths>().DamageTank(damageRate, true, true);
            }
            else
            {
                // Armor-affected ticks add 0 to damageRange - 1, since the int overload of
                // Random.Range excludes its maximum.
                transform.root.GetComponent<Deaths>().DamageTank(damageRate + Random.Range(0, damageRange), true, false);
            }
            yield return new WaitForSeconds(damageDelay);
        }
        Destroy(gameObject);
    }
}
