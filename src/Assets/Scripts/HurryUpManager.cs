/*
 * Makes a sprite pulse while a level runs. In Update its alpha swings up and down every half
 * second, while chained tweens grow its first child from 0.7 to full scale and back. After four
 * grow-and-shrink rounds the child is hidden and ClientiManager.FinalHurryUp is called. The object
 * destroys itself once ClientiManager.levelOn or VarManager.bolLevel is false.
 */
using UnityEngine;

public class HurryUpManager : MonoBehaviour {

    Color tmpColor;
    bool[] atinsFlacari;
    float timpFade;
    int directie;
    private AbstractGoTween _tweenScale;

    int i;
    void Start() {

        tmpColor = transform.GetComponent<SpriteRenderer>().color;
        tmpColor.a = 0.35f;
        transform.GetComponent<SpriteRenderer>().color = tmpColor;
        directie = 1;
        timpFade = 0.5f;
        i = 0;

        transform.GetChild(0).localScale = new Vector3(0.7f, 0.7f, 0);
        AnimHurryIn();
    }


    void Update() {
        if (ClientiManager.levelOn) {
            timpFade -= Time.deltaTime;

            // Alpha moves 1.3 per second for 0.5 s in each direction, about 0.65 per half-cycle,
            // so from 0.35 it climbs to near 1.0 and falls back, one full pulse per second.
            if (directie == 1) {
                tmpColor.a += 1.3f * Time.deltaTime;
            } else {
                tmpColor.a -= 1.3f * Time.deltaTime;
            }
            transform.GetComponent<SpriteRenderer>().color = tmpColor;

            if (timpFade <= 0) {
                timpFade = 0.5f;
                if (directie == 1) {
                    directie = -1;
                } else {
                    directie = 1;
                }
            }
        } else {
            Destroy(transform.gameObject);
        }
    }

    void AnimHurryIn() {
        if (VarManager.bolLevel) {
            _tweenScale = Go.to(transform.GetChild(0).transform, 0.5f, new GoTweenConfig().scale(1f));
            _tweenScale.setOnCompleteHandler(c => {
                AnimHurryOut();
            });
        } else {
            Destroy(transform.gameObject);
        }
    }

    void AnimHurryOut() {
        if (VarManager.bolLevel) {
            _tweenScale = Go.to(transform.GetChild(0).transform, 0.5f, new GoTweenConfig().scale(0.7f));
            _tweenScale.setOnCompleteHandler(c => {

                // i counts the returns to AnimHurryIn; at 0, 1 and 2 it loops again, so with the
                // call from Start the child grows four times before the final call.
                if (i < 3) {
                    AnimHurryIn();
                    i++;
                } else {
                    transform.GetChild(0).transform.GetComponent<SpriteRenderer>().enabled = false;
                    ClientiManager.FinalHurryUp();
                }
            });
        } else {
            Destroy(transform.gameObject);
        }
    }
}
