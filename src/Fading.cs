using UnityEngine;

public class Fading : MonoBehaviour
{
    public CanvasGroup fadeOverlay;
    public float fadeTime = 1f;
    private float alpha;
    private int fadeDirection;

    void Update()
    {
        alpha = System.Math.Clamp(alpha + fadeDirection * Time.deltaTime / fadeTime, 0f, 1f);
        fadeOverlay.alpha = alpha;
    }

    // 1 fades the screen out, -1 fades it in; returns how long that takes.
    public float BeginFade(int direction)
    {
        fadeDirection = direction;
        return fadeTime;
    }
}
