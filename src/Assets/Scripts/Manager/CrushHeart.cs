/*
 * Plays a one-time falling animation once EndDayFail.bolAnimHeart turns true. After a two-second
 * delay the object shakes, then slides one unit sideways. It then waits two seconds and drops ten
 * units while turning 90 degrees. Each tween's completion handler starts the next, and directie
 * picks left (0) or right (anything else).
 */
using UnityEngine;

public class CrushHeart : MonoBehaviour
{
    public int directie;
    /// <summary>
    /// Static, so every instance writes the same field and it holds whichever tween started last.
    /// </summary>
    static AbstractGoTween _tweenScale;
    bool bolAnim=false;
    Vector3 vectorRot, vectorPoz;

    // Start is called before the first frame update
    void Start()
    {
        bolAnim = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(EndDayFail.bolAnimHeart == true)
        {
            // bolAnim is cleared before starting so the chain begins only once, even though the
            // flag stays true across frames.
            if(bolAnim==true)
            {
                bolAnim = false;
                StartShakeAnim();
            }
        }
    }

    void StartShakeAnim()
    {
        _tweenScale = Go.to(transform, 0.5f, new GoTweenConfig().shake(new Vector3(2, 1, 2), GoShakeType.Position, 1, false).setDelay(2f));
        _tweenScale.setOnCompleteHandler((c) => {
            StartTweenOrizAnim();
        });
    }

    void StartTweenOrizAnim()
    {
        if (directie == 0)
        {
            vectorPoz = new Vector3(transform.position.x - 1f, transform.position.y, 0);
        }
        else
        {
            vectorPoz = new Vector3(transform.position.x + 1f, transform.position.y, 0);
        }
        _tweenScale = Go.to(transform, 0.5f, new GoTweenConfig().position(vectorPoz, false));
        _tweenScale.setOnCompleteHandler((c) => {
            StartTweenAnim();
        });
    }

    void StartTweenAnim()
    {
        if (directie == 0)
        {
            vectorRot = new Vector3(0, 0, -90);
            vectorPoz = new Vector3(transform.position.x-2f, transform.position.y -10f, 0);
        }
        else
        {
            vectorRot = new Vector3(0, 0, 90);
            vectorPoz = new Vector3(transform.position.x + 2f, transform.position.y -10f, 0);
        }
        // Last tween in the chain. No completion handler follows, so the object stays where it
        // lands.
        _tweenScale = Go.to(transform, 1.5f,  new GoTweenConfig().position(vectorPoz, false).rotation(vectorRot, false).setDelay(2f));
    }
}
