using UnityEngine;

/// <summary>
/// This controller script manages the camera's transformation to gameplay situations (e.g. following the hero or zooming-in).
/// </summary>
public class ViewController : MonoBehaviour
{
	//*************************************************************
	//* COMPONENTS                                                *
	//*************************************************************

	public static ViewController singleton;

	public GameObject hero;

	//*************************************************************
	//* VARIABLES                                                 *
	//*************************************************************

	private Vector3 heroPlane;
	private Vector3 viewCentre = new Vector3(0.5f, 0.5f, 0f); // Definition: Viewport centre is always 0.5 on x and y.
	private Vector3 worldCentre = Vector3.zero;
	private float zoomSpeed;
	/// <summary>
	/// Seconds after level load before the camera starts zooming.
	/// </summary>
	private float zoomBegin = 2;

	[Tooltip("Radius from centre of screen where camera begins to follow hero.")]
	public float boundary;
	public float zoomMx;
	public float zoomMn;
	public float zoomDuration;

	public bool zoom { get; private set; } // False == zooms out; True == zooms in.

	//*************************************************************
	//* METHODS                                                   *
	//*************************************************************

	#region Methods: Void - Mono behaviours

	/// <summary>
	/// This method calls all the necessary mono behaviours as the game loads.
	/// </summary>
	void Awake()
	{
		singleton = this;
	}

	void Start ()
	{

	}

	/// <summary>
	/// This method calls all the methods that iterate each update interval and calculate where the camera should move.
	/// </summary>
	void Update()
	{
		// Both plane points must be updated before MoveCamera measures the distance between them.
		DefineCoordinates();
		MoveCamera();


		if (Time.timeSinceLevelLoad > zoomBegin)
		{	// Fun: Zoom in and out.
			Zoom();
		}

		// Beyond half a unit past the maximum size the zoom slows to a 10 second smoothing time.
		if (Camera.main.orthographicSize > zoomMx + 0.5f)
		{	// Apparel: Make it smooth and really slow while zoomed out beyond the maximum.
			zoomDuration = 10;
		}
		else
		{	// Else: Return slugglish.
			zoomDuration = 3;
		}


		// Editor-only visual of the offset the camera is following.
		Debug.DrawLine(worldCentre, heroPlane, Color.red);
	}

	#endregion
	#region Methods: Void - Camera actions

	/// <summary>
	/// This method calculates the viewport coordinates of a viewing position and where they land in the world position (of a specified layer).
	/// </summary>
	void DefineCoordinates()
	{
		// RAY: Use screen view point to ray to calculate viewing position.
		Ray ray = Camera.main.ViewportPointToRay(viewCentre);
		RaycastHit hit;

		// RAY: To infinity in the direction of the layer "Plane," locate ray position.
		if (Physics.Raycast(ray, out hit, Mathf.Infinity, (1 << LayerMask.NameToLayer(Common.Plane))))
		{
			worldCentre = hit.point;
		}
		else
		{
			Debug.Log("Failed to cast ray to world centre.");
		}

		// RAY: As above, calculate that of the hero ray.
		Vector3 heroVisage = Camera.main.WorldToViewportPoint(hero.transform.position);
		// Casting from the hero's viewport point projects the hero onto the Plane layer the same
		// way the centre is projected, so both points lie on one surface.
		ray = Camera.main.ViewportPointToRay(heroVisage);
		if (Physics.Raycast(ray, out hit, Mathf.Infinity, ( 1 << LayerMask.NameToLayer(Common.Plane) )))
		{
			heroPlane = hit.point;
		}
		else
		{
			Debug.Log("Failed to cast ray to hero plane position.");
		}
	}

	/// <summary>
	/// This method moves the camera in the direction that the hero character is moving.
	/// </summary>
	void MoveCamera()
	{
		// NORMALISE: Vector from world centre to hero's plane cast position.
		Vector3 normalVisage = heroPlane - worldCentre;

		// DEFINE: Hypothetical difference in vectors (of hero point and boundary circle intersection) from world centre to heroPlane.
		if (normalVisage.magnitude > boundary)
		{
			// Only the overshoot past the boundary circle drives the camera. Example: boundary 3
			// and the hero 5 units away gives a 2-unit offset, moving the camera at 4 units per
			// second.
			Vector3 intersect = worldCentre + (normalVisage.normalized * boundary);
			normalVisage = heroPlane - intersect;
		}
		else
		{	// UPDATE: Camera does not move in any direction because hero is within the boundary radius.
			// Inside the radius the camera stays still, giving a dead zone around the screen
			// centre.
			normalVisage = Vector3.zero;
		}

		// MOVE: Do the movement of the camera based on the delta-time difference (frame rate limits not important).
		transform.position += (normalVisage * 2 * Time.deltaTime);
	}

	/// <summary>
	/// This method defines whether to zoom the camera.
	/// </summary>
	/// <param name="_zoom">Zoom in or out.</param>
	public void DefineZoom(bool _zoom)
	{
		// Only stores the target; Zoom applies it gradually each frame after zoomBegin.
		zoom = _zoom;
	}

	/// <summary>
	/// This method changes the camera's size from or to the minimum or maximum zoom and the time it would take to do so.
	/// </summary>
	void Zoom()
	{
		// Zooming: Ternary of minimum or maximum zoom scale.
		float zoomScale = (zoom) ? zoomMn : zoomMx;

		// Pass to: Camera's orthographic size.
		Camera.main.orthographicSize = Mathf.SmoothDamp(Camera.main.orthographicSize, zoomScale, ref zoomSpeed, zoomDuration);
	}

	#endregion
}
