/*
 * Loads a StartApp ad at start; when Escape is released it passes the back press to StartApp and
 * quits only when that call returns false.
 */
using UnityEngine;
using StartApp;
public class StartAppBackPlugin : MonoBehaviour
{
       void Start()
        {
            
                StartAppWrapper.loadAd();
            
        }
        void Update()
        {
            if( Input.GetKeyUp(KeyCode.Escape) )
            {
            
                if(!StartAppWrapper.onBackPressed(gameObject.name))
                    exit();
            }
        }


        void exit()
        {
            Application.Quit();
        }
    
}
