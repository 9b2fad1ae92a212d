using UnityEngine;

public class GemFloat : MonoBehaviour
{
    // Start is called before the first frame update
    private float y;
    private bool up;
    private Vector3 pos;
    void Start()
    {
        pos = transform.localPosition;
        y = 0;
        up = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(up)
        {
            // Bobs between 0 and about 0.15 above its start at 1/6 unit per second, so about 0.9
            // seconds each way.
            y += Time.deltaTime / 6;
            if (y > 0.15)
                up = false;
        }
        else
        {
            y -= Time.deltaTime / 6;
            if (y <= 0)
                up = true;
        }
        transform.localPosition = pos + new Vector3(0, y, 0);
    }
}
