/*
 * Runs the island map scene: static copies of the inspector arrays let static methods reach the
 * islands, panels, plane prefabs and fireworks. VerificaPanouri draws islands and panels from
 * VarManager.valueMaps and VarManager.hartaCurenta. FinalAnimNori marks the current map as
 * finished and may start a plane flight to the next island. When AnimAvionManager sees its
 * Animator pass normalized time 1, it calls FinalAnimAvion. That call either unlocks the next
 * island and plays a timed burst of fireworks, or switches to the chosen island, and both paths
 * end in LoadLobby.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class HartaGameManager : MonoBehaviour
{
    /// <summary>
    /// AnimAvionInsula indexes this with nrAnimAvion values 0 to 5, so it needs six entries.
    /// </summary>
    public Transform[] animAvion;
    public Transform[] panouriI2;
    public Transform[] panouriI3;
    public Transform[] insule;
    /// <summary>
    /// Entry i is island i's sprite once unlocked, and entry i + 3 is its sprite while current, so
    /// it needs insule.Length + 3 entries.
    /// </summary>
    public Sprite[] imgInsule;
    static Sprite[] imgInsuleAll;
    
    public Transform[] artificii;
    static Transform[] artificiiAll;
    static Transform[] insuleAll = null;

    static Transform[] animAvionAll;
    static Transform[] panouriI2All;
    static Transform[] panouriI3All;
    static Vector3 vectPozAnim;
    static int nrAnimAvion;

    /// <summary>
    /// Fireworks state: Update counts timpAnim down while animArtificii is set, and nrAnim counts
    /// the bursts.
    /// </summary>
    static bool animArtificii = false;
    static int nrAnim = 0;
    static float timpAnim = 0f;
    int randArtificii;
    int randLocX;
    int randLocY;
    int directieX;
    int directieY;

    /// <summary>
    /// Island that FinalAnimAvion makes current when the flight was not an unlock.
    /// </summary>
    public static int insula;

    /// <summary>
    /// Set only when FinalAnimNori starts an unlocking flight, and read by FinalAnimAvion to pick
    /// the unlock path.
    /// </summary>
    static bool bolFinalHarta = false;
    public static bool animNoriBack = false;

    public static bool bolClickInsule = false;


    // Start is called before the first frame update
    void Start()
    {
        VarManager.sceneIntName = SceneManager.GetActiveScene().name;

        // The static methods below use only these copies, so they must be filled before
        // VerificaPanouri or any animation callback runs.
        animAvionAll = animAvion;
        panouriI2All = panouriI2;
        panouriI3All = panouriI3;
        insuleAll = insule;
        imgInsuleAll = imgInsule;
        artificiiAll = artificii;

        // Static fields keep their values across scene loads, so the flags are reset each time the
        // scene starts.
        animArtificii = false;
        bolFinalHarta = false;

        bolClickInsule = false;

        VerificaPanouri();

        try
        {
            // Any exception from the analytics call is swallowed, so the scene still opens without
            // it.
            Firebase.Analytics.FirebaseAnalytics.LogEvent("maps_open");
        }
        catch { }
    }

    /// <summary>
    /// Shows the panouriI2 panels only when valueMaps[1] is nonzero, and the panouriI3 panels only
    /// when valueMaps[2] is nonzero.
    /// </summary>
    public static void VerificaPanouri()
    {
        // The same index i is used on panouriI3All, so that array must be at least as long as
        // panouriI2All.
        for(int i=0; i< panouriI2All.Length; i++)
        {
            if(VarManager.valueMaps[1] == 0)
            {
                panouriI2All[i].GetComponent<SpriteRenderer>().enabled = false;
                panouriI2All[i].GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            }
            else
            {
                panouriI2All[i].GetComponent<SpriteRenderer>().enabled = true;
                panouriI2All[i].GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            }

            if(VarManager.valueMaps[2] == 0)
            {
                panouriI3All[i].GetComponent<SpriteRenderer>().enabled = false;
                panouriI3All[i].GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            }
            else
            {
                panouriI3All[i].GetComponent<SpriteRenderer>().enabled = true;
                panouriI3All[i].GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            }
        }

        for(int i=0; i < insuleAll.Length; i++)
        {
            // The current island takes its highlighted sprite, and other islands with a value
            // above 0 take their plain sprite. Islands with value 0 keep whatever sprite they
            // already have.
            if(i == VarManager.hartaCurenta)
            {
                insuleAll[i].GetComponent<SpriteRenderer>().sprite = imgInsuleAll[i + 3];
            }
            else if (VarManager.valueMaps[i] > 0)
            {
                insuleAll[i].GetComponent<SpriteRenderer>().sprite = imgInsuleAll[i];
            }
        }
    }

    /// <summary>
    /// Runs only when VarManager.animAvionPistaBol is set, and clears that flag so a second call
    /// cannot advance the map twice.
    /// </summary>
    public static void FinalAnimNori()
    {
        Debug.Log("Intra de mai multe ori in final nori???  " + VarManager.valueMaps[2]);
        if (VarManager.animAvionPistaBol)
        {
            VarManager.animAvionPistaBol = false;
            // Moves the map from state 1 to 2. If a next map exists (index below 2) and is still
            // 0, it flies there, for example from 0 to 1 when valueMaps is {1,0,0}.
            if (VarManager.valueMaps[VarManager.hartaCurenta] == 1)
            {
                VarManager.valueMaps[VarManager.hartaCurenta] = 2;
                if (VarManager.hartaCurenta < 2)
                {
                    if (VarManager.valueMaps[VarManager.hartaCurenta + 1] == 0)
                    {
                        bolFinalHarta = true;
                        AnimAvionInsula(VarManager.hartaCurenta, VarManager.hartaCurenta + 1);
                    }
                }
                SaveLoadManager.Save();
            }
            // Island clicks stay blocked while an unlocking flight is pending, and FinalAnimAvion
            // handles the rest.
            bolClickInsule = !bolFinalHarta;
        }
        else
        {
            bolClickInsule = true;
        }
    }

    /// <summary>
    /// Maps each ordered pair of distinct islands to a prefab and a spawn point: (0,1)→0, (1,0)→1,
    /// (0,2)→2, (2,0)→3, (1,2)→4, (2,1)→5. Any other pair leaves vectPozAnim and nrAnimAvion as the
    /// last call set them.
    /// </summary>
    public static void AnimAvionInsula(int h1, int h2)
    {
        //3 x_animAvion  0.88f  y: 0.85f
        //4 x_animAvion  1.66f  y: -1.09f
        //5 x_animAvion  1.66f  y: -0.68f

        switch (h1)
        {
            case 0:
                if (h2 == 1)
                {
                    vectPozAnim = new Vector3(-1.95f, 0.07f, 0);
                    nrAnimAvion = 0;
                }
                else if (h2 == 2)
                {
                    vectPozAnim = new Vector3(1.15f, 1.38f, 0);
                    nrAnimAvion = 2;
                }
                break;
            case 1:
                if (h2 == 0)
                {
                    vectPozAnim = new Vector3(-0.8f, 0.15f, 0);
                    nrAnimAvion = 1;
                }
                else if (h2 == 2)
                {
                    vectPozAnim = new Vector3(1.66f, -1.09f, 0);
                    nrAnimAvion = 4;
                }
                break;
            case 2:
                if (h2 == 0)
                {
                    vectPozAnim = new Vector3(0.88f, 0.85f, 0);
                    nrAnimAvion = 3;
                }
                else if (h2 == 1)
                {
                    vectPozAnim = new Vector3(1.66f, -0.68f, 0);
                    nrAnimAvion = 5;
                }
                break;
        }

        Instantiate(animAvionAll[nrAnimAvion], vectPozAnim, animAvionAll[nrAnimAvion].rotation);
        
    }


    /// <summary>
    /// Unlock path: a next map still at 0 becomes 1, hartaCurenta moves to it, progress is saved,
    /// the visuals refresh, and fireworks start. Otherwise the chosen island becomes current and
    /// the lobby loads.
    /// </summary>
    public static void FinalAnimAvion()
    {
        if (bolFinalHarta)
        {
            bolFinalHarta = false;
            if (VarManager.hartaCurenta < 2)
            {
                if (VarManager.valueMaps[VarManager.hartaCurenta + 1] == 0)
                {
                    VarManager.valueMaps[VarManager.hartaCurenta + 1] = 1;
                    VarManager.hartaCurenta += 1;
                    SaveLoadManager.Save();
                    // This sets the plain sprite first, then VerificaPanouri replaces it with the
                    // current-island sprite at index hartaCurenta + 3.
                    insuleAll[VarManager.hartaCurenta].GetComponent<SpriteRenderer>().sprite = imgInsuleAll[VarManager.hartaCurenta];
                    VerificaPanouri();

                    nrAnim = 0;
                    animArtificii = true;
                    // The first burst comes after 0.2 s, and Update then drives
                    // AnimArtificiiInsule.
                    timpAnim = 0.2f;
                }
            }
            else
            {
                Debug.Log("A terminat ultima harta!!!!");
            }
        }
        else
        {
            VarManager.hartaCurenta = insula;
            VerificaPanouri();
            LoadLobby();
        }

    }

    static void LoadLobby()
    {
        LobbyManager.initLine = true;
        animNoriBack = true;
    }



    // Update is called once per frame
    void Update()
    {
        // Each call to AnimArtificiiInsule resets timpAnim to 0.2 s or ends the sequence, so this
        // fires about every 0.2 s.
        if (animArtificii)
        {
            timpAnim -= Time.deltaTime;
            if (timpAnim < 0)
            {
                AnimArtificiiInsule();
            }
        }
    }

    void AnimArtificiiInsule()
    {
        // nrAnim goes 1 to 9 with a burst each, and on the tenth tick it stops. That gives nine
        // bursts, then LoadLobby after about 2 s.
        nrAnim++;
        if (nrAnim < 10)
        {
            timpAnim = 0.2f;

            // Integer Random.Range excludes its maximum, so this picks firework prefab 0 or 1,
            // offsets of 0 to 4 steps, and a direction bit of 0 or 1 on each axis.
            randArtificii = UnityEngine.Random.Range(0, 2);
            randLocX = UnityEngine.Random.Range(0, 5);
            randLocY = UnityEngine.Random.Range(0, 5);
            directieX = UnityEngine.Random.Range(0, 2);
            directieY = UnityEngine.Random.Range(0, 2);
            // Each offset is 0.2 × steps, so it lies within ±0.8 of the island. For example,
            // randLocX = 3 with directieX = 1 puts the burst at x − 0.6.
            if(directieX == 0)
            {
                if(directieY == 0)
                {
                    vectPozAnim = new Vector3(insuleAll[VarManager.hartaCurenta].position.x + 0.2f * randLocX, insuleAll[VarManager.hartaCurenta].position.y + 0.2f * randLocY, 0f);
                }
                else
                {
                    vectPozAnim = new Vector3(insuleAll[VarManager.hartaCurenta].position.x + 0.2f * randLocX, insuleAll[VarManager.hartaCurenta].position.y - 0.2f * randLocY, 0f);
                }
            }
            else
            {
                if(directieY == 0)
                {
                    vectPozAnim = new Vector3(insuleAll[VarManager.hartaCurenta].position.x - 0.2f * randLocX, insuleAll[VarManager.hartaCurenta].position.y + 0.2f * randLocY, 0f);
                }
                else
                {
                    vectPozAnim = new Vector3(insuleAll[VarManager.hartaCurenta].position.x - 0.2f * randLocX, insuleAll[VarManager.hartaCurenta].position.y - 0.2f * randLocY, 0f);
                }
            }
            
            
            Instantiate(artificiiAll[randArtificii], vectPozAnim, artificiiAll[randArtificii].rotation);
        }
        else
        {
            // The flag is cleared before LoadLobby so Update stops calling this method.
            animArtificii = false;

            Debug.Log("Incarca noua harta????");
            LoadLobby();
        }
    }
}
