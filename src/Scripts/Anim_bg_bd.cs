/*
 * Animates background ambience: a bird flying among three points and a crab whose child Animator
 * turns on and off at random times. Update runs both timers. The bird rests for timpStatic seconds
 * (3 the first time, 1 after that), flies to a random exit point, reappears at a random point and
 * returns to (-1.4, 2). The crab alternates between an animating phase of 2 to 3 seconds and a
 * frozen phase of 4 to 7 seconds; its first phase lasts 3 seconds.
 */
using System;
using UnityEngine;

public class Anim_bg_bd : MonoBehaviour
{
    public Transform animCrab;
    public Transform animPescarus;
    private AbstractGoTween _tweenPescarus;

    float timpStatic = 3;
    /// <summary>
    /// The crab's first phase change comes after 3 seconds.
    /// </summary>
    float timpStaticCrab = 3;
    bool bolStatic = true;
    /// <summary>
    /// It defaults to false, so the crab starts in the animating phase.
    /// </summary>
    bool bolStaticCrab;
    int directiePescarus;
    Vector3 vectPescarus;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (bolStatic)
        {
            timpStatic -= Time.deltaTime;
            if (timpStatic < 0)
            {
                bolStatic = false;
                directiePescarus = UnityEngine.Random.Range(0, 3);
                if (directiePescarus == 0)
                {
                    animPescarus1();
                }
                else if (directiePescarus == 1)
                {
                    animPescarus2();
                }
                else
                {
                    animPescarus3();
                }
            }
        }
        // The two branches alternate: each one counts down the same timer, flips bolStaticCrab and
        // draws the length of the next phase.
        if (!bolStaticCrab)
        {
            timpStaticCrab -= Time.deltaTime;
            if (timpStaticCrab < 0)
            {
                Debug.Log("Opreste krab???");
                bolStaticCrab = true;
                // With int arguments the maximum is excluded, so the frozen phase lasts 4, 5, 6 or
                // 7 whole seconds.
                timpStaticCrab = UnityEngine.Random.Range(4, 8);
                animCrab.transform.GetChild(0).GetComponent<Animator>().StopPlayback();
                // Turning off the Animator leaves the crab frozen in its current pose.
                animCrab.transform.GetChild(0).GetComponent<Animator>().enabled = false;
            }
        }
        else
        {
            timpStaticCrab -= Time.deltaTime;
            if (timpStaticCrab < 0)
            {
                Debug.Log("Porneste krab???");
                bolStaticCrab = false;
                // This gives an animating phase of 2 or 3 whole seconds.
                timpStaticCrab = UnityEngine.Random.Range(2, 4);
                // Requests playback on layer 0 from normalized time 0, then turns the Animator
                // back on.
                animCrab.transform.GetChild(0).GetComponent<Animator>().Play("", 0, 0);
                animCrab.transform.GetChild(0).GetComponent<Animator>().enabled = true;
            }
        }
    }

    /// <summary>
    /// animPescarus1 to animPescarus3 each fly to a different exit point (5, 10 and 10 seconds),
    /// and all of them chain into animPescarus4.
    /// </summary>
    void animPescarus1()
    {
        animPescarus.GetComponent<SpriteRenderer>().flipX = false;
        vectPescarus = new Vector3(10, 1.5f, 0);
        _tweenPescarus = Go.to(animPescarus, 5, new GoTweenConfig().position(vectPescarus, false));
        _tweenPescarus.setOnCompleteHandler(c =>
        {
            animPescarus4();
        });
    }
    void animPescarus2()
    {
        animPescarus.GetComponent<SpriteRenderer>().flipX = true;
        vectPescarus = new Vector3(-2, 5, 0);
        _tweenPescarus = Go.to(animPescarus, 10, new GoTweenConfig().position(vectPescarus, false));
        _tweenPescarus.setOnCompleteHandler(c =>
        {
            animPescarus4();
        });
    }
    void animPescarus3()
    {
        animPescarus.GetComponent<SpriteRenderer>().flipX = true;
        vectPescarus = new Vector3(-6, 3, 0);
        _tweenPescarus = Go.to(animPescarus, 10, new GoTweenConfig().position(vectPescarus, false));
        _tweenPescarus.setOnCompleteHandler(c =>
        {
            animPescarus4();
        });
    }
    void animPescarus4()
    {
        // Teleports the bird to a random entry point before it flies back, so the entry side does
        // not depend on the exit side.
        setPozPescarus();
        vectPescarus = new Vector3(-1.4f, 2, 0);
        _tweenPescarus = Go.to(animPescarus, 5, new GoTweenConfig().position(vectPescarus, false));
        _tweenPescarus.setOnCompleteHandler(c =>
        {
            animPescarus.GetComponent<SpriteRenderer>().flipX = false;
            // After the first flight the bird rests only 1 second instead of 3.
            timpStatic = 1;
            bolStatic = true;
        });
    }

    void setPozPescarus()
    {
        // The int overload of Range gives 0, 1 or 2 with equal odds.
        directiePescarus = UnityEngine.Random.Range(0, 3);
        if(directiePescarus == 0)
        {
            animPescarus.position = new Vector3(10, 3, 0);
            animPescarus.GetComponent<SpriteRenderer>().flipX = true;
        }
        else if(directiePescarus == 1)
        {
            animPescarus.position = new Vector3(-2, 5, 0);
            animPescarus.GetComponent<SpriteRenderer>().flipX = false;
        }
        else
        {
            animPescarus.position = new Vector3(-6, 3, 0);
            animPescarus.GetComponent<SpriteRenderer>().flipX = false;
        }
    }
}
