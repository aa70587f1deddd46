// Stand-in for 2D Toolkit's sprites and sprite animator (tk2dBaseSprite, tk2dSprite, tk2dSpriteAnimator): written from
// the game's callers. Nothing is drawn; a sprite keeps its colour, its scale and a native size the host gives it.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
    /// <summary>The sprite's native size in pixels (world units), set by the host.</summary>
    public Vector2 size = new Vector2(100f, 100f);
    [SerializeField] Color _color = Color.white;
    [SerializeField] Vector3 _scale = Vector3.one;

    public Color color { get { return _color; } set { _color = value; } }

    /// <summary>The sprite's own scale, applied on top of the transform's.</summary>
    public Vector3 scale { get { return _scale; } set { _scale = value; } }

    /// <summary>
    /// Box of size x scale around the sprite's origin, in its local space (as 2D Toolkit gives it: min is the
    /// negative half-extent). Callers add the position themselves (Enemy spawn margins, Dot).
    /// </summary>
    public Bounds GetBounds()
    {
        return new Bounds(Vector3.zero, new Vector3(Mathf.Abs(size.x * _scale.x), Mathf.Abs(size.y * _scale.y), 0f));
    }
}

public class tk2dSprite : tk2dBaseSprite { }

/// <summary>Nothing is played: Play only checks the name against the clips the host names.</summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
    public string[] clipNames = new string[0];

    public void Play(string name)
    {
        if (System.Array.IndexOf(clipNames, name) < 0)
            Debug.LogError("tk2dSpriteAnimator: no clip named " + name + " on " + gameObject.name);
    }
}
