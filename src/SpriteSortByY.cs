/*
 * Each LateUpdate sets sortingOrder from Z times -100, rounded: z -0.5 gives 50, drawn above lower
 * orders.
 */
using UnityEngine;

/// <summary>
/// Z座標で重なりを計算するやつ
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class SpriteSortByY : MonoBehaviour
{

    SpriteRenderer sr;

    void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
    }

    void LateUpdate()
    {
        sr.sortingOrder = Mathf.RoundToInt(-transform.position.z * 100);
    }
}
