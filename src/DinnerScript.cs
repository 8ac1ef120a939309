/*
 * Runs a timed ending with the cursor hidden: marching plays, then the theme stops and knocking
 * plays, then a black screen appears, and finally scene 0 loads.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DinnerScript : MonoBehaviour
{
    public GameObject BlackScreen;

    public float TimeToInvade = 5;
    public float TimeToKnock = 1f;
    public float TimeToBlackscreen = 6;
    public float TimeToEnd = 2;




    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Timer());
        Cursor.visible = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator Timer()
    {
        // Each wait follows the previous one, so with the defaults the steps land at 5, 6, 12 and
        // 14 seconds.
        yield return new WaitForSeconds(TimeToInvade);
        AudioManager.Instance.Play("Marching");
        yield return new WaitForSeconds(TimeToKnock);
        AudioManager.Instance.Stop("Heartland Theme");
        AudioManager.Instance.Play("Knocking");
        yield return new WaitForSeconds(TimeToBlackscreen);
        BlackScreen.SetActive(true);
        yield return new WaitForSeconds(TimeToEnd);
        Cursor.visible = true;
        SceneManager.LoadScene(0);
    }
}
