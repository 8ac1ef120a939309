/*
 * A goal type that inherits all of GoalClan's behaviour unchanged.
 */
using UnityEngine;

public class ChoreController : GoalClan
{
}
