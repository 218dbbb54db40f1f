/*
 * Writes the inspector value to the "Extra" PlayerPrefs key on Awake, overwriting any stored
 * value.
 */
using UnityEngine;

public class ExtraProgress : MonoBehaviour
{
    public int playerprefsExtra;
    private void Awake()
    {
        PlayerPrefs.SetInt("Extra", playerprefsExtra);
    }

}
