/*
 * At start, hides all three sky-and-floor pairs, then shows exactly one pair chosen by substring
 * tests on GManager.instance.mapName, so that singleton must exist before this Start runs.
 */
using UnityEngine;

public class BGctrl : MonoBehaviour
{ 
    //------------------<山>--------------
    //空
    [SerializeField] GameObject sky1;

    //床
    [SerializeField] GameObject yuka1;

    //--------<雪原>-----
    //空
    [SerializeField] GameObject sky2;

    //床
    [SerializeField] GameObject yuka2;


    //--------<城>---------
    //空
    [SerializeField] GameObject sky3;

    //床
    [SerializeField] GameObject yuka3;

    // Start is called before the first frame update
    void Start()
    {
        //非アクティブスタート
        sky1.SetActive(false);
        sky2.SetActive(false);
        sky3.SetActive(false);
        
        yuka1.SetActive(false);
        yuka2.SetActive(false);
        yuka3.SetActive(false);

        //スクリーンをマップ名で起動
        if ( GManager.instance.mapName.Contains("Forest") || GManager.instance.mapName.Contains("Cave")) {
            // This test runs first, so a name containing both "Cave" and "Snow" still gets the
            // first pair; the Contains checks are case-sensitive.
            sky1.SetActive(true);
            yuka1.SetActive(true);
        }
        else if ( GManager.instance.mapName.Contains("Snow") || GManager.instance.mapName.Contains("Umi")) {
            sky2.SetActive(true);
            yuka2.SetActive(true);
        }else {
            // Any name that matches none of the four substrings, such as "Town", falls through to
            // the third pair.
            sky3.SetActive(true);
            yuka3.SetActive(true);
        }
    }
}
