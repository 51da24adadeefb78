/*
 * Pops a number into view, then removes it. The object starts at zero scale, overshoots to 1.5 and
 * settles at 1.0 over 0.5 s, holds for waitTime, and then destroys itself.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

public class DamageTxtC2 : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI TextCom;
    float waitTime = 0.6f;

    void Start()
    {
        PlayAnimation();
    }

    private void PlayAnimation()
    {
        transform.localScale = Vector3.zero;

        Sequence sequence = DOTween.Sequence();

        sequence.Append(transform.DOScale(1.5f, 0.3f).SetEase(Ease.OutBack));
        sequence.Append(transform.DOScale(1.0f, 0.2f));
        sequence.AppendInterval(waitTime);
        sequence.OnComplete(() =>
        {
            Destroy(this.gameObject);
        });
    }

    public void SetDamage(int message)
    {
        TextCom.text = message.ToString();
    }
}
