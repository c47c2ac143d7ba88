using UnityEngine;

public class InfoMenu : MonoBehaviour
{
    public GameObject infoMenu;

    /// <summary>
    /// Both flags are static, so the arrow state carries over across daily scene reloads; the menu
    /// state is reset on load, with the panel.
    /// </summary>
    public static bool isShowing = false;

    public static bool isRed = true;
    public GameObject redArrow;
    public GameObject frame;

    



    public void Start()
    {
     if(isRed){
        redArrow.SetActive(true);
     } else{
        redArrow.SetActive(false);
     }
     

        // The panel always starts hidden on load, and isShowing with it.
        infoMenu.SetActive(false);
        isShowing = false;
        frame.SetActive(false);

        
    }

    // Update is called once per frame
    public void Update()
    {
        
    }

    //toggles the info menu on the current world
    public void showMenu()
    {
        // The first opening permanently retires the hint arrow for the rest of the run.
        if(redArrow != null){
            redArrow.SetActive(false);
            isRed = false;
        }


        if (!isShowing)
        {

            infoMenu.SetActive(true);
            frame.SetActive(true);
            

            isShowing = true;
            
            
        }
        else
        {
            frame.SetActive(false);
            infoMenu.SetActive(false);
            isShowing = false;
            

        }

        
    }
}
