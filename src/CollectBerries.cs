/*
 * Tracks whether berries have been picked up and, when they are placed, marks food as given on the
 * day tracker. berries is static, so a pickup survives a scene reload until placeBerries uses it
 * up.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

/// <summary>
/// Picking up and placing berries; placing them feeds tonight's attack chance.
/// </summary>
public class CollectBerries : MonoBehaviour
{
    // Start is called before the first frame update

    public static bool berries;
    public bool berryExclaimActive = true;
    public GameObject berrySprite;
    public GameObject exclaim;

    public TMP_Text berryText;
    void Start()
    {
        berryText.SetText("Place Berries");
       
    }

    public void OnInteract(){

        BGMusic.instance.playSFX(Resources.Load<AudioClip>("Interact"));
        berries = true;
        berrySprite.SetActive(false);
        // Both methods flip the marker from the same flag. Starting from true, a pickup hides the
        // marker and a later placement shows it again.
        exclaim.SetActive(!berryExclaimActive);
        berryExclaimActive = !berryExclaimActive;
    
        Debug.Log(berries);

    }

    public void placeBerries()
    {
        if (berries){

            BGMusic.instance.playSFX(Resources.Load<AudioClip>("Interact"));
            berries = false;
            // Writes to whichever DayTracker FindObjectOfType returns first.
            FindObjectOfType<DayTracker>().Food = true;

            exclaim.SetActive(!berryExclaimActive);
            berryExclaimActive = !berryExclaimActive;
            berryText.SetText("Berries Placed");
        } else{
            Debug.Log("No berries placed");
            berryText.SetText("No Berries to place");
            
        }
    }
    
}
