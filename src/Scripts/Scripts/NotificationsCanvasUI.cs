/*
 * Fades a CanvasGroup between alphaToFade and fully opaque. Start sets the first alpha from
 * startVisibility. Show fades up to 1 and Hide fades down to alphaToFade, each as a coroutine over
 * visibilityChangeTime. EnemyAI uses it for its thinking notice and reads that time to wait out
 * the fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NotificationsCanvasUI : MonoBehaviour
{
    [SerializeField] float alphaToFade;
    [SerializeField] private float visibilityChangeTime = 0.2f;
    enum Visibility { Hidden, Visible };
    [SerializeField] private Visibility startVisibility;
    [SerializeField] CanvasGroup ImageToshow;
    [Header("Read Only")]
    [SerializeField] private float currentFloatValue;

    private void Start()
    {
        switch (startVisibility)
        {
            case Visibility.Hidden:
                ImageToshow.alpha = 0;
                break;
            case Visibility.Visible:
                ImageToshow.alpha = 1;
                break;
            default:
                break;
        }
    }
    public void Show()
    {
       StartCoroutine( ChangeTransperancyOverTheTimeOut());

    }
    public void Hide()
    {
       StartCoroutine(ChangeTransperancyOverTheTimeIn());

    }
    IEnumerator ChangeTransperancyOverTheTimeIn()
    {
        float elapsedTime = 0f;
        while (elapsedTime < visibilityChangeTime)
        {
            // Time advances by the fixed step once per rendered frame, so with fixedDeltaTime 0.02
            // and a time of 0.2 the fade takes 10 frames whatever the frame rate.
            elapsedTime += Time.fixedDeltaTime;
            // Mathf.Lerp clamps t, so the last step lands exactly on alphaToFade.
            currentFloatValue = Mathf.Lerp(1, alphaToFade, ((elapsedTime) / visibilityChangeTime));
            ImageToshow.alpha = currentFloatValue;       
            yield return null;
        }

    }

    IEnumerator ChangeTransperancyOverTheTimeOut()
    {
        float elapsedTime = 0f;
        while (elapsedTime < visibilityChangeTime)
        {
            elapsedTime += Time.fixedDeltaTime;
            currentFloatValue = Mathf.Lerp(alphaToFade, 1, ((elapsedTime) / visibilityChangeTime));
            ImageToshow.alpha = currentFloatValue;
            yield return null;

        }

    }

    public float GetVisibilityChangeTime()
    {
        return visibilityChangeTime;

    }
}
