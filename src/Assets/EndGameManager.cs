using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndGameManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The Finish-tagged object's second child must hold a Text component.
        GameObject.FindGameObjectWithTag("Finish").transform.GetChild(1).GetComponent<Text>().text = "SCORE: " + GameManager.control.GetScore();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

     public void Restart()
    {
        // The load completes after this frame, so RestartGame runs before the new scene starts.
        SceneManager.LoadScene(0);
        GameManager.control.RestartGame();
    }
}
