/*
 * Keeps a level's progress and its UI canvas. Start sets level-specific values and writes the
 * lives and level text. FixedUpdate watches the player's x against endCoordinate and, once it is
 * reached, sets gameOver and shows the cleared message. Update then hands control to GameManager
 * on a left click. Player and burb call CreateComponent and UpdateScore, and read gameOver to halt
 * their own updates.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
    public GameObject player;
    public float endCoordinate;
    public bool gameOver = false;
    // Start is called before the first frame update
    void Start()
    {
        // Level 2 overrides the inspector's end point and raises the jump force of the Player on
        // the object named Remote.
        if (GameManager.control.currentLevel == 2) {
            endCoordinate = 890;
            GameObject.Find("Remote").GetComponent<Player>().jumpForce = 10;
        }
        var lives = "LIVES: " + GameManager.control.GetLives();
        var lvl = "LEVEL: " + GameManager.control.GetCurrentLevel();
        GameObject.FindGameObjectWithTag("lvlcanvas").transform.GetChild(0).GetComponent<Text>().text = lives;
        GameObject.FindGameObjectWithTag("lvlcanvas").transform.GetChild(2).GetComponent<Text>().text = lvl;
    }

    // Update is called once per frame

    void Update()
    {
        // Only ClearedLevel sets gameOver, so clicks before the end point is reached do nothing.
        if (Input.GetMouseButtonDown(0) && gameOver) {
            GameManager.control.ClearedLevel();
        }
    }

    void FixedUpdate() {
        // The gameOver check stops this from running again after the level is won.
        if (player.transform.position.x >= endCoordinate && !gameOver) {
            Debug.Log("LEVEL WON");
            ClearedLevel();
        }
    }

    private void ClearedLevel() {
        gameOver = true;
        GameObject.FindGameObjectWithTag("lvlcanvas").transform.GetChild(3).GetComponent<Text>().text = "LEVEL CLEARED";
        GameObject.FindGameObjectWithTag("lvlcanvas").transform.GetChild(4).GetComponent<Text>().text = "CLICK TO CONTINUE";
    }

    public void CreateComponent(string type)
    {
        int compCount = GameObject.Find("Remote").GetComponent<Player>().GetComponentCount();
        // If that Player has just collided, its count already includes the new item. So the first
        // pickup gives compCount 1 and fills child 5, and a count of 4 or more changes nothing.
        if(type == "egg" && compCount < 4)
        {
            var eggTexture = Resources.Load("icons/BadEggV2") as Texture;
            GameObject.FindGameObjectWithTag("lvlcanvas").transform.GetChild(4+compCount).GetComponent<RawImage>().color = Color.white;
            GameObject.FindGameObjectWithTag("lvlcanvas").transform.GetChild(4+compCount).GetComponent<RawImage>().texture = eggTexture;
        } else
        if(compCount < 4)
        {
            var redbullTexture = Resources.Load("icons/Red_Bull 1") as Texture;
            GameObject.FindGameObjectWithTag("lvlcanvas").transform.GetChild(4+compCount).GetComponent<RawImage>().color = Color.white;
            GameObject.FindGameObjectWithTag("lvlcanvas").transform.GetChild(4+compCount).GetComponent<RawImage>().texture = redbullTexture;
        }
    }

    public void UpdateScore()
    {
        GameObject.FindGameObjectWithTag("lvlcanvas").transform.GetChild(3).GetComponent<Text>().text = "SCORE: " + GameManager.control.GetScore();
    }
}
