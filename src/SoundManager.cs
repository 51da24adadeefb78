/*
 * Plays background music through this object's AudioSource, keeping one persistent instance in the
 * static soundManager field in the same way as SeManager. PlayBgm either takes an explicit BGMType
 * or, when given None, derives one from GManager.instance state: gameState, map[0], Tint, player
 * and placeNo. The static plyingBGM remembers the last requested type so a repeated request leaves
 * the current track running, and StopBgm sets it to stop so the next request for any track plays
 * again.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

//サウンドマネージャー
public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Static, so it survives scene loads and is shared by any instance; it starts as None.
    /// </summary>
    public static BGMType plyingBGM = BGMType.None;

    public AudioClip Title;

    public AudioClip battle1;
    public AudioClip battle2;
    public AudioClip battle3;
    public AudioClip boss1;
    public AudioClip boss2;
    public AudioClip boss3;
    public AudioClip boss4;
    public AudioClip traner;
    public AudioClip shop;
    public AudioClip hos;
    public AudioClip tomoe;
    public AudioClip mori;
    public AudioClip umi;
    public AudioClip yuki;
    public AudioClip sabaku;
    public AudioClip cazino;
    public AudioClip urumi;
    public AudioClip end;
    public AudioClip sleep;
    public AudioClip lege;
    public AudioClip cload;
    public AudioClip pokemi;
    public AudioClip staff;

    public static SoundManager soundManager;

    private void Awake()
    {
        // singleton化
        // ゲームループ中のSoundManagerが複数存在している場合は、突如破壊される。
        // 最後に取得したObjectはCleanされるため。
        if (soundManager == null)
        {
            soundManager = this;
            // ゲームループ中はDestroyしない。
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // 既にSoundManagerがいる場合は破壊する。
            Destroy(gameObject);
        }
    }

    // BGM再生
    public void PlayBgm(BGMType type)
    {
        // 流すBGMの種類ごとにclipを設定
        if (type == BGMType.None)
        {
            // In battle, map[0] picks the rule set: 3 chooses a boss track from Tint and player, 7
            // chooses between pokemi and traner, and any other value picks by placeNo.
            if (GManager.instance.gameState == "battle")
            {
                if (GManager.instance.map[0] == 3)
                {
                    // Tint is tested before player, so Tint 1 with player 2 gives boss2; only a
                    // Tint outside 1 to 4 lets player 2 reach boss4, and every other case falls to
                    // boss1.
                    if (GManager.instance.Tint == 1)
                    {
                        type = BGMType.boss2;
                    }
                    else if (GManager.instance.Tint == 2)
                    {
                        type = BGMType.boss3;
                    }
                    else if (GManager.instance.Tint == 3)
                    {
                        type = BGMType.boss2;
                    }
                    else if (GManager.instance.Tint == 4)
                    {
                        type = BGMType.boss3;
                    }
                    else if (GManager.instance.player == 2)
                    {
                        type = BGMType.boss4;
                    }
                    else
                    {
                        type = BGMType.boss1;
                    }
                }
                else if (GManager.instance.map[0] == 7)
                {
                    // Both conditions are needed: placeNo 6 with player 2 still gets traner.
                    if (GManager.instance.placeNo == 6 && GManager.instance.player != 2)
                    {
                        type = BGMType.pokemi;
                    }
                    else
                    {
                        type = BGMType.traner;
                    }
                }
                else if (GManager.instance.placeNo == 1)
                {
                    // Ordinary battles: placeNo 1 gives battle1, 2 and 3 give battle2, and 4 or
                    // any other value, such as 0, gives battle3.
                    type = BGMType.battle1;
                }
                else if (GManager.instance.placeNo == 2)
                {
                    type = BGMType.battle2;
                }
                else if (GManager.instance.placeNo == 3)
                {
                    type = BGMType.battle2;
                }
                else if (GManager.instance.placeNo == 4)
                {
                    type = BGMType.battle3;
                }
                else
                {
                    type = BGMType.battle3;
                }
            }
            else
            {
                // Outside battle, only placeNo 0 to 4 and 6 map to a track; any other placeNo,
                // such as 5, leaves type as None.
                if (GManager.instance.placeNo == 0)
                {
                    type = BGMType.tomoe;
                }
                if (GManager.instance.placeNo == 1)
                {
                    type = BGMType.mori;
                }
                if (GManager.instance.placeNo == 2)
                {
                    type = BGMType.sabaku;
                }
                if (GManager.instance.placeNo == 3)
                {
                    type = BGMType.yuki;
                }
                if (GManager.instance.placeNo == 4)
                {
                    type = BGMType.umi;
                }
                if (GManager.instance.placeNo == 6)
                {
                    type = BGMType.cload;
                }
            }

        }

        // 2度同じ音楽を再生しようとした場合は止める
        if (type == plyingBGM)
            return;
        // Recorded before the clip is set, so the duplicate check above compares against the last
        // request, not against what the AudioSource is doing. Example: PlayBgm(Title) twice leaves
        // the title track running where it is. A None left unresolved returns at the check only
        // when plyingBGM is already None.
        plyingBGM = type;

        // オーディオソースを取得
        AudioSource audio = GetComponent<AudioSource>();
        // These branches assign audio.clip for the chosen type; a type with no branch here, such
        // as None or stop, leaves the previous clip in place when Play is called.
        if (type == BGMType.Title)
        {
            audio.clip = Title;
        }
        if (type == BGMType.battle1)
        {
            audio.clip = battle1;
        }
        if (type == BGMType.battle2)
        {
            audio.clip = battle2;
        }
        if (type == BGMType.battle3)
        {
            audio.clip = battle3;
        }
        if (type == BGMType.traner)
        {
            audio.clip = traner;
        }
        if (type == BGMType.boss1)
        {
            audio.clip = boss1;
        }
        if (type == BGMType.boss2)
        {
            audio.clip = boss2;
        }
        if (type == BGMType.boss3)
        {
            audio.clip = boss3;
        }
        if (type == BGMType.boss4)
        {
            audio.clip = boss4;
        }
        if (type == BGMType.shop)
        {
            audio.clip = shop;
        }
        if (type == BGMType.hos)
        {
            audio.clip = hos;
        }
        if (type == BGMType.tomoe)
        {
            audio.clip = tomoe;
        }
        if (type == BGMType.urumi)
        {
            audio.clip = urumi;
        }
        if (type == BGMType.mori)
        {
            audio.clip = mori;
        }
        if (type == BGMType.umi)
        {
            audio.clip = umi;
        }
        if (type == BGMType.yuki)
        {
            audio.clip = yuki;
        }
        if (type == BGMType.sabaku)
        {
            audio.clip = sabaku;
        }
        if (type == BGMType.cazino)
        {
            audio.clip = cazino;
        }
        if ( type == BGMType.end)
        {
            audio.clip = end;
        }
        if (type == BGMType.sleep)
        {
            audio.clip = sleep;
        }
        if (type == BGMType.cload)
        {
            audio.clip = cload;
        }
        if (type == BGMType.lege)
        {
            audio.clip = lege;
        }
        if (type == BGMType.staff)
        {
            audio.clip = staff;
        }
        if (type == BGMType.pokemi)
        {
            audio.clip = pokemi;
        }

        // BGM再生
        audio.Play();
    }

    public void StopBgm()
    {
        AudioSource audio = GetComponent<AudioSource>();
        audio.Stop();
        // Setting stop clears the duplicate check: after StopBgm, PlayBgm(BGMType.Title) compares
        // Title with stop, passes and restarts the clip.
        plyingBGM = BGMType.stop;
    }
}
