/*
 * Shows chapter titles by fading a text in and out. The fade field holds the direction of the next
 * fade, and FadeImage flips it when each fade ends, so successive calls alternate between in and
 * out. The first title appears after 4.5 seconds, and Update schedules its fade-out once. Player's
 * level events swap in the next title and run waitFade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class LvlText : MonoBehaviour
{
   private Text text;
    private bool level1 = true;
    [SerializeField]
    private bool fade;
    private float time = 4.5f;
    private float time2 = 2;
    void Start()
    {
        text = GetComponent<Text>();
        StartCoroutine(waitStart(time));
    }

    private void Update() {
        // With fade left false in the inspector, the first fade-in ends at about 5.5 seconds and
        // sets fade. level1 makes this branch fire once, fading the title out 2 seconds later.
        if(fade && level1){
            StartCoroutine(waitEnd(time2));
            level1 = false;
        }
    }

    IEnumerator waitStart(float time)
    {
        yield return new WaitForSeconds(time);
        text.enabled = true;
        StartCoroutine(FadeImage(fade));

    }

    IEnumerator waitEnd(float time2)
    {
        yield return new WaitForSeconds(time2);
        StartCoroutine(FadeImage(fade));

    }
    IEnumerator FadeImage(bool wait)
    {
        if (wait == true)
        {
            // loop over 1 second backwards
            for (float i = 1; i >= 0; i -= Time.deltaTime)
            {
                // set color with i as alpha
                text.color = new Color(1, 1, 1, i);
                yield return null;
            }
            fade = false;
        }
        else
        {
            for (float i = 0; i <= 1; i += Time.deltaTime)
            {
                // set color with i as alpha
                text.color = new Color(1, 1, 1, i);
                yield return null;
            }
            fade = true;

        }
    }

    void level2(){
        time = 1f;
        time2 = 2.5f;
        text.text = "Chapter 2\nThe Deep Sea";
        StartCoroutine(waitFade());
                                         

    }
    void level3(){
        time = 1f;
        time2 = 2.5f;
        text.text = "Chapter 3\nThe Abyss";
        StartCoroutine(waitFade());
                                         

    }


    private void OnEnable() {
        Player.Playerlevel1 += level2;
        Player.Playerlevel2 += level3;
    }

    private void OnDisable() {
     Player.Playerlevel1 -= level2;
    Player.Playerlevel2 -= level3;
    }

     /// <summary>
     /// With time 1 and time2 2.5, the first call after 1 second fades in, since the last fade-out
     /// left fade false. That fade takes about a second and sets fade, so the call at 3.5 seconds
     /// fades out.
     /// </summary>
     IEnumerator waitFade(){
        yield return new WaitForSeconds(time);
        StartCoroutine(FadeImage(fade));
        yield return new WaitForSeconds(time2);
        StartCoroutine(FadeImage(fade));

    }
}
