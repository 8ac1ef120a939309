/*
 * Main menu handlers: ambient audio on start, scene 1 with the theme music, showing or hiding the
 * credits panel, and quitting.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuScript : MonoBehaviour
{
    [Header("Buttons")]

    public Button Play;
    public Button Credits;
    public Button Quit;
    public Button Back;

    public GameObject CreditsPanel;

    // Start is called before the first frame update
    void Start()
    {
        AudioManager.Instance.Play("Ambient Loop");
    }

    // Update is called once per frame
    void Update()
    {

    }

    #region Buttons

    public void OnBtnPlay()
    {
        SceneManager.LoadScene(1);
        // The theme keeps playing in the new scene because AudioManager persists across loads
        // through DontDestroyOnLoad.
        AudioManager.Instance.Play("Heartland Theme");
    }

    public void OnBtnCredits()
    {
        CreditsPanel.SetActive(true);
    }

    public void OnBack()
    {
        CreditsPanel.SetActive(false);
    }

    public void OnBtnQuit()
    {
        Application.Quit();
    }

    #endregion
}
