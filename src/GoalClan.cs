/*
 * Base class for walk targets. DefineDestination picks where a walker stops: the access object,
 * the clicked point for ground goals, or a NavMesh point beside the goal.
 */
using UnityEngine;
using UnityEngine.AI;

public class GoalClan : MonoBehaviour
{
    public enum GoalGenus
    {
        ground,
        family,
        sentiment,
        invalid,
        census,
    }

    public GameObject access;
    public GoalGenus goalGenus;

	protected virtual void Awake () { }
	protected virtual void Start () { }
	protected virtual void Update () { }

    public virtual Vector3 DefineDestination(Vector3 _wayfarer, Vector3 _mouse)
    {
        if (access != null)
        {
            return access.transform.position;
        }
        else if (goalGenus == GoalGenus.ground)
        {
            return _mouse;
        }
        else
        {
            // A point one unit from the goal toward the walker: goal (0,0,0) and walker (5,0,0)
            // give (1,0,0). It is snapped to the NavMesh within 7 units; if that fails, the
            // walker's own position is returned.
            Vector3 wayfarer = transform.position + (_wayfarer - transform.position).normalized;

            NavMeshHit hit = new NavMeshHit();
            if (NavMesh.SamplePosition(wayfarer, out hit, 7f, -1))
            {
                return hit.position;
            }
            
            return _wayfarer;
        }
    }
}
