/*
 * Horizontal input turns the object about z at turnSpeed degrees per second, and vertical input
 * moves it along its own up axis.
 */
using UnityEngine;

public class MoveScript : MonoBehaviour
{
    public float moveSpeed = 5.0f;
    public float turnSpeed = 10f;

    void Update()
    {
        float rotationAmount = Input.GetAxis("Horizontal") * turnSpeed * Time.deltaTime;
        transform.Rotate(0, 0, -rotationAmount);
        float moveAmount = Input.GetAxis("Vertical") * moveSpeed * Time.deltaTime;
        transform.Translate(0, moveAmount, 0);
    }
}
