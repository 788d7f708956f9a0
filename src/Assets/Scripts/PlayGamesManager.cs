/*
 * Activates Google Play Games as the social platform on wake, then waits about three seconds of
 * summed frame time before asking once to sign in the local user and logging whether it worked.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class PlayGamesManager : MonoBehaviour {

    float timp = 3f;
    bool incarca = true;

    void Awake () {
	 PlayGamesPlatform.Activate();
	 Debug.Log(" PlayGamesPlatform.Instance.localUser.authenticated:   " +  PlayGamesPlatform.Instance.localUser.authenticated);
    }

    void Update () {

        if(incarca){
            timp -= Time.deltaTime;

            // Clearing incarca before the call makes this the only sign-in attempt.
            if(timp < 0){
                incarca = false;
                Autentifica();
            }
        }
    }//void Update () {}

    void Autentifica(){
        Social.localUser.Authenticate((bool succes) =>{
                Debug.Log("Succes authenticate: " + succes);
        });
    }

}//public class PlayGamesManager : MonoBehaviour {}
