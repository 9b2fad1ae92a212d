using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    public GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Covers twice deltaTime of the gap each frame, easing toward the player; z is fixed at
        // -500.
        Vector3 position = new Vector3(
            (player.transform.position.x - transform.position.x) * Time.deltaTime * 2 + transform.position.x,
            (player.transform.position.y - transform.position.y) * Time.deltaTime * 2 + transform.position.y,
            -500);
        transform.position = position;
    }
}
