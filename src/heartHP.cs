using UnityEngine;

public class heartHP : MonoBehaviour
{
    public bool on;
    float fade;
    bool init;
    // Start is called before the first frame update
    void Start()
    {
        // InitiateFade called before Start keeps its value instead of the full default.
        if (!init)
        {
            on = true;
            fade = 0.5f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (on)
        {
            if (fade < 0.5f)
            fade += Time.deltaTime;
        }
        else
        {
            if (fade > 0)
            fade -= Time.deltaTime;
        }
        // fade runs from 0 to 0.5, so alpha is 0 to 1.
        GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, fade * 2);
    }

    public void InitiateFade(float fades)
    {
        fade = fades;
        init = true;
    }
}
