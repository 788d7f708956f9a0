/*
 * Shows a pop-up that grows in from off-screen and lets the player close it or switch to one of
 * two other pop-ups. Start points the parent canvas at the main camera, shrinks the pop-up to 0.1
 * scale and parks it to the left: 20 units left of the camera in the Lobby scene, at x = -10
 * elsewhere. StartLoadPopNO then tweens it to 0.8 scale at the camera position or the origin.
 * Every button choice goes through closePop, which shrinks the pop-up and destroys its canvas when
 * the tween ends.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class NoCoinsStarsManager : MonoBehaviour {

    Transform pop;
    Canvas popCanvas;

    AbstractGoTween _tweenScaleNo;
    /// <summary>
    /// Set to 2 or 6 just before the matching follow-up pop-up is created.
    /// </summary>
    [HideInInspector]
    public int popAles;
    Vector3 vectPoz;

    void Start () {                                    

        pop = this.transform;
        popCanvas = this.transform.parent.GetComponent<Canvas>();
        popCanvas.renderMode = RenderMode.ScreenSpaceCamera;
        popCanvas.worldCamera = Camera.main;

        transform.localScale = new Vector3(0.1f, 0.1f, 0);

        if(SceneManager.GetActiveScene().name == "Lobby"){
            pop.position = new Vector3(VarManager.positionCamera.x - 20, pop.position.y, 0);
        }
        else{
            pop.position = new Vector3(-10, pop.position.y, 0);
        }
    
        StartLoadPopNO();

    }//void Start () {}

    void StartLoadPopNO(){

        popCanvas.enabled = true;

        if(SceneManager.GetActiveScene().name == "Lobby"){
            // In the Lobby the target is the stored camera position rather than the origin, so the
            // pop-up lands centred on wherever the lobby camera is.
            _tweenScaleNo = Go.to(pop, 0.5f, new GoTweenConfig()
                .scale( 0.8f )
                .position( new Vector3( VarManager.positionCamera.x, VarManager.positionCamera.y, 0), false)
                .setEaseType( GoEaseType.ElasticOut )
            );
        }
        else{
            _tweenScaleNo = Go.to(pop, 0.5f, new GoTweenConfig()
                .scale( 0.8f )
                .position( new Vector3( 0, 0, 0), false)
                .setEaseType( GoEaseType.ElasticOut )
            );
        }

        _tweenScaleNo.setOnCompleteHandler( c => {
            
        });

    }

    /// <summary>
    /// Button handler: 0 only closes, while 1 and 2 also open LobbyManager.popUp[1] or popUp[12] at
    /// the origin.
    /// </summary>
    public void triggerMenuBehaviorOther(int i){

        switch (i) {

            case 0: // exit pop      

                closePop();
                    
            break;

            case 1:
                vectPoz = new Vector3(0f, 0f, 0f);
                popAles = 2;

                closePop();

                // The new pop-up appears while this one is still shrinking, because destruction
                // waits for the close tween to finish.
                Instantiate(LobbyManager.popUp[1], vectPoz, LobbyManager.popUp[1].rotation);

            break;

            case 2:
                vectPoz = new Vector3(0f, 0f, 0f);
                popAles = 6;

                closePop();

                Instantiate(LobbyManager.popUp[12], vectPoz, LobbyManager.popUp[12].rotation);

            break;
        }

    }

    void closePop(){
         _tweenScaleNo = Go.to(pop, 0.5f, new GoTweenConfig()
            .scale(0.1f)
            .setEaseType( GoEaseType.ElasticIn )
        );

                    // Once the shrink ends, the pop-up is moved aside and then the whole canvas
                    // object is destroyed, taking this pop-up with it as a child.
                    _tweenScaleNo.setOnCompleteHandler( c => {

                        if(SceneManager.GetActiveScene().name == "Lobby"){
                            pop.position = new Vector3(VarManager.positionCamera.x - 20, pop.position.y, 0);
                        }
                        else{
                           pop.position = new Vector3(-20f, pop.position.y, 0); 
                        }
                        
                        Destroy(popCanvas.gameObject);
                    });
    }

}//public class NoCoinsStarsManager : MonoBehaviour {}
