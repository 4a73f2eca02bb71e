using UnityEngine;

public class CameraScript : MonoBehaviour
{
    public Transform Player;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 cameraPosition = transform.position;
        // Only y follows the player; x is fixed and z stays at -10 so the camera sits in front of
        // the 2D plane.
        transform.position = new Vector3(transform.position.x, Player.position.y, -10);
        // Horizontal wraparound: past 9.15 the player reappears at -10, and past -10 at 9.15.
        if (Player.position.x > 9.15) {
                Player.position = new Vector3(-10, cameraPosition.y, Player.position.z);
            }
        if (Player.position.x < -10) {
                Player.position = new Vector3(9.15f, cameraPosition.y, Player.position.z);
            }
    }
}
