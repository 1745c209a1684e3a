/*
 * Drives the player's movement, pickups and laser. FixedUpdate writes input into the Rigidbody2D
 * velocity and allows a jump only when a downward raycast finds ground close below. It also resets
 * the level on a fall past deathBoundary. Collisions count egg and redbull items and report each
 * one to LevelManager, while a birb collision resets the level. Update runs the cooldown and tries
 * to fire, and both update methods stop once LevelManager sets gameOver.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour
{
    public float walkSpeed = 1.0f;
    public float jumpForce = 5f;
    public float speed;
    
    private Rigidbody2D rb;
    private SpriteRenderer sprite;
    private Vector2 moveVelocity;
    private int eggCount = 0;
    private int redbullCount = 0;
    public bool collide;
    public GameObject lvlManager;
    public GameObject laserPrefab;
    /// <summary>
    /// Because this starts at 3, no laser can fire in the first 3 seconds.
    /// </summary>
    private float cooldown = 3;
    private bool onCooldown = false;
    private float deathBoundary = -10;
    private bool dead = false;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        sprite = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if(GameObject.Find("LevelManager").GetComponent<LevelManager>().gameOver)
        {
            return;
        }
        Debug.Log(cooldown);
        cooldown -= Time.deltaTime;
        
        // After reaching 0, cooldown keeps falling below 0, so onCooldown stays false until a shot
        // sets it back to 3.
        if (cooldown <= 0) {
            onCooldown = false;
        } else {
            if (cooldown > 0) {
                onCooldown = true;
            }
        }

        if (!onCooldown) {
            FireLaser();
        }
        
    }

    void FixedUpdate() {
        if(GameObject.Find("LevelManager").GetComponent<LevelManager>().gameOver)
        {
            return;
        }

        if (transform.position.y < deathBoundary && !dead) {
            dead = true;
            GameManager.control.ResetLevel();
        }

        // The ray starts at the position minus the sprite's half-size, a corner of its bounds, and
        // has no length limit. The jump check below keeps only hits closer than 0.2 that are not
        // the player itself.
        RaycastHit2D hit = Physics2D.Raycast((Vector2)transform.position - (Vector2)sprite.bounds.extents, transform.TransformDirection(Vector3.down * 0.1f));

        Debug.DrawRay(transform.position - new Vector3(0.0f, 0.5f, 0.0f), Vector2.down * 0.1f, Color.red);
        Vector2 v = rb.velocity;
        if (Input.GetAxis("Vertical") > 0f && hit && hit.transform != transform && hit.distance < 0.2f) {
            Debug.Log(hit.transform.gameObject.name);
            v.y = jumpForce;
        }
        
        // Horizontal speed is replaced every step, while vertical speed is kept from physics
        // unless a jump sets it.
        v.x = Input.GetAxis("Horizontal") * walkSpeed;

        rb.velocity = v;
    }

    public int GetComponentCount() {
        return redbullCount + eggCount;
    }
    
    void FireLaser() {
        // Firing needs exactly 3 eggs and 1 redbull, so any other mix, including extra pickups,
        // blocks it. The laser spawns 3 units to the right of the player.
        if (Input.GetKeyDown("space") && (eggCount == 3 && redbullCount == 1)) {
            Debug.Log("LASER");
            Instantiate(laserPrefab, new Vector3(transform.position.x + 3, transform.position.y, 0), laserPrefab.transform.rotation);
            cooldown = 3;
            onCooldown = true;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.transform.CompareTag("egg"))
        {
            eggCount++;
            Destroy(collision.gameObject);
            GameObject.Find("LevelManager").GetComponent<LevelManager>().CreateComponent("egg");
        }
        else
        {
            if(collision.transform.CompareTag("redbull"))
            {
                redbullCount++;
                Destroy(collision.gameObject);
                GameObject.Find("LevelManager").GetComponent<LevelManager>().CreateComponent("redbull");
            } else
            {
                if (collision.transform.CompareTag("birb"))
                {
                    GameManager.control.ResetLevel();
                }
            }
        }
    }

}
