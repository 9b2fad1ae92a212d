using UnityEngine;

public class EnemyScript : MonoBehaviour
{
    // Start is called before the first frame update
    public int HP;
    public int maxHP;
    public int Strength;
    public GameObject Managem;
    public int chance;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Destroy takes effect at the end of the frame, so the drop still uses this position;
        // chance is a percentage.
        if(HP <= 0)
        {
            Destroy(gameObject);
            if (Random.Range(0,100)<chance)
                Instantiate(Managem,transform.position,Quaternion.identity);
        }
    }

    public void TakeDamage(int damage)
    {
        // HP is clamped at zero.
        HP -= damage;
        if (HP < 0)
            HP = 0;
    }
}
