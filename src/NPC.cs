/*
 * Gives a villager a one-time dialogue whose lines depend on its name and the current day. Start
 * fills the info list from the NPC1, NPC2 or NPC3 branch for dayCounter 1 to 5. It then appends
 * five fixed entries for every object, so a matched villager holds ten entries and any other name
 * or day holds five. OnInteract sends the sprite and that list to the UI manager on the first
 * interaction only.
 */
using System.Collections.Generic;
using UnityEngine;

public class NPC : MonoBehaviour
{

    public UIManager uIManager;
    /// <summary>
    /// Start compares this against NPC1, NPC2 and NPC3. The default Bob, or any other value,
    /// matches none of them and gets only the trailing entries.
    /// </summary>
    public string npcName = "Bob";

    /// <summary>
    /// Public, so any entries set in the Inspector stay in front of those that Start appends.
    /// </summary>
    public List<string> info = new List<string>();

    private SpriteRenderer spriteRenderer;


    /// <summary>
    /// A per-instance field that resets on scene load, so each villager can be spoken to once per
    /// day.
    /// </summary>
    private bool isActive = true;

    
    
    public void OnInteract()
    {
        // After the first interaction the flag stays false, so later calls only log and never
        // reopen the dialogue for the rest of the day.
        if (isActive)
        {
            Debug.Log("You interacted with " + npcName);

            // Start assigns spriteRenderer on every path, through the lookup at its end, so this
            // read relies on Start having already run.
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
        // Every day block uses the same five-slot order as the placeholder block at the end: the
        // villager's opening line, the reply to the first choice, the reply to the second choice,
        // then the first and second choices the player can say.
        if (npcName == "NPC1")
        {
            // The day checks are separate ifs, but dayCounter holds a single value, so at most one
            // block runs for each name.
            if (DayTracker.dayCounter == 1)
            {
                // Each branch fetches the SpriteRenderer, and the lookup at the end of Start
                // fetches it again, so the last lookup is the one that stays.
                spriteRenderer = GetComponent<SpriteRenderer>();
                info.Add("\"I’ve lost two sheep to wolves this season already. That panther’s next, I know it. What should I do?\"");
                info.Add("The villager nods hesitantly. \"Fine, but we better act if it strikes.\"");
                info.Add("The villager looks relieved. \"That’s the kind of sense we need.\"");
                info.Add("\"We need to be cautious but fair. Let’s watch for signs before deciding anything.\"");
                // This choice pairs with the reply at index 2 ("That's the kind of sense we
                // need"), and the choice at index 3 pairs with the reply at index 1.
                info.Add("You should set traps now before it’s too late.");

            }
            if (DayTracker.dayCounter == 2)
            {
                spriteRenderer = GetComponent<SpriteRenderer>();
                info.Add("It’s out there, I swear! I saw it by the creek, stalking around.");
                info.Add("The villager shakes his head. \"You’ll regret waiting.\"");
                info.Add("The villager grins. \"Smart thinking.\"");
                info.Add("Did it attack anything? If not, we shouldn’t provoke it.");
                info.Add("Let’s organize a watch. We can’t take risks.");

            }
            if (DayTracker.dayCounter == 3)
            {
                spriteRenderer = GetComponent<SpriteRenderer>();
                info.Add("Another one gone! I told you this would happen.");
                info.Add("The villager sighs. \"Fine, but don’t waste time.\"");
                info.Add("The villager nods grimly. \"About time.\"");
                info.Add("Let’s search for evidence before blaming the panther.");
                info.Add("You’re right. It’s time to take action.");

            }
            if (DayTracker.dayCounter == 4)
            {
                spriteRenderer = GetComponent<SpriteRenderer>();
                info.Add("If the panther comes closer, we’ll need stronger barriers. Should I prioritize the livestock pens or the homes?");
                info.Add("The villager nods. \"That makes sense. I’ll start on it.\"");
                info.Add("The villager sighs. \"You’re probably right.\"");
                info.Add("Focus on the pens. The panther hasn’t shown interest in the village.");
                info.Add("Better to strengthen the homes first—we need to protect the people.");
            }
            // Day 5 is the last day with lines, because ReloadScene ends the game instead of
            // loading a sixth day.
            if (DayTracker.dayCounter == 5)
            {
                spriteRenderer = GetComponent<SpriteRenderer>();
                info.Add("I’m almost out of supplies, but I can either finish treating the livestock’s wounds or save what I have for the villagers. What do you think?");
                info.Add("The villager frowns. \"If you think that’s best.\"");
                info.Add("The villager nods. \"Wise choice.\"");
                info.Add("Treat the livestock. The villagers can manage for now.");
                info.Add("Save it for the villagers. They need it more.");
            }

        }

        // NPC2 and NPC3 follow the NPC1 layout, so index 3 always holds the choice answered by
        // index 1, and index 4 the choice answered by index 2.
        if (npcName == "NPC2")
        {
            if (DayTracker.dayCounter == 1)
            {
                spriteRenderer = GetComponent<SpriteRenderer>();
                info.Add("That panther will strike any day now. Are you just going to let it happen?");
                info.Add("The villager nod approvingly. \"At least someone understands.\"");
                info.Add("The villager glare. \"So, you’re siding with the beast?\"");
                info.Add("You’re right. We need to spread the word and prepare.");
                info.Add("We don’t know that. Let’s not stir unnecessary panic.");
            }
            if (DayTracker.dayCounter == 2)
            {
                spriteRenderer = GetComponent<SpriteRenderer>();
                info.Add("I need help reinforcing the livestock pens. Will you lend a hand?");
                info.Add("The villager grins. \"Thanks, this will make a difference.\"");
                info.Add("The villager frowns. \"Suit yourself.\"");
                info.Add("Of course. Keeping the village safe is important.");
                info.Add("I don’t think it’s necessary right now. The panther hasn’t done anything.");
            }
            if (DayTracker.dayCounter == 3)
            {
                spriteRenderer = GetComponent<SpriteRenderer>();
                info.Add("Please, I need help gathering these goods!");
                info.Add("The villager smiles. \"Thank you so much.\"");
                info.Add("The villager shakes his head. \"I see how it is.\"");
                info.Add("I’ll help. It’s the neighbourly thing to do.");
                info.Add("I’m busy. You’ll have to manage.");

            }
            if (DayTracker.dayCounter == 4)
            {
                spriteRenderer = GetComponent<SpriteRenderer>();
                info.Add("I saw glowing eyes near the edge of the forest! It was huge! It’s coming for us!");
                info.Add("The villager clings to your hand, calmer now. \"Okay... if you say so.\"");
                info.Add("The villager nods and runs to alert the villagers.");
                info.Add("Don’t be scared. Let’s check it out together—it might be nothing");
                info.Add("Stay away from the forest! Tell the others what you saw.");
            }
            if (DayTracker.dayCounter == 5)
            {
                spriteRenderer = GetComponent<SpriteRenderer>();
                info.Add("One of my goats is gone! It has to be the panther this time—I just know it!");
                info.Add("The villager hesitates but follows. \"Fine. Let’s check.\"");
                info.Add("The villager nods grimly. \"I’ll gather the others.\"");
                info.Add("Let’s investigate before deciding anything. It might not be the panther.");
                info.Add("We can’t take chances. Let’s prepare for the worst.");

            }

        }

        if (npcName == "NPC3")
        {
            if (DayTracker.dayCounter == 1)
            {
                spriteRenderer = GetComponent<SpriteRenderer>();
                info.Add("I’ve been hearing strange sounds at night—like something rustling about, maybe the panther. I’m worried it could come into the village.");
                // NPC3's lines use typographic quotation marks, which need no escaping, while NPC1
                // and NPC2 escape straight quotes with a backslash.
                info.Add("The villager nods grimly. “I’ll warn my neighbors, too.”");
                info.Add("The villager exhales slowly. “All right… but we must stay vigilant.”");
                info.Add("Better to be safe than sorry. Double-check your doors and windows at night.");
                info.Add("Panthers rarely enter villages unless provoked or desperate. Let’s stay calm and keep a lookout.");


            }
            if (DayTracker.dayCounter == 2)
            {
                spriteRenderer = GetComponent<SpriteRenderer>();
                info.Add("I’ve been hearing rustling in my fields at night. I’m convinced it’s the panther, but I can’t prove it. My crops feed this village; I can’t afford losses.");
                info.Add("The villager nod. “That might keep it away. I’ll do it right away.”");
                info.Add("The villager exhales shakily. “All right… maybe I’m paranoid. But I appreciate your help.”");
                info.Add("You should set up a scare or a small fence around the field—better safe than sorry.");
                info.Add("Let’s examine the tracks before jumping to conclusions. It could be something else.");

            }
            if (DayTracker.dayCounter == 3)
            {
                spriteRenderer = GetComponent<SpriteRenderer>();
                info.Add("I’ve been hearing noises at night near my chicken coop. I’m worried the panther’s gotten bolder—or worse, something else is roaming around.");
                info.Add("The villager sigh. “I’ll do whatever it takes to stay safe.”");
                info.Add("The villager nods slowly. “I don’t want to blame it wrongly. Thank you for your help.”");
                info.Add("We can’t be sure. You should secure the coop and stay indoors after dark.");
                info.Add("The panther usually avoids humans if it can. Let’s look for tracks to see what’s really out there.");

            }
            if (DayTracker.dayCounter == 4)
            {
                spriteRenderer = GetComponent<SpriteRenderer>();
                info.Add("I found footprints among my fruit trees. Some of the apples are missing, but I’m not sure if it’s the panther or something else. Should we warn the others?");
                info.Add("The villager nods gratefully. “Thank you. We’ll sleep a bit easier knowing people are on guard.”");
                info.Add("The villager sighs. “All right... but I don’t want to regret ignoring this.”");
                info.Add("Better to be safe than sorry. Let’s alert the village and keep watch tonight.");
                info.Add("Let’s investigate quietly first. No need to scare everyone if it’s not the panther.");
            }
            if (DayTracker.dayCounter == 5)
            {
                spriteRenderer = GetComponent<SpriteRenderer>();
                info.Add("They found livestock missing again, but the tracks seem to lead away from the village. I’m not sure if we’re blaming the panther too quickly. What do we do?");
                info.Add("The villager nods firmly. “All right. Let’s not let this go unchecked.”");
                info.Add("The villager frowns. “I hope we don’t regret this, but I see your point.”");
                info.Add("We can’t take chances. Gather a group and search the area thoroughly.");
                info.Add("If the tracks lead away, it might not be the panther. We shouldn’t accuse it without proof");
            }

        }







        // This runs for every name and day. spriteRenderer is therefore set even when no branch
        // matched, and these five placeholder entries follow any day lines, at indexes 5 to 9 for
        // a matched villager.
        spriteRenderer = GetComponent<SpriteRenderer>();
        info.Add("THIS IS THE STARTING TEXT");
        info.Add("THIS IS OPTION 1 TEXT");
        info.Add("THIS IS OPTION 2 TEXT");
        info.Add("THIS IS OPTION 1");
        info.Add("THIS IS OPTION 2");






    }
    
    

    

}
