/*
 * Scroll button for the inventory: while held, it moves movingPart vertically each frame, within
 * bounds set by the inventory size.
 */
using UnityEngine;

public class InventoryScroll : MonoBehaviour
{
    [SerializeField] private Transform movingPart;
    public float scrollSpeed = 2.5f;
    public bool isTop;
    public bool scrolling;

    public void Scroll(bool start)
    {
        if (start)
        {
            scrolling = true;
        }
        else
        {
            scrolling = false;
        }
    }

    private void Start()
    {
        if (isTop)
        {
            // The top button moves the other way, so both buttons can share one positive speed
            // value.
            scrollSpeed *= -1;
        }
    }

    void Update()
    {
        if (scrolling)
        {
            // Clamped between 110 and 110 + 90 * (rows / 10 - 1) with integer division; 30 rows
            // give 30 / 10 = 3 and a top limit of 290.
            movingPart.localPosition = new Vector3(0, Mathf.Clamp(movingPart.localPosition.y + scrollSpeed, 110, 110 + (90 * (transform.root.GetComponent<Inventory>().WeaponCount.GetLength(0) / 10 - 1))), 0);
        }
    }
}
