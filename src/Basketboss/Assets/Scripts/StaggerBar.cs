using UnityEngine;
using UnityEngine.UI;

public class StaggerBar : MonoBehaviour
{
    [SerializeField]
    private Slider staggerBar;

    public void UpdateStagger(float currentStagger, float maxStagger)
    {
        staggerBar.value = currentStagger / maxStagger;
    }
}
