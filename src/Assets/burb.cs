/*
 * Moves a bird back and forth around its starting x and destroys it when a laser hits it, adding
 * to the score.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class burb : MonoBehaviour
{
    public float bound = 7.5f;
    private float direction = 1;
    private float initialX;
    private float change;

    void Start()
    {
        initialX = this.transform.position.x;
        // Gives each bird its own speed of 0.01 to 0.04 units per physics step.
        change = UnityEngine.Random.Range(1f, 4f) / 100f;
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void FixedUpdate() {
        // Direction flips once the bird is more than bound units from its start on either side.
        // The check runs before the move, so the bird goes one step past the bound.
        if (this.transform.position.x > initialX + bound || this.transform.position.x < initialX - bound) {
            direction *= -1;
        }
        this.transform.position = new Vector2(this.transform.position.x + change * direction, this.transform.position.y);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(GameObject.Find("LevelManager").GetComponent<LevelManager>().gameOver)
        {
            return;
        }
        if(collision.transform.CompareTag("LASER"))
        {
            Destroy(this.transform.gameObject);
            GameManager.control.KillBirb();
            GameObject.Find("LevelManager").GetComponent<LevelManager>().UpdateScore();
            return;
        } else {
            Debug.Log("TAG: " + collision.transform.tag);
        }
    }
}
