/*
 * Runs the title menu, with this object's transform acting as the cursor that DOTween slides to
 * GManager.instance.CurY. gameState selects the mode: "" is the main menu, "select" the language
 * window, "load" the load-data window and "talk" a Fungus conversation, while selectKekka holds
 * the cursor index. Confirming a language starts a new game aimed at "Room", and confirming the
 * load window aims at the saved mapName. Either way FixedUpdate sees a non-empty nextScene and
 * loads the Loading scene.
 */
using UnityEngine;
using Fungus;
using UnityEngine.SceneManagement;
using DG.Tweening;
using TMPro;

public class Title : MonoBehaviour
{
    private GameObject saveData;
    /// <summary>
    /// Highest selectKekka the cursor may reach before wrapping: 3 for the four main entries, 4 for
    /// the five languages.
    /// </summary>
    private int max;
    public Flowchart flowchart;

    [SerializeField] private GameObject bokasi;
    [SerializeField] private GameObject menuWin;
    [SerializeField] private TextMeshProUGUI winText;
    [SerializeField] private TextMeshProUGUI winTitle;
    [SerializeField] private GameObject FXlove;
    [SerializeField] private GameObject titleL;
    [SerializeField] private GameObject titleCom;

    [System.Obsolete]
    void Start()
    {
        saveData = GameObject.Find("saveData");

        // Cleared first so FixedUpdate does not leave the title scene on arrival because of a
        // scene request left from earlier play.
        GManager.instance.nextScene = "";

        QualitySettings.vSyncCount = 0; // ビルド環境では垂直同期を切る
        Application.targetFrameRate = 60; // フレームレートを60f/sに制限

        SoundManager.soundManager.PlayBgm(BGMType.Title);

        GManager.instance.selectKekka = 0;
        GManager.instance.CurY = -75f;

        GManager.instance.gameState = "";

        max = 3;

        titleL.transform.DOLocalMoveX(-3.6f, 0.5f);
        titleCom.transform.DOLocalMoveY(-0.7f, 0.5f);

        transform.DOLocalMoveY(-75f, 0.5f);

        GameObject fx = Instantiate(FXlove, new Vector3(2.4f, 2f, -5.5f), Quaternion.Euler(-90f, 0f, 0f));
        fx.transform.localScale = Vector3.one * 3f;


        //セーブデータロード
        if (GManager.instance.gameKidou == 0)
        {
            // gameKidou gates this so the save is read only on the first visit to the title in a
            // run; later visits keep the state already in memory.
            saveData.SendMessage("LoadR");
            GManager.instance.gameKidou = 1;
        }

    }

    private void Update()
    {

        // In the language and load windows Submit confirms and returns at once, so the main-menu
        // Submit handling further down never sees the same press.
        if (GManager.instance.gameState == "load" || GManager.instance.gameState == "select")
        {
            if (Input.GetButtonDown("Submit"))
            {
                SeManager.seManager.PlaySE(SEType.enter);
                if (GManager.instance.gameState == "select")
                {

                    // The language index is stored directly, and Lan becomes the suffix used in
                    // scene names: 0 gives "", and 1 to 4 give L1 to L4.
                    GManager.instance.Language = GManager.instance.selectKekka;

                    if(GManager.instance.selectKekka == 0)
                    {
                        GManager.instance.Lan = "";
                    }
                    else if(GManager.instance.selectKekka == 1)
                    {
                        GManager.instance.Lan = "L1";
                    }
                    else if (GManager.instance.selectKekka == 2)
                    {
                        GManager.instance.Lan = "L2";
                    }
                    else if (GManager.instance.selectKekka == 3)
                    {
                        GManager.instance.Lan = "L3";
                    }
                    else if (GManager.instance.selectKekka == 4)
                    {
                        GManager.instance.Lan = "L4";
                    }

                    // New game: map names and progress counters are reset and nextScene is set,
                    // which FixedUpdate acts on at its next step.
                    GManager.instance.mapName = "";
                    GManager.instance.mapName2 = "";
                    GManager.instance.nextScene = "Room";
                    GManager.instance.save = 0;
                    GManager.instance.stage = 0;
                    GManager.instance.placeNo = 0;
                }
                else
                {
                    // Resumes at the saved map; the redirect in FixedUpdate may still swap a Room
                    // map for the one matching the current language.
                    GManager.instance.nextScene = GManager.instance.mapName;
                }

                return;
            }
        }
        if (GManager.instance.gameState == "load" || GManager.instance.gameState == "select")
        {
            if (Input.GetButtonDown("Cancel"))
            {
                SeManager.seManager.PlaySE(SEType.can);
                menuWin.SetActive(false);
                bokasi.SetActive(false);
                GManager.instance.gameState = "";
                transform.DOLocalMove(new Vector3(-540f, -75f, 0f), 0.3f);
                GManager.instance.CurY = -75f;
                GManager.instance.selectKekka = 0;

                max = 3;
            }
        }

        // While talking or in the load window, Submit and the arrow keys are ignored below; the
        // load window shows only its OK entry.
        if (GManager.instance.gameState == "talk" || GManager.instance.gameState == "load")
        {
            return;
        }

        if (Input.GetButtonDown("Submit"))
        {
            if (GManager.instance.selectKekka == 0)
            {
                keypush(0);
                // max is raised after keypush so all five languages, indexes 0 to 4, are
                // reachable.
                max = 4;
            }
            else if (GManager.instance.selectKekka == 1 && GManager.instance.story != 0)
            {
                // The load entry opens only once story is non-zero; otherwise the chain reaches
                // the error sound at the end.
                keypush(10);
            }
            else if (GManager.instance.selectKekka == 2)
            {
                SeManager.seManager.PlaySE(SEType.enter);
                GManager.instance.gameState = "talk";
                flowchart.SendFungusMessage("credit");
            }
            else if (GManager.instance.selectKekka == 3)
            {
                SeManager.seManager.PlaySE(SEType.enter);
                Application.Quit();
            }
            else
            {
                SeManager.seManager.PlaySE(SEType.boo);
            }


        }

        if (Input.anyKey == true)
        {
            if (Input.GetKeyDown(KeyCode.DownArrow) == true)
            {
                keypush(1);
            }

            if (Input.GetKeyDown(KeyCode.UpArrow) == true)
            {
                keypush(2);
            }
        }
    }

