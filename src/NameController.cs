using UnityEngine;

/// <summary>
/// This controller script coordinates the identification of citizens with their names.
/// </summary>
public class NameController : MonoBehaviour
{
	//*************************************************************
	//* COMPONENTS                                                *
	//*************************************************************

	public static NameController singleton;

	//*************************************************************
	//* VARIABLES                                                 *
	//*************************************************************

	TextMesh myName;

	/// <summary>
	/// Written every frame by MouseController; an empty string hides the card's text.
	/// </summary>
	public string name = string.Empty;
	public FamilyClan family;

	//*************************************************************
	//* METHODS                                                   *
	//*************************************************************

	#region Methods: Void - Mono behaviours

	void Awake()
	{
		singleton = this;
	}

	void Start()
	{
		myName = GetComponent<TextMesh>();
	}

	void Update()
	{	// NAME: Always changes.
		myName.text = name;

		if (family != null)
		{
			// HEIGHT: Of each individual has to be determined differently.
			float height = 2.17f;
			// This one citizen's card sits lower; every other citizen uses the 2.17 offset.
			if (name == "Mike") { height = 2.01f; }

			// DIRECTION: Movement of the card, when citizen moves.
			transform.position = new Vector3(family.transform.position.x, family.transform.position.y + height, family.transform.position.z);
		}
	}

	#endregion
}
