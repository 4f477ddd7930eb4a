using UnityEngine;

/// <summary>
/// The board skins; a skin is owned when its bit is set in GameManager.MySkinList.
/// </summary>
public class SkinCtrl : MonoBehaviour
{
    public enum SkinType
    {
        Classic,
        Wood,
        Candy,
        Star,
        Ice
    }

    public static bool HaveSkin(SkinType type)
    {
        return (GameManager.MySkinList & (1 << (int)type)) != 0;
    }
}