    private void keypush(int key)
    {
        if (key == 0 || key == 10)
        {
            SeManager.seManager.PlaySE(SEType.enter);
            menuWin.SetActive(true);
            bokasi.SetActive(true);
            if (key == 0)
            {

                winTitle.text = "SETTING";

                winText.text = "Please select a language.\n\n";
                winText.text += "【日本語】\n";
                winText.text += "【English】\n";
                winText.text += "【繁體中文】\n";
                winText.text += "【简体中文】\n";
                winText.text += "【한국어】";

                GManager.instance.gameState = "select";
                transform.DOLocalMove(new Vector3(-90f, 28f, 0f), 0.3f);
                GManager.instance.CurY = 28f;

            }
            else
            {
                // The save is read again so the window shows the stored values, not only what is
                // in memory.
                saveData.SendMessage("LoadR");
                winTitle.text = "LOAD DATA";

                winText.text = "PLACE : ";
                // The name tables are indexed by language first; player names start at column 6
                // and partner names at column 9, so player 1 reads column 7. party[0, 1] is
                // printed as the level.
                winText.text += GManager.instance.placeName[GManager.instance.Language, GManager.instance.placeNo];
                if (GManager.instance.placeNo != 0)
                {
                    winText.text += "\nPLAYER : ";
                    winText.text += GManager.instance.chaSetu[GManager.instance.Language, GManager.instance.player + 6];
                    winText.text += "\nPartner : ";
                    winText.text += GManager.instance.chaSetu[GManager.instance.Language, GManager.instance.partner + 9];
                    winText.text += " Lv." + GManager.instance.party[0, 1].ToString();
                }
                else
                {
                    winText.text += "\nPLAYER : －－－";
                    winText.text += "\nPartner : －－－";
                }

                transform.DOLocalMove(new Vector3(-55f, -69f, 0f), 0.3f);

                winText.text += "\n\n【OK】";

                GManager.instance.gameState = "load";
            }
        }


        // Arrow steps are 62 units in the main menu and 29 in a window. Example in the main menu:
        // from index 0 at -75, three downs give -137, -199 and -261.
        if (key == 1 || key == 2)
        {
            if (key == 1)
            {
                SeManager.seManager.PlaySE(SEType.cur);
                GManager.instance.selectKekka++;
                if (GManager.instance.gameState == "")
                {
                    GManager.instance.CurY -= 62f;
                }
                else
                {
                    GManager.instance.CurY -= 29f;
                }
            }
            else if (key == 2)
            {
                SeManager.seManager.PlaySE(SEType.cur);
                GManager.instance.selectKekka--;
                if (GManager.instance.gameState == "")
                {
                    GManager.instance.CurY += 62f;
                }
                else
                {
                    GManager.instance.CurY += 29f;
                }
            }

            // The wrap targets are the positions of the last entry: -261 is index 3 in the main
            // menu, and -88 is index 4 in the language list, 28 minus 4 steps of 29.
            if (GManager.instance.selectKekka == -1)
            {
                GManager.instance.selectKekka = max;
                if (GManager.instance.gameState == "")
                {
                    GManager.instance.CurY = -261f;
                }
                else
                {
                    GManager.instance.CurY = -88f;
                }
               
            }

            else if (GManager.instance.selectKekka == max + 1)
            {
                GManager.instance.selectKekka = 0;
                if (GManager.instance.gameState == "")
                {
                    GManager.instance.CurY = -75f;
                }
                else
                {
                    GManager.instance.CurY = 28f;
                }
            }

            transform.DOLocalMoveY(GManager.instance.CurY, 0.2f);

        }
    }

    private void talkEnd()
    {
        GManager.instance.gameState = "";

        max = 3;
    }

    void FixedUpdate()
    {
        // Runs every physics step while this scene is active, so setting nextScene anywhere on the
        // title screen triggers the move to the Loading scene.
        if (GManager.instance.nextScene != "")
        {

            if (GManager.instance.mapName.Contains("Room"))
            {
                // A Room map saved with a language suffix is redirected to the current Lan:
                // mapName "RoomL1" with Lan "L2" sets nextScene to "RoomL2", while a plain "Room"
                // map name is left alone.
                if (GManager.instance.mapName.Contains("L1") || GManager.instance.mapName.Contains("L2") || GManager.instance.mapName.Contains("L3") || GManager.instance.mapName.Contains("L4"))
                {
                    if (GManager.instance.mapName == "Room" + GManager.instance.Lan)
                    {

                    }
                    else
                    {
                        GManager.instance.nextScene = "Room" + GManager.instance.Lan;
                    }
                }
            }
            SceneManager.LoadScene("Loading");
        }
    }
}
