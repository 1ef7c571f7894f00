/*
 * Shows boss health on a UI Slider as currentHealth / maxHealth, which expects the slider to span
 * 0 to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossHealthBar : MonoBehaviour
{

    public BasketBoss boss;
    [SerializeField]
    private Slider healthBar;

    public void UpdateHealthBar(float currentHealth, float maxHealth)
    {
        healthBar.value = currentHealth / maxHealth;
    }
}
