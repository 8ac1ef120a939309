using UnityEngine;

/// <summary>
/// This controller script manages the mouse cursor and clicking of the player character.
/// A raycast identifies the user's selection to call a method in the HeroController with the corresponding GoalClan.
/// Instantiation of the click effect of the game is handled by this script too.
/// </summary>
public class MouseController : MonoBehaviour
{
	//*************************************************************
	//* COMPONENTS                                                *
	//*************************************************************

	public static MouseController singleton;

	//*************************************************************
	//* VARIABLES                                                 *
	//*************************************************************

	private RaycastHit hit;
	private Vector3 position;
	/// <summary>
	/// The x component counts down the remaining cooldown in seconds; y holds the reset value it is
	/// refilled from after each assignment.
	/// </summary>
	private Vector2 cooldown;

	public Texture2D cursorGround;
	public Texture2D cursorFamily;
	public Texture2D cursorSentiment;
	public Texture2D cursorInvalid;

	public GameObject particleGround;

	//*************************************************************
	//* METHODS                                                   *
	//*************************************************************

	#region Methods: Void - Mono behaviours

	void Awake()
	{
		// Last instance to wake wins; Name and HeroController lookups rely on exactly one of each
		// existing in the scene.
		singleton = this;
	}

	void Start()
	{
		// Clicks that assign a goal are then accepted at most once every 0.3 seconds of scaled
		// time.
		cooldown.y = 0.3f;
	}

	/// <summary>
	/// After raycasting every update, important methods are called to modify tootltips and cursor texture.
	/// </summary>
	void Update()
	{
		// Ray must run first: DefineCursor, Name and MouseClick all read the hit and position it
		// refreshes this frame.
		Ray();
		DefineCursor();
		Name();

		// Clicking stays disabled for the first 20 seconds after the level loads; DefineCursor
		// shows the invalid cursor over the same window. The pause menu's time scale of zero
		// disables it too.
		if (Time.timeSinceLevelLoad > 20 && Time.timeScale > 0)
		{
			MouseClick();
		}
	}

	#endregion
	#region Methods: Void - Ray casting actions

	/// <summary>
	/// This method raycasts and defines the game world position by locating the mouse's click over the ground in the viewport.
	/// </summary>
	void Ray()
	{
		// RAY: Screen point to ray is how the world position is found.
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		// Only the Ground and Game layers are hit, so other colliders never become a click target.
		// On a miss, hit and position keep the previous frame's values.
		if (Physics.Raycast(ray, out hit, Mathf.Infinity, ((1 << LayerMask.NameToLayer(Common.Ground)) | (1 << LayerMask.NameToLayer(Common.Game)))))
		{
			position = hit.point;
		}
		else
		{	// Debug: Issue that can occur is if it does not select the veritical wall as the 'Ground' layer.
			Debug.Log("Ray did not hit.");
		}
	}

	/// <summary>
	/// This method uses raycast object manipulation to call the HeroController to change its GoalClan.
	/// </summary>
	void MouseClick()
	{
		// The cooldown only ticks down while this method runs, so it is frozen during the first 20
		// seconds.
		if (cooldown.x > 0)
		{
			cooldown.x -= Time.deltaTime;
		}

		if (Input.GetMouseButton(0) && cooldown.x <= 0)
		{	// RAY: Clicking on a goal clan object...
			// Clicking empty space leaves hit.transform null, which would otherwise throw here.
			GoalClan click = hit.transform != null ? hit.transform.gameObject.GetComponent<GoalClan>() : null;
			if (click != null && click != HeroController.singleton)
			{
				if (click.goalGenus == GoalClan.GoalGenus.census || click.goalGenus == GoalClan.GoalGenus.invalid)
					return; // Clausula: ...unless the object is a census or invalid goal. The method is terminated.

				// ASSIGN: ...assigns a clan to a citizen.
				HeroController.singleton.AssignGoal(click, position);
				Debug.Log("Human assigned [" + click.name + "] to Hero.");

				// Only a successful assignment restarts the cooldown; holding the button over
				// nothing logs every frame.
				cooldown.x = cooldown.y;
				ClickEffect(click.goalGenus);
			}
			else
			{	// Debug: ...nothing selectable was clicked.
				Debug.Log("Human did not select a goal object.");
			}
		}
	}

	/// <summary>
	/// This method locates the mouse position to specify the tooltip and visual representation of the player's intended actions.
	/// </summary>
	void DefineCursor()
	{
		if (hit.collider != null)
		{
			// RAY: Move cursor, over a ray collider, to a GoalClan.
			GoalClan cursor = hit.transform.gameObject.GetComponent<GoalClan>();
			// Defaults to invalid so census, invalid and unhandled genera all fall back to this
			// texture.
			Texture2D graphic = cursorInvalid;

			// DEFINE: Review the cursor is actually over a goal clan (and not the player, nor a null object).
			if (cursor != null && cursor != HeroController.singleton && (Time.timeSinceLevelLoad > 20))
			{	// PROPERTY: Define the cursor image according to the goal genus.
				switch (cursor.goalGenus)
				{
					case GoalClan.GoalGenus.ground:		{ graphic = cursorGround; break; }
					case GoalClan.GoalGenus.family:		{ graphic = cursorFamily; break; }
					case GoalClan.GoalGenus.sentiment:	{ graphic = cursorSentiment; break; }
					case GoalClan.GoalGenus.census:		{ Debug.Log("Error: census of GoalGenus was selected for mouse cursor."); break; }
				}
			}

			// CONDITIONAL: When the hero is speaking...
			if (HeroController.singleton.meTalk)
			{
				// NULLIFY: ...it sets the cursor to invalid because it cannot select anything.
				graphic = cursorInvalid;
			}

			// Finish: Set the cursor style.
			Cursor.SetCursor (graphic, Vector2.zero, CursorMode.Auto);
		}
	}

	/// <summary>
	/// This method produces the sound, animation, particles or other effect of performing an action.
	/// </summary>
	/// <param name="_genus">The goal genus of what was selected.</param>
	void ClickEffect(GoalClan.GoalGenus _genus)
	{
		switch (_genus)
		{
			case GoalClan.GoalGenus.ground:
			{
				// EFFECT: Particle flash where the player clicked.
				GameObject effect = Instantiate(particleGround, position, Quaternion.identity);
				// The particle object is removed after 3 seconds so repeated clicks do not
				// accumulate objects.
				Destroy(effect, 3);
				break;
			}
		}
	}

	/// <summary>
	/// This method produces a card on-screen with the citizen's name.
	/// </summary>
	private void Name()
	{
		if (hit.collider != null)
		{
			// RAY: Move cursor, over a ray collider, to a FamilyClan.
			FamilyClan target = hit.transform.gameObject.GetComponent<FamilyClan>();

			// DEFINE: Review the cursor is actually over a family clan (and not the player, nor a null object).
			if (target != null && target != HeroController.singleton)
			{	// UPDATE: Finish by transfering the familial name to a card.
				// Setting the public name field hides the inherited Object.name, so this changes
				// the card text rather than the object's name.
				NameController.singleton.name = target.name;
				NameController.singleton.family = target;
			}
			else
			{	// NULLIFY: Clears the name when no citizen is selected.
				// The family reference is left set, so the empty card keeps following the last
				// citizen.
				NameController.singleton.name = string.Empty;
			}
		}
		else
		{	// NULLIFY: Again, but clears it when nothing is being highlighted.
			NameController.singleton.name = string.Empty;
		}
	}

	#endregion
}
