using UnityEngine;

public class AlwaysRotate : MonoBehaviour
{
    public float speed = 5;
    public Vector3 rotateAxis;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // A zero rotateAxis never turns; axis (0,1,0) with speed 5 turns 5 degrees per second.
        transform.Rotate(rotateAxis * speed * Time.deltaTime);
    }
}
