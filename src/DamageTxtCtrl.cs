/*
 * Floating world-space text that stacks, rises, pauses and fades. Each new instance pushes every
 * live one up by LineHeight and joins a shared static list, which OnDestroy leaves. Start
 * schedules destruction at the sum of the three phase times, 1.1 s with defaults. SetText drops
 * the new object if a live one already shows the same message.
 */
using System.Collections.Generic;
using UnityEngine;

public class DamageTxtCtrl : MonoBehaviour
{
    public float DeleteTime = 0.25f;

    public float PauseTime = 0.5f;

    public float WaitTime = 0.35f;

    public float MoveRange = 3.5f;

    public float EndAlpha = 0.0f;

    public float LineHeight = 0.2f;

    TextMesh NowText;
    static List<DamageTxtCtrl> ActiveTexts = new List<DamageTxtCtrl>();

    float TimeCnt;
    // Start is called before the first frame update
    void Start()
    {
        // Any Language of 0 or more raises LineHeight, so with defaults each older text is pushed
        // up by 0.4.
        if (GManager.instance.Language > -1)
        {
            LineHeight += 0.2f;
        }
        NowText = this.gameObject.GetComponent<TextMesh>();

        foreach (var text in ActiveTexts)
        {
            text.transform.localPosition += new Vector3(0, LineHeight, 0);
        }
        ActiveTexts.Add(this);

        Destroy(this.gameObject, DeleteTime + PauseTime + WaitTime);
    }

    // Update is called once per frame
    void Update()
    {
        TimeCnt += Time.deltaTime;

        this.transform.LookAt(Camera.main.transform);
        this.transform.Rotate(0, -180, 0);

        // The speed MoveRange / DeleteTime carries the text about MoveRange (3.5 with defaults)
        // during the first phase. Between DeleteTime and DeleteTime + PauseTime nothing moves.
        if (TimeCnt < DeleteTime)
        {
            this.transform.localPosition += new Vector3(0, MoveRange / DeleteTime * Time.deltaTime, 0);
        }
        else if (TimeCnt > DeleteTime + PauseTime)
        {
            float t = (TimeCnt - (DeleteTime + PauseTime)) / WaitTime;
            t = Mathf.Clamp01(t);

            // Alpha fades from 1 to EndAlpha as t goes from 0 to 1, while the text climbs at
            // MoveRange / WaitTime.
            float alpha = Mathf.Lerp(1.0f, EndAlpha, t);
            NowText.color = new Color(NowText.color.r, NowText.color.g, NowText.color.b, alpha);

            this.transform.localPosition += new Vector3(0, MoveRange / WaitTime * Time.deltaTime, 0);
        }
    }
    void OnDestroy()
    {
        ActiveTexts.Remove(this);
    }

    public void SetText(string message)
    {
        foreach (var text in ActiveTexts)
        {
            if (text != null && text.NowText != null && text.NowText.text == message)
            {
                Destroy(this.gameObject);
                return;
            }
        }
        // SetText may come right after Instantiate, before Start has looked NowText up.
        NowText = this.gameObject.GetComponent<TextMesh>();
        if (NowText != null)
        { NowText.text = message; }
    }
}
