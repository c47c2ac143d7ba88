/*
 * Lets the player act on tagged trigger objects with one key. Entering a trigger tagged NPC,
 * Panther, MiniGame, Clue, Berries or PlaceBerries stores that object as objectInRange and sets a
 * flag for its kind. Update turns a key press into a call on the matching component of
 * objectInRange, followed by a sound. Leaving that same object clears the flag. Only one object is
 * held at a time, so the trigger entered most recently is the one acted on.
 */
using UnityEngine;

public class PlayerInteraction : MonoBehaviour
{
    /// <summary>
    /// Defaults to E and can be changed per instance in the Inspector because the field is public.
    /// </summary>
    public KeyCode interactKey = KeyCode.E;
    private GameObject objectInRange;
    private bool canInteract;
    private bool canInteractPanther;
    private bool canInteractMinigame;
    private bool canInteractClue;
    private bool canCollectBerries;
    private bool canPlaceBerries;
    /// <summary>
    /// Loaded once in Start from a Resources asset named Interact; it stays null if no such asset
    /// exists, and PlayInteractSound then plays nothing.
    /// </summary>
    private AudioClip interactSound;
    public UIManager uIManager;

    private void Start()
    {
        interactSound = Resources.Load<AudioClip>("Interact"); 
    }

    private void PlayInteractSound()
    {
        
        // The null check skips the sound when the clip failed to load. BGMusic.instance is used
        // without a check, so it has to be set up in the scene before any interaction.
        if (interactSound != null)
        {
            BGMusic.instance.playSFX(interactSound); 
        }
    }
    /// <summary>
    /// Each check is independent, so one key press runs every handler whose flag is set. Each
    /// handler then looks for its own component on objectInRange.
    /// </summary>
    private void Update()
    {
        if (canInteract && Input.GetKeyDown(interactKey))
        {
            InteractWithNPC();
            // The sound plays after the handler even when the handler found no component, because
            // the flag alone decides.
            PlayInteractSound();
        }
        if (canInteractPanther && Input.GetKeyDown(interactKey))
        {
            InteractWithPanther();
            PlayInteractSound();
        }
        if (canInteractMinigame && Input.GetKeyDown(interactKey))
        {
            InteractWithMinigame();
            PlayInteractSound();
        }
        if (canInteractClue && Input.GetKeyDown(interactKey))
        {
            InteractWithClue();
            PlayInteractSound();
        }
        if (canCollectBerries && Input.GetKeyDown(interactKey))
        {
            InteractWithBerries();
            PlayInteractSound();
        }
        if (canPlaceBerries && Input.GetKeyDown(interactKey))
        {
            InteractToPlaceBerries();
            PlayInteractSound();

        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // A collider has a single tag, so at most one branch runs per entry, and that branch
        // overwrites objectInRange with the new object.
        if (collision.CompareTag("NPC"))
        {
            // Stores the NPC object for InteractWithNPC; UIManager.ShowInteractPrompt is static
            // and only writes a log message.
            objectInRange = collision.gameObject;
            canInteract = true;
            UIManager.ShowInteractPrompt(); 
        }
        if (collision.CompareTag("Panther"))
        {
            objectInRange = collision.gameObject;
            canInteractPanther = true;
        }
        if (collision.CompareTag("MiniGame"))
        {
            objectInRange = collision.gameObject;
            canInteractMinigame = true;
        }
        if (collision.CompareTag("Clue"))
        {
            objectInRange = collision.gameObject;
            canInteractClue = true;
        }
        if (collision.CompareTag("Berries"))
        {
            objectInRange = collision.gameObject;
            canCollectBerries = true;
            Debug.Log("Berries true");

        }
        if (collision.CompareTag("PlaceBerries"))
        {
            objectInRange = collision.gameObject;
            canPlaceBerries = true;

        }
    }

    /// <summary>
    /// A flag is cleared only when the object leaving is the one held in objectInRange. Leaving an
    /// object that was already replaced keeps its flag as it was.
    /// </summary>
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("NPC") && collision.gameObject == objectInRange)
        {
            objectInRange = null;
            canInteract = false;
            // HideInteractPrompt has an empty body, so this call does nothing visible.
            UIManager.HideInteractPrompt();
            
        }
        if (collision.CompareTag("Panther") && collision.gameObject == objectInRange)
        {
            objectInRange = null;
            canInteractPanther = false;
        }
        if (collision.CompareTag("MiniGame") && collision.gameObject == objectInRange)
        {
            objectInRange = null;
            canInteractMinigame = false;
        }
        if (collision.CompareTag("Clue") && collision.gameObject == objectInRange)
        {
            objectInRange = null;
            canInteractClue = false;
        }
        if (collision.CompareTag("Berries") && collision.gameObject == objectInRange)
        {
            objectInRange = null;
            canCollectBerries = false;
            Debug.Log("leaving berries");

        }
        if (collision.CompareTag("PlaceBerries") && collision.gameObject == objectInRange)
        {
            objectInRange = null;
            canPlaceBerries = false;

        }
    }

    /// <summary>
    /// Placing and collecting both use the CollectBerries component on the held object; the tag
    /// that set the flag picks which of its methods runs.
    /// </summary>
    private void InteractToPlaceBerries()
    {
        if (objectInRange != null)
        {
            CollectBerries berriesInteraction = objectInRange.GetComponent<CollectBerries>();
            if (berriesInteraction != null)
            {
                berriesInteraction.placeBerries();
            }
        }
    }

    /// <summary>
    /// Returns quietly when no object is held or it lacks CollectBerries, as every handler here
    /// does.
    /// </summary>
    private void InteractWithBerries()
    {
        if (objectInRange != null)
        {
            CollectBerries berriesInteraction = objectInRange.GetComponent<CollectBerries>();
            if (berriesInteraction != null)
            {
                Debug.Log(canCollectBerries);
                Debug.Log("adgfkjkljhfgad");
                berriesInteraction.OnInteract();
            }
        }
    }
    private void InteractWithClue()
    {
        if (objectInRange != null)
        {
            ClueScript clueInteraction = objectInRange.GetComponent<ClueScript>();
            if (clueInteraction != null)
            {
                clueInteraction.OnInteract();
            }
        }
    }
    private void InteractWithNPC()
    {
        if (objectInRange != null)
        {
            NPC npcInteraction = objectInRange.GetComponent<NPC>();
            if (npcInteraction != null)
            {
                npcInteraction.OnInteract();
            }
        }
    }

    /// <summary>
    /// Panther objects go through PantherScript rather than NPC, so a panther needs that component
    /// to respond.
    /// </summary>
    private void InteractWithPanther()
    {
        if (objectInRange != null)
        {
            PantherScript pantherInteraction = objectInRange.GetComponent<PantherScript>();
            if (pantherInteraction != null)
            {
                pantherInteraction.OnInteract();
            }
        }
    }
    /// <summary>
    /// Calls MiniGameScript.OnInteract on the held object; an object tagged MiniGame without that
    /// script gets no response here.
    /// </summary>
    private void InteractWithMinigame()
    {
        if (objectInRange != null)
        {
            MiniGameScript miniGameInteraction = objectInRange.GetComponent<MiniGameScript>();
            if (miniGameInteraction != null)
            {
                miniGameInteraction.OnInteract();
            }
        }
    }
}
