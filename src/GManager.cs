/*
 * Keeps a single game-state object alive across scene loads and exposes its public fields through
 * the static instance.
 */
using UnityEngine;

public partial class GManager : MonoBehaviour
{
    // マネージャー
    public static GManager		instance;

    // 変数
    public int save;			
    public int story;
    public int Language;
    public string Lan;
    public int storyGo;
    public int storyZukan;
    public int player;
    public int partner;
    public int tomoe;
    public int placeNo;
    public int stage;
    public int hasi;
    public string mapName;
    public string mapName2;
    public int plKaiwa;
    public int selectKekka;
    public float CurX;
    public float CurY;
    public string nextScene;
    public int gameKidou;
    public int keyOk;
    public int Tint;
    public bool isTouch;
    public bool isWalk;
    public bool isMoving;
    public int kaiwaNo;

    // 起動時に一番最初に呼ばれる
    void Awake()
    {
        // The first object to wake claims the static slot. Any later copy destroys itself, so only
        // one set of these fields exists at a time.
        if (instance == null)
        {
            // このインスタンスを保存
            instance = this;

            // シーンを切り替えてもオブジェクトを非破棄
            DontDestroyOnLoad(gameObject);

            // Runs only for the object that kept the slot, so destroyed duplicates never
            // initialise.
            InitDatabase();
        }
        else
        {
            // 既にインスタンスがある場合、かぶっているので削除
            Destroy(gameObject);
        }
    }
}
