/*
 * Keeps lives, score and level count in one object that survives scene loads and is reached
 * through the static control field. Other scripts report deaths, kills and cleared levels, and it
 * picks the next scene by build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    private int numberOfLives;
    private int score;
    public int currentLevel;
    private int lastLevel = 2;
    public static GameManager control;
    private void Start()
    {
        // Start sets the static reference, so control stays null until this object's Start has
        // run.
        control = this;
        DontDestroyOnLoad(transform);
        numberOfLives = 5;
        score = 0;
        currentLevel = 1;
    }



    private void Update()
    {
    }

    public void ResetLevel()
    {
        if (PlayerOutOfLives())
        {
            EndGame();
        }
        else
        {
            // Lives drop only while above zero; at zero a reset ends the game instead.
            numberOfLives--;
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }

    public bool PlayerOutOfLives()
    {
        return numberOfLives == 0;
    }

    public void EndGame()
    {
        SceneManager.LoadScene(1);
    }
    public int GetLives()
    {
        return numberOfLives;
    }
    public int GetScore()
    {
        return score;
    }
    public void KillBirb()
    {
        score = score + 200;
    }
    public int GetCurrentLevel()
    {
        return currentLevel;
    }

    public void ClearedLevel()
    {
        currentLevel++;
        Debug.Log(currentLevel);
        // With lastLevel 2, clearing level 2 makes currentLevel 3, which loads build index 2
        // instead of the next scene.
        if (currentLevel > lastLevel)
        {
            SceneManager.LoadScene(2);
        }
        else
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex+1);
        }


    }

    public void RestartGame()
    {
        // Only the counters are reset; no scene is loaded here.
        numberOfLives = 5;
        score = 0;
        currentLevel = 1;

    }




}
