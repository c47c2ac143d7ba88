/*
 * Runs the dialogue and clue panels. infoUnwrapper or pantherDialogue loads texts and types the
 * opening line letter by letter. showOption1, showOption2 and getPlanks apply a first choice and
 * turn the buttons into exits; a second press closes the panel. processClue, acceptClue and
 * rejectClue show a clue, then set or reset a trust multiplier in TrustValues. Movement is locked
 * while a panel is open and unlocked when it closes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public KeyCode exitKey = KeyCode.Escape;
    public GameObject uiPanel;
    public Image npcImage;
    public TMP_Text option1Button, option2Button, mainDialogue, option3Button;
    public Button option1B, option2B, option3B;
    /// <summary>
    /// Seconds between letters. WaitForSeconds waits at least one frame, so at 0.005 the speed is
    /// limited by the frame rate.
    /// </summary>
    public float wordSpeed = 0.005f;
    private bool isPanther;
    private bool finalOption;
    public PlayerMovement playerMovement;
    public GameObject panel;
    /// <summary>
    /// Set by infoUnwrapper or pantherDialogue and read by the option handlers, so a dialogue must
    /// be loaded before its buttons are used.
    /// </summary>
    private string starting, ending1, ending2, option1, option2;
    public TrustValues trust;
    public GameObject startingOverlay;
    public GameObject miniGame;
    public TMP_Text clueText;
    public TMP_Text clueOption1;
    public TMP_Text clueOption2;
    private string clueTextStr, clueOption1Str, clueOption2Str;
    private string trustName;
    /// <summary>
    /// Stored by processClue and applied only by acceptClue.
    /// </summary>
    private float multiplier;
    public GameObject clueDialogue;


    /// <summary>
    /// Escape closes the dialogue panel and the clue prompt, shows the starting overlay again and
    /// frees movement from any state.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(exitKey))
        {
            uiPanel.SetActive(false);
            clueDialogue.SetActive(false);
            startingOverlay.SetActive(true);
            playerMovement.UnlockMovement();

        }
    }
    public void ShowMiniGame()
    {
        miniGame.SetActive(true);
    }

    public void processClue(List<string> cluesData)
    {
        clueDialogue.SetActive(true);
        startingOverlay.SetActive(false);
        playerMovement.LockMovement();
        // cluesData needs at least four entries: the prompt, two option labels, and a "name,
        // number" pair such as "PT, 1.5".
        clueTextStr = cluesData[0];
        clueText.SetText(clueTextStr, true);
        clueOption1Str = cluesData[1];
        clueOption1.SetText(clueOption1Str, true);
        clueOption2Str = cluesData[2];
        clueOption2.SetText(clueOption2Str, true);
        string[] parts = cluesData[3].Split(',');

        // Remove leading/trailing whitespace
        trustName = parts[0].Trim();
        // Parsed with a dot as the decimal point, whatever the culture. A missing comma or a bad
        // number throws after trustName is stored, so the previous multiplier stays.
        multiplier = float.Parse(parts[1].Trim(), CultureInfo.InvariantCulture);




    }

    public void acceptClue()
    {
        // A clue ending in "PT, 1.5" sets multiplierPT to 1.5, so a later +15 panther choice adds
        // 22.5. Any other name leaves both multipliers unchanged.
        if (trustName == "PT")
        {
           
            Debug.Log(trustName + "," + multiplier);
            TrustValues.multiplierPT = multiplier;

        }
        if (trustName == "VT")
        {
            TrustValues.multiplierVT = multiplier;
        }
            BGMusic.instance.playSFX(Resources.Load<AudioClip>("Button"));

        playerMovement.UnlockMovement();
        clueDialogue.SetActive(false );
        startingOverlay.SetActive(true );
    }

    public void rejectClue()
    {
        BGMusic.instance.playSFX(Resources.Load<AudioClip>("Button"));
        // Rejecting resets both multipliers, which cancels any clue accepted earlier.
        TrustValues.multiplierVT = 1;
        TrustValues.multiplierPT = 1;

        playerMovement.UnlockMovement();
        clueDialogue.SetActive(false);
        startingOverlay.SetActive(true);
    }


    /// <summary>
    /// Static, so PlayerInteraction can call it without an instance; it only writes a log line.
    /// </summary>
    public static void ShowInteractPrompt()
    {
        Debug.Log("UIManager.ShowInteractPrompt");
    }

    public static void HideInteractPrompt()
    {
        
    }
    public void showDialog(Sprite sprite)
    {
        playerMovement.LockMovement();
        npcImage.sprite = sprite;
        uiPanel.SetActive(true);
        // Clearing finalOption makes the next option press count as a first choice rather than an
        // exit.
        finalOption = false;
        startingOverlay.SetActive(false);


    }
    void Start()
    {
        startingOverlay.SetActive(true);
        uiPanel.SetActive(false);

    }
    public void infoUnwrapper(List<string> texts)
    {
        // Panther data starts with a PANTHER marker, so its texts sit one index later and need six
        // entries; other data needs five.
        if (texts[0] == "PANTHER")
        {
            Debug.Log("adklfjghkjladfhglkjadfg");

            pantherDialogue(texts);
            return;
        }
            isPanther = false;
            starting = texts[0];
            ending1 = texts[1];
            ending2 = texts[2];
            option1 = texts[3];
            option2 = texts[4];
        
            option1Button.SetText(option1, true);
            option2Button.SetText(option2, true);
            option3Button.SetText("Get Planks", true);
            // Enables and shows all three buttons again, since an earlier dialogue may have
            // disabled or hidden them.
            option3B.interactable = true;
            option3B.GetComponent<Image>().enabled = true;


            option1B.interactable = true;
            option1B.GetComponent<Image>().enabled = true;
            option2B.interactable = true;
            option2B.GetComponent<Image>().enabled = true;

            StartCoroutine(Typing(starting));
    }
    IEnumerator Typing(string dialogue)
    {
        // Clearing the text first means each call replaces the label rather than appending to what
        // a stopped coroutine left behind.
        mainDialogue.text = "";

        foreach (char letter in dialogue.ToCharArray())
        {
            mainDialogue.text += letter;
            yield return new WaitForSeconds(wordSpeed);
        }
       
    }
    public void showOption1()
    {
        
        BGMusic.instance.playSFX(Resources.Load<AudioClip>("Button"));

        if (!finalOption)
        {
            
            // Stopping first ends the typing of the opening line so the ending does not mix with
            // it.
            StopAllCoroutines();
            StartCoroutine(Typing(ending1));
            option1Button.SetText("exit", true);
            option2Button.SetText("exit", true);
            finalOption = true;
            // On a first choice, option 1 adds 15 to panther or village trust, scaled by the
            // multiplier. The Get Planks button is disabled but stays visible, unlike in
            // showOption2.
            if (isPanther)
            {
                TrustValues.increasePantherTrust(15);
            }
            else
            {
                TrustValues.increaseVillageTrust(15);
            }
            option3B.interactable = false;
        }
        else
        {
        
            uiPanel.SetActive(false);
            startingOverlay.SetActive(true);
            playerMovement.UnlockMovement();
            

        }

    }
    public void showOption2()
    {
        
        BGMusic.instance.playSFX(Resources.Load<AudioClip>("Button"));
        if (!finalOption)
        {
            
            StopAllCoroutines();
            StartCoroutine(Typing(ending2));
            option1Button.SetText("exit", true);
            option2Button.SetText("exit", true);
            finalOption = true;
            // Option 2 takes away 15, also scaled, and hides the Get Planks button as well.
            if (isPanther)
            {
                TrustValues.increasePantherTrust(-15);
            }
            else
            {
                TrustValues.increaseVillageTrust(-15);
            }
            option3B.interactable = false;
            option3B.GetComponent<Image>().enabled = false;
        }
        else
        {
           
            uiPanel.SetActive(false);
            startingOverlay.SetActive(true);
            playerMovement.UnlockMovement();
            

        }

    }

    public void getPlanks()
    {
        if (!finalOption)
        {
           
            BGMusic.instance.playSFX(Resources.Load<AudioClip>("Button"));
            finalOption = true;
            // The integer overload of Range excludes the upper bound, so 5 to 9 planks are added;
            // setPlanksCount also raises planksChanged.
            int planks = UnityEngine.Random.Range(5, 10);
            int currentPlanks = TrustValues.getPlanksCount();
            TrustValues.setPlanksCount(planks + currentPlanks);
            StopAllCoroutines();
            // After the typing stops, the dialogue text is replaced outright, and options 1 and 2
            // are hidden so only the exit remains.
            mainDialogue.text = "Getting planks to repair fence";
            option1B.interactable = false;
            option2B.interactable = false;
            option1B.GetComponent<Image>().enabled = false;
            option2B.GetComponent<Image>().enabled = false;
            option3Button.SetText("exit", true);
            
        }
        else
        {
         
            uiPanel.SetActive(false);
            startingOverlay.SetActive(true);
            playerMovement.UnlockMovement();
            

        }
    }

    public void pantherDialogue(List<string> texts)
    {
        isPanther = true;
        Debug.Log("is it a panther");
        starting = texts[1];
        ending1 = texts[2];
        ending2 = texts[3];
        option1 = texts[4];
        option2 = texts[5];
        option1B.interactable = true;
        option1B.GetComponent<Image>().enabled = true;
        option2B.interactable = true;
        option2B.GetComponent<Image>().enabled = true;

        option1Button.SetText(option1, true);
        option2Button.SetText(option2, true);
        StartCoroutine(Typing(starting));
        // Panthers offer no Get Planks option, so the third button is disabled and hidden.
        option3B.interactable = false;
        option3B.GetComponent<Image>().enabled = false;


    }
}
