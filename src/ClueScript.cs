/*
 * Shows one clue object per day and, when the player interacts with it, fills its text list and
 * hands the list to the UI manager. Start hides every clue whose name does not match the static
 * day counter, so on day 2 only the object named D21 stays active, with its exclamation marker on.
 * OnInteract then hides that marker, appends four entries for the clue's name and passes the list
 * to processClue.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClueScript : MonoBehaviour
{
    public UIManager uiManager;

    public string clueName;
    /// <summary>
    /// Entries are appended after anything already in the list, so each further OnInteract call
    /// adds another four entries for the same clue.
    /// </summary>
    public List<string> clues = new List<string>();
    public GameObject exclaimation;

    public void OnInteract()
    {
        exclaimation.SetActive(false);
        // Each known name appends entries in the same shape: the description, two choice labels,
        // then a comma-separated code string that processClue receives as the fourth entry. An
        // unknown name adds nothing and passes the list on unchanged.
        if (clueName == "D11")
        {
            //day 1 clue 1
            clues.Add("Jagged claw marks are gouged into the wood of a barn door. They’re deep, spaced widely apart, and clearly from a large creature.");
            clues.Add("Use this evidence");
            clues.Add("Hide it");
            clues.Add("PT,1.5");
        }
        if (clueName == "D21")
        {

            //day 2 clue 1
            clues.Add("Lina’s woven basket lies shredded at the forest edge, herbs scattered across the ground. Long tears in the basket’s weave suggest strong claws or teeth were involved.");
            clues.Add("Use this evidence");
            clues.Add("Hide it");
            clues.Add("PT,1.5");
        }
        if (clueName == "D31")
        {

            //day 3 clue 1
            clues.Add("A plank has been ripped from the livestock pen’s fence. Deep scratches mar the edges, and tufts of black fur are caught in the splinters, stirring fears of the panther’s proximity.");
            clues.Add("Use this evidence");
            clues.Add("Hide it");
            clues.Add("PT,1.5");
        }
        if (clueName == "D41")
        {

            //day 4 clue 1
            clues.Add("A torn, weathered sheet is tangled around the collapsed roof. Its edges are frayed, with what appears to be claw or tooth marks, hinting that something tugged at it before the structure gave way.");
            clues.Add("Use this evidence");
            clues.Add("Hide it");
            clues.Add("PT,1.5");
        }
        if (clueName == "D51")
        {

            //day 5 clue 1
            clues.Add("White and brown feathers litter the ground near the chicken coop, smeared with small streaks of blood. However, no chickens are missing, leaving the event ambiguous.");
            clues.Add("Use this evidence");
            clues.Add("Hide it");
            clues.Add("PT,1.5");
        }
        
        uiManager.processClue(clues);

        
    }

    void Start()
    {
        // Deactivating first makes hidden the default. The checks below turn the object back on
        // only when its name matches the current day; otherwise the exclamation marker is left as
        // it was.
        gameObject.SetActive(false);

        if (clueName == "D11" && DayTracker.dayCounter == 1)
        {
            gameObject.SetActive(true);
            exclaimation.SetActive(true);
        }
        if (clueName == "D21" && DayTracker.dayCounter == 2)
        {
            gameObject.SetActive(true);
            exclaimation.SetActive(true);
        }
        if (clueName == "D31" && DayTracker.dayCounter == 3)
        {
            gameObject.SetActive(true);
            exclaimation.SetActive(true);
        }
        if (clueName == "D41" && DayTracker.dayCounter == 4)
        {
            gameObject.SetActive(true);
            exclaimation.SetActive(true);
        }
        if (clueName == "D51" && DayTracker.dayCounter == 5)
        {
            gameObject.SetActive(true);
            exclaimation.SetActive(true);
        }



    }
}
