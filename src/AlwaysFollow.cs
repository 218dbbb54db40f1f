using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Playables;

public class AlwaysFollow : MonoBehaviour
{
    public NavMeshAgent enemy;
    public Transform enemyTarget;
    public PlayableDirector Jumpscare;

    // Start is called before the first frame update
    void Start()
    {
        
        
    }

    // Update is called once per frame
    void Update()
    {
        
        enemy.SetDestination(enemyTarget.position);

        // Within 1.5 units of the target, the jumpscare timeline is played; this check repeats
        // every frame.
        if (Vector3.Distance(enemy.transform.position, enemyTarget.position) <= 1.5f)
        {
            Jumpscare.Play();
        }
    }
}
