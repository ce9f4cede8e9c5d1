/*
 * Floating damage label spawned by Deaths. It faces the main camera every frame, turns its
 * collider on after 0.2 seconds, and destroys itself after a damage-scaled lifetime or once it
 * falls below y = -100.
 */
using UnityEngine;
using TMPro;
using System.Collections;

public class DamageNumber : MonoBehaviour
{
    public float damage = 0;
    public Initialization tank;
    private float damageScale = 0;
    private float timeScale = 0;

    void Start()
    {
        // Damage as a share of max health sets the label's size and lifetime: 20 out of 200 gives
        // font size 10 and 1 second, and tiny hits still get size 5.
        damageScale = Mathf.Clamp((damage / tank.healthMax) * 100, 5, 25);
        GetComponent<TextMeshPro>().fontSize = damageScale;
        timeScale = Mathf.Clamp((damage / tank.healthMax) * 10, 1, 2);
        GetComponent<TextMeshPro>().text = damage.ToString();
        StartCoroutine("ActivatePhysics");
    }

    void Update()
    {
        transform.LookAt(Camera.main.transform);
        transform.Rotate(0, 180, 0);
        if (transform.position.y <= -100)
        {
            Destroy(gameObject);
        }
    }

    IEnumerator ActivatePhysics()
    {
        yield return new WaitForSeconds(0.2f);
        GetComponent<SphereCollider>().enabled = true;
        yield return new WaitForSeconds(timeScale);
        Destroy(gameObject);
    }
}
