/*
 * Holds player HP, MP, max HP and feather count, and each frame keeps the heart displays in step
 * with them. PlayerScript writes HP and MP directly and calls IncreaseMaxHP and GetFeather. UIHP
 * and UIMP count the hearts currently shown, so Update changes only the difference. MP refills
 * over time until it equals maxHP - 1, with one MPdisplay slot per MP.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIScript : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject Fader;
    public int HP;
    public int maxHP;
    float fade;
    public int MP;
    public float MPrecharge;
    int UIHP, UIMP;
    public int feathers;
    public Object UIFeather;
    public Object tailOBJ;
    public Object heartPiece;
    public List<GameObject> MPdisplay;
    public List<GameObject> HPdisplay;
    void Start()
    {
        feathers = 0;
        fade = 1;
        UIHP = HP;
        UIMP = MP;
    }

    // Update is called once per frame
    void Update()
    {
        // At 0 HP the fade rises from its current value, alpha is fade / 2, and the scene reloads
        // once fade passes 2.5.
        if (HP <= 0)
        {
            fade += Time.deltaTime;
            Fader.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, fade / 2);
            if (fade > 2.5)
                SceneManager.LoadScene("ForestArea");
        }
        else if (fade > -0.5f)
        {
            // Otherwise fade falls from 1 to -0.5, fading in from black over about 1.5 s.
            fade -= Time.deltaTime;
            Fader.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, fade);
        }
        if (UIHP != HP)
        {
            // Hearts are switched off from UIHP - 1 down to HP and on from UIHP up to HP - 1; e.g.
            // UIHP 5 and HP 3 turn off indices 4 and 3.
            while (UIHP > HP)
            {
                UIHP--;
                HPdisplay[UIHP].GetComponent<heartHP>().on = false;
            }
            while (UIHP < HP)
            {
                HPdisplay[UIHP].GetComponent<heartHP>().on = true;
                UIHP++;
            }
        }
        if (UIMP != MP)
        {
            // Only decreases are handled here; increases are counted below, where UIMP rises with
            // MP.
            while (UIMP > MP)
            {
                if(MP != maxHP - 2)
                    MPdisplay[UIMP].GetComponent<heartMP>().fill = 0;
                UIMP--;
            }
        }
        // Every 5 s of MPrecharge gives one MP; a partial value fills the next heart, e.g. 2.5
        // gives fill 0.5.
        if(MP != maxHP - 1)
        {
            MPrecharge += Time.deltaTime;
        if (MPrecharge > 5f)
            {
                MPdisplay[MP].GetComponent<heartMP>().fill = 1;
                MP++;
                UIMP++;
                MPrecharge -= 5f;
            }
            else
                MPdisplay[MP].GetComponent<heartMP>().fill = MPrecharge / 5f;
        }
    }

    /// <summary>
    /// Moves the MP heart at maxHP - 2 down one row and inserts a new one in its place, carrying
    /// over its fill and fade. It then adds an off HP heart and raises maxHP and HP by one.
    /// </summary>
    public void IncreaseMaxHP()
    {
        heartMP prevMPScript = MPdisplay[maxHP - 2].GetComponent<heartMP>();
        MPdisplay[maxHP - 2].transform.Translate(new Vector2(0, -0.53f));

        GameObject newMPHeart = (GameObject)Instantiate(tailOBJ, new Vector3(-6.5f, 2.8f - 0.53f * (maxHP - 3), -0.3f + (maxHP - 3) * 0.01f), Quaternion.identity);
        newMPHeart.GetComponent<heartMP>().fill = prevMPScript.fill;
        newMPHeart.GetComponent<heartMP>().InitiateFade(prevMPScript.GetFade());
        prevMPScript.fill = 0;
        prevMPScript.InitiateFade(0);
        MPdisplay.Insert(maxHP - 2, newMPHeart);
        GameObject newMiddleHeart = (GameObject)Instantiate(heartPiece, new Vector3(-6.5f, 2.8f - 0.53f * (maxHP - 2), -0.4f), Quaternion.identity);
        newMiddleHeart.GetComponent<heartHP>().InitiateFade(0);
        newMiddleHeart.GetComponent<heartHP>().on = false;
        HPdisplay.Add(newMiddleHeart);
        maxHP++;
        HP++;
    }
    public void GetFeather()
    {
        // Each feather sits 0.325 lower than the last with random horizontal and rotation jitter;
        // odd-numbered ones are mirrored.
        GameObject feath = (GameObject)Instantiate(UIFeather, new Vector3(6.5f + Random.Range(-0.2f, 0.2f), 3.7f - 0.325f * feathers, feathers * -0.01f), Quaternion.identity);
        if (feathers % 2 == 1)
            feath.transform.localScale = new Vector3(feath.transform.localScale.x * -1, feath.transform.localScale.y, feath.transform.localScale.z);
        feath.transform.rotation = Quaternion.Euler(new Vector3(0, 0, feath.transform.rotation.eulerAngles.z + Random.Range(-12, 12)));
        feathers++;
    }
}
