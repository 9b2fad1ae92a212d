/*
 * Shades an MP heart sprite by its fill, easing the shown fade toward fill by up to twice the
 * frame time per frame and snapping when close. Brightness is fade squared over two plus 0.5, so
 * fill 0 gives grey 0.5 and fill 1 gives white.
 */
using UnityEngine;

public class heartMP : MonoBehaviour
{
    public float fill;
    float fade;
    bool init;
    void Start()
    {
        if(!init)
            fade = 0;
    }

    // Update is called once per frame
    void Update()
    {
        float time = Time.deltaTime;
        if (fill > fade)
        {
            if (2 * time < fill - fade)
                fade += 2 * time;
            else if (time < fill - fade)
                fade += time;
            else
                fade = fill;
        }
        else if (fill < fade)
        {
            if (2 * time < fade - fill)
                fade -= 2 * time;
            else if (time < fade - fill)
                fade -= time;
            else
                fade = fill;
        }
        float value = fade * fade / 2 + 0.5f;
        GetComponent<SpriteRenderer>().color = new Color(value, value, value);
    }

    public void InitiateFade(float fades)
    {
        init = true;
        fade = fades;
    }

    public float GetFade()
    {
        return fade;
    }
}
