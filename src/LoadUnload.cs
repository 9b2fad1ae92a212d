/*
 * Toggles an area object: hidden at start unless flagged, shown on Entered, hidden on Exited.
 */
using UnityEngine;

public class LoadUnload : MonoBehaviour
{
    public GameObject Area;
    public bool LoadedByDefault;
    void Start()
    {
        if(!LoadedByDefault)
            Area.SetActive(false);
    }
    public void Entered()
    {
        Area.SetActive(true);
    }
    public void Exited()
    {
        Area.SetActive(false);
    }
}
