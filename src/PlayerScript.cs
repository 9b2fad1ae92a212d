/*
 * Drives the player each frame: reads input when allowed, snaps it to eight directions, picks a
 * walk animation and sets the rigidbody velocity. Three countdown timers gate input: BeenHit (hit
 * blink), LockControls (after firing) and teleporting (a fast dash). Firing and teleporting each
 * spend one MP held by the UIScript on the UI object, which also stores HP and feathers. Trigger
 * and collision callbacks apply pickups, area loading and damage.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerScript : MonoBehaviour
{
    Rigidbody2D rb;
    Animator anim;
    /// <summary>
    /// Last nonzero movement direction, starting as up (0,1); it aims projectiles and the teleport
    /// dash.
    /// </summary>
    float xLastDir;
    float yLastDir;
    bool dead;
    public float speed;
    public GameObject UI;
    float BeenHit;
    float LockControls;
    float teleporting;
    public Object Projectile;
    public ParticleSystem ps_HealthPickup;
    public ParticleSystem ps_Teleport;
    AudioSource audioSource;
    /// <summary>
    /// Fixed slots: 0 health pickup, 1 feather, 2 death, 3 hurt; at least four entries are needed.
    /// </summary>
    public AudioClip[] audioClips;
    // Start is called before the first frame update
    void Start()
    {
        dead = false;
        xLastDir = 0;
        yLastDir = 1;
        BeenHit = 0;
        LockControls = 0;
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();

    }

    // Update is called once per frame
    void Update()
    {
        float xdir = 0, ydir = 0;

        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        // Reset to opaque every frame so the hit blink below hides the sprite only on chosen
        // frames.
        sr.color = new Color(1, 1, 1, 1);
        if(dead)
        {
            teleporting = 0;
            BeenHit = 0;
        }
        if (teleporting > 0)
            teleporting -= Time.deltaTime;
        // Input is read only once BeenHit has fallen below 0.5, so for about the first half second
        // of the 1 s hit timer the player cannot act.
        if (BeenHit < 0.5 && LockControls <= 0 && teleporting <= 0 && !dead)
        {
            // On the teleport press frame no axes are read, so xdir and ydir stay 0 and the dash
            // uses the last direction.
            if (Input.GetButtonDown("Fire2") && UI.GetComponent<UIScript>().MP > 0)
            {
                UI.GetComponent<UIScript>().MP--;
                teleporting = 0.05f;
            }
            else {
                xdir = Input.GetAxis("Horizontal");
                ydir = Input.GetAxis("Vertical");
                if (Input.GetButtonDown("Fire1") && UI.GetComponent<UIScript>().MP > 0)
                {
                    {
                        UI.GetComponent<UIScript>().MP--;
                        LockControls = 0.5f;
                        GameObject newBullet = (GameObject)Instantiate(this.Projectile, transform.position, Quaternion.identity);
                        // Power grows with feathers by integer division: 0 to 4 feathers give 1, 5
                        // to 9 give 2.
                        newBullet.GetComponent<Projectile>().SetDirection(xLastDir, yLastDir, UI.GetComponent<UIScript>().feathers / 5 + 1);
                    }
                }
            }
        }
        if(BeenHit > 0)
        {
            // The truncated BeenHit * 15 changes parity about 15 times a second; even values hide
            // the sprite, e.g. 0.85 gives 12 (hidden), 0.9 gives 13 (shown).
            if ((int)(BeenHit * 15) % 2 == 0)
                sr.color = new Color(1, 1, 1, 0);
            BeenHit -= Time.deltaTime;
        }
        if (LockControls > 0)
            LockControls -= Time.deltaTime;
        // Diagonals use 0.7071 per axis so diagonal speed matches straight speed; the horizontal
        // animation wins on diagonals.
        if (xdir != 0)
            if (ydir != 0)
            {
                if (xdir > 0)
                {
                    xdir = 0.7071f;
                    anim.Play("Walk_Right");
                }
                else
                {
                    xdir = -0.7071f;
                    anim.Play("Walk_Left");
                }
                if (ydir > 0)
                    ydir = 0.7071f;
                else
                    ydir = -0.7071f;
            }
            else if (xdir > 0)
            {
                xdir = 1;
                anim.Play("Walk_Right");
            }
            else
            {
                xdir = -1;
                anim.Play("Walk_Left");
            }
        else if (ydir != 0)
        {
            if (ydir > 0)
            {
                ydir = 1;
                anim.Play("Walk_Up");
            }
            else
            {
                ydir = -1;
                anim.Play("Walk_Down");
            }
        }
        // While teleporting, input is not read, so this branch plays Dead; the last direction is
        // kept only when moving.
        if (xdir == 0 && ydir == 0)
        {
            if (!dead && teleporting <= 0)
                anim.Play("Idle");
            else
                anim.Play("Dead");
        }
        else
        {
            xLastDir = xdir;
            yLastDir = ydir;
        }

        // During the 0.05 s dash the velocity is ten times normal, e.g. speed 3 gives 30.
        if (teleporting > 0)
        {
            ps_Teleport.transform.position = transform.position;
            print("should");
            Vector2 direction = new Vector2(xLastDir, yLastDir);
            ps_Teleport.Play();
            rb.velocity = direction * speed * 10;
        }
        else
        {
            Vector2 velocity = new Vector2(xdir, ydir);
            rb.velocity = velocity * speed;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (!dead && BeenHit <= 0 && collision.transform.CompareTag("EnemyProjectile"))
        {
            TakeDamage(collision.transform.GetComponent<DamagerScript>().Power);
            BeenHit = 1f;
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Charge adds 5 to MPrecharge, which makes UIScript grant one MP on its next recharge
        // step.
        if (collision.transform.CompareTag("HPbonus"))
        {
            ps_HealthPickup.transform.position = transform.position;
            ps_HealthPickup.Play();
            audioSource.PlayOneShot(audioClips[0]);
            UI.GetComponent<UIScript>().IncreaseMaxHP();
            Destroy(collision.gameObject);
        }
        else if(collision.transform.CompareTag("Feather"))
        {
            UI.GetComponent<UIScript>().GetFeather();
            audioSource.PlayOneShot(audioClips[1]);
            Destroy(collision.gameObject);
        }
        else if(collision.transform.CompareTag("Charge"))
        {
            UI.GetComponent<UIScript>().MPrecharge += 5f;
            Destroy(collision.gameObject);
        }
        else if(collision.transform.CompareTag("Area"))
        {
            collision.GetComponent<LoadUnload>().Entered();
        }
        else if(!dead && BeenHit <= 0 && collision.transform.CompareTag("EnemyProjectile"))
        {
            TakeDamage(collision.GetComponent<DamagerScript>().Power);
            BeenHit = 1f;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.transform.CompareTag("Area"))
        {
            collision.GetComponent<LoadUnload>().Exited();
        }
    }
    /// <summary>
    /// A hit that would leave HP below 3 is capped: HP above 2 drops to exactly 2, otherwise one
    /// point is lost. E.g. HP 5 with power 4 leaves 2; HP 2 with any power leaves 1.
    /// </summary>
    public void TakeDamage(int power)
    {
        if (UI.GetComponent<UIScript>().HP - power < 3)
        {
            if (UI.GetComponent<UIScript>().HP > 2)
            {
                UI.GetComponent<UIScript>().HP = 2;
                audioSource.PlayOneShot(audioClips[3]);
            }
            else
            {
                UI.GetComponent<UIScript>().HP--;
                audioSource.PlayOneShot(audioClips[3]);
            }
        }
        else
            UI.GetComponent<UIScript>().HP -= power;
        // UIScript sees HP at 0 and fades out before reloading the scene.
        if(UI.GetComponent<UIScript>().HP <= 0)
        {
            dead = true;
            audioSource.PlayOneShot(audioClips[2]);
        }
    }
}
