/*
 * Toggles a pause panel with the Escape or P key; while the panel is shown, the time scale is
 * zero, which stops delta-time movement and blocks clicking in the mouse controller.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// This script manages the pausing of the game.
/// </summary>
public class PauseMenu : MonoBehaviour
{
	//*************************************************************
	//* COMPONENTS                                                *
	//*************************************************************

	public GameObject PauseUI;

	//*************************************************************
	//* METHODS                                                   *
	//*************************************************************

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.P))
		{
			ToggleMenu();
		}
	}

	public void ToggleMenu()
	{
		PauseUI.SetActive(!PauseUI.activeSelf);

		if (PauseUI.activeSelf)
		{
			Time.timeScale = 0;
		}
		else
		{
			 Time.timeScale = 1;
		}
	}

	public void ReturntoMenu()
	{
		// Time scale is global and carries over the scene load, so toggling while the panel is
		// shown resets it to one first.
		ToggleMenu();
		SceneManager.LoadScene(0);
	}
}
