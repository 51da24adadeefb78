/*
 * Copies the shared game state held by GManager.instance to and from ES3 storage under fixed
 * string keys. SaveStart writes the fields and LoadR reads each of those same keys back, so a key
 * renamed in only one of the two methods makes that value fall back to its default on load. Title
 * sends the "LoadR" message to a scene object it finds by name, which reaches LoadR when this
 * component sits on that object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SaveCtrl : MonoBehaviour
{

    //データ保存
    public void SaveStart()
    {

        // mapName2 records the pending scene: it takes nextScene when one is set, otherwise it is
        // cleared to the empty string so no older value is written.
        GManager.instance.mapName2 = "";
        if (GManager.instance.nextScene != "")
        {
            GManager.instance.mapName2 = GManager.instance.nextScene;
        }

        // save is set to 1 before it is written, so any later LoadR reads 1, while a missing key
        // or a new game started from Title leaves it at 0.
        GManager.instance.save = 1;

        ES3.Save<int>("save", GManager.instance.save);

        ES3.Save<int>("story", GManager.instance.story);

        ES3.Save<int>("Language", GManager.instance.Language);
        ES3.Save<string>("Lan", GManager.instance.Lan);

        ES3.Save<int>("storyGo", GManager.instance.storyGo);
        ES3.Save<int>("storyZukan", GManager.instance.storyZukan);

        ES3.Save<int>("player", GManager.instance.player);
        ES3.Save<int>("partner", GManager.instance.partner);
        ES3.Save<int>("tomoe", GManager.instance.tomoe);
        ES3.Save<int>("placeNo", GManager.instance.placeNo);
        ES3.Save<int>("stage", GManager.instance.stage);
        ES3.Save<int>("money", GManager.instance.money);
        ES3.Save<int>("hasi", GManager.instance.hasi);
        ES3.Save<string>("mapName", GManager.instance.mapName);
        ES3.Save<string>("mapName2", GManager.instance.mapName2);
        ES3.Save<int>("plKaiwa", GManager.instance.plKaiwa);
        ES3.Save<int[]>("map", GManager.instance.map);
        ES3.Save<int[]>("Item", GManager.instance.Item);
        ES3.Save<int[]>("zukan", GManager.instance.zukan);
        ES3.Save<int[]>("boss", GManager.instance.boss);
        // party, storyPar and LovePar are two-dimensional, and LoadR must request the same int[,]
        // type for each of these keys.
        ES3.Save<int[,]>("party", GManager.instance.party);

        ES3.Save<int[,]>("storyPar", GManager.instance.storyPar);

        ES3.Save<int[,]>("LovePar", GManager.instance.LovePar);

        ES3.Save<int[]>("FriendFlg", GManager.instance.FriendFlg);

        ES3.Save<int[]>("AchieveFlg", GManager.instance.AchieveFlg);

    }

    //データを読込み
    public void LoadR()
    {
        // Each scalar default of 0 or the empty string is the starting value when nothing is
        // saved; Lan "" with Language 0 matches the first language choice on the title screen.
        GManager.instance.save = ES3.Load("save", 0);

        GManager.instance.story = ES3.Load("story", 0);

        GManager.instance.Language = ES3.Load("Language", 0);
        GManager.instance.Lan = ES3.Load<string>("Lan", "");

        GManager.instance.mapName = ES3.Load<string>("mapName", "");
        GManager.instance.mapName2 = ES3.Load<string>("mapName2", "");

        GManager.instance.storyGo = ES3.Load("storyGo", 0);
        GManager.instance.storyZukan = ES3.Load("storyZukan", 0);

        GManager.instance.player = ES3.Load("player", 0);
        GManager.instance.partner = ES3.Load("partner", 0);
        GManager.instance.tomoe = ES3.Load("tomoe", 0);
        GManager.instance.placeNo = ES3.Load("placeNo", 0);
        GManager.instance.stage = ES3.Load("stage", 0);
        GManager.instance.money = ES3.Load("money", 0);
        GManager.instance.hasi = ES3.Load("hasi", 0);

        GManager.instance.plKaiwa = ES3.Load("plKaiwa", 0);

        // The default array sizes define the fresh-game shape; for example, Item has 17 slots,
        // party is 10 by 12 and LovePar is 3 by 3. Code that indexes these arrays relies on these
        // sizes when no save exists.
        GManager.instance.map = ES3.Load<int[]>("map", new int[4]);
        GManager.instance.Item = ES3.Load<int[]>("Item", new int[17]);
        GManager.instance.zukan = ES3.Load<int[]>("zukan", new int[51]);
        GManager.instance.boss = ES3.Load<int[]>("boss", new int[12]);
        GManager.instance.party = ES3.Load<int[,]>("party", new int[10, 12]);

        GManager.instance.storyPar = ES3.Load<int[,]>("storyPar", new int[3, 20]);

        GManager.instance.LovePar = ES3.Load<int[,]>("LovePar", new int[3, 3]);

        GManager.instance.FriendFlg = ES3.Load<int[]>("FriendFlg", new int[20]);

        GManager.instance.AchieveFlg = ES3.Load<int[]>("AchieveFlg", new int[25]);

    }

}
