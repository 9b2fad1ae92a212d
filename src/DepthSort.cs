using UnityEngine;

public class DepthSort : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Runs once: z grows by a tenth of y, so lower objects sit nearer the camera.
        transform.position= new Vector3(transform.position.x, transform.position.y, transform.position.z + transform.position.y * 0.1f);
    }

}
