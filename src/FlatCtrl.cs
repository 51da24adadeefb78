/*
 * Any collider entering this trigger sets GManager flags, then loads the scene named mapName.
 */
using UnityEngine.SceneManagement; using UnityEngine;

public class FlatCtrl : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        GManager.instance.gameKidou = 2;
        GManager.instance.isWalk = true;
        SceneManager.LoadScene(GManager.instance.mapName);
    }

}
