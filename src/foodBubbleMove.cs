/*
 * Moves the object by foodBubble units per second in local space, upward by default.
 */
using UnityEngine;

public class foodBubbleMove : MonoBehaviour
{
    public Vector3 foodBubble = new Vector3(0f, 1f, 0f);
       

    void Start()
    {
        
    }

    void Update()
    {
        transform.localPosition += foodBubble * Time.deltaTime;
       

    }
}
