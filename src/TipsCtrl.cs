/*
 * Shows the message for a tip id, then hides it 1.5 seconds later. SetText stops and restarts Hide
 * by name, so each new tip gets a full 1.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows a tip by id for a moment.
/// </summary>
public class TipsCtrl : MonoBehaviour
{
    public TextMesh Text;

    static Dictionary<int, string> texts = new Dictionary<int, string>
    {
        { 3, "暂时没有广告，请稍后再试" },
        { 5, "金币不足" },
        { 7, "本局垃圾桶次数已用完" },
        { 14, "垃圾桶次数已补充" },
        { 19, "昵称含有敏感词，请重新输入" },
        { 25, "购买未完成" }
    };

    public void SetText(int id)
    {
        // An id that is not in the table throws KeyNotFoundException.
        Text.text = texts[id];
        Text.gameObject.SetActive(true);
        StopCoroutine("Hide");
        StartCoroutine("Hide");
    }

    IEnumerator Hide()
    {
        yield return new WaitForSeconds(1.5f);
        Text.gameObject.SetActive(false);
    }
}
