/*
 * Moves a fired projectile along its direction, enables its circle collider after a short delay
 * and destroys itself 0.7 s after that or on any collision. PlayerScript calls SetDirection right
 * after Instantiate to set power, delay and sprite rotation; until then the direction is zero and
 * it stays still. On hitting an Enemy-tagged object it passes its power to EnemyScript.TakeDamage.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    // Start is called before the first frame update
    Vector2 direction;
    float timeElapsed;
    public float speed;
    float colliderDelay;
    int Power;
    public GameObject sprite;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(direction * Time.deltaTime * speed);
        timeElapsed += Time.deltaTime;
        // The collider enables after colliderDelay, and the projectile is destroyed 0.7 seconds later.
        if (timeElapsed > 0.7 + colliderDelay)
            Destroy(gameObject);
        if(timeElapsed > colliderDelay)
            GetComponent<CircleCollider2D>().enabled = true;
    }

    public void SetDirection(float x, float y, int power)
    {
        Power = power;
        direction = new Vector2(x, y);
        // The delay depends on vertical aim: 0.1 s downward, 0.04 s upward, 0.06 s level.
        colliderDelay = 0.06f;
        if (y < 0)
            colliderDelay = 0.1f;
        else if (y > 0)
            colliderDelay = 0.04f;
        print(Vector2.Angle(new Vector2(0, 0), direction));
        float angle = 0f;
        // One of eight sprite rotations is chosen from the signs of x and y, e.g. x > 0 and y < 0
        // gives 135 degrees, x = 0 and y > 0 gives -90.
        if (x == 0)
            if (y > 0)
                angle = -90;
            else
                angle = 90;
        else if (y == 0)
            if (x > 0)
                angle = 180;
            else
                angle = 0;        
        else if (x > 0)
            if (y > 0)
                angle = -135;
            else
                angle = 135;            
        else if (y > 0)
            angle = -45;
        else
            angle = 45;
        sprite.transform.rotation = Quaternion.Euler(0, 0, angle);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.CompareTag("Enemy"))
        {
            collision.transform.GetComponent<EnemyScript>().TakeDamage(Power);
        }
        Destroy(gameObject);
    }
}
