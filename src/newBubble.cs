/*
 * When touched by an object tagged bubble, it hides its sprite and disables its collider. It
 * schedules re-enabling after five seconds only when both spawn fields are assigned; otherwise it
 * stays hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class newBubble : MonoBehaviour
{

    public GameObject objectToSpawn;
    public GameObject spawnAtObject;
    private Collider2D collider2D;
    private SpriteRenderer spriteRenderer;
    void Start()
    {
        collider2D = GetComponent<Collider2D>();  
        spriteRenderer = GetComponent<SpriteRenderer>();

    }

    

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("bubble"))
        {
            // With the collider disabled, no further triggers fire until it is re-enabled.
            collider2D.enabled = false;
            spriteRenderer.enabled = false;

            if (objectToSpawn != null && spawnAtObject != null)
            {
                StartCoroutine(ReenableAfterTime(5.0f));
            }
            
        }
    }
    IEnumerator ReenableAfterTime(float time)
    {
        yield return new WaitForSeconds(time);

        collider2D.enabled = true;
        spriteRenderer.enabled = true;
    }
}
