using UnityEngine;

public class Laser : MonoBehaviour
{
    public float change = 0.15f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Moves a fixed amount per rendered frame, so speed depends on frame rate.
        this.transform.position = new Vector2(this.transform.position.x + change, this.transform.position.y);
    }

}
