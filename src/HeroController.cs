/*
 * The hero family member registers itself as singleton in Awake and heads for caroline in Start.
 * It toggles camera zoom while inside Zoom-tagged triggers.
 */
using UnityEngine;

public class HeroController : FamilyClan
{
	public static HeroController singleton;

    public GoalClan caroline;

    protected override void Awake()
    {
        singleton = this;
    }

    protected override void Start()
    {
        // A zero mouse point only matters if caroline is a ground goal without access.
        AssignGoal(caroline, Vector3.zero);
    }

    private void OnTriggerEnter(Collider _trigger)
    {
        if (_trigger.gameObject.tag == Common.Zoom)
        {
            ViewController.singleton.DefineZoom(true);
        }
    }
    private void OnTriggerExit(Collider _trigger)
    {
        if (_trigger.gameObject.tag == Common.Zoom)
        {
            ViewController.singleton.DefineZoom(false);
        }
    }
}
