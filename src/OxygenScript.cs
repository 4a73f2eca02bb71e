/*
 * Drains oxygen each physics step, ten times faster while the left mouse button is held, and shows
 * the value as text. It refills to 100 while inside an Air-tagged trigger and loads scene 2 when
 * oxygen reaches 0.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class OxygenScript : MonoBehaviour
{

    public float _OxygenLevel = 100.0f;
    public bool _IsBlowingBubbles;
    public TextMeshProUGUI _Text;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void FixedUpdate()
    {

        _Text.text = _OxygenLevel + "";
        // At the default 50 steps per second, idle drain is 3.5 per second, which empties a full
        // tank in about 28.6 seconds.
        if (!_IsBlowingBubbles)
        {
            _OxygenLevel -= 0.07f;
        }
        if (_IsBlowingBubbles)
        {
            _OxygenLevel -= 0.7f;
        }
       if (Input.GetKey(KeyCode.Mouse0))
        {
            _IsBlowingBubbles = true;
        }
       else
        {
            _IsBlowingBubbles = false;
        }

       if(_OxygenLevel <= 0)
        {
            SceneManager.LoadScene(2);
        }
     }


    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "Air")
        {
            _OxygenLevel = 100;
        }
    }
}
