using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the dialogs one at a time, then deactivates its GameObject, which is what
/// ComicMasterScript waits for.
/// </summary>
public class PageScript : MonoBehaviour
{

    [System.Serializable]
    public struct strucDialog
    {
        public GameObject Balloon;      // Speaking/Dialog Balloon
        public AudioClip  Clip;         // Speaking sample
        public float      EndDelay;     // Delay after speaking
    }



    public float StartDelay;                  // Delay at the start of page
    public AudioClip SoundClip;               // independent soundclip
    public List<strucDialog> Dialogs;         // List of Dialogs elements

    int CurrentDialog;                        // Index of current dialog

    /// <summary>
    /// Until Begin sets it, FixedUpdate does nothing.
    /// </summary>
    float TimeOut=float.MaxValue;             // forever
    AudioSource Audio;                        // AudioSource component

    private enum enumDialogState
    {
        BEGIN,        // Check If Any Dialog is available : If none -> the page is done 
        SET,          // Open balloon and start playing audio
        DELAY,        // (wait until audio clip is done ) + (wait additional delay) 

        DONE           // Check if this was the last dialog element
    }

     enumDialogState DialogState;


    public void Begin()               // start display page
    {
        // Needs an AudioSource on the same GameObject.
        Audio = GetComponent<AudioSource>();  // Get AudioSourceComponent
        DialogState = enumDialogState.BEGIN;

        TimeOut = Time.time + StartDelay;     // Add delay
        if (SoundClip != null) { Audio.PlayOneShot(SoundClip); }  // play independent AudioClip
    }


    void FixedUpdate()
    {
        // BEGIN and DONE leave TimeOut unchanged, so they run on the next fixed step.
        if (Time.time < TimeOut) return;      // still wait for the end to complete

        switch (DialogState)
        {
            case enumDialogState.BEGIN:
                if (Dialogs.Count == 0)    // if no Dialog on this page
                {
                    // Deactivating stops FixedUpdate, which is what halts this state machine.
                    gameObject.SetActive(false);  // page is done -> turn off
                }
                CurrentDialog = 0;                // First dialog element
                DialogState = enumDialogState.SET;
                break;

            case enumDialogState.SET:                      // open dialog
                Dialogs[CurrentDialog].Balloon.SetActive(true);       // show balloon
                Audio.PlayOneShot(Dialogs[CurrentDialog].Clip);       // play speaking clip
                // Clip must be set, since its length is read. For example, a 2.5 s clip with
                // EndDelay 1 s keeps the balloon up for 2.5 s, then pauses 1 s before the next
                // dialog.
                TimeOut = Time.time + Dialogs[CurrentDialog].Clip.length;  // wait until audio clip is done ...
                DialogState = enumDialogState.DELAY;
                break;

            case enumDialogState.DELAY:
                TimeOut = Time.time + Dialogs[CurrentDialog].EndDelay;     // wait ... for addition delay
                Dialogs[CurrentDialog].Balloon.SetActive(false);           // hide balloon
                DialogState = enumDialogState.DONE;
                break;


            case enumDialogState.DONE:
                
                CurrentDialog++;                                    // move to next Dialog
                if (CurrentDialog >= Dialogs.Count)                 // Is this last Dialog
                {
                    gameObject.SetActive(false);                    // yes: - page is done -> Close Page
                }
                DialogState = enumDialogState.SET;
                break;

        }


       
    }
}
