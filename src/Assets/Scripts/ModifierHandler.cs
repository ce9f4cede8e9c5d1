/*
 * Times buffs and debuffs: each Apply call starts a coroutine that logs the effect's start and,
 * after the given seconds, its end. No stat is changed here. The serialized fields let an effect
 * be set up in the Inspector, and ticking applyDebuff or applyBuff fires it once through Update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static GameControl;

public class ModifierHandler : MonoBehaviour
{
    [SerializeField] Debuffs debuff;
    [SerializeField] float debuffStrength;
    [SerializeField] float debuffDuration;
    [SerializeField] bool applyDebuff;

    [Space(5)]
    [SerializeField] Buffs buff;
    [SerializeField] float buffStrength;
    [SerializeField] float buffDuration;
    [SerializeField] bool applyBuff;

    public void ApplyDebuff(Debuffs debuff, float strength, float duration)
    {
        // Each call gets its own coroutine, so repeated or overlapping effects of the same kind
        // time out independently.
        StartCoroutine(DebuffTimer(debuff, strength, duration));
    }

    public void ApplyBuff(Buffs buff, float strength, float duration)
    {
        StartCoroutine(BuffTimer(buff, strength, duration));
    }

    IEnumerator DebuffTimer(Debuffs debuff, float strength, float duration)
    {
        Debug.Log("Applied " +  debuff.ToString() + " at " + strength + " strength for " + duration + " seconds.");
        // Strength is carried only into the log messages.
        yield return new WaitForSeconds(duration);
        Debug.Log("Effect " + debuff.ToString() + " at " + strength + " ended");
    }

    IEnumerator BuffTimer(Buffs buff, float strength, float duration)
    {
        Debug.Log("Applied " + buff.ToString() + " at " + strength + " strength for " + duration + " seconds.");
        yield return new WaitForSeconds(duration);
        Debug.Log("Effect " + buff.ToString() + " at " + strength + " ended");
    }

    private void Update()
    {
        if (applyDebuff)
        {
            // The flag is cleared first so the effect fires once per tick of the box.
            applyDebuff = false;

            ApplyDebuff(debuff, debuffStrength, debuffDuration);
            // If both flags are set in the same frame, the buff waits until the next Update.
            return;
        }

        if (applyBuff)
        {
            applyBuff = false;

            ApplyBuff(buff, buffStrength, buffDuration);
        }

    }
}
