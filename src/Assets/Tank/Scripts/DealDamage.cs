/*
 * Turns a flag into one damage call: on the frame after dealDamage is set, the flag is cleared and
 * damageToDeal goes to Deaths.DamageTank on this object.
 */
using UnityEngine;

public class DealDamage : MonoBehaviour
{
    public bool dealDamage = false;
    public bool isTankDamage = false;
    public float damageToDeal = 0;
    public int penetrated = 0;
    Initialization tank;

    void Awake()
    {
        tank = GetComponent<Initialization>();
    }

    void Update()
    {
        if (dealDamage)
        {
            dealDamage = false;
            GetComponent<Deaths>().DamageTank(damageToDeal, isTankDamage);
        }
    }
}
