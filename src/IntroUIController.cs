/*
 * Shows the letter UI after WaitTime seconds and starts its fade-in; two seconds later, Fire1
 * loads scene 2.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class IntroUIController : MonoBehaviour
{
    public Image Letter;
    public GameObject Parent;
    public Animator LetterAnim;

    private bool IsShowingUI;

    public float WaitTime = 10;

    // Start is called before the first frame update
    void Start()
    {
       StartCoroutine(WaitToShow());
    }

    // Update is called once per frame
    void Update()
    {
        if(IsShowingUI == true) 
        {
            // Only a full-strength press, exactly 1, triggers the load; this is checked every
            // frame once IsShowingUI is set.
            if (Input.GetAxis("Fire1") == 1)
            {
                SceneManager.LoadScene(2);
            }
            
        }
        
    }

    IEnumerator WaitToShow()
    {
        yield return new WaitForSeconds(WaitTime);
        Parent.SetActive(true);
        LetterAnim.SetTrigger("FadeIn");
        yield return new WaitForSeconds(2);
        IsShowingUI = true;
    }
}
