/*
 * Keeps a static flag that survives scene loads and, in Start, checks the active scene name to set
 * it in the ball-pit scene, clear it in the start menu, and in the daytime scene either move the
 * player to a fixed spot or play the speech.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BITActivated : MonoBehaviour
{
    /// <summary>
    /// Static, so it keeps its value across scene loads; false until the ball-pit scene starts.
    /// </summary>
    public static bool InBallPit;
    public GameObject Player;
    public AudioSource OswaldSpeech;
    private string BITLevel = "Pizzaria BIT";

    // Start is called before the first frame update
    void Start()
    {
        if (BITLevel == SceneManager.GetActiveScene().name)
        {
            InBallPit = true;
        }

        if (SceneManager.GetActiveScene().name == "Pizzaria Daytime" && InBallPit == true)
        {
            // Facing is 90 degrees of yaw.
            Player.transform.position = new Vector3(-37.388f, 1.242f, -17.393f);
            Player.transform.rotation = Quaternion.Euler(0, 90, 0);
        }

        if (SceneManager.GetActiveScene().name == "Pizzaria Daytime" && InBallPit == false)
        {
            OswaldSpeech.Play();
        }

        if (SceneManager.GetActiveScene().name == "Start Menu")
        {
            InBallPit = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
