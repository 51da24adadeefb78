/*
 * Sets fullscreen 1280x720 at 60 FPS on Awake, then starts the Fungus logo block with nextScene
 * set to 1_Title.
 */
using Fungus;
using UnityEngine;

//====================================

public class LogoCtrl : MonoBehaviour
{

    private GameObject saveData;
    public Flowchart flowchart;
    //===============================================

    void Awake()
    {
        Screen.SetResolution(1280, 720, true);//解像度制御
        QualitySettings.vSyncCount = 0;//垂直同期をオフ
        Application.targetFrameRate = 60;//フレームレートを60FPS
    }

    private void Update()
    {
        if (GManager.instance.gameState == "")
        {
            // Without this change, an empty gameState would resend the logo message every frame.
            GManager.instance.gameState = "talk";
            GManager.instance.nextScene = "1_Title";

            flowchart.SendFungusMessage("logo");
        }
    }
}
