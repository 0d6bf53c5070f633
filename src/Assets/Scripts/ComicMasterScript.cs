using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pages signal they are finished by deactivating their own GameObject.
/// </summary>
public class ComicMasterScript : MonoBehaviour
{

    private bool DoNotUpdate = true;

    public List<GameObject> Comic;   // Page Panel

    public GameObject StartCanvas;
    public GameObject  EndCanvas;


    private int CurrentPage;

    void Start()
    {
        StartCanvas.SetActive(true);   // show start screen
    }

    public void StartComic()
    {
        StartCanvas.SetActive(false);   // hide start screen
        // Comic[0] is never opened here, so Comic needs at least two entries.
        CurrentPage = 1;                // go to 2. page
        Comic[CurrentPage].SetActive(true);       
        Comic[CurrentPage].GetComponent<PageScript>().Begin();
        DoNotUpdate = false;
    }

    void FixedUpdate()
    {
        if (DoNotUpdate) return; // If the comic is not running then do nothing

        if (Input.GetKey(KeyCode.Escape) == true)
        {
            EndComic();
        }


        if (Comic[CurrentPage].activeSelf) return; // If Panel is still visible then do nothing
        CurrentPage++;                    // Next Page

        if (CurrentPage >= Comic.Count)    // Check if this was the last page
        {
            EndCanvas.SetActive(true);     // Yes -> Show the end canvas
            Invoke("EndComic", 4.0f);      // -> [Wait 4.0 seconds] -> Close Comic and Quit Game
        }
        else
        {
            // Invoke looks methods up by name, so renaming NextPage or EndComic breaks it
            // silently.
            Invoke("NextPage", 0.5f);      // No -> [Wait 0.5 seconds] -> Go To Next Page
        }

       

        // Stops polling during the wait so CurrentPage advances only once; NextPage resumes it.
        DoNotUpdate = true;
       
    }


    void NextPage()
    {
        Comic[CurrentPage].SetActive(true);             // show new page
        Comic[CurrentPage].GetComponent<PageScript>().Begin();
        DoNotUpdate = false;                            // Don't wait
    }


    private void EndComic()
    {
        Application.Quit();      
    }
}
