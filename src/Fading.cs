using UnityEngine;

/// <summary>
/// Screen fade: alpha runs from 0 to 1 in the fade's direction at fadeSpeed per second.
/// </summary>
public class Fading : MonoBehaviour
{
    public float fadeSpeed = 0.8f;
    public float alpha;
    int fadeDir = -1;

    void Update()
    {
        alpha = Mathf.Clamp(alpha + fadeDir * fadeSpeed * Time.deltaTime, 0, 1);
    }

    /// <summary>
    /// Returns how long a whole fade takes, which the callers wait before switching panels.
    /// </summary>
    public float BeginFade(int direction)
    {
        fadeDir = direction;
        return 1f / fadeSpeed;
    }
}
