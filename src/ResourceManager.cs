/*
 * Loads characters, backgrounds, card sprites and prefabs from Resources once, into dictionaries
 * and arrays that other scripts read through the static instance. Start keeps the first instance
 * alive across scene loads and destroys any later copy, so loading happens only once. Lookups use
 * string keys, and some keys differ from the asset names they hold.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResourceManager : MonoBehaviour
{
    public Dictionary<string, GameObject> chara = new Dictionary<string, GameObject>();
    public Dictionary<string, Sprite> card = new Dictionary<string, Sprite>();
    public Dictionary<string, GameObject> gal = new Dictionary<string, GameObject>();
    public Dictionary<string, Sprite> cardSprites = new Dictionary<string, Sprite>();

    public static ResourceManager instance;
    public GameObject canvas;
    public GameObject Bcard, cardPrefab,cardPrefab2;
    public GameObject[] tokusei = new GameObject[4];
    public GameObject[] member = new GameObject[4];
    public GameObject[] system = new GameObject[6];
    public GameObject[] select = new GameObject[4];

    void Start()
    {
        // The instance is assigned in Start rather than Awake, so it stays null until the first
        // one has started.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            LoadAll();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// A destroyed canvas compares equal to null in Unity, so after a scene change this looks up
    /// CanvasM again. A live reference is kept as it is.
    /// </summary>
    public void GetCanvas()
    {
        if(canvas == null)
        {
            canvas = GameObject.Find("CanvasM");
        }
    }

    void LoadAll()
    {
        // Resources フォルダから一括で読み込み

        //キャラ
        chara["pokemi"] = Resources.Load<GameObject>("pokemi");
        chara["tarou"] = Resources.Load<GameObject>("tarou");
        chara["tomoe"] = Resources.Load<GameObject>("tomoe");
        chara["tomoe2"] = Resources.Load<GameObject>("tomoe2");
        chara["nodoka"] = Resources.Load<GameObject>("nodoka");
        chara["kinari"] = Resources.Load<GameObject>("kinari");
        chara["aya"] = Resources.Load<GameObject>("aya"); 
        chara["mako"] = Resources.Load<GameObject>("mako");
        chara["raz"] = Resources.Load<GameObject>("raz");
        chara["rin"] = Resources.Load<GameObject>("rin");
        chara["urumi"] = Resources.Load<GameObject>("urumi");
        chara["tamakiB"] = Resources.Load<GameObject>("tamakiB");
        chara["uma2"] = Resources.Load<GameObject>("uma2");

        //img
        chara["tranar"] = Resources.Load<GameObject>("tranar");
        chara["tranar2"] = Resources.Load<GameObject>("tranar2");
        chara["tranar3"] = Resources.Load<GameObject>("tranar3");
        chara["tranar4"] = Resources.Load<GameObject>("tranar4");
        chara["tranar5"] = Resources.Load<GameObject>("tranar5");
        chara["tranar6"] = Resources.Load<GameObject>("tranar6");
        chara["tranar7"] = Resources.Load<GameObject>("tranar7");

        //道場
        chara["rabi"] = Resources.Load<GameObject>("rabi");

        //カジノ
        chara["rureto"] = Resources.Load<GameObject>("rureto");
        // Keys rureto2 to rureto4 point at assets with different names.
        chara["rureto2"] = Resources.Load<GameObject>("rureto4-1");
        chara["rureto3"] = Resources.Load<GameObject>("rureto4-2");
        chara["rureto4"] = Resources.Load<GameObject>("bgCasino");
        chara["shop"] = Resources.Load<GameObject>("bgshop");
        chara["hos"] = Resources.Load<GameObject>("bghos");
        chara["table"] = Resources.Load<GameObject>("table");

        //ダンジョン
        chara["BGtre"] = Resources.Load<GameObject>("bgtre");
        chara["BGtre2"] = Resources.Load<GameObject>("bgtre2");


        //アイテム
        for (int i = 1; i <= 18; i++)
        {
            // Keys card1 to card18 hold Bcard sprites, and keys item1 to item17 hold Icard
            // sprites, in the same dictionary.
            card["card" + i] = Resources.Load<Sprite>("Bcard" + i);
        }
        for (int i = 1; i <= 17; i++)
        {
            card["item" + i] = Resources.Load<Sprite>("Icard" + i);
        }

        // BattleManager 用
        canvas = GameObject.Find("CanvasM");
        // Only some slots are filled: member 1 and 3, tokusei 1 to 3, system 1 and 3, and select 3
        // stay null.
        Bcard      = Resources.Load<GameObject>("Bstatus");
        tokusei[0] = Resources.Load<GameObject>("tokusei");
        member[0] = Resources.Load<GameObject>("member");
        member[2] = Resources.Load<GameObject>("member2");
        cardPrefab  = Resources.Load<GameObject>("Bcard");
        cardPrefab2 = Resources.Load<GameObject>("Gcard");
        system[0] = Resources.Load<GameObject>("system");
        system[2] = Resources.Load<GameObject>("album");
        system[4] = Resources.Load<GameObject>("album2");
        system[5] = Resources.Load<GameObject>("album3");//map

        select[0] = Resources.Load<GameObject>("select2");
        select[1] = Resources.Load<GameObject>("select3");
        select[2] = Resources.Load<GameObject>("select4");



        // マップ関連
        for (int i = 1; i <= 50; i++)
        {
            string name = "gal" + i;
            gal["gal" + i] = Resources.Load<GameObject>(name);
        }

        // Variant sprites ending in "a" are added only when found. The Fcard loop below differs:
        // it stores both keys regardless.
        for (int i = 1; i <= 50; i++)
        {
            string name = "galcard" + i;
            card[name] = Resources.Load<Sprite>(name);
            name += "a";
            Sprite variant = Resources.Load<Sprite>(name);
            if (variant != null)
            {
                card[name] = variant;
            }
        }
        card["galcard51"] = Resources.Load<Sprite>("galcard51");//empty


        //遊戯
        // カード画像をロードし、キーとして番号を使用
        for (int i = 1; i <= 14; i++)
        {
            string name = "Fcard" + i;
            card[name] = Resources.Load<Sprite>(name);
            name += "a";
            card[name] = Resources.Load<Sprite>(name);
        }




        // カード画像をロードし、キーとして番号を使用
        for (int i = 1; i <= 6; i++)
        {
            string cardName = "cardP" + i;
            // Each of the six cards has a face key, Card1 to Card6, and a back key with "-2"
            // added.
            cardSprites["Card" + i] = Resources.Load<Sprite>(cardName);
            cardSprites["Card" + i + "-2"] = Resources.Load<Sprite>(cardName + "-2");  // 裏カード
        }

        // 空のスロット用画像
        cardSprites["empty"] = Resources.Load<Sprite>("empty");


    }
}
