// Stand-in for the Unity engine, written from the scripts' calls: not Unity's code.
namespace UnityEngine;

public class Renderer : Behaviour
{
    public Material material = new Material();
}

public class SpriteRenderer : Renderer
{
}

public class Material : Object
{
    public Color color = Color.white;
}

public class Sprite : Object
{
}

public class Animator : Behaviour
{
    public float clipLength;

    public void SetTrigger(string name)
    {
        Engine.log.Add($"{gameObject.name} animates {name}");
    }

    public void SetBool(string name, bool value)
    {
    }

    public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
    {
        return new AnimatorStateInfo { length = clipLength };
    }
}

public struct AnimatorStateInfo
{
    public float length;
}

public class AudioClip : Object
{
}

public class AudioSource : Behaviour
{
    public AudioClip clip;
    public bool playOnAwake = true;

    private void Awake()
    {
        if (playOnAwake && clip != null)
        {
            Play();
        }
    }

    public void Play()
    {
        Engine.log.Add($"{gameObject.name} plays {clip.name}");
    }

    public void Stop()
    {
        Engine.log.Add($"{gameObject.name} stops {clip.name}");
    }

    public void PlayOneShot(AudioClip clip)
    {
        Engine.log.Add($"{gameObject.name} plays {clip.name}");
    }
}
