/*
 * Animates two background sprites with GoTween position tweens. animCatel walks back and forth
 * forever between x = -10 and x = 10 at height 1.5, taking 25 seconds per leg and flipping its
 * sprite each time. animFluture rests until a countdown in Update runs out, then flies off to one
 * of three random points. It then reappears at a random one of those same points and flies back to
 * (3.75, 1.65). Update and the last completion handler share bolStatic and timpStatic, so only one
 * flight runs at a time.
 */
using System;
using UnityEngine;

public class Anim_bg_burger : MonoBehaviour
{
    public Transform animCatel;
    public Transform animFluture;
    /// <summary>
    /// Each call to Go.to overwrites these fields, so they hold only the tween that is currently
    /// running for each sprite.
    /// </summary>
    private AbstractGoTween _tweenCatel;
    private AbstractGoTween _tweenFluture;

    /// <summary>
    /// Seconds left before the next flight starts; the completion handler resets this to 3 after
    /// each return.
    /// </summary>
    float timpStatic = 3;
    /// <summary>
    /// While true, Update counts timpStatic down; it is cleared when a flight starts and set again
    /// when the sprite is back at rest.
    /// </summary>
    bool bolStatic = true;
    int directieFluture;

    Vector3 vectCatel;
    Vector3 vectFluture;

    // Start is called before the first frame update
    void Start()
    {
        animCatel1();
    }

    /// <summary>
    /// animCatel1 and animCatel2 start each other from their completion handlers, which makes an
    /// endless two-leg loop with no stop condition.
    /// </summary>
    void animCatel1()
    {
        animCatel.GetComponent<SpriteRenderer>().flipX = false;
        vectCatel = new Vector3(-10, 1.5f, 0);
        // The false flag makes (-10, 1.5) an absolute target rather than an offset from the
        // current position.
        _tweenCatel = Go.to(animCatel, 25, new GoTweenConfig().position(vectCatel, false));
        _tweenCatel.setOnCompleteHandler(c =>
        {
            animCatel2();
        });
    }
    void animCatel2()
    {
        animCatel.GetComponent<SpriteRenderer>().flipX = true;
        vectCatel = new Vector3(10, 1.5f, 0);
        _tweenCatel = Go.to(animCatel, 25, new GoTweenConfig().position(vectCatel, false));
        _tweenCatel.setOnCompleteHandler(c =>
        {
            animCatel1();
        });
    }

    /// <summary>
    /// animFluture1 to animFluture3 each fly to a different exit point (5, 10 and 10 seconds), and
    /// all of them chain into animFluture4.
    /// </summary>
    void animFluture1()
    {
        animFluture.GetComponent<SpriteRenderer>().flipX = false;
        vectFluture = new Vector3(10, 3, 0);
        _tweenFluture = Go.to(animFluture, 5, new GoTweenConfig().position(vectFluture, false));
        _tweenFluture.setOnCompleteHandler(c =>
        {
            animFluture4();
        });
    }
    void animFluture2()
    {
        animFluture.GetComponent<SpriteRenderer>().flipX = true;
        vectFluture = new Vector3(-2, 5, 0);
        _tweenFluture = Go.to(animFluture, 10, new GoTweenConfig().position(vectFluture, false));
        _tweenFluture.setOnCompleteHandler(c =>
        {
            animFluture4();
        });
    }
    void animFluture3()
    {
        animFluture.GetComponent<SpriteRenderer>().flipX = true;
        vectFluture = new Vector3(-6, 3, 0);
        _tweenFluture = Go.to(animFluture, 10, new GoTweenConfig().position(vectFluture, false));
        _tweenFluture.setOnCompleteHandler(c =>
        {
            animFluture4();
        });
    }
    void animFluture4()
    {
        // Teleports the sprite before the return tween, so the entry side is picked at random and
        // does not depend on the exit side.
        setPozFluture();
        vectFluture = new Vector3(3.75f, 1.65f, 0);
        _tweenFluture = Go.to(animFluture, 5, new GoTweenConfig().position(vectFluture, false));
        _tweenFluture.setOnCompleteHandler(c =>
        {
            // Arriving back re-arms the rest timer; the sprite rests 3 seconds before Update picks
            // the next flight.
            animFluture.GetComponent<SpriteRenderer>().flipX = false;
            timpStatic = 3;
            bolStatic = true;
        });
    }

    void setPozFluture()
    {
        // The int overload of Range excludes its maximum, so the result is 0, 1 or 2 with equal
        // odds.
        directieFluture = UnityEngine.Random.Range(0, 3);
        if (directieFluture == 0)
        {
            animFluture.position = new Vector3(10, 3, 0);
            animFluture.GetComponent<SpriteRenderer>().flipX = true;
        }
        else if (directieFluture == 1)
        {
            animFluture.position = new Vector3(-2, 5, 0);
            animFluture.GetComponent<SpriteRenderer>().flipX = false;
        }
        else
        {
            animFluture.position = new Vector3(-6, 3, 0);
            animFluture.GetComponent<SpriteRenderer>().flipX = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (bolStatic)
        {
            timpStatic -= Time.deltaTime;
            if (timpStatic < 0)
            {
                // Cleared before the tween starts so that later frames do not launch a second
                // flight while this one runs.
                bolStatic = false;
                directieFluture = UnityEngine.Random.Range(0, 3);
                if (directieFluture == 0)
                {
                    animFluture1();
                }
                else if (directieFluture == 1)
                {
                    animFluture2();
                }
                else
                {
                    animFluture3();
                }
            }
        }
    }
}
