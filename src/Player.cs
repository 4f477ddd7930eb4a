using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A player's profile as the server sends it; the field names are the server's.
/// </summary>
public class Player
{
    public string userid;
    public string nickname;
    public string city;
    public int gender;
    public int skinlist;
    public int selectskin;
    public int age;
    public int scorerank;
    public int wincountrank;
    public int gold;
    public int timescore;
    public int wincount;
    public int PKscore;
    public int PKwincount;
    public int PKrank;
    public int score;
    public int popstar;
    public int picsharecount;
    public int videocount;
    public Sprite headImage;

    /// <summary>
    /// Fills each field that the server's data holds under the field's name.
    /// </summary>
    public void SetData(DataArgs da)
    {
        foreach (FieldInfo field in GetType().GetFields())
        {
            if (field.FieldType != typeof(Sprite) && da.Data.ContainsKey(field.Name))
            {
                field.SetValue(this, Convert.ChangeType(da.Data[field.Name], field.FieldType));
            }
        }
    }

    public void GetHeadImage(string size)
    {
        GameManager.Instance.GetHeadImage(this, size);
    }

    /// <summary>
    /// Takes the head image from the cache, or loads it and caches it. The image is the sign-in
    /// service's art: a blank placeholder here.
    /// </summary>
    public IEnumerator getHeadImage(string size)
    {
        string key = userid + size;
        Sprite sprite = GameManager.Get(key);
        if (sprite == null)
        {
            yield return null;
            sprite = new Sprite();
            GameManager.Set(key, sprite);
        }
        headImage = sprite;
    }
}
