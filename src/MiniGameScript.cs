/*
 * Opens the fence-repair minigame, hiding the base UI and freezing player movement. On exit it
 * restores both and stores the plank coverage as fence integrity.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MiniGameScript : MonoBehaviour
{
    public PixelBasedCoverage pixelBasedCoverage;

    public GameObject MiniGame;
    public TrustValues trustValues;

    public PlayerMovement playerMovement;

    public PlankSpawner plankSpawner;
    public GameObject baseUI;
    public GameObject exclaimation;

    public void OnInteract()
    {
        exclaimation.SetActive(false);
        MiniGame.SetActive(true);
        playerMovement.enabled = false;
        plankSpawner.UpdatePlanksText();
        baseUI.SetActive(false);

    }

    public void OnExit()
    {

        baseUI.SetActive(true);
        MiniGame.SetActive(false);

        // getCoverage returns the percentage from the last CalculatePixelCoverage run; this call
        // does not recompute it.
        TrustValues.setFenceIntegrity(pixelBasedCoverage.getCoverage());

        playerMovement.enabled = true;
    }

}
