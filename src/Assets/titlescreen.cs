using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class titlescreen : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void StartGame()
    {
        // Loads by build index, so the scene order in the build matters.
        SceneManager.LoadScene(3);
    }
}
