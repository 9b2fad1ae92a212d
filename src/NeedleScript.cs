using UnityEngine;

/// <summary>
/// Moves along local negative x at 10 units per second and is destroyed after 1.2 seconds or on its
/// first collision.
/// </summary>
public class NeedleScript : MonoBehaviour
{
    // Start is called before the first frame update
    float speed;
    float ttl;
    float wait;
    void Start()
    {
        wait = 0.12f;
        speed = 10f;
        ttl = 1.2f;
    }

    // Update is called once per frame
    void Update()
    {
        // The collider stays off for the first 0.12 seconds after spawning.
        if (wait <= 0)
            GetComponent<BoxCollider2D>().enabled = true;
        wait -= Time.deltaTime;
        transform.Translate(-new Vector2(Time.deltaTime * speed, 0));
        ttl -= Time.deltaTime;
        if (ttl <= 0)
            Destroy(gameObject);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        Destroy(gameObject);
    }
}
