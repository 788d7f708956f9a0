/*
 * Drives several gift pop-ups and tells them apart by the cloned canvas name. Start binds the
 * canvas to the main camera, grows it from 0.1 to full scale and disables the other buttons. For
 * the all-gift variant, Start also picks a random gift kind and amount. Each button case applies
 * its reward to VarManager, updates the top-bar text, re-enables the buttons, clears the
 * open-pop-up flag, saves, and destroys the canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using Assets.SimpleAndroidNotifications;

public class PopGiftLives : MonoBehaviour {

    public Button butOpen;
    public Text txtGift, txtLives;

    public Sprite[] giftAll;
    public Transform icon;

    Transform pop;
    Canvas popCanvas;

    public bool animText;
    int nrAnim;

    AbstractGoTween _tweenScale;

    int[] valGift;
    int valGiftAles, ales;

    void Start () {

        nrAnim = 0;

        pop = this.transform;
        popCanvas = this.transform.parent.GetComponent<Canvas>();
        popCanvas.renderMode = RenderMode.ScreenSpaceCamera;
        popCanvas.worldCamera = Camera.main;

        transform.localScale = new Vector3(0.1f, 0.1f, 0);

        StartLoadPop();

        // The names end in "(Clone)" because the canvas is created with Instantiate, so only
        // instantiated pop-ups match.
        if(popCanvas.name == "PopGiftLives(Clone)"){
            txtGift.GetComponent<Text>().text = "" + Item.minGift + "min unlimited";
            txtLives.GetComponent<Text>().text = "unlimited lives for " + Item.minGift + " minutes";
        }

        if(popCanvas.name == "PopGiftAll(Clone)"){
            int indexAles = 0;
            valGift = new int[] {50, 70, 90, 100, 120, 150, 200, 250, 300, 400};

            // ales picks the sprite, and the switch maps 0, 1 and 2 to coins, stars and hearts,
            // which button case 2 reads back.
            ales = Random.Range(0,giftAll.Length);

            switch(ales){
                case 0:
                    // For example, index 3 gives 100 coins.
                    indexAles = Random.Range(0, valGift.Length);
                    valGiftAles = valGift[indexAles];
                break;

                case 1:
                    // Stars are 1 to 3.
                    valGiftAles = Random.Range(1,4);
                break;

                case 2:
                    // Hearts are 1 or 2.
                    valGiftAles = Random.Range(1,3);
                break;
            }
            icon.GetComponent<Image>().sprite = giftAll[ales];
            icon.GetChild(0).GetComponent<Text>().text = "" + valGiftAles;


        }


    }//void Start () {}


    void Update () {

    }//void Update () {}

    void StartLoadPop(){

        popCanvas.enabled = true;  
        // bolPopOther marks another pop-up as open. Each button case clears it again.
        VarManager.bolPopOther = true;     

        disableButtons();
                _tweenScale = Go.to(pop, 0.5f, new GoTweenConfig()
                        .scale( 1f )
                        .setEaseType( GoEaseType.ElasticOut )
                        );

            _tweenScale.setOnCompleteHandler( c => {
                
            });


    }//void StartLoadPop(){}


    public void triggerMenuBehavior(int i){
        switch (i) {
            case 0://OK Gift

                enableButtons();

                VarManager.bolPopOther = false;
                VarManager.giftBol = false;

                             
                // When lives are already unlimited, the gift only extends the time. Otherwise it
                // refills hearts to 5, shows the infinity sign and starts the timer now, with
                // Item.minGift as its length.
                if(VarManager.heartsUnlimited){
                    VarManager.unlimitedHour += Item.minGift;
                }
                else{
                    VarManager.hearts = 5;
                    // Hides the heart button's second child text while lives are unlimited.
                    VarManager.heartsButton.transform.GetChild(1).GetComponent<Text>().enabled = false;

                    VarManager.heartsButton.GetComponentInChildren<Text>().text = "∞";
                    VarManager.heartsUnlimited = true;
                    VarManager.heartsTime = true;
                    VarManager.dateTimeStart = System.DateTime.Now;
                    VarManager.unlimitedHour = Item.minGift;
                }



                SaveLoadManager.Save();

                VarManager.bolAnimObj = false;

                Destroy(popCanvas.transform.gameObject);   

            break;   
            
            case 1://power

                VarManager.bolPopOther = false;
                VarManager.power +=1;
                enableButtons();

                VarManager.bolAnimObj = false;

                // Records the gift time. The first power gift switches on bolPowerUp and the gift
                // timer, and later ones open the no-ads pop-up instead.
                VarManager.dataStartCadouTornada = System.DateTime.Now;

                if(!VarManager.bolPowerUp){
                    VarManager.bolPowerUp = true;
                    VarManager.cadouTornadaTimp = true;
                }else{
                    LobbyManager.OpenPopNoAds();
                }

                SaveLoadManager.Save();

                Destroy(popCanvas.transform.gameObject);   

            break;    

            case 2://all

                if(ales == 0){//coins

                    VarManager.scor += valGiftAles;
                    // The cast drops any fraction of scor in the label.
                    VarManager.coinsButton.GetComponentInChildren<Text>().text = "" + (int)VarManager.scor;
                }
                else if(ales == 1){//stars
                  VarManager.stars += valGiftAles;
                  VarManager.starsButton.GetComponentInChildren<Text>().text = "" + VarManager.stars;
                }
                else{//hearts

                    // Hearts are capped at 5. For example, 4 plus a gift of 2 gives 6, which is
                    // cut to 5, and the second child text is hidden.
                    VarManager.hearts += valGiftAles;

                    if(VarManager.hearts > 5){
                        VarManager.hearts = 5;
                        VarManager.heartsButton.transform.GetChild(1).GetComponent<Text>().enabled = false;
                    }

                    // Shows the count as n/5, or the infinity sign while lives are unlimited.
                    if(!VarManager.heartsUnlimited){
                        VarManager.heartsButton.GetComponentInChildren<Text>().text = "" + VarManager.hearts + "/5";
                    }
                    else{
                        VarManager.heartsButton.GetComponentInChildren<Text>().text = "∞";
                    }
                }

                // Restarts the gift cooldown from now and schedules the matching notification from
                // Item.minGiftTeam.
                VarManager.giftTeamVideo = false;
                VarManager.dataStartGift = System.DateTime.Now;
                NotificationGame.ScheduleTime4(Item.minGiftTeam * 60);

                VarManager.bolPopOther = false;
                enableButtons();

                SaveLoadManager.Save();

                VarManager.bolAnimObj = false;

                Destroy(popCanvas.transform.gameObject);   
                
            break;

        }
    }//public void triggerMenuBehavior(int i){}

    void enableButtons(){
        EnableDisableManager.enableButtons1();

    }

    void disableButtons(){
        EnableDisableManager.disableButtons2();

    }

}//public class PopGiftLives : MonoBehaviour {}
