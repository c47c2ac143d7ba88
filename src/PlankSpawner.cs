/*
 * Spends planks from the shared static count in TrustValues to put plank UI objects on screen.
 * Each spawn reads the count and instantiates a plank under spawnParent, centred. It then
 * decrements the count and writes it back, registers the plank's RectTransform with
 * PixelBasedCoverage and asks it to recompute coverage.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PlankSpawner : MonoBehaviour
{
    public Button spawnPlankButton;
    public TextMeshProUGUI planksRemainingText;
    public GameObject plankPrefab;
    public RectTransform spawnParent;
    public TrustValues trustValues;
    public int planksRemaining;

    private void Start()
    {
        planksRemaining = TrustValues.getPlanksCount();
        UpdatePlanksText();
        spawnPlankButton.onClick.AddListener(SpawnPlank);
    }

    public void SpawnPlank()
    { 
        // The count is read again before each spawn because other code, such as
        // UIManager.getPlanks, can change it between clicks.
        planksRemaining = TrustValues.getPlanksCount();
        UpdatePlanksText();

        if (planksRemaining > 0)
        {
            GameObject plank = Instantiate(plankPrefab, spawnParent);
            BGMusic.instance.playSFX(Resources.Load<AudioClip>("Plank"));
            RectTransform plankRect = plank.GetComponent<RectTransform>();
            plankRect.anchoredPosition = Vector2.zero;
            // Making it the last sibling draws it over earlier planks and the rest of
            // spawnParent's children.
            plankRect.SetAsLastSibling();

            planksRemaining--;
            TrustValues.setPlanksCount(planksRemaining);
            UpdatePlanksText();
            FindObjectOfType<PixelBasedCoverage>().plankRects.Add(plank.GetComponent<RectTransform>());
            
            PixelBasedCoverage coverage = FindObjectOfType<PixelBasedCoverage>();
            if (coverage != null)
            {
                coverage.CalculatePixelCoverage();
            }

        }
        else
        {
            Debug.Log("No planks left!");
        }
    }

    public void UpdatePlanksText()
    {
        planksRemaining = TrustValues.getPlanksCount();
        if (planksRemainingText != null)
        {
            planksRemainingText.text = "Planks Remaining: " + planksRemaining;
        }
    }
}
