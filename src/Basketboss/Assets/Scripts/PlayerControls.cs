using System;
using System.Collections;
using UnityEngine;

public class PlayerControls : MonoBehaviour
{
    public static PlayerControls Instance;

    public AudioSource playerAudio;
    public PlayerState playerState = new PlayerState();
    public event Action OnPlayerDamaged;

    public int playerHP;
    public int playerMaxHP;
    [SerializeField]
    private float iframeTime = 1f;
    [SerializeField]
    private GameOverScreen gameOverScreen;

    private void Awake()
    {
        Instance = this;
        playerAudio = GetComponent<AudioSource>();
        playerHP = playerMaxHP;
    }

    public void TakeDamage(int damage)
    {
        playerHP -= damage;
        OnPlayerDamaged?.Invoke();
        StartCoroutine(Iframes());

        if (playerHP <= 0)
        {
            gameOverScreen.Setup();
            Time.timeScale = 0;
        }
    }

    IEnumerator Iframes()
    {
        playerState.iframeSource = IframeSource.Damage;
        yield return new WaitForSeconds(iframeTime);
        playerState.iframeSource = IframeSource.None;
    }

    public IEnumerator ForceKnockBackOverDistance(Vector2 origin, float distance, float duration)
    {
        Vector2 start = transform.position;
        Vector2 direction = (start - origin).normalized;
        float elapsed = 0f;

        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;
            transform.position = start + direction * (distance * Mathf.Clamp(elapsed / duration, 0f, 1f));
            yield return null;
        }
    }
}
