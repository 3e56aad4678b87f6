/*
 * Fades a UI image's alpha linearly over time seconds, in or out depending on isFadeIn:
 * EnableImage shows the image at its starting alpha, FadeImage starts the ramp, and Update drives
 * it to its end.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeUIImage : MonoBehaviour
{
    public Image image;
    public float time;
    public bool isFadeIn;
    public Animation anim;

    /// <summary>
    /// -1 means no fade is running; otherwise it holds the Time.time the fade began.
    /// </summary>
    private float fadeTime = -1;

    public void EnableImage()
    {
        fadeTime = -1;

        image.gameObject.SetActive(true);

        if (isFadeIn)
        {
            image.color = new Color(image.color.r, image.color.g, image.color.b, 0);
        }
        else
        {
            image.color = new Color(image.color.r, image.color.g, image.color.b, 1.0f);
        }
    }

    public void FadeImage()
    {
        fadeTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if (fadeTime >= 0)
        {
            float alpha;

            if (isFadeIn)
            {
                // For example, time 2 with 1 second elapsed gives alpha 0.5.
                alpha = (Time.time - fadeTime) / time;
            }
            else
            {
                alpha = 1.0f - (Time.time - fadeTime) / time;
            }

            image.color = new Color(image.color.r, image.color.g, image.color.b, alpha);

            // A fade-out hides the image once alpha drops below 0.
            if (alpha < 0 && !isFadeIn)
            {
                image.gameObject.SetActive(false);
                fadeTime = -1;
            }
            else if (alpha >= 0.8 && isFadeIn && anim)
            {
                anim.Play();
                fadeTime = -1;
            }
            else if (alpha >= 1 && isFadeIn)
            {
                fadeTime = -1;
            }
        }
    }
}
