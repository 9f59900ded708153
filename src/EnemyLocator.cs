using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Health bar over an enemy or the hero. The bar object carries a FollowSlider that faces the camera.
/// </summary>
public class EnemyLocator : MonoBehaviour
{
    public Image healthBar;

    /// <summary>
    /// value is a 0 to 1 fraction; once the bar is gone nothing is shown.
    /// </summary>
    public void updateBarValue(float value)
    {
        if (healthBar)
        {
            healthBar.fillAmount = Mathf.Clamp(value, 0, 1);
        }
    }

    public void DestroyHealthBar()
    {
        if (healthBar)
        {
            Destroy(healthBar.gameObject);
        }
    }

    public void changeMainCamera(Camera camera)
    {
        if (healthBar)
        {
            healthBar.GetComponent<FollowSlider>().target = camera.transform;
        }
    }
}
