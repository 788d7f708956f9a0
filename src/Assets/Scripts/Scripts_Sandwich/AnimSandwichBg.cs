/*
 * Animates three background sprites for the sandwich scene with the Go tween library. The
 * butterfly and the gull each wait on a countdown, then Update picks one of three outbound flights
 * at random. When that tween ends, a shared return method teleports the sprite to one of three
 * random entry points and tweens it back to its resting spot. That tween's completion resets the
 * countdown and flag, which closes the loop. The fish is handled separately in Update: every 5 to
 * 9 seconds it is moved to one of four spots and its Animator is replayed.
 */
using UnityEngine;

public class AnimSandwichBg : MonoBehaviour {

    public Transform animPeste;
    public Transform animFluture;
    public Transform animPescarus;
    private AbstractGoTween _tweenPeste;
    private AbstractGoTween _tweenFluture;
    private AbstractGoTween _tweenPescarus;
    /// <summary>
    /// Hold Random.Range results: 0 to 2 for butterfly and gull, 0 to 3 for the fish.
    /// </summary>
    private int directiePeste, directieFluture, directiePescarus;
    private Vector3 vectPeste, vectFluture, vectPescarus;
    /// <summary>
    /// Seconds to wait before the first move; the fish value is also reused as the interval between
    /// replays.
    /// </summary>
    private float timpStaticFluture = 4, timpStaticPescarus = 3, timpStaticPeste = 10;
    /// <summary>
    /// True while the creature waits; Update counts its timer down only then.
    /// </summary>
    private bool bolStaticFluture = true, bolStaticPescarus = true, bolStaticPeste = true;

    void Start ()
    {
       
    }

    /// <summary>
    /// Loops without end: a 25-second tween to (3.5, 0) while rotating to 90 degrees on x, then a
    /// snap to (6, 1) and the same tween again.
    /// </summary>
    void animPeste1()
    {
        animPeste.GetComponent<SpriteRenderer>().flipX = false;
        vectPeste = new Vector3(3.5f, 0f, 0f);
        Vector3 vectPesteRot = new Vector3(90f, 0f, 0f);
        _tweenPeste = Go.to(animPeste, 25f, new GoTweenConfig().rotation(vectPesteRot).position(vectPeste));
        _tweenPeste.setOnCompleteHandler(c =>
        {
            animPeste.position = new Vector3(6f, 1f, 0f);
            animPeste1();
        });
    }

    /// <summary>
    /// A single 25-second leg to (10, 1.5) with the sprite mirrored, after which control passes to
    /// the animPeste1 loop.
    /// </summary>
    void animPeste2()
    {
        animPeste.GetComponent<SpriteRenderer>().flipX = true;
        vectPeste = new Vector3(10f, 1.5f, 0f);
        _tweenPeste = Go.to(animPeste, 25f, new GoTweenConfig().position(vectPeste));
        _tweenPeste.setOnCompleteHandler(c =>
        {
            animPeste1();
        });
    }

    /// <summary>
    /// Outbound flight to (10, 3), unmirrored as it heads right from the resting point. All three
    /// outbound legs take 5 seconds and end in animFluture4.
    /// </summary>
    void animFluture1()
    {
        animFluture.GetComponent<SpriteRenderer>().flipX = false;
        vectFluture = new Vector3(10f, 3f, 0f);
        _tweenFluture = Go.to(animFluture, 5f, new GoTweenConfig().position(vectFluture));
        _tweenFluture.setOnCompleteHandler(c =>
        {
            animFluture4();
        });
    }

    void animFluture2()
    {
        animFluture.GetComponent<SpriteRenderer>().flipX = true;
        vectFluture = new Vector3(-2f, 5f, 0f);
        _tweenFluture = Go.to(animFluture, 5f, new GoTweenConfig().position(vectFluture));
        _tweenFluture.setOnCompleteHandler(c =>
        {
            animFluture4();
        });
    }

    void animFluture3()
    {
        animFluture.GetComponent<SpriteRenderer>().flipX = true;
        vectFluture = new Vector3(-6f, 3f, 0f);
        _tweenFluture = Go.to(animFluture, 5f, new GoTweenConfig().position(vectFluture));
        _tweenFluture.setOnCompleteHandler(c =>
        {
            animFluture4();
        });
    }

    /// <summary>
    /// Return leg: a random entry point is set first so the butterfly reappears from elsewhere,
    /// then it flies 5 seconds to the rest point (-2.4, 1.6). On arrival it faces right again and
    /// waits 4 seconds before the next flight.
    /// </summary>
    void animFluture4()
    {
        setPozFluture();
        vectFluture = new Vector3(-2.4f, 1.6f, 0f);
        _tweenFluture = Go.to(animFluture, 5f, new GoTweenConfig().position(vectFluture));
        _tweenFluture.setOnCompleteHandler(c =>
        {
            animFluture.GetComponent<SpriteRenderer>().flipX = false;
            timpStaticFluture = 4;
            bolStaticFluture = true;
        });
    }

    /// <summary>
    /// Random.Range(0, 3) yields 0, 1 or 2. With 0 it starts at (10, 3) mirrored, facing the rest
    /// point to its left; with 1 or 2 it starts at (-2, 5) or (-6, 3) unmirrored.
    /// </summary>
    void setPozFluture()
    {
        directieFluture = Random.Range(0, 3);
        if(directieFluture==0)
        {
            animFluture.position=new Vector3(10f, 3f, 0f);
            animFluture.GetComponent<SpriteRenderer>().flipX = true;
        }
        else if(directieFluture==1)
        {
            animFluture.position=new Vector3(-2f, 5f, 0f);
            animFluture.GetComponent<SpriteRenderer>().flipX = false;
        }
        else
        {
            animFluture.position=new Vector3(-6f, 3f, 0f);
            animFluture.GetComponent<SpriteRenderer>().flipX = false;
        }
    }

