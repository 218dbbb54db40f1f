using UnityEngine;
using UnityEngine.SceneManagement;

public class JumpscareRestart : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Loads the "Bonus" scene on the first frame this object is active.
        SceneManager.LoadScene("Bonus");
    }
}
