using UnityEngine;

/// <summary>
/// Tracks which trigger the player is standing in and forwards the interact key to that object's
/// component.
/// </summary>
public class PlayerInteraction : MonoBehaviour
{
    public KeyCode interactKey = KeyCode.E;
    /// <summary>
    /// One slot is shared by every tag. Entering a second trigger replaces the first, so only the
    /// most recently entered object can be reached.
    /// </summary>
    private GameObject npcInRange;
    private bool canInteract;
    private bool canInteractPanther;
    private bool canInteractMinigame;
    private bool canInteractClue;
    private bool canCollectBerries;
    private bool canPlaceBerries;
    private AudioClip interactSound;
    public UIManager uIManager;

    private void Start()
    {
        // Loaded from a Resources folder. If the clip is missing, interactions still run but play
        // no sound.
        interactSound = Resources.Load<AudioClip>("Interact"); 
    }

    private void PlayInteractSound()
    {
        
        if (interactSound != null)
        {
            BGMusic.instance.playSFX(interactSound); 
        }
    }
    /// <summary>
    /// Each check is independent, so one key press runs every handler whose flag is set. Each
    /// handler then looks for its own component on npcInRange.
    /// </summary>
    private void Update()
    {
        if (canInteract && Input.GetKeyDown(interactKey))
        {
            InteractWithNPC();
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
        if (collision.CompareTag("NPC"))
        {
            npcInRange = collision.gameObject;
            canInteract = true;
            UIManager.ShowInteractPrompt(); 
        }
        if (collision.CompareTag("Panther"))
        {
            npcInRange = collision.gameObject;
            canInteractPanther = true;
        }
        if (collision.CompareTag("MiniGame"))
        {
            npcInRange = collision.gameObject;
            canInteractMinigame = true;
        }
        if (collision.CompareTag("Clue"))
        {
            npcInRange = collision.gameObject;
            canInteractClue = true;
        }
        if (collision.CompareTag("Berries"))
        {
            npcInRange = collision.gameObject;
            canCollectBerries = true;
            Debug.Log("Berries true");

        }
        if (collision.CompareTag("PlaceBerries"))
        {
            npcInRange = collision.gameObject;
            canPlaceBerries = true;

        }
    }

    /// <summary>
    /// A flag is cleared only when the object leaving is the one held in npcInRange. Leaving an
    /// object that was already replaced keeps its flag as it was.
    /// </summary>
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("NPC") && collision.gameObject == npcInRange)
        {
            npcInRange = null;
            canInteract = false;
            UIManager.HideInteractPrompt();
            
        }
        if (collision.CompareTag("Panther") && collision.gameObject == npcInRange)
        {
            npcInRange = null;
            canInteractPanther = false;
        }
        if (collision.CompareTag("MiniGame") && collision.gameObject == npcInRange)
        {
            npcInRange = null;
            canInteractMinigame = false;
        }
        if (collision.CompareTag("Clue") && collision.gameObject == npcInRange)
        {
            npcInRange = null;
            canInteractClue = false;
        }
        if (collision.CompareTag("Berries") && collision.gameObject == npcInRange)
        {
            npcInRange = null;
            canCollectBerries = false;
            Debug.Log("leaving berries");

        }
        if (collision.CompareTag("PlaceBerries") && collision.gameObject == npcInRange)
        {
            npcInRange = null;
            canPlaceBerries = false;

        }
    }

    /// <summary>
    /// Uses the same CollectBerries component as collecting. The PlaceBerries-tagged object must
    /// carry it for placing to do anything.
    /// </summary>
    private void InteractToPlaceBerries()
    {
        if (npcInRange != null)
        {
            CollectBerries berriesInteraction = npcInRange.GetComponent<CollectBerries>();
            if (berriesInteraction != null)
            {
                berriesInteraction.placeBerries();
            }
        }
    }

    private void InteractWithBerries()
    {
        if (npcInRange != null)
        {
            CollectBerries berriesInteraction = npcInRange.GetComponent<CollectBerries>();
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
        if (npcInRange != null)
        {
            ClueScript clueInteraction = npcInRange.GetComponent<ClueScript>();
            if (clueInteraction != null)
            {
                clueInteraction.OnInteract();
            }
        }
    }
    private void InteractWithNPC()
    {
        if (npcInRange != null)
        {
            NPC npcInteraction = npcInRange.GetComponent<NPC>();
            if (npcInteraction != null)
            {
                npcInteraction.OnInteract();
            }
        }
    }

    private void InteractWithPanther()
    {
        if (npcInRange != null)
        {
            PantherScript npcInteraction = npcInRange.GetComponent<PantherScript>();
            if (npcInteraction != null)
            {
                npcInteraction.OnInteract();
            }
        }
    }
    private void InteractWithMinigame()
    {
        if (npcInRange != null)
        {
            MiniGameScript npcInteraction = npcInRange.GetComponent<MiniGameScript>();
            if (npcInteraction != null)
            {
                npcInteraction.OnInteract();
            }
        }
    }
}
