// Stand-ins for 2D Toolkit's sprite classes: the members the scripts use, and no drawing.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour { }

public class tk2dSpriteCollection : MonoBehaviour
{
    public tk2dSpriteCollectionData spriteCollection;
}

public class tk2dSprite : MonoBehaviour
{
    public int spriteId;
}
