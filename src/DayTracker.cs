/*
 * Runs the day cycle: it counts days in a static field that survives scene reloads, resolves each
 * night's panther attack and picks the ending once day five is over. showFinalPanel rolls an
 * attack from panther trust, fence integrity and the Food flag, then adjusts village trust.
 * ReloadScene advances the counter and either reloads the scene or, at 6, calls FinishDay. The
 * plank label follows TrustValues through an event subscribed in OnEnable and removed in
 * OnDisable.
 */
using System.Linq.Expressions;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DayTracker : MonoBehaviour
{

    public TMP_Text dayText;
    
    /// <summary>
    /// Static, so it keeps counting across scene reloads; it starts at 1 and ReloadScene adds one
    /// per day.
    /// </summary>
    public static int dayCounter = 1;

    
    public TMP_Text planksText;

    public GameObject finalPanel;
    public TMP_Text finalText;
    public PlayerMovement playerMovement;

    public GameObject FinalDayUI;
    /// <summary>
    /// An instance field, so it returns to false whenever the scene reloads; CollectBerries sets it
    /// for the current day only.
    /// </summary>
    public bool Food = false;
    public TMP_Text finalDayText;

    public GameObject baseUI;
    public TMP_Text endingText;
    public GameObject endUI;
    public void ReloadScene()
    {
            

            dayCounter = dayCounter + 1;
            // Reaching 6 ends the game instead of reloading, so play covers days 1 to 5.
            // SceneManager.LoadScene finishes on the next frame, so the UnlockMovement call still
            // reaches this scene's player.
            if (dayCounter == 6){
                FinishDay();

            }else{
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            playerMovement.UnlockMovement();
            }

    }

    public void showFinalPanel(){
        baseUI.SetActive(false);
        BGMusic.instance.playSFX(Resources.Load<AudioClip>("EndDay"));
        playerMovement.LockMovement();
        FinalDayUI.SetActive(true);
        //calculate chance of attack
        float chance = CalculateChanceOfAttack(TrustValues.pantherTrust, TrustValues.fenceIntegrity, Food);

        // Random.value lies between 0 and 1, so a chance of 0 never produces an attack. Example:
        // trust 20, fence 80 and food given give 0.4 - 0.2 - 0.1 + 0.1 = 0.2.
        if (Random.value < chance)
        {
            int sheepKilled = CalculateSheepKilled(TrustValues.pantherTrust, TrustValues.fenceIntegrity); 
            if (dayCounter == 3)
            {
                // On day 3 an attack always kills exactly one sheep, whatever CalculateSheepKilled
                // returned.
                sheepKilled = 1;
            }

            
            finalDayText.text = $"{sheepKilled} Sheep Killed"; //display on final day ui
            // Each sheep lost costs 20 village trust, so 3 sheep cost 60; a night without an
            // attack adds 30 instead.
            TrustValues.villageTrust = TrustValues.villageTrust - (sheepKilled * 20);
        }

        else
        {
            // Panther didn't attack
            finalDayText.text = "No Sheep Killed";
            TrustValues.villageTrust = TrustValues.villageTrust + (30);
            //display no sheep killed
        }




    }

    void Start()
    {
        planksText.text = "Current Planks: " + TrustValues.planksCount;
        dayText.text = "Current Day: " + dayCounter;
        
    }

    //called when script is enabled, triggers update func when event "planks changed" is invoked from 'TrustValues'
    void OnEnable()
    {
        
        TrustValues.planksChanged += updatePlanks;
    }

    //unsubscribes from event when disabled
    void OnDisable()
    {
        TrustValues.planksChanged -= updatePlanks;
    }

    /// <summary>
    /// The event argument is ignored; the label rereads TrustValues.planksCount.
    /// </summary>
    void updatePlanks(int value){
        planksText.text = "Current Planks: " + TrustValues.planksCount;

    }

    public void FinishDay()
    {
        playerMovement.enabled = false;

        baseUI.SetActive(false);
        endUI.SetActive(true);



        // The branches are checked in order and the first match wins. Trust of 45 on both sides
        // meets the truce branch before the thriving one. The thriving branch is reached only
        // when, for example, panther trust is 60 and village trust is 45.
        if (TrustValues.pantherTrust <= 0 && TrustValues.villageTrust >= 50)
        {
            endingText.SetText("The villagers take decisive action, driving the panther away or even killing it. The livestock is safe, but you’re left wondering if the panther truly deserved its fate.");
        }
        else if (TrustValues.pantherTrust >= 50 && TrustValues.villageTrust <= 0)
        {
            endingText.SetText("The panther begins to trust you entirely, staying away from the village. However, the villagers lose faith in you, isolating you from their community.");
        }
        else if (TrustValues.villageTrust >= 20 && TrustValues.villageTrust <= 50 && TrustValues.pantherTrust >= 20 && TrustValues.pantherTrust < 50)
        {
            endingText.SetText("The panther and villagers reach an uneasy truce, with your mediation keeping the peace. Though tensions remain, the panther doesn’t attack, and the village continues cautiously.");
        }
        else if (TrustValues.pantherTrust >= 40 && TrustValues.villageTrust >= 40)
        {
            endingText.SetText("The villagers grow to trust your judgment, and the panther respects your efforts. The panther peacefully moves deeper into the forest, and the village thrives, grateful for your leadership.");
        }
        else if (TrustValues.pantherTrust <= 0 && TrustValues.villageTrust <= 0)
        {
            endingText.SetText("The villagers lose faith in you, and the panther lashes out due to fear or hunger. Chaos erupts as the villagers retaliate, leaving scars on both sides.");
        }
        else
        {
            endingText.SetText("Things remain uncertain, with neither the villagers nor the panther fully trusting you. It's an uneasy balance that could shift at any moment.");
        }



        finalText.text = "VT: " + TrustValues.villageTrust + ", PT: " + TrustValues.pantherTrust + ", Planks: " + TrustValues.planksCount;
        
        Debug.Log("Villager Trust: " + TrustValues.villageTrust + "Panther Trust" + TrustValues.pantherTrust);


    }

    /// <summary>
    /// Each point of trust lowers the chance by 0.01, food takes off 0.1 and each missing point of
    /// fence adds 0.005. The sum is clamped to 0..1, so trust of 40 with an intact fence and no
    /// food already gives 0.
    /// </summary>
    public float CalculateChanceOfAttack(float pantherTrust, float fenceIntact, bool foodGiven)
    {
        // Base chance of an attack
        float baseChance = 0.4f;
        float foodFactor = foodGiven ? 1f : 0f; // Food lowers chance

        // Higher trust lowers chance, lower integrity increases risk
        float chance = Mathf.Clamp01(baseChance - pantherTrust / 100f - 0.1f * foodFactor + (100f - fenceIntact) / 200f);

        if (fenceIntact >= 100 && foodGiven) // No attack for perfect conditions
        {
            chance = 0;
        }

        return chance;
    }

    public int CalculateSheepKilled(float pantherTrust, float fenceIntact)
    {
        // Base sheep killed depends on panther trust
        int baseSheepKilled;
        if (pantherTrust > 40)
        {
            baseSheepKilled = 1; // Small attack
        }
        else if (pantherTrust > 20)
        {
            baseSheepKilled = 2; // Moderate attack
        }
        else if (pantherTrust > 0)
        {
            baseSheepKilled = 3; // Large attack
        }
        else
        {
            baseSheepKilled = 4; // Max attack
        }

        // More deaths if fence is weaker
        int fenceModifier = Mathf.FloorToInt((100 - fenceIntact) / 50); // 0-2 modifier

        // Total before probabilistic reduction
        int totalSheepKilled = baseSheepKilled + fenceModifier;
        // A fence of 40 adds FloorToInt(60 / 50) = 1 to the base, so trust of 30 (base 2) gives a
        // total of 3 before the cap.
        totalSheepKilled = Mathf.Min(totalSheepKilled, 4); // Cap at 4 deaths

        return ApplyProbabilisticReduction(totalSheepKilled);
    }

    private int ApplyProbabilisticReduction(int maxSheepKilled)
    {
        // The roll can only lower the count toward 1. Any total outside 1 to 4 falls to the
        // default and yields 1, so every attack kills at least one sheep.
        switch (maxSheepKilled)
        {
            case 1:
                return 1; // No change (already min)
            case 2:
                return Random.value < 0.7f ? 1 : 2; // 70% chance to reduce
            case 3:
                float randVal3 = Random.value;
                if (randVal3 < 0.6f) return 1; // 60% chance to be 1
                if (randVal3 < 0.9f) return 2; // 30% chance to be 2
                return 3; // 10% chance to be 3
            case 4:
                float randVal4 = Random.value;
                if (randVal4 < 0.5f) return 1; // 50% chance to be 1
                if (randVal4 < 0.8f) return 2; // 30% chance to be 2
                if (randVal4 < 0.95f) return 3; // 15% chance to be 3
                return 4; // 5% chance to be 4
            default:
                return 1;
        }
    }
   
}
