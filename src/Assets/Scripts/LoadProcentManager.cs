/*
 * Runs the loading overlay. While VarManager.bolLoad is set, it counts a percentage up in
 * half-steps per frame and plays a heart animation, then clears the loading flags. The first frame
 * of each load resets the text, records the hearts' rest positions and starts a grow tween.
 * Completion of that tween chains into a rise-and-shrink tween whose end restores the positions.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;


public class LoadProcentManager : MonoBehaviour
{
    public Text txtProcent;
    public Text txtTips;

    public Transform[] inimioare;

    float procent;

    Vector3[] vectPoz;
    Vector3[] vectPozIn;

    private AbstractGoTween[] _tweenAnim;

    private bool bolFirst = true;

    void Start()
    {
        _tweenAnim = new AbstractGoTween[4];
        vectPoz = new Vector3[4];
        vectPozIn = new Vector3[4];

        for (int i = 0; i < inimioare.Length; i++)
        {
            vectPozIn[i] = new Vector3(inimioare[i].transform.localPosition.x, inimioare[i].transform.localPosition.y, 0);
        }
    }

    void Update()
    {
        if (VarManager.bolLoad)
        {
            if (bolFirst)
            {
                bolFirst = false;

                procent = 0;
                txtProcent.text = "Loading: " + procent + " %";
                txtTips.text = "double tap a dish to throw it to the garbage";

                for (int i = 0; i < inimioare.Length; i++)
                {
                    vectPozIn[i] = new Vector3(inimioare[i].transform.localPosition.x, inimioare[i].transform.localPosition.y, 0);
                }
                AnimInimioare();
            }

            if (procent < 100)
            {
                // The count is frame-based: it takes 200 frames to go from 0 to 100, whatever time
                // passes. The label changes only on whole numbers, every second frame.
                procent += .5f;

                if (procent == (int)procent)
                {
                    txtProcent.text = "Loading: " + procent + " %";
                }
            }
            else
            {
                VarManager.bolLoad = false;
                VarManager.popLoad.enabled = false;
                VarManager.sceneIntName = SceneManager.GetActiveScene().name;
                bolFirst = true;
                // bolLevel is raised for any scene other than Lobby.
                if (SceneManager.GetActiveScene().name != "Lobby")
                {
                    VarManager.bolLevel = true;
                }
            }
        }
    }

    private void AnimInimioare()
    {

        for (int i = 0; i < inimioare.Length; i++)
        {
            // Heart i grows over i+1 seconds after a delay of 0.3·i seconds. The arrays hold four
            // entries and index 3 is used later, so exactly four hearts are expected.
            _tweenAnim[i] = Go.to((inimioare[i].transform), 1f * (i + 1), new GoTweenConfig().scale(1, false).setEaseType(GoEaseType.BackOut).setDelay(.3f * i));
        }
        // This is chained from the first heart, which finishes after one second while the later
        // hearts are still growing. Their tweens are then destroyed and replaced.
        _tweenAnim[0].setOnCompleteHandler(c =>
        {
            AnimPozInimioare();
        });
    }

    void AnimPozInimioare()
    {
        for (int i = 0; i < inimioare.Length; i++)
        {
            // The target is 400 world units above the current position, while the reset uses the
            // saved local positions.
            vectPoz[i] = new Vector3(inimioare[i].transform.position.x, (inimioare[i].transform.position.y) + 400, 0);
            _tweenAnim[i].destroy();
            _tweenAnim[i] = Go.to((inimioare[i].transform), 2f * (i + 1), new GoTweenConfig().scale(0f, false).position(vectPoz[i], false));
        }

        // Heart 3 has the longest tween (8 seconds), so its completion resets every heart.
        _tweenAnim[3].setOnCompleteHandler(c =>
        {
            for (int i = 0; i < inimioare.Length; i++)
            {
                inimioare[i].transform.localPosition = vectPozIn[i];
            }
        });


    }
    void UpdateTween()
    {

    }

}
