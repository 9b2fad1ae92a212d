/*
 * Makes a rock enemy attack when the player enters its trigger: it enlarges the Damager object to
 * 1.3 scale, plays the attack animation and a growl, then after one second Update shrinks the
 * Damager back to 0.6.
 */
using UnityEngine;

public class RockEnemy : MonoBehaviour
{
    // Start is called before the first frame update
    private float spikeTimer;
    public GameObject Damager;
    private Animator anim;
    private AudioSource audioSource;
    public AudioClip growlAudio;
    void Start()
    {
        anim = GetComponent<Animator>();
        spikeTimer = 0;
        anim.Play("RockIdle");
        audioSource = GetComponent<AudioSource>();

    }

    // Update is called once per frame
    void Update()
    {
        if(spikeTimer > 0)
        {
            spikeTimer -= Time.deltaTime;
            // Returning early keeps the enlarged scale for the whole timer.
            return;
        }
        Damager.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            Damager.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            spikeTimer = 1f;
            anim.Play("RockAttack");
            audioSource.PlayOneShot(growlAudio);
        }
    }
}
