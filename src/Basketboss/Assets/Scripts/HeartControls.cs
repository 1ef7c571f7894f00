/*
 * Rebuilds the heart row on start and whenever the player is damaged. It destroys all child
 * hearts, creates one heart per two points of max HP, and fills each heart from the current HP.
 * The subscription in OnEnable needs PlayerControls.Instance to exist before this object is
 * enabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeartControls : MonoBehaviour
{
    public PlayerControls player;

    List<HealthHeart> hearts = new List<HealthHeart>();
    public GameObject heartPrefab;


    // Start is called before the first frame update
    void Start()
    {
        player = PlayerControls.Instance;
        CreateHearts();
    }

    private void OnEnable()
    {
        PlayerControls.Instance.OnPlayerDamaged += CreateHearts;
    }

    private void OnDisable()
    {
        PlayerControls.Instance.OnPlayerDamaged -= CreateHearts;
    }

    public void CreateHearts()
    {
        ClearHearts();

        float maxHealthRemainder = PlayerControls.Instance.playerMaxHP % 2;
        // Odd max HP rounds up: a max of 5 gives 5 / 2 plus a remainder of 1, which casts to 3
        // hearts, and a max of 6 also gives 3.
        int heartsToMake = (int)((PlayerControls.Instance.playerMaxHP / 2) + maxHealthRemainder);

        for (int i = 0; i < heartsToMake; i++)
        {
            CreateEmptyHeart();
        }

        for (int i = 0; i < hearts.Count; i++)
        {
            // Each heart holds two points. With 3 HP, heart 0 gets 2, heart 1 gets 1 and heart 2
            // gets 0. The value is cast straight to HeartStatus, so the enum's numbers must match
            // these fill amounts.
            int heartStatusRemainder = (int)Mathf.Clamp(PlayerControls.Instance.playerHP - (i * 2), 0, 2);
            hearts[i].SetHeartImage((HeartStatus)heartStatusRemainder);
        }
    }

    public void CreateEmptyHeart()
    {
        GameObject newHeart = Instantiate(heartPrefab);
        newHeart.transform.SetParent(transform);

        HealthHeart heartComponent = newHeart.GetComponent<HealthHeart>();

        hearts.Add(heartComponent);
    }

    public void ClearHearts()
    {
        foreach(Transform t in transform)
        {
            // Destroy is deferred, so the children remain in the transform during this loop; the
            // list is then replaced rather than cleared.
            Destroy(t.gameObject);
        }
        hearts = new List<HealthHeart>();
    }
}
