/*
 * Player controller driven by Input System callbacks. Movement sets a target angle from the stick
 * direction, and swim pushes the player along its facing direction. On press, shoot spawns a
 * bubble and grows it at the spawn point while held; on release it launches the bubble with
 * negative gravity so it floats up. Update applies the angle and, above y = 0, restores gravity
 * and zeroes the swimming force.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using TMPro;

public class Player_Movment_Script : MonoBehaviour
{
    private Rigidbody2D rb;

    public float boost = 1.0f;

    float angle;

    public GameObject bubble;
    public float scaleamount = 1;
    public float shotpower = 1;
    public Transform bubblespawn;

    GameObject currentbubble;

    public float _OxygenLevel = 100.0f;
    public bool _IsBlowingBubbles;
    public TextMeshProUGUI _Text;

    private bool isScaling;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // The stored angle is applied every frame, so the body keeps facing the last stick
        // direction after the stick is released.
        rb.SetRotation(angle);

        if(isScaling && currentbubble != null)
        {
            currentbubble.transform.position = bubblespawn.position;
            currentbubble.transform.localScale += new Vector3(scaleamount, scaleamount, 0) * Time.deltaTime;
        }

        if (gameObject.transform.position.y > 0)
        {
            rb.gravityScale = 0.5f;
            boost = 0f;
        }

        else
        {
            rb.gravityScale = 0.0f;
            boost = 6000f;
        }
    }

    public void Movement(InputAction.CallbackContext cx) 
    {
        if (cx.performed)
        {
            Vector2 movement = cx.ReadValue<Vector2>();
            // Atan2(x, y) measures the angle clockwise from the up axis, so input (0,1) gives 0; the
            // rotation turns anticlockwise, hence the minus.
            angle = -Mathf.Atan2(movement.x, movement.y) * Mathf.Rad2Deg;
        
        }

    }

    public void swim(InputAction.CallbackContext cx) 
    {
        // Scaled by deltaTime, the underwater boost of 6000 gives a push of about 100 per call at
        // a 1/60 s frame.
        rb.AddForce(gameObject.transform.up *  boost * Time.deltaTime);

    }

    public void shoot(InputAction.CallbackContext cx) 
    {
        if (cx.started)
        {
            currentbubble = Instantiate(bubble, bubblespawn.position, gameObject.transform.rotation);
            isScaling = true;
        }

        if (cx.canceled && currentbubble != null)
        {
            isScaling = false;
            currentbubble.GetComponent<Rigidbody2D>().AddForce(bubblespawn.up * shotpower * Time.deltaTime);
            currentbubble.GetComponent<Rigidbody2D>().gravityScale = -0.2f;
        }
    }
}
