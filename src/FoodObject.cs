/*
 * Declares IBubbleable and a food item that picks a random type from objectTypesList at Start and
 * shows its sprite. When Bubble() is called, the item hides itself and disables its collider. It
 * then spawns the bubbledObject prefab carrying the same type and reappears five seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Object that represents the orders that you have to catch
public interface IBubbleable
{
    public void Bubble();
}
public class FoodObject : MonoBehaviour, IBubbleable
{
    public List<OrderScriptableObject> objectTypesList;
    [ReadOnlyInspector] public OrderScriptableObject objectType;

    // Bubbled variant
    public GameObject bubbledObject;

    // Components
    private SpriteRenderer spriteRenderer;
    private Collider2D objCollider;

    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        objCollider = GetComponent<Collider2D>();
    }
    private void Start()
    {
        // Integer Random.Range excludes the upper bound, so indexes 0 to Count-1 can be picked; an
        // empty list throws here.
        objectType = objectTypesList[Random.Range(0, objectTypesList.Count)];
        spriteRenderer.sprite = objectType.orderSprite;
    }

    // What to do when hit by a bubble
    public void Bubble()
    {
        ToggleObject();
        BubbledObject newObj = Instantiate(bubbledObject, transform.position, Quaternion.identity).GetComponent<BubbledObject>();
        // Instantiate runs Awake at once but Start later, so the type is set before the new
        // object's Start reads it.
        newObj.objectType = this.objectType;
        StartCoroutine(ReenableAfterTime(5.0f));
    }
    IEnumerator ReenableAfterTime(float time)
    {
        yield return new WaitForSeconds(time);

        objCollider.enabled = true;
        spriteRenderer.enabled = true;
    }

    public void ToggleObject()
    {
        objCollider.enabled = false;
        spriteRenderer.enabled = false;
    }
}