    /// <summary>
    /// Gull legs follow the butterfly ones with the same timings and targets, except this first
    /// leg, which ends at (10, 1.5).
    /// </summary>
    void animPescarus1()
    {
        animPescarus.GetComponent<SpriteRenderer>().flipX = false;
        vectPescarus = new Vector3(10f, 1.5f, 0f);
        _tweenPescarus = Go.to(animPescarus, 5f, new GoTweenConfig().position(vectPescarus));
        _tweenPescarus.setOnCompleteHandler(c =>
        {
            animPescarus4();
        });
    }

    void animPescarus2()
    {
        animPescarus.GetComponent<SpriteRenderer>().flipX = true;
        vectPescarus = new Vector3(-2f, 5f, 0f);
        _tweenPescarus = Go.to(animPescarus, 5f, new GoTweenConfig().position(vectPescarus));
        _tweenPescarus.setOnCompleteHandler(c =>
        {
            animPescarus4();
        });
    }

    void animPescarus3()
    {
        animPescarus.GetComponent<SpriteRenderer>().flipX = true;
        vectPescarus = new Vector3(-6f, 3f, 0f);
        _tweenPescarus = Go.to(animPescarus, 5f, new GoTweenConfig().position(vectPescarus));
        _tweenPescarus.setOnCompleteHandler(c =>
        {
            animPescarus4();
        });
    }

    /// <summary>
    /// Brings the gull back to (0.28, 1.4); after arriving it waits only 1 second, not the initial
    /// 3, before the next flight.
    /// </summary>
    void animPescarus4()
    {
        setPozPescarus();
        vectPescarus = new Vector3(0.28f, 1.4f, 0f);
        _tweenPescarus = Go.to(animPescarus, 5f, new GoTweenConfig().position(vectPescarus));
        _tweenPescarus.setOnCompleteHandler(c =>
        {
            animPescarus.GetComponent<SpriteRenderer>().flipX = false;
            timpStaticPescarus = 1;
            bolStaticPescarus = true;
        });
    }

    /// <summary>
    /// Uses the same three entry points and mirroring as setPozFluture.
    /// </summary>
    void setPozPescarus()
    {
        directiePescarus = Random.Range(0, 3);
        if (directiePescarus == 0)
        {
            animPescarus.position = new Vector3(10f, 3f, 0f);
            animPescarus.GetComponent<SpriteRenderer>().flipX = true;
        }
        else if (directiePescarus == 1)
        {
            animPescarus.position = new Vector3(-2f, 5f, 0f);
            animPescarus.GetComponent<SpriteRenderer>().flipX = false;
        }
        else
        {
            animPescarus.position = new Vector3(-6f, 3f, 0f);
            animPescarus.GetComponent<SpriteRenderer>().flipX = false;
        }
    }

	void Update ()
    {
        if(bolStaticFluture)
        {
            timpStaticFluture -= Time.deltaTime;
            if(timpStaticFluture<0)
            {
                // The countdown stays stopped during the flight because this flag is set again
                // only by the return tween's completion handler.
                bolStaticFluture=false;
                // Each of the three outbound flights has an equal chance.
                directieFluture = Random.Range(0, 3);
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

        if (bolStaticPescarus)
        {
            timpStaticPescarus -= Time.deltaTime;
            if (timpStaticPescarus < 0)
            {
                bolStaticPescarus = false;
                directiePescarus = Random.Range(0, 3);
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

        if (bolStaticPeste)
        {
            timpStaticPeste -= Time.deltaTime;
            if (timpStaticPeste < 0)
            {
                bolStaticPeste = false;
                // With int arguments Random.Range returns 5 to 9, stored as float seconds.
                timpStaticPeste = Random.Range(5, 10);
                // Four spots, 0 to 3; spots 2 and 3 mirror the sprite.
                directiePeste= Random.Range(0, 4);
                Debug.Log("Directie peste:   "+directiePeste);
                if(directiePeste==0)
                {
                    animPeste.position=new Vector3(4f, 0.7f, 0);
                    animPeste.GetComponent<SpriteRenderer>().flipX = false;
                }
                else if(directiePeste==1)
                {
                    animPeste.position=new Vector3(1f, 0.7f, 0);
                    animPeste.GetComponent<SpriteRenderer>().flipX = false;
                }
                else if(directiePeste==2)
                {
                    animPeste.position=new Vector3(0.3f, 0.7f, 0);
                    animPeste.GetComponent<SpriteRenderer>().flipX = true;
                }
                else
                {
                    animPeste.position=new Vector3(4.3f, 0.7f, 0);
                    animPeste.GetComponent<SpriteRenderer>().flipX = true;
                }
                animPeste.GetComponent<Animator>().enabled = true;
                // Replays the fish Animator on layer 0 from normalized time 0.
                animPeste.GetComponent<Animator>().Play("", 0, 0f);
                timpStaticPeste = Random.Range(5, 10);
                Debug.Log("timpStaticPeste:   "+timpStaticPeste);
                // Set back to true in the same frame, so the fish countdown never pauses and the
                // next replay comes after the new 5 to 9 seconds.
                bolStaticPeste = true;
            }
        }
	}
}
