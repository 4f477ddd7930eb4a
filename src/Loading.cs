/*
 * Shows a loading spinner only after the screen has been enabled for 0.1 s. The spinner turns in
 * 30-degree steps, ten steps per second, through 12 positions. For example, at 0.45 s, 4.5
 * truncates to 4, giving -120 degrees. Enabling and disabling both reset it to hidden.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{
    public GameObject Loadim;
    public SpriteRenderer Cover;
    float t = 0;
    void OnEnable()
    {
        Cover.enabled = false;
        Loadim.SetActive(false);
        t = 0;
    }
    private void OnDisable()
    {
        Cover.enabled = false;
        Loadim.SetActive(false);
        t = 0;
    }
    void Update()
    {
        if (t < 0.1f)
        {
            t += Time.deltaTime;
        }
        else
        {
            if (!Loadim.activeSelf)
                Loadim.SetActive(true);
            if (!Cover.enabled)
                Cover.enabled = true;
            DateSetting.SetLocalEulerAnglesZ(Loadim.transform, (int)(Time.time * 10f % 12) * -30f);
        }
    }
}
