using UnityEngine;

public class DynamicDepth : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The same rule every frame; the object's own z is discarded.
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y * 0.1f);

    }
}
