using UnityEngine;

public class BeehaviourGetit : MonoBehaviour
{
    private Animator anim;
    public GameObject Player;
    public float ActiveDistance;
    public Object needle;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Vector2.Distance(transform.position, Player.transform.position) < ActiveDistance)
        {
            // Start the wind-up only from idle, so it isn't restarted every frame while the player
            // stays close.
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Bee_Idle"))
            {
                anim.Play("LoadingAttack");
            }
        }
        else
        {
            anim.Play("Bee_Idle");
        }
    }

    public void NeedleFire()
    {
        GameObject obj = (GameObject)Instantiate(needle, transform.position, Quaternion.identity);
        // Atan(dy/dx) in degrees, within -90..90; dy=1, dx=1 gives 45. Zero dx gives ±90, clamped
        // to ±70.
        float angle = Mathf.Atan((Player.transform.position.y - obj.transform.position.y) / (Player.transform.position.x - obj.transform.position.x)) / (Mathf.PI * 2) * 360;
        if (angle > 70)
        {
            angle = 70;
        }

        if (angle < -70)
        {
            angle = -70;
        }

        // The needle flies along its local -x, so it is turned half round for a player on the right.
        if (Player.transform.position.x > obj.transform.position.x)
        {
            angle += 180;
        }

        obj.transform.rotation = Quaternion.Euler(0,0, angle);
        obj.GetComponent<DamagerScript>().Power = GetComponent<EnemyScript>().Strength;
    }
}
