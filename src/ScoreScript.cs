using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScoreScript : MonoBehaviour
{
   

    public TextMeshProUGUI ScoreText;
    public TextMeshProUGUI LivesText;
    public int _Score = 0;
    public int _Lives;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Labels refresh every frame because other scripts change _Score and _Lives directly.
        ScoreText.text = _Score + "";
        LivesText.text = _Lives + "";



      }


}
