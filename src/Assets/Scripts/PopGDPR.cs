/*
 * Runs the consent pop-up. On start it binds the parent canvas to the main camera, publishes it as
 * VarManager.popGdpr and keeps it alive across scene loads. A button press then records accept or
 * decline, hides the canvas, saves, and moves on to the lobby when the Main scene is active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using UnityEngine.Advertisements;

public class PopGDPR : MonoBehaviour {

    Transform pop;
    Canvas popCanvas;

    void Start () {

         pop = this.transform;
        popCanvas = this.transform.parent.GetComponent<Canvas>();
        popCanvas.renderMode = RenderMode.ScreenSpaceCamera;
        popCanvas.worldCamera = Camera.main;

        VarManager.popGdpr = popCanvas;

        DontDestroyOnLoad(popCanvas);

    }//void Start () {}



    public void triggerMenuBehaviorOther(int i){

        // Acts only while the canvas is shown and consent is not yet given. An index other than 0
        // or 1 still closes, saves and may load the lobby, leaving gdprAccept false.
        if(VarManager.popGdpr.enabled && !VarManager.gdprAccept){

            switch (i) {
                case 0: //accept GDPR  

                VarManager.gdprAccept = true;       
                break;

                case 1: //decline GDPR  

                VarManager.gdprAccept = false;       
                break;
            }

            ClosePop();

            SaveLoadManager.Save();

            if(SceneManager.GetActiveScene().name == "Main"){
                MainManager.LoadLobby();
            }
        }

    }


    void ClosePop(){

        VarManager.popGdpr.enabled = false;
        disableButtons();

    }

    void enableButtons(){
        EnableDisableManager.enableButtons1();

    }

    void disableButtons(){
        EnableDisableManager.disableButtons2();

    }

}//public class PopGDPR : MonoBehaviour {}
