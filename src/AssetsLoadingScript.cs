/*
 * Shows each Instructions string for two seconds while FillBar grows in step, then waits two more
 * seconds and loads the MainMenu scene. Start begins this on its own only when the stored
 * IsFirsttime value is 1; otherwise StartDisclaimer must be called.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class AssetsLoadingScript : MonoBehaviour
{

    public string[] Instructions;

    public Text ShowText;
    /// <summary>
    /// Index of the next instruction to show; waitforchange advances it and nothing resets it.
    /// </summary>
    int i=0;
    public Image FillBar;
    public float incrementvalue=0;
    void Start()
    {
        if(PlayerPrefs.GetInt("IsFirsttime",0)==1)
        StartCoroutine(Start_Disclaimer());
    }
    public void StartDisclaimer()
    {
        StartCoroutine(Start_Disclaimer());
    }
    IEnumerator Start_Disclaimer()
    {
        yield return new WaitForSeconds(1f);
        StartLoading();
    }


    public void StartLoading()
    {
        FillBar.fillAmount = 0;
        // Each instruction stays up for twenty 0.1-second ticks, so the bar fills as the last one
        // ends. With 3 instructions the step is 1/60.
        incrementvalue = Instructions.Length*2*10;
        incrementvalue = 1/incrementvalue;
        StartCoroutine(waitforchange());
        InvokeRepeating("barset", 0.1f, 0.1f);
    }

   public void barset()
    {
        FillBar.fillAmount += incrementvalue;

    }
    IEnumerator waitforchange()
    {
        ShowText.text = Instructions[i];
        i++;
        yield return new WaitForSeconds(2f);
        if (i<Instructions.Length)
        {
            StartCoroutine(waitforchange());
        }
        else
        {
            yield return new WaitForSeconds(2f);
            SceneManager.LoadScene("MainMenu");
        }
    }

   
}
