/*
 * Keeps a shadow on the ground line under the boss and shrinks it as the boss rises, mapping
 * height inversely onto the minScale to maxScale range.
 */
using UnityEngine;

public class BossShadow : MonoBehaviour
{
    [SerializeField]
    private float maxHeight = 5f;
    [SerializeField]
    private float minScale = 0.1f;
    [SerializeField]
    private float maxScale = 1f;
    [SerializeField]
    private Transform boss;
    [SerializeField]
    private Transform shadow;
    [SerializeField]
    private float groundY;

    private void Update()
    {
        shadow.position = new Vector3(boss.position.x, groundY, boss.position.z);

        float height = Mathf.Clamp(boss.position.y - groundY, 0f, maxHeight);
        // With the defaults, a boss 2.5 units up gives t = 0.5 and a scale of 0.55. At 5 units or
        // higher, the scale is 0.1.
        float t = 1f - (height / maxHeight);
        float scale = Mathf.Lerp(minScale, maxScale, t);

        shadow.localScale = new Vector3(scale, scale, 1f);
    }
}
