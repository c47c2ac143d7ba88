/*
 * Gives the panther a one-time dialogue whose lines depend only on the current day. Start fills
 * info with six entries for dayCounter 1 to 5. OnInteract passes the sprite and that list to the
 * UI manager on the first interaction, and after that only logs.
 */
using System.Collections.Generic;
using UnityEngine;

public class PantherScript : MonoBehaviour
{

    public UIManager uIManager;
    /// <summary>
    /// Used only in log messages; unlike in NPC, Start never compares it, so any value works.
    /// </summary>
    public string npcName = "Bob";

    public List<string> info = new List<string>();

    /// <summary>
    /// Assigned only inside the day blocks, so it stays null when dayCounter lies outside 1 to 5.
    /// </summary>
    private SpriteRenderer spriteRenderer;


    /// <summary>
    /// Resets when the scene reloads, so the panther can be spoken to once each day.
    /// </summary>
    private bool isActive = true;

    

    public void OnInteract()
    {
        if (isActive)
        {
            Debug.Log("You interacted with " + npcName);

            Sprite sprite = spriteRenderer.sprite;

            uIManager.showDialog(sprite);
            uIManager.infoUnwrapper(info);
            isActive = false;
        }
        else
        {
            Debug.Log("You already interacted with " + npcName);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // Each day block adds six entries: the label PANTHER first, then the same five-slot order
        // NPC uses. That order is the opening description, the reply to the first choice, the
        // reply to the second, and then the two choices. Each index here therefore sits one higher
        // than in NPC's list.
        if (DayTracker.dayCounter == 1)
        {
            spriteRenderer = GetComponent<SpriteRenderer>();
            info.Add("PANTHER");
            info.Add("The panther stares, calm but wary.");
            info.Add("The panther blinks slowly before retreating into the shadows.");
            info.Add("The panther growls softly but slinks deeper into the trees.");
            info.Add("Stay in the forest, and I’ll do my best to keep you safe.");
            info.Add("If you keep near the village, I can’t protect you.");


        }
        if (DayTracker.dayCounter == 2)
        {
            spriteRenderer = GetComponent<SpriteRenderer>();
            info.Add("PANTHER");
            info.Add("The panther watches you as you approach.");
            info.Add("The panther flicks its tail and moves away silently.");
            info.Add("The panther growls faintly before retreating.");
            info.Add("Keep to your side of the forest, and no harm will come to you.");
            info.Add("You’d better stay far away, or the villagers will take action.");

        }
        if (DayTracker.dayCounter == 3)
        {
            spriteRenderer = GetComponent<SpriteRenderer>();
            info.Add("PANTHER");
            info.Add("The panther raises its head at your approach.");
            info.Add("The panther yawns and closes its eyes again.");
            info.Add("The panther huffs softly before stalking off.");
            info.Add("I’m keeping the villagers off your trail. Don’t prove me wrong.");
            info.Add("If you keep coming near, I won’t be able to protect you.");

        }
        if (DayTracker.dayCounter == 4)
        {
            spriteRenderer = GetComponent<SpriteRenderer>();
            info.Add("PANTHER");
            info.Add("The panther growls softly, as though testing your resolve.");
            info.Add("The panther growls again but doesn’t move toward the village.");
            info.Add("The panther flicks its tail, then slinks back into the shadows.");
            info.Add("Stay in the forest where you belong, and I’ll protect your freedom.");
            info.Add("You’re risking your safety by coming so close. Stay away.");

        }
        // Day 5 is the final block. No lines are added for any other counter value, which leaves
        // info with only what the Inspector held.
        if (DayTracker.dayCounter == 5)
        {
            spriteRenderer = GetComponent<SpriteRenderer>();
            info.Add("PANTHER");
            info.Add("The panther’s ears flick as you approach, as though waiting for your decision.");
            info.Add("The panther blinks slowly before melting into the shadows.");
            info.Add("The panther growls low, then retreats into the forest.");
            info.Add("You’ve kept your peace. I’ll do everything I can to protect you.");
            info.Add("You’ve come too close. I can’t protect you any longer.");

        }
        





        



    }
    
    

    

}
