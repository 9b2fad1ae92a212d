/*
 * PlayerScript reads Power as the damage dealt on hitting the player.
 */
using UnityEngine;

public class DamagerScript : MonoBehaviour
{
    public int Power;
    public bool DestroyOnContact;
}
