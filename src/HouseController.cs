/*
 * Registers the house goal that FamilyClan and GameManager single out.
 */
using UnityEngine;

public class HouseController : ChoreController
{
	public static HouseController singleton;

    protected override void Awake()
	{
		singleton = this;
	}
}
